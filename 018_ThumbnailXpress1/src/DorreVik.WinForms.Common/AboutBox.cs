using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DorreVik.WinForms.Common
{
    /// <summary>
    /// Summary description for AboutBox.
    /// </summary>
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
		private System.ComponentModel.Container components = null;

		public AboutBox()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The components container is released only on an explicit Dispose, not on the path
            // where disposing is false.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose( disposing );
        }


        /// <summary>
        /// The load handler never writes this label, so a value set here stays in place.
        /// </summary>
        public void ChangeCopyright(string stringCopyright)
        {
            labelCopyright.Text = stringCopyright;
        }

        private void AboutBox_Load(object sender, System.EventArgs e)
        {
            // GetExecutingAssembly returns the assembly holding this form's code, so the dialog
            // names that assembly rather than the program that shows it.
            System.Reflection.Assembly assembly = 
                System.Reflection.Assembly.GetExecutingAssembly();
            System.Reflection.AssemblyName assemblyName = 
                assembly.GetName();

            this.Text = "About " + assemblyName.Name;

            labelProduct.Text = assemblyName.Name;
            labelBuild.Text = "Build " + assemblyName.Version.ToString();
        }
    }
}
