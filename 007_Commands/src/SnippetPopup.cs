using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

/// <summary>
/// Represents the popup that lets the user pick a code snippet to insert: a label and a list of the folders and code
/// snippets of a folder; a folder opens in the list, a code snippet is activated.
/// </summary>
internal class SnippetPopup : PopupControl
{
    private IntelliPrompt intelliPrompt;
    private CodeSnippetTypes type;
    private Label label;
    private ListBox listBox;
    private string labelText;

    /// <summary>Initializes a new instance of the SnippetPopup class.</summary>
    /// <param name="intelliPrompt">The owner <see cref="IntelliPrompt"/>.</param>
    /// <param name="labelText">The text of the label.</param>
    /// <param name="folder">The <see cref="CodeSnippetFolder"/> whose items are shown.</param>
    /// <param name="type">The <see cref="CodeSnippetTypes"/> of the code snippets that are shown.</param>
    internal SnippetPopup(IntelliPrompt intelliPrompt, string labelText, CodeSnippetFolder folder, CodeSnippetTypes type)
    {
        this.intelliPrompt = intelliPrompt;
        this.labelText = labelText;
        this.type = type;
        base.DropShadowEnabled = intelliPrompt.DropShadowEnabled;
        this.Font = SystemInformation.MenuFont;
        // The size is fixed. The label takes the top strip and the list fills the rest.
        this.Size = new Size(240, 160);

        this.label = new Label();
        this.label.Dock = DockStyle.Top;
        this.label.AutoSize = true;
        this.label.BackColor = SystemColors.Info;
        this.listBox = new ListBox();
        this.listBox.Dock = DockStyle.Fill;
        // With IntegralHeight off, the list fills the docked area exactly instead of snapping to
        // whole rows.
        this.listBox.IntegralHeight = false;
        this.listBox.DoubleClick += new EventHandler(this.OnListBoxDoubleClick);
        this.listBox.KeyDown += new KeyEventHandler(this.OnListBoxKeyDown);
        // The Fill list is added before the Top label because WinForms docks the last-added
        // control first. The label claims the top strip, and the list fills what is left; in the
        // other order the list would lie under the label.
        this.Controls.Add(this.listBox);
        this.Controls.Add(this.label);
        this.ShowFolder(folder);
    }

    /// <summary>Shows the items of a folder.</summary>
    private void ShowFolder(CodeSnippetFolder folder)
    {
        // A folder with a null Name shows only labelText.
        this.label.Text = this.labelText + (folder.Name != null ? " " + folder.Name : "");
        this.listBox.Items.Clear();
        foreach (CodeSnippetFolder childFolder in folder.ChildFolders)
        {
            // Folders come before code snippets. A folder is listed only if HasCodeSnippetsOfType
            // reports snippets of the type, so folders that would show nothing are left out.
            if (childFolder.HasCodeSnippetsOfType(this.type, true))
                this.listBox.Items.Add(new Item(childFolder.Name, childFolder));
        }
        foreach (CodeSnippet codeSnippet in folder.CodeSnippets)
        {
            // A snippet must carry every flag in type. If type holds two flags, a snippet with
            // only one of them is left out.
            if ((codeSnippet.SnippetTypes & this.type) == this.type)
                this.listBox.Items.Add(new Item(codeSnippet.Title, codeSnippet));
        }
        // The first item is preselected so Enter or Tab works at once. An empty list leaves
        // nothing selected, and ChooseSelectedItem then does nothing.
        if (this.listBox.Items.Count > 0)
            this.listBox.SelectedIndex = 0;
    }

    /// <summary>Opens the selected folder or activates the selected code snippet.</summary>
    private void ChooseSelectedItem()
    {
        Item item = this.listBox.SelectedItem as Item;
        if (item == null)
            return;
        if (item.Value is CodeSnippetFolder)
            this.ShowFolder((CodeSnippetFolder)item.Value);
        else
        {
            // The popup is hidden and focus is returned before activation, so the snippet is
            // activated with the editor focused.
            this.HidePopup();
            this.intelliPrompt.SyntaxEditor.Focus();
            this.intelliPrompt.CodeSnippets.Activate((CodeSnippet)item.Value);
        }
    }

    private void OnListBoxDoubleClick(object sender, EventArgs e)
    {
        this.ChooseSelectedItem();
    }

    private void OnListBoxKeyDown(object sender, KeyEventArgs e)
    {
        switch (e.KeyCode)
        {
            case Keys.Enter:
            // Tab acts like Enter. Handled keeps the key from the list's own handling.
            case Keys.Tab:
                this.ChooseSelectedItem();
                e.Handled = true;
                break;
            case Keys.Escape:
                this.HidePopup();
                this.intelliPrompt.SyntaxEditor.Focus();
                e.Handled = true;
                break;
        }
    }

    /// <summary>Represents an item of the list.</summary>
    private class Item
    {
        internal string Text;
        internal object Value;

        internal Item(string text, object value)
        {
            this.Text = text;
            this.Value = value;
        }

        /// <summary>
        /// The ListBox displays items through ToString.
        /// </summary>
        public override string ToString()
        {
            return this.Text;
        }
    }
}
