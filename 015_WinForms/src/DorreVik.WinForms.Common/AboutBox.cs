namespace DorreVik.WinForms.Common
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Reflection;
	
	internal partial class AboutBox : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxLogo;
		private System.Windows.Forms.Panel panel1;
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

		public AboutBox()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only an explicit Dispose call releases the designer components.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Changes the text in the copyright label.
		/// </summary>
		/// <param name="stringCopyright">New string to print out.</param>
		public void ChangeCopyright(string stringCopyright)
		{
			// The load handler never writes this label, so text set here before or after showing
			// remains.
			this.labelCopyright.Text = stringCopyright;
		}
	
		private void AboutBox_Load(object sender, System.EventArgs e)
		{
			// This is the assembly holding this form, not necessarily the calling application.
			Assembly  assem = Assembly.GetExecutingAssembly();
			AssemblyName assemName = assem.GetName();
			
			this.Text = "About " + assemName.Name;
			labelProduct.Text = assemName.Name;
			labelBuild.Text = "Build " + assemName.Version.ToString();
		}
	}
}
