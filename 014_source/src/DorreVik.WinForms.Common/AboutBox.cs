#region Namespaces

using System;
using System.Resources;
using System.Reflection;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace DorreVik.WinForms.Common
{
	#region AboutBox class

	/// <summary>
	/// Summary description for AboutBox.
	/// </summary>
	internal class AboutBox : System.Windows.Forms.Form
	{
		#region Private/Internal Members

		private PictureBox pictureBoxLogo;
		private Panel panel1;
		private System.Windows.Forms.Label labelFax;
		private System.Windows.Forms.Label labelPhone;
		private System.Windows.Forms.Label labelSales;
		private System.Windows.Forms.Label labelSupport;
		private System.Windows.Forms.Label labelBuild;
		private System.Windows.Forms.Label labelWeb;
		private System.Windows.Forms.Label labelCopyright;
		private System.Windows.Forms.Label labelProduct;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructor

		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#endregion


		#region Dispose method

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// InitializeComponent never assigns components, so it stays null here unless other
				// code sets it.
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#endregion

		#region It.ChangeCopyright() method

		/// <summary>
		/// It.ChangeCopyright()
		/// This method sets the private member, labelCopyright, to the Text property 
		/// of the message string passed-in
		/// </summary>
		/// <param name="stringCopyright"> A string holding the phrase to be displayed </param>
		public void ChangeCopyright( string stringCopyright )
		{this.labelCopyright.Text = stringCopyright;}
		#endregion

		#region Visual Stuff
		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AboutBox));
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelFax = new System.Windows.Forms.Label();
			this.labelPhone = new System.Windows.Forms.Label();
			this.labelSales = new System.Windows.Forms.Label();
			this.labelSupport = new System.Windows.Forms.Label();
			this.labelBuild = new System.Windows.Forms.Label();
			this.labelWeb = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelProduct = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// pictureBoxLogo
			// 
			this.pictureBoxLogo.BackColor = System.Drawing.Color.Transparent;
			this.pictureBoxLogo.Image = ((System.Drawing.Bitmap)(resources.GetObject("pictureBoxLogo.Image")));
			this.pictureBoxLogo.Location = new System.Drawing.Point(7, 39);
			this.pictureBoxLogo.Name = "pictureBoxLogo";
			this.pictureBoxLogo.Size = new System.Drawing.Size(233, 107);
			this.pictureBoxLogo.TabIndex = 0;
			this.pictureBoxLogo.TabStop = false;
			// 
			// panel1
			// 
			this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.labelFax,
																				 this.labelPhone,
																				 this.labelSales,
																				 this.labelSupport,
																				 this.labelBuild,
																				 this.labelWeb,
																				 this.labelCopyright,
																				 this.labelProduct});
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(242, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(296, 185);
			this.panel1.TabIndex = 1;
			// 
			// labelFax
			// 
			this.labelFax.ForeColor = System.Drawing.Color.White;
			this.labelFax.Location = new System.Drawing.Point(186, 160);
			this.labelFax.Name = "labelFax";
			this.labelFax.Size = new System.Drawing.Size(110, 15);
			this.labelFax.TabIndex = 16;
			this.labelFax.Text = "FAX: 555.010.0100";
			this.labelFax.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelPhone
			// 
			this.labelPhone.ForeColor = System.Drawing.Color.White;
			this.labelPhone.Location = new System.Drawing.Point(11, 160);
			this.labelPhone.Name = "labelPhone";
			this.labelPhone.Size = new System.Drawing.Size(153, 15);
			this.labelPhone.TabIndex = 15;
			this.labelPhone.Text = "Telephone: 555.010.0199";
			this.labelPhone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSales
			// 
			this.labelSales.ForeColor = System.Drawing.Color.White;
			this.labelSales.Location = new System.Drawing.Point(186, 144);
			this.labelSales.Name = "labelSales";
			this.labelSales.Size = new System.Drawing.Size(125, 14);
			this.labelSales.TabIndex = 14;
			this.labelSales.Text = "Sales: sales@vendor.example";
			this.labelSales.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelSupport
			// 
			this.labelSupport.ForeColor = System.Drawing.Color.White;
			this.labelSupport.Location = new System.Drawing.Point(11, 144);
			this.labelSupport.Name = "labelSupport";
			this.labelSupport.Size = new System.Drawing.Size(153, 14);
			this.labelSupport.TabIndex = 13;
			this.labelSupport.Text = "Support: support@vendor.example";
			this.labelSupport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBuild
			// 
			this.labelBuild.ForeColor = System.Drawing.Color.White;
			this.labelBuild.Location = new System.Drawing.Point(24, 46);
			this.labelBuild.Name = "labelBuild";
			this.labelBuild.Size = new System.Drawing.Size(248, 15);
			this.labelBuild.TabIndex = 12;
			this.labelBuild.Text = "Build 1.0.0.0";
			this.labelBuild.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelWeb
			// 
			this.labelWeb.ForeColor = System.Drawing.Color.White;
			this.labelWeb.Location = new System.Drawing.Point(24, 120);
			this.labelWeb.Name = "labelWeb";
			this.labelWeb.Size = new System.Drawing.Size(248, 15);
			this.labelWeb.TabIndex = 11;
			this.labelWeb.Text = "Web: http://www.vendor.example";
			this.labelWeb.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelCopyright
			// 
			this.labelCopyright.ForeColor = System.Drawing.Color.White;
			this.labelCopyright.Location = new System.Drawing.Point(24, 68);
			this.labelCopyright.Name = "labelCopyright";
			this.labelCopyright.Size = new System.Drawing.Size(248, 44);
			this.labelCopyright.TabIndex = 10;
			this.labelCopyright.Text = "Copyright © 1997-2008 Sample Vendor Corp.\nAll Rights Reserved.";
			this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// labelProduct
			// 
			this.labelProduct.Font = new System.Drawing.Font("Tahoma", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelProduct.ForeColor = System.Drawing.Color.White;
			this.labelProduct.Location = new System.Drawing.Point(2, 14);
			this.labelProduct.Name = "labelProduct";
			this.labelProduct.Size = new System.Drawing.Size(293, 29);
			this.labelProduct.TabIndex = 9;
			this.labelProduct.Text = "Sample Vendor 1";
			this.labelProduct.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// AboutBox
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(0, 52, 101);
			this.ClientSize = new System.Drawing.Size(538, 185);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.panel1,
																		   this.pictureBoxLogo});
			this.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.Text = "About Sample Vendor 1";
			this.Load += new System.EventHandler(this.AboutBox_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion


		#region Nonvisual Stuff
		#region AboutBox_Load Event

		void AboutBox_Load(object sender, EventArgs e)
		{
			//
			// Get Info from assembly for Label fileds
			//
			Assembly eventAssembly = Assembly.GetExecutingAssembly();
			// GetExecutingAssembly returns the assembly that contains AboutBox, which is this
			// common library rather than the application that shows the dialog.
			AssemblyName eventAssemblyName = eventAssembly.GetName();

			this.Text = "About " + eventAssemblyName.Name;
			this.labelProduct.Text = eventAssemblyName.Name;

			this.labelBuild.Text = "Build " + eventAssemblyName.Version.ToString();
		}
		#endregion
		#endregion

	} 
	#endregion
}
