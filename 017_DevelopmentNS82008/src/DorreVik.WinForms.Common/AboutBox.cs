#region Using

using System;
using System.Reflection;
using System.Windows.Forms;


#endregion

namespace DorreVik.WinForms.Common
{
	internal partial class AboutBox : Form
	{
		#region Fields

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
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		public AboutBox()
		{
			this.InitializeComponent();
		}

		#endregion

		#region Operations

		protected override void Dispose(bool disposing)
		{
			// Only release the designer's components when disposing explicitly; on the finalizer
			// path managed objects are left alone.
			if (disposing)
				if (this.components != null)
					this.components.Dispose();

			base.Dispose(disposing);
		}

		public void ChangeCopyright(string stringCopyright)
		{
			this.labelCopyright.Text = stringCopyright;
		}

		private void AboutBox_Load(object sender, EventArgs e)
		{
			// GetExecutingAssembly returns the assembly containing this code, so the name and
			// version come from this library rather than the host application.
			Assembly _assembly = Assembly.GetExecutingAssembly();
			AssemblyName _assemblyName = _assembly.GetName();

			this.Text = "About " + _assemblyName.Name;

			this.labelProduct.Text = _assemblyName.Name;
			
			this.labelBuild.Text = "Build " + _assemblyName.Version.ToString();
		}

		#endregion
	}
}
