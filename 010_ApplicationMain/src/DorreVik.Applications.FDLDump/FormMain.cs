/*
 * Shows the name and bounds of each field of a form definition file in a list, one row per field.
 * The constructor restores the window placement that FormMain_Closing saved, by deserializing a
 * UserAppSettings object with SoapFormatter from a file in the user's application data folder.
 * Opening a file through the menu starts the dialog in the last used directory, records the chosen
 * directory, then calls ListFdlFile. Settings live only in memory until the form closes, when they
 * are written back.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

using DorreVik.WinForms.SSXICR4;


namespace DorreVik.Applications.FDLDump
{
	/// <summary>
	/// Main window: lists the fields of a form definition (FDL) file.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemSeparator;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.ListView listViewFields;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderX;
		private System.Windows.Forms.ColumnHeader columnHeaderY;
		private System.Windows.Forms.ColumnHeader columnHeaderWidth;
		private System.Windows.Forms.ColumnHeader columnHeaderHeight;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		/// <summary>
		/// Defaults stand in until the constructor replaces them with the saved object; FdlPath
		/// from here seeds the open dialog.
		/// </summary>
		private UserAppSettings userAppSettings = new UserAppSettings();

		/// <summary>
		/// Constructor. Restores the window as the user left it.
		/// </summary>
		public FormMain()
		{
			InitializeComponent();
			UIThemesSupport.SetFlatStyleSystem(this);

			if (File.Exists(SettingsFile))
			{
				using (Stream stream = File.OpenRead(SettingsFile))
				{
					this.userAppSettings = (UserAppSettings)new SoapFormatter().Deserialize(stream);
				}
				// A manual start position is needed, otherwise Windows Forms ignores the restored
				// Location.
				this.StartPosition = FormStartPosition.Manual;
				this.Location = this.userAppSettings.Location;
				this.ClientSize = this.userAppSettings.ClientSize;
				this.WindowState = this.userAppSettings.WindowState;
			}
		}

		/// <summary>
		/// File that keeps the user settings.
		/// </summary>
		private static string SettingsFile
		{
			get { return Path.Combine(Application.UserAppDataPath, "UserAppSettings.xml"); }
		}

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.listViewFields = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderX = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderY = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderWidth = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderHeight = new System.Windows.Forms.ColumnHeader();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			//
			// mainMenu
			//
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemFile });
			//
			// menuItemFile
			//
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemOpen, this.menuItemSeparator, this.menuItemExit });
			this.menuItemFile.Text = "&File";
			//
			// menuItemOpen
			//
			this.menuItemOpen.Index = 0;
			this.menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemOpen.Text = "&Open...";
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			//
			// menuItemSeparator
			//
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			//
			// menuItemExit
			//
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			//
			// listViewFields
			//
			this.listViewFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName, this.columnHeaderX, this.columnHeaderY, this.columnHeaderWidth, this.columnHeaderHeight });
			this.listViewFields.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listViewFields.FullRowSelect = true;
			this.listViewFields.Name = "listViewFields";
			this.listViewFields.TabIndex = 0;
			this.listViewFields.View = System.Windows.Forms.View.Details;
			this.columnHeaderName.Text = "Field";
			this.columnHeaderName.Width = 160;
			this.columnHeaderX.Text = "X";
			this.columnHeaderY.Text = "Y";
			this.columnHeaderWidth.Text = "Width";
			this.columnHeaderHeight.Text = "Height";
			//
			// openFileDialog
			//
			this.openFileDialog.Filter = "FDL Files (*.fdl)|*.fdl|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Select Form Definition File";
			//
			// FormMain
			//
			this.ClientSize = new System.Drawing.Size(480, 320);
			this.Controls.Add(this.listViewFields);
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = "FDL Dump";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Lists the fields of a form definition file.
		/// </summary>
		/// <param name="fileName">Full path of the FDL file.</param>
		public void ListFdlFile(string fileName)
		{
			FormDefinition formDefinition = new FormDefinition(fileName);

			// Clearing first means opening a second file replaces the rows instead of appending to
			// them.
			this.listViewFields.Items.Clear();
			foreach (FieldDefinition field in formDefinition.Fields)
			{
				this.listViewFields.Items.Add(new ListViewItem(new string[] { field.Name, field.Bounds.X.ToString(),
					field.Bounds.Y.ToString(), field.Bounds.Width.ToString(), field.Bounds.Height.ToString() }));
			}
			this.Text = "FDL Dump - " + fileName;
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog.InitialDirectory = this.userAppSettings.FdlPath;

			if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				//
				// Save new path in user settings for next time.
				//
				this.userAppSettings.FdlPath = Path.GetDirectoryName(this.openFileDialog.FileName);

				ListFdlFile(this.openFileDialog.FileName);
			}
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			//
			// Keep the window placement for the next start.
			//
			this.userAppSettings.WindowState = this.WindowState;
			// Location and ClientSize are taken only in the normal state, so closing while
			// maximized keeps the last normal bounds; on restart the window opens maximized and
			// restores to those bounds.
			if (this.WindowState == FormWindowState.Normal)
			{
				this.userAppSettings.Location = this.Location;
				this.userAppSettings.ClientSize = this.ClientSize;
			}

			// File.Create overwrites the previous settings file.
			using (Stream stream = File.Create(SettingsFile))
			{
				new SoapFormatter().Serialize(stream, this.userAppSettings);
			}
		}
	}
}
