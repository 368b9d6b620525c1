/*
 * Holds per-user window and path settings as one serializable object. The constructor sets path
 * defaults relative to the executable's folder, while window fields keep their type defaults.
 * Every property except DefaultClassifierPath is hidden from a property grid, and that one is
 * edited through FolderBrowserEditor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.IO;

namespace DorreVik.Applications.FDLTest
{
	/// <summary>
	/// Stores user settings for the application.
	/// </summary>
	[Serializable]
	public class UserAppSettings
	{
		private Point location;
		private Size clientSize;
		private FormWindowState windowState;
		private bool useLargeIcons = false;
        private string imagePath;
        private string fdlPath;
		private string defaultClassifierPath;

		public UserAppSettings()
		{
			string previousDir = Environment.CurrentDirectory;
			string appPath = Path.GetDirectoryName(Application.ExecutablePath);

			// The working directory is switched so GetFullPath resolves from the executable's
			// folder, then restored. For example, C:\a\b\c\d\bin gives C:\a\Common\Images.
			Environment.CurrentDirectory = appPath;
			imagePath = Path.GetFullPath(@"../../../../Common/Images");
			fdlPath = Path.Combine(appPath, @"FDT/fdl");
			// Stays relative and matches the property's DefaultValue.
			defaultClassifierPath = @"../Classifiers/Data";
			Environment.CurrentDirectory = previousDir;
		}

		[BrowsableAttribute(false)]
		public Point Location 
		{ 
			get { return location; } 
			set { location = value; } 
		}

		[BrowsableAttribute(false)]
		public Size ClientSize 
		{ 
			get { return clientSize; } 
			set { clientSize = value; } 
		}

		[BrowsableAttribute(false)]
		public FormWindowState WindowState 
		{ 
			get { return windowState; } 
			set { windowState = value; } 
		}

		[BrowsableAttribute(false)]
		public string ImagePath
		{
			get { return imagePath; }
			set { imagePath = value; }
		}

        [BrowsableAttribute(false)]
        public string FdlPath
        {
            get { return fdlPath; }
            set { fdlPath = value; }
        }
        
        [BrowsableAttribute(false)]
		public bool UseLargeIcons
		{
			get { return useLargeIcons; }
			set { useLargeIcons = value; }
		}

		[	
			Editor(typeof(FolderBrowserEditor), typeof(UITypeEditor)),
			Category("General"),
			DefaultValue(@"../Classifiers/Data"),
			Description("Specifies the default classifier path to use for new forms.")
		]
		public string DefaultClassifierPath
		{
			get { return defaultClassifierPath; }
			set { defaultClassifierPath = value; }
		}
	}
}
