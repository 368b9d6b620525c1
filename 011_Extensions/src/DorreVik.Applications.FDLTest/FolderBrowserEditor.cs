using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DorreVik.Applications.FDLTest
{
	/// <summary>
	/// This class allows the user to choose a folder to store various files in 
	/// </summary>
	public class FolderBrowserEditor : UITypeEditor
	{
		#region Class Variables

		private IWindowsFormsEditorService editorService = null;
		/// <summary>
		/// Static, so the last chosen folder is shared by every editor instance for the process
		/// lifetime; it starts at My Documents.
		/// </summary>
		private static string currentFolder = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
		#endregion

		#region Constructor

		public FolderBrowserEditor ()
		{
		}



		#endregion

		#region Class Methods

		/// <summary>
		/// Pops up the folder browser dialog to allow user to select folder and sets the configuration
		/// </summary>
		/// <param name="context"></param>
		/// <param name="provider"></param>
		/// <param name="value"></param>
		/// <returns>object</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a context, an instance or a provider, no dialog is shown and the value is
			// returned unchanged.
			if (context != null && context.Instance != null && provider != null)
			{
				editorService = (IWindowsFormsEditorService) provider.GetService(typeof(IWindowsFormsEditorService));
			
				if (editorService != null)
				{
					FolderBrowserDialog folderBrowser = new FolderBrowserDialog();
					folderBrowser.Description = "Select a folder for the files to be stored in.";
					
					folderBrowser.SelectedPath = currentFolder;

					DialogResult result = folderBrowser.ShowDialog();
					
					if(result == DialogResult.OK)
					{
						currentFolder = folderBrowser.SelectedPath;
						// The property is set through its descriptor and also returned as the new
						// value.
						context.PropertyDescriptor.SetValue(context.Instance, folderBrowser.SelectedPath);
						value = folderBrowser.SelectedPath;
					}
				}
			}

			// The base editor returns value as is, so Cancel keeps the old value.
			return base.EditValue (context, provider, value);
		}

		/// <summary>
		/// Sets edit style of this instance to Modal
		/// </summary>
		/// <param name="context"></param>
		/// <returns>UITypeEditorEditStyle</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// Modal shows the ellipsis button only when there is an instance to edit; otherwise
			// the base style applies.
			if(context != null && context.Instance != null)
			{
				return  UITypeEditorEditStyle.Modal;
			}

			return base.GetEditStyle(context);
		}
		#endregion
	}
}
