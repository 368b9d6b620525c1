namespace DorreVik.WinForms.Common
{
	internal partial class AboutBox
	{
		#region Windows Form Designer generated code

		/// <summary>
		/// Lays out the dialog: the product, build and copyright on the right, the contact lines below them.
		/// </summary>
		private void InitializeComponent()
		{
			this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelProduct = new System.Windows.Forms.Label();
			this.labelBuild = new System.Windows.Forms.Label();
			this.labelCopyright = new System.Windows.Forms.Label();
			this.labelWeb = new System.Windows.Forms.Label();
			this.labelSupport = new System.Windows.Forms.Label();
			this.labelSales = new System.Windows.Forms.Label();
			this.labelPhone = new System.Windows.Forms.Label();
			this.labelFax = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();

			this.pictureBoxLogo.Location = new System.Drawing.Point(7, 39);
			this.pictureBoxLogo.Size = new System.Drawing.Size(233, 107);
			this.pictureBoxLogo.TabStop = false;

			this.labelProduct.Font = new System.Drawing.Font("Tahoma", 10.2F);
			this.labelProduct.SetBounds(2, 14, 293, 29);
			this.labelBuild.SetBounds(24, 46, 248, 15);
			this.labelCopyright.SetBounds(24, 68, 248, 44);
			this.labelCopyright.Text = "Copyright © 1997-2008 DorreVik Corp.\nAll Rights Reserved.";
			this.labelWeb.SetBounds(24, 120, 248, 15);
			this.labelWeb.Text = "Web: http://www.docvendor.example";
			this.labelSupport.SetBounds(11, 144, 153, 14);
			this.labelSupport.Text = "Support: support@docvendor.example";
			this.labelSales.SetBounds(186, 144, 125, 14);
			this.labelSales.Text = "Sales: sales@docvendor.example";
			this.labelPhone.SetBounds(11, 160, 153, 15);
			this.labelPhone.Text = "Telephone: 555.010.0100";
			this.labelFax.SetBounds(186, 160, 110, 15);
			this.labelFax.Text = "FAX: 555.010.0199";
			foreach (System.Windows.Forms.Label label in new System.Windows.Forms.Label[] {
				this.labelProduct, this.labelBuild, this.labelCopyright, this.labelWeb,
				this.labelSupport, this.labelSales, this.labelPhone, this.labelFax })
			{
				label.ForeColor = System.Drawing.Color.White;
				label.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
				this.panel1.Controls.Add(label);
			}

			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Size = new System.Drawing.Size(296, 185);

			this.BackColor = System.Drawing.Color.FromArgb(0, 52, 101);
			this.ClientSize = new System.Drawing.Size(538, 185);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBoxLogo);
			this.Font = new System.Drawing.Font("Tahoma", 7.8F);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutBox";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.AboutBox_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
