/*
 * Lets the user pick a form definition file and a form image, shows the image, and lists for each
 * result of picSSXICR.Recognize the field name, its bounds, its black pixel count and whether it
 * is filled or blank. Each list row carries its FieldResult in Tag, which the detail dialog reads
 * back when a row is chosen from the menu or double-clicked. Window placement and user options
 * share one UserAppSettings object: the constructor loads it with SoapFormatter, the Options
 * dialog edits it in place through a PropertyGrid, and FormMain_Closing writes it back.
 */
namespace DorreVik.Applications.FDLTest
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Runtime.Serialization.Formatters.Soap;
	using System.Windows.Forms;

	using DorreVik.WinForms.ImagXpress7;
	using DorreVik.WinForms.SSXICR4;

	/// <summary>
	/// Main window: recognizes the fields of a form definition on a form image.
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemOpen;
		private System.Windows.Forms.MenuItem menuItemSeparator;
		private System.Windows.Forms.MenuItem menuItemExit;
		private System.Windows.Forms.MenuItem menuItemField;
		private System.Windows.Forms.MenuItem menuItemFieldDetail;
		private System.Windows.Forms.MenuItem menuItemTools;
		private System.Windows.Forms.MenuItem menuItemOptions;
		private DorreVik.WinForms.ImagXpress7.PICImagXpress picImagXpress;
		private System.Windows.Forms.ListView listViewFields;
		private System.Windows.Forms.ColumnHeader columnHeaderName;
		private System.Windows.Forms.ColumnHeader columnHeaderRectangle;
		private System.Windows.Forms.ColumnHeader columnHeaderBlackPixels;
		private System.Windows.Forms.ColumnHeader columnHeaderResult;
		private System.Windows.Forms.OpenFileDialog openFileDialog;

		/// <summary>
		/// One instance serves every OpenFdlFile call.
		/// </summary>
		private PICSSXICR picSSXICR = new PICSSXICR();
		private UserAppSettings userAppSettings = new UserAppSettings();

		public FormMain()
		{
			InitializeComponent();
			UIThemesSupport.SetFlatStyleSystem(this);

			// Restore the window as the user left it
			if(File.Exists(SettingsFile))
			{
				using(Stream stream = File.OpenRead(SettingsFile))
				{
					userAppSettings = (UserAppSettings)new SoapFormatter().Deserialize(stream);
				}
				// A manual start position is required for the restored Location to take effect.
				this.StartPosition = FormStartPosition.Manual;
				this.Location = userAppSettings.Location;
				this.ClientSize = userAppSettings.ClientSize;
				this.WindowState = userAppSettings.WindowState;
			}
		}

		private static string SettingsFile
		{
			get { return Path.Combine(Application.UserAppDataPath, "UserAppSettings.xml"); }
		}

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemOpen = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.menuItemField = new System.Windows.Forms.MenuItem();
			this.menuItemFieldDetail = new System.Windows.Forms.MenuItem();
			this.menuItemTools = new System.Windows.Forms.MenuItem();
			this.menuItemOptions = new System.Windows.Forms.MenuItem();
			this.picImagXpress = new DorreVik.WinForms.ImagXpress7.PICImagXpress();
			this.listViewFields = new System.Windows.Forms.ListView();
			this.columnHeaderName = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderRectangle = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderBlackPixels = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderResult = new System.Windows.Forms.ColumnHeader();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemFile, this.menuItemField, this.menuItemTools });
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemOpen, this.menuItemSeparator, this.menuItemExit });
			this.menuItemFile.Text = "&File";
			this.menuItemOpen.Index = 0;
			this.menuItemOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItemOpen.Text = "&Open...";
			this.menuItemOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			this.menuItemField.Index = 1;
			this.menuItemField.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemFieldDetail });
			this.menuItemField.Text = "F&ield";
			this.menuItemFieldDetail.Index = 0;
			this.menuItemFieldDetail.Text = "&Detail...";
			this.menuItemFieldDetail.Click += new System.EventHandler(this.menuItemFieldDetail_Click);
			this.menuItemTools.Index = 2;
			this.menuItemTools.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemOptions });
			this.menuItemTools.Text = "&Tools";
			this.menuItemOptions.Index = 0;
			this.menuItemOptions.Text = "&Options...";
			this.menuItemOptions.Click += new System.EventHandler(this.menuItemOptions_Click);
			// 
			// picImagXpress
			// 
			this.picImagXpress.Dock = System.Windows.Forms.DockStyle.Fill;
			this.picImagXpress.Name = "picImagXpress";
			this.picImagXpress.TabIndex = 1;
			// 
			// listViewFields
			// 
			this.listViewFields.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.columnHeaderName, this.columnHeaderRectangle, this.columnHeaderBlackPixels, this.columnHeaderResult });
			this.listViewFields.Dock = System.Windows.Forms.DockStyle.Right;
			this.listViewFields.FullRowSelect = true;
			this.listViewFields.HideSelection = false;
			this.listViewFields.MultiSelect = false;
			this.listViewFields.Name = "listViewFields";
			this.listViewFields.Size = new System.Drawing.Size(360, 400);
			this.listViewFields.TabIndex = 0;
			this.listViewFields.View = System.Windows.Forms.View.Details;
			this.listViewFields.DoubleClick += new System.EventHandler(this.menuItemFieldDetail_Click);
			this.columnHeaderName.Text = "Field";
			this.columnHeaderName.Width = 100;
			this.columnHeaderRectangle.Text = "Rectangle";
			this.columnHeaderRectangle.Width = 120;
			this.columnHeaderBlackPixels.Text = "Black Pixels";
			this.columnHeaderBlackPixels.Width = 70;
			this.columnHeaderResult.Text = "Result";
			// 
			// FormMain
			// 
			this.ClientSize = new System.Drawing.Size(760, 400);
			this.Controls.Add(this.picImagXpress);
			this.Controls.Add(this.listViewFields);
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = "FDL Test";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormMain_Closing);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Shows a form image and recognizes the fields of a form definition file on it.
		/// </summary>
		public void OpenFdlFile(string fdlFile, string imageFile)
		{
			FormDefinition formDefinition = new FormDefinition(fdlFile);
			this.picImagXpress.FileName = imageFile;

			this.listViewFields.Items.Clear();
			foreach(FieldResult result in picSSXICR.Recognize(formDefinition, this.picImagXpress.Picture))
			{
				Rectangle bounds = result.Field.Bounds;
				ListViewItem item = new ListViewItem(new string[] { result.Field.Name,
					String.Format("{0}, {1}, {2} x {3}", bounds.X, bounds.Y, bounds.Width, bounds.Height),
					result.BlackPixels.ToString(), result.Filled ? "Filled" : "Blank" });
				item.Tag = result;
				this.listViewFields.Items.Add(item);
			}
			// The title shows only the file names, not the full paths.
			this.Text = "FDL Test - " + Path.GetFileName(fdlFile) + " on " + Path.GetFileName(imageFile);
		}

		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			// One dialog serves both steps, so filter, title and starting directory are set anew
			// for each; cancelling either step returns without touching the settings or the view.
			this.openFileDialog.Filter = "FDL Files (*.fdl)|*.fdl|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Select Form Definition File";
			this.openFileDialog.InitialDirectory = userAppSettings.FdlPath;
			if(this.openFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}
			string fdlFile = this.openFileDialog.FileName;

			this.openFileDialog.Filter = "Form Images (*.bmp, *.tif)|*.bmp;*.tif|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Select Form Image";
			this.openFileDialog.InitialDirectory = userAppSettings.ImagePath;
			// FileName is cleared so the image dialog does not open with the definition file's
			// name filled in.
			this.openFileDialog.FileName = "";
			if(this.openFileDialog.ShowDialog(this) != DialogResult.OK)
			{
				return;
			}

			// Save new paths in user settings for next time
			userAppSettings.FdlPath = Path.GetDirectoryName(fdlFile);
			// Both directories are stored only after both dialogs succeed, and before the files
			// are opened.
			userAppSettings.ImagePath = Path.GetDirectoryName(this.openFileDialog.FileName);

			OpenFdlFile(fdlFile, this.openFileDialog.FileName);
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void menuItemFieldDetail_Click(object sender, System.EventArgs e)
		{
			// The same handler serves the Field menu and a double-click on the list; with
			// MultiSelect off at most one row is selected, and with none selected it does nothing.
			if(this.listViewFields.SelectedItems.Count == 0)
			{
				return;
			}
			FieldResult result = (FieldResult)this.listViewFields.SelectedItems[0].Tag;
			Rectangle bounds = result.Field.Bounds;

			// The using block disposes the detail form when the dialog closes.
			using(FormFieldDetail formFieldDetail = new FormFieldDetail())
			{
				formFieldDetail.FieldImage = result.GetFieldImage();
				formFieldDetail.WriteLine("Field: " + result.Field.Name);
				formFieldDetail.WriteLine(String.Format("Rectangle: {0}, {1}, {2} x {3}", bounds.X, bounds.Y, bounds.Width, bounds.Height));
				// With BlackPixels 150 and Pixels 400 this line reads Black pixels: 150 of 400.
				formFieldDetail.WriteLine(String.Format("Black pixels: {0} of {1}", result.BlackPixels, result.Pixels));
				formFieldDetail.WriteLine("Result: " + (result.Filled ? "Filled" : "Blank"));
				formFieldDetail.ShowDialog(this);
			}
		}

		private void menuItemOptions_Click(object sender, System.EventArgs e)
		{
			using(Form formOptions = new Form())
			{
				PropertyGrid propertyGrid = new PropertyGrid();
				propertyGrid.Dock = DockStyle.Fill;
				// The grid edits userAppSettings itself, not a copy, so changes apply at once and
				// are saved when the main window closes.
				propertyGrid.SelectedObject = userAppSettings;

				formOptions.ClientSize = new Size(400, 240);
				formOptions.Controls.Add(propertyGrid);
				formOptions.ShowInTaskbar = false;
				formOptions.StartPosition = FormStartPosition.CenterParent;
				formOptions.Text = "Options";
				formOptions.ShowDialog(this);
			}
		}

		private void FormMain_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Keep the window placement and the options for the next start
			userAppSettings.WindowState = this.WindowState;
			// Bounds are recorded only in the normal state, so closing maximized keeps the last
			// normal bounds for restoring.
			if(this.WindowState == FormWindowState.Normal)
			{
				userAppSettings.Location = this.Location;
				userAppSettings.ClientSize = this.ClientSize;
			}

			// File.Create overwrites any earlier settings file.
			using(Stream stream = File.Create(SettingsFile))
			{
				new SoapFormatter().Serialize(stream, userAppSettings);
			}
		}
	}
}
