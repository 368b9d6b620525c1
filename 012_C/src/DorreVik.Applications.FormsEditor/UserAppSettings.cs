/*
 * Holds two folder paths, both worked out from the executable's folder at construction and
 * changeable through the properties.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace DorreVik.Applications.FormsEditor
{
	/// <summary>
	/// Stores user settings for the application.
	/// </summary>
	[Serializable]
	public class UserAppSettings
	{
		private string imagePath;
		private string newFdtPath;

		public UserAppSettings()
		{
			string previousDir = Environment.CurrentDirectory;
			string appPath = Path.GetDirectoryName(Application.ExecutablePath);

			// GetFullPath resolves against the working directory, so the directory is pointed at
			// the executable folder and then restored; an executable in C:\a\b\c\d\e gives
			// C:\a\Common\Images.
			Environment.CurrentDirectory = appPath;
			imagePath = Path.GetFullPath(@"../../../../Common/Images");
			newFdtPath = Path.Combine(appPath, "FDT");
			Environment.CurrentDirectory = previousDir;
		}

		[BrowsableAttribute(false)]
		public string ImagePath
		{
			get { return imagePath; }
			set { imagePath = value; }
		}

		[BrowsableAttribute(false)]
		public string NewFdtPath
		{
			get { return newFdtPath; }
			set { newFdtPath = value; }
		}
	}
}
