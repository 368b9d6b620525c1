/*
 * A modal dialog that asks for a 1-based line number and moves the SyntaxEditor's view to that
 * line. The constructor fills in the localized texts and the caret's current line. The OK handler
 * checks the entry and keeps the dialog open with a message until it gets a valid number.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor;

internal class GoToLineDialog : Form
{
    private SyntaxEditor syntaxEditor;

    private Button cancelButton;

    private Button okButton;

    private Label lineNumberLabel;

    private TextBox lineNumberTextBox;

    private Container components = null;

    public GoToLineDialog(SyntaxEditor syntaxEditor)
    {
        this.InitializeComponent();
        this.syntaxEditor = syntaxEditor;
        this.Text = AssemblyInfo.Instance.Resources.GetString("GoTo_Title");
        this.okButton.Text = AssemblyInfo.Instance.Resources.GetString("OK");
        this.cancelButton.Text = AssemblyInfo.Instance.Resources.GetString("Cancel");
        // The localized format receives the document's line count, so the label can show the valid
        // range.
        this.lineNumberLabel.Text = string.Format(AssemblyInfo.Instance.Resources.GetString("GoTo_LineNumber"), syntaxEditor.Document.Lines.Count);
        // Lines.IndexOf maps the caret offset to a zero-based line index; adding 1 shows it the
        // way users count lines.
        this.lineNumberTextBox.Text = (syntaxEditor.Document.Lines.IndexOf(syntaxEditor.Caret.Offset) + 1).ToString();
        this.lineNumberTextBox.SelectAll();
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

    /// <summary>
    /// Creates and lays out the four controls. The OK button sets no DialogResult, so the form
    /// closes only through okButton_Click.
    /// </summary>
    private void InitializeComponent()
    {
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.lineNumberLabel = new Label();
        this.lineNumberTextBox = new TextBox();
        base.SuspendLayout();
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.FlatStyle = FlatStyle.System;
        this.cancelButton.Location = new System.Drawing.Point(149, 65);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = "";
        this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.FlatStyle = FlatStyle.System;
        this.okButton.Location = new System.Drawing.Point(66, 65);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = "";
        this.okButton.Click += new EventHandler(this.okButton_Click);
        this.lineNumberLabel.AutoSize = true;
        this.lineNumberLabel.Location = new System.Drawing.Point(11, 13);
        this.lineNumberLabel.Name = "lineNumberLabel";
        this.lineNumberLabel.Size = new System.Drawing.Size(101, 13);
        this.lineNumberLabel.TabIndex = 2;
        this.lineNumberLabel.Text = "Line Number:";
        this.lineNumberTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.lineNumberTextBox.Location = new System.Drawing.Point(14, 31);
        this.lineNumberTextBox.Name = "lineNumber";
        this.lineNumberTextBox.Size = new System.Drawing.Size(203, 20);
        this.lineNumberTextBox.TabIndex = 0;
        this.lineNumberTextBox.Text = "";
        base.AcceptButton = this.okButton;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        base.CancelButton = this.cancelButton;
        base.ClientSize = new System.Drawing.Size(232, 96);
        base.Controls.Add(this.lineNumberTextBox);
        base.Controls.Add(this.lineNumberLabel);
        base.Controls.Add(this.okButton);
        base.Controls.Add(this.cancelButton);
        base.FormBorderStyle = FormBorderStyle.FixedDialog;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = "GoToForm";
        base.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Go To Line";
        base.ResumeLayout(false);
        base.PerformLayout();
    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        base.Close();
    }

    private void okButton_Click(object sender, EventArgs e)
    {
        int lineNumber;
        try
        {
            // Any parse failure (empty text, letters, a value too large for an int) is caught
            // below and reported as an invalid number.
            lineNumber = int.Parse(this.lineNumberTextBox.Text.Trim());
        }
        catch
        {
            MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("GoTo_InvalidNumber"), Application.ProductName);
            return;
        }
        if (lineNumber < 1)
        {
            MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("GoTo_InvalidNumber"), Application.ProductName);
            return;
        }
        if (lineNumber <= this.syntaxEditor.Document.Lines.Count)
        {
            this.syntaxEditor.SelectedView.GoToLine(lineNumber - 1);
            base.Close();
            return;
        }
        MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("GoTo_InvalidNumber"), Application.ProductName);
    }
}
