/*
 * A modal dialog that collects one file path. The ellipsis button opens an XML-filtered file
 * dialog and copies the chosen name into a read-only text box. OK closes the dialog with
 * DialogResult.OK only when that box holds non-blank text. Callers read GetSelectedPath after
 * ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class FilePickerForm : Form
{
	private Button buttonCancel;

	private Button buttonOK;

	private Label label1;

	private TextBox textBoxFileName;

	private Button button1;

	private OpenFileDialog openFileDialog;

	private Container components = null;

	internal string GetSelectedPath()
	{
		return this.textBoxFileName.Text;
	}

	public FilePickerForm()
	{
		this.InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	private void InitializeComponent()
	{
		this.buttonCancel = new Button();
		this.buttonOK = new Button();
		this.label1 = new Label();
		this.textBoxFileName = new TextBox();
		this.button1 = new Button();
		this.openFileDialog = new OpenFileDialog();
		base.SuspendLayout();
		this.buttonCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.FlatStyle = FlatStyle.System;
		this.buttonCancel.Location = new System.Drawing.Point(369, 65);
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.Size = new System.Drawing.Size(75, 23);
		this.buttonCancel.TabIndex = 2;
		this.buttonCancel.Text = "&Cancel";
		this.buttonCancel.Click += new EventHandler(this.OnCancelButtonClicked);
		this.buttonOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
		this.buttonOK.FlatStyle = FlatStyle.System;
		this.buttonOK.Location = new System.Drawing.Point(286, 65);
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.Size = new System.Drawing.Size(75, 23);
		this.buttonOK.TabIndex = 1;
		this.buttonOK.Text = "&OK";
		this.buttonOK.Click += new EventHandler(this.OnOKButtonClicked);
		this.label1.AutoSize = true;
		this.label1.Location = new System.Drawing.Point(11, 13);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(55, 13);
		this.label1.TabIndex = 2;
		this.label1.Text = "Source file:";
		this.textBoxFileName.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
		this.textBoxFileName.Location = new System.Drawing.Point(14, 31);
		this.textBoxFileName.Name = "textBoxFileName";
		this.textBoxFileName.ReadOnly = true;
		this.textBoxFileName.Size = new System.Drawing.Size(399, 20);
		this.textBoxFileName.TabIndex = 0;
		this.textBoxFileName.TabStop = false;
		this.button1.Location = new System.Drawing.Point(415, 29);
		this.button1.FlatStyle = FlatStyle.System;
		this.button1.Name = "button1";
		this.button1.Size = new System.Drawing.Size(24, 23);
		this.button1.TabIndex = 0;
		this.button1.Text = "...";
		this.button1.Click += new EventHandler(this.OnFileDialogButtonClicked);
		this.openFileDialog.Filter = "XML Files (*.xml)|*.xml|All Files (*.*)|*.*";
		this.openFileDialog.Title = "Select a File";
		base.AcceptButton = this.buttonOK;
		base.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		base.CancelButton = this.buttonCancel;
		base.ClientSize = new System.Drawing.Size(452, 96);
		base.Controls.Add(this.button1);
		base.Controls.Add(this.textBoxFileName);
		base.Controls.Add(this.label1);
		base.Controls.Add(this.buttonOK);
		base.Controls.Add(this.buttonCancel);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "DynamicAddOnEditorForm";
		base.StartPosition = FormStartPosition.CenterParent;
		this.Text = "Source File";
		base.ResumeLayout(false);
		base.PerformLayout();
	}

	private void OnCancelButtonClicked(object sender, EventArgs e)
	{
		base.Close();
	}

	private void OnFileDialogButtonClicked(object sender, EventArgs e)
	{
		// If the file dialog is cancelled, any earlier path stays in place.
		if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
		{
			this.textBoxFileName.Text = this.openFileDialog.FileName;
		}
	}

	private void OnOKButtonClicked(object sender, EventArgs e)
	{
		if (this.textBoxFileName.Text == null || this.textBoxFileName.Text.Trim().Length == 0)
		{
			MessageBox.Show(this, "Please specify a valid source file or click 'Cancel' to abort the operation.", "Invalid Source File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return;
		}
		// The designer gives the OK button no DialogResult, so the result is set here, only after
		// the check above passes.
		base.DialogResult = DialogResult.OK;
		base.Close();
	}
}
