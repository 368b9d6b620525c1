/*
 * Runs the editor's main window, which has a File menu and a three-column grid filling the client
 * area. Each time the New Form Template dialog is accepted, its name, location and image file are
 * written into the grid row given by templates.
 */
using System;
using System.Windows.Forms;

namespace DorreVik.Applications.FormsEditor
{
	/// <summary>
	/// Main window: lists the form templates created, one a row (name, location, image).
	/// </summary>
	public class FormMain : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem menuItemFile;
		private System.Windows.Forms.MenuItem menuItemNewFormTemplate;
		private System.Windows.Forms.MenuItem menuItemSeparator;
		private System.Windows.Forms.MenuItem menuItemExit;
		private DorreVik.Applications.FormsEditor.Controls.SimpleGrid simpleGrid;

		private UserAppSettings userAppSettings = new UserAppSettings();
		/// <summary>
		/// Index of the next empty grid row; it goes up by one only when the dialog returns OK.
		/// </summary>
		private int templates = 0;

		public FormMain()
		{
			InitializeComponent();
			// Sizes the grid to 16 rows by 3 columns; this must run after InitializeComponent has
			// created the grid.
			this.simpleGrid.InitializeGrid(16, 3);
		}

		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();

			// Unlock the control(s)
			UnlockPICImagXpress.PS_Unlock(0, 0, 0, 0);

			Application.Run(new FormMain());
		}

		private void InitializeComponent()
		{
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.menuItemFile = new System.Windows.Forms.MenuItem();
			this.menuItemNewFormTemplate = new System.Windows.Forms.MenuItem();
			this.menuItemSeparator = new System.Windows.Forms.MenuItem();
			this.menuItemExit = new System.Windows.Forms.MenuItem();
			this.simpleGrid = new DorreVik.Applications.FormsEditor.Controls.SimpleGrid();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemFile });
			this.menuItemFile.Index = 0;
			this.menuItemFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] { this.menuItemNewFormTemplate, this.menuItemSeparator, this.menuItemExit });
			this.menuItemFile.Text = "&File";
			this.menuItemNewFormTemplate.Index = 0;
			this.menuItemNewFormTemplate.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItemNewFormTemplate.Text = "&New Form Template...";
			this.menuItemNewFormTemplate.Click += new System.EventHandler(this.menuItemNewFormTemplate_Click);
			this.menuItemSeparator.Index = 1;
			this.menuItemSeparator.Text = "-";
			this.menuItemExit.Index = 2;
			this.menuItemExit.Text = "E&xit";
			this.menuItemExit.Click += new System.EventHandler(this.menuItemExit_Click);
			// 
			// simpleGrid
			// 
			this.simpleGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.simpleGrid.Name = "simpleGrid";
			this.simpleGrid.TabIndex = 0;
			// 
			// FormMain
			// 
			this.ClientSize = new System.Drawing.Size(400, 360);
			this.Controls.Add(this.simpleGrid);
			this.Menu = this.mainMenu;
			this.Name = "FormMain";
			this.Text = "Forms Editor";
			this.ResumeLayout(false);
		}

		private void menuItemNewFormTemplate_Click(object sender, System.EventArgs e)
		{
			// The using block disposes the dialog once it closes, whatever result it returns.
			using(FormNewFormTemplate formNewFormTemplate = new FormNewFormTemplate(this.userAppSettings))
			{
				if(formNewFormTemplate.ShowDialog(this) == DialogResult.OK)
				{
					this.simpleGrid.SetStringValue(this.templates, 0, formNewFormTemplate.FormName);
					this.simpleGrid.SetStringValue(this.templates, 1, formNewFormTemplate.FormLocation);
					this.simpleGrid.SetStringValue(this.templates, 2, formNewFormTemplate.ImageFile);
					this.templates++;
				}
			}
		}

		private void menuItemExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
