using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace DorreVik.WinForms.Common
{
	/// <summary>
	/// Dialog showing the product name, build and contact details.
	/// </summary>
	internal class AboutBox : Form
	{
		private PictureBox pictureBoxLogo;
		private Panel panel1;
		private Label labelFax;
		private Label labelPhone;
		private Label labelSales;
		private Label labelSupport;
		private Label labelBuild;
		private Label labelWeb;
		private Label labelCopyright;
		private Label labelProduct;
		/// <summary>
		/// Nothing here assigns it, so Dispose only releases it if other code does.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// AboutBox constructor.
		/// </summary>
		public AboutBox()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Replaces the copyright text shown in the dialog.
		/// </summary>
		/// <param name="stringCopyright">The new copyright text</param>
		public void ChangeCopyright(string stringCopyright)
		{
			// Load leaves this label alone, so text set before the dialog is shown stays visible.
			labelCopyright.Text = stringCopyright;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBox));
			this.pictureBoxLogo = new PictureBox();
			this.panel1 = new Panel();
			this.labelFax = new Label();
			this.labelPhone = new Label();
			this.labelSales = new Label();
			this.labelSupport = new Label();
			this.labelBuild = new Label();
			this.labelWeb = new Label();
			this.labelCopyright = new Label();
			this.labelProduct = new Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.BackColor = Color.Transparent;
			this.pictureBoxLogo.Image = ((Image)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new Point(7, 39);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new Size(233, 107);
			this.pictureBoxLogo.TabIndex = 0;
			this.pictureBoxLogo.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new Control[] {
				this.labelFax,
				this.labelPhone,
				this.labelSales,
				this.labelSupport,
				this.labelBuild,
				this.labelWeb,
				this.labelCopyright,
				this.labelProduct});
			this.panel1.Dock = DockStyle.Right;
			this.panel1.Location = new Point(242, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(296, 185);
			this.panel1.TabIndex = 1;
			// 
			// labelFax
			// 
			this.labelFax.ForeColor = Color.White;
			this.labelFax.Location = new Point(186, 160);
			this.labelFax.Name = "labelFax";
			this.labelFax.Size = new Size(110, 15);
			this.labelFax.TabIndex = 16;
			this.labelFax.Text = "FAX: 555.010.0199";
			this.labelFax.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelPhone
			// 
			this.labelPhone.ForeColor = Color.White;
			this.labelPhone.Location = new Point(11, 160);
			this.labelPhone.Name = "labelPhone";
			this.labelPhone.Size = new Size(153, 15);
			this.labelPhone.TabIndex = 15;
			this.labelPhone.Text = "Telephone: 555.010.0100";
			this.labelPhone.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelSales
			// 
			this.labelSales.ForeColor = Color.White;
			this.labelSales.Location = new Point(186, 144);
			this.labelSales.Name = "labelSales";
			this.labelSales.Size = new Size(125, 14);
			this.labelSales.TabIndex = 14;
			this.labelSales.Text = "Sales: sales@northwindgraphics.example";
			this.labelSales.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelSupport
			// 
			this.labelSupport.ForeColor = Color.White;
			this.labelSupport.Location = new Point(11, 144);
			this.labelSupport.Name = "labelSupport";
			this.labelSupport.Size = new Size(153, 14);
			this.labelSupport.TabIndex = 13;
			this.labelSupport.Text = "Support: support@northwindgraphics.example";
			this.labelSupport.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelBuild
			// 
			this.labelBuild.ForeColor = Color.White;
			this.labelBuild.Location = new Point(24, 46);
			this.labelBuild.Name = "labelBuild";
			this.labelBuild.Size = new Size(248, 15);
			this.labelBuild.TabIndex = 12;
			this.labelBuild.Text = "Build 1.0.0.0";
			this.labelBuild.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelWeb
			// 
			this.labelWeb.ForeColor = Color.White;
			this.labelWeb.Location = new Point(24, 120);
			this.labelWeb.Name = "labelWeb";
			this.labelWeb.Size = new Size(248, 15);
			this.labelWeb.TabIndex = 11;
			this.labelWeb.Text = "Web: http://www.northwindgraphics.example";
			this.labelWeb.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelCopyright
			// 
			this.labelCopyright.ForeColor = Color.White;
			this.labelCopyright.Location = new Point(24, 68);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new Size(248, 44);
			this.labelCopyright.TabIndex = 10;
			this.labelCopyright.Text = "Copyright © 1997-2008 Northwind Graphics Corp.\nAll Rights Reserved.";
			this.labelCopyright.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// labelProduct
			// 
			this.labelProduct.Font = new Font("Tahoma", 10.2F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.labelProduct.ForeColor = Color.White;
			this.labelProduct.Location = new Point(2, 14);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new Size(293, 29);
			this.labelProduct.TabIndex = 9;
			this.labelProduct.Text = "Northwind Graphics 1";
			this.labelProduct.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// AboutBox
			// 
			this.AutoScaleBaseSize = new Size(5, 13);
			this.BackColor = Color.FromArgb(0, 52, 101);
			this.ClientSize = new Size(538, 185);
			this.Controls.AddRange(new Control[] {
				this.panel1,
				this.pictureBoxLogo});
			this.Font = new Font("Tahoma", 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.Text = "About Northwind Graphics 1";
			this.Load += new EventHandler(this.AboutBox_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void AboutBox_Load(object sender, EventArgs e)
		{
			// Reads the assembly containing this class, which may differ from the host
			// application.
			Assembly assembly = Assembly.GetExecutingAssembly();
			AssemblyName assemblyName = assembly.GetName();
			this.Text = "About " + assemblyName.Name;
			labelProduct.Text = assemblyName.Name;
			labelBuild.Text = "Build " + assemblyName.Version.ToString();
		}
	}
}
