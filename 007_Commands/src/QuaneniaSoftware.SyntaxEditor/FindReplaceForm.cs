/*
 * Implements a find-and-replace dialog that works on a SyntaxEditor through a FindReplaceOptions
 * object it shares with its caller. The constructor loads localized captions and then copies the
 * options into the controls with SyncFromOptions. Every action button first writes the controls
 * back into that same options object with SyncToOptions, then passes it to the editor's selected
 * view, and reports the result in message boxes. Find, Replace and closing also raise
 * StatusChanged. Closing is cancelled and the form is hidden instead, so one instance can be shown
 * again with its state intact.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor{

	/// <summary>
	/// Provides a dialog for performing Find and Replace actions.
	/// </summary>
	public class FindReplaceForm : Form{

		// Fields
		private System.Windows.Forms.CheckBox checkBoxWildcardSearch;
		/// <summary>
		/// Only used while the wildcard box is checked: index 0 maps to
		/// FindReplaceSearchType.RegularExpression and index 1 to Wildcard, and the index also
		/// chooses which tokens the insert menu offers.
		/// </summary>
		private System.Windows.Forms.ComboBox comboBoxWildcardPresets;
		private System.Windows.Forms.CheckBox checkBoxSearchBackwards;
		/// <summary>
		/// Hidden and checked by default, and not bound to the options; it only chooses which
		/// MarkAll overload runs, and nothing in this class changes its state.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxSearchSelection;
		private System.Windows.Forms.CheckBox checkBoxMatchCase;
		private System.Windows.Forms.Button buttonFind;
		private System.Windows.Forms.Button buttonReplace;
		private System.Windows.Forms.Button buttonReplaceAll;
		private System.Windows.Forms.Button buttonMarkAll;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Label labelFind;
		private System.Windows.Forms.TextBox textBoxFind;
		private System.Windows.Forms.CheckBox checkBoxMatchWholeWord;
		private System.Windows.Forms.CheckBox checkBoxSearchHiddenText;
		/// <summary>
		/// Bound to options.SearchInSelection in both sync methods, unlike the hidden
		/// checkBoxSearchSelection.
		/// </summary>
		private System.Windows.Forms.CheckBox checkBoxSearchInSelection;
		/// <summary>
		/// Enabled only while checkBoxWildcardSearch is checked; a click opens a menu of tokens to
		/// insert into the find box.
		/// </summary>
		private System.Windows.Forms.Button buttonWildcardInsert;

		/// <summary>
		/// May be null, because neither the constructor nor the property setter rejects it; each
		/// action then still syncs the options but returns before searching.
		/// </summary>
		private SyntaxEditor					         syntaxEditor					= null;

		// Member Variables
		private FindReplaceOptions           	options;        // Holds the options object that controls the search parameters.

		private System.Windows.Forms.Label labelReplaceWith;
		private System.Windows.Forms.TextBox textBoxReplaceWith;

		/// <summary>
		/// Released by Dispose only when it is non-null.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Initializes a new instance of the FindReplaceForm class.
		/// </summary>
		public FindReplaceForm(SyntaxEditor syntaxEditor, FindReplaceOptions options) {
			// Required for Windows Form Designer support
			InitializeComponent();

			// Validate parameters
			if (options == null) throw new ArgumentNullException("options");

			// Initialize
			this.syntaxEditor = syntaxEditor;
			// Each action writes the dialog's settings into this object through SyncToOptions
			// before the editor reads it.
			this.options = options;

			// Setup text
			this.Text					= AssemblyInfo.Instance.Resources.GetString("FF_Title");				// Find & Replace
			// Captions are assigned after InitializeComponent, so they replace the designer's
			// literal texts such as "&Find Next".
			this.buttonReplace.Text		= AssemblyInfo.Instance.Resources.GetString("FF_Label_Replace");				// Replace
			this.buttonReplaceAll.Text	= AssemblyInfo.Instance.Resources.GetString("FF_Label_ReplaceAll");			// Replace All
			this.buttonFind.Text		= AssemblyInfo.Instance.Resources.GetString("FF_Label_FindNext");				// Find Next
			this.labelFind.Text			= AssemblyInfo.Instance.Resources.GetString("FF_Label_Find");					// Find what
			this.buttonMarkAll.Text		= AssemblyInfo.Instance.Resources.GetString("FF_Label_MarkAll");				// Mark All
			this.checkBoxMatchCase.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_MatchCase");				// Match case
			// checkBoxSearchSelection is hidden, so of the two checkboxes given this caption, only
			// checkBoxSearchInSelection shows it.
			this.checkBoxSearchSelection.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_SearchInSelection");// Search in selection
			this.checkBoxMatchWholeWord.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_MatchWholeWord");	// Match whole word
			this.buttonCancel.Text		= AssemblyInfo.Instance.Resources.GetString("FF_Label_Cancel");				// Cancel
			this.labelReplaceWith.Text	= AssemblyInfo.Instance.Resources.GetString("FF_Label_ReplaceWith");			// Replace with
			this.checkBoxSearchBackwards.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_SearchBackwards");	// Search backwards
			this.checkBoxSearchHiddenText.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_SearchHiddenText");// Search hidden text
			this.checkBoxSearchInSelection.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_SearchInSelection");// Search in selection
			this.checkBoxWildcardSearch.Text = AssemblyInfo.Instance.Resources.GetString("FF_Label_UseWildcards");		// Use wildcards
			// The order of these two items matters: SyncFromOptions and SyncToOptions treat index
			// 0 as regular expression and index 1 as wildcard.
			this.comboBoxWildcardPresets.Items.AddRange(new object[] {AssemblyInfo.Instance.Resources.GetString("WP_Any_icon"), AssemblyInfo.Instance.Resources.GetString("WP_Start_of_word_caret")});

			// Initialize find data display
			this.comboBoxWildcardPresets.SelectedIndex = 0;
			// SelectedIndex is set to 0 first so the combo has a valid selection. SyncFromOptions
			// then changes it to 1 for Wildcard searches. Its Text and Checked assignments fire
			// TextChanged and CheckedChanged, which set the initial enabled state of the buttons
			// and the combo.
			this.SyncFromOptions();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// The component container is released only on an explicit Dispose call, not when
			// disposing is false.
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.textBoxFind = new System.Windows.Forms.TextBox();
			this.buttonFind = new System.Windows.Forms.Button();
			this.labelFind = new System.Windows.Forms.Label();
			this.checkBoxWildcardSearch = new System.Windows.Forms.CheckBox();
			this.comboBoxWildcardPresets = new System.Windows.Forms.ComboBox();
			this.checkBoxMatchCase = new System.Windows.Forms.CheckBox();
			this.checkBoxMatchWholeWord = new System.Windows.Forms.CheckBox();
			this.checkBoxSearchBackwards = new System.Windows.Forms.CheckBox();
			this.buttonReplace = new System.Windows.Forms.Button();
			this.buttonReplaceAll = new System.Windows.Forms.Button();
			this.buttonMarkAll = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.labelReplaceWith = new System.Windows.Forms.Label();
			this.textBoxReplaceWith = new System.Windows.Forms.TextBox();
			this.checkBoxSearchSelection = new System.Windows.Forms.CheckBox();
			this.checkBoxSearchInSelection = new System.Windows.Forms.CheckBox();
			this.checkBoxSearchHiddenText = new System.Windows.Forms.CheckBox();
			this.buttonWildcardInsert = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// textBoxFind
			// 
			this.textBoxFind.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.textBoxFind.Location = new System.Drawing.Point(101, 8);
			this.textBoxFind.Name = "textBoxFind";
			this.textBoxFind.Size = new System.Drawing.Size(243, 20);
			this.textBoxFind.TabIndex = 1;
			this.textBoxFind.TextChanged += new System.EventHandler(this.textBoxFind_TextChanged);
			// 
			// buttonFind
			// 
			this.buttonFind.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonFind.Enabled = false;
			this.buttonFind.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonFind.Location = new System.Drawing.Point(374, 8);
			this.buttonFind.Name = "buttonFind";
			this.buttonFind.Size = new System.Drawing.Size(75, 23);
			this.buttonFind.TabIndex = 13;
			this.buttonFind.Text = "&Find Next";
			this.buttonFind.Click += new System.EventHandler(this.buttonFind_Click);
			// 
			// labelFind
			// 
			this.labelFind.AutoSize = true;
			this.labelFind.Location = new System.Drawing.Point(8, 10);
			this.labelFind.Name = "labelFind";
			this.labelFind.Size = new System.Drawing.Size(56, 13);
			this.labelFind.TabIndex = 0;
			this.labelFind.Text = "&Find what:";
			// 
			// checkBoxWildcardSearch
			// 
			this.checkBoxWildcardSearch.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxWildcardSearch.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxWildcardSearch.Location = new System.Drawing.Point(11, 126);
			this.checkBoxWildcardSearch.Name = "checkBoxWildcardSearch";
			this.checkBoxWildcardSearch.Size = new System.Drawing.Size(58, 24);
			this.checkBoxWildcardSearch.TabIndex = 8;
			this.checkBoxWildcardSearch.Text = "Wil&dcard";
			this.checkBoxWildcardSearch.CheckedChanged += new System.EventHandler(this.checkBoxWildcardSearch_CheckedChanged);
			// 
			// comboBoxWildcardPresets
			// 
			this.comboBoxWildcardPresets.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.comboBoxWildcardPresets.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxWildcardPresets.Enabled = false;
			this.comboBoxWildcardPresets.Location = new System.Drawing.Point(58, 127);
			this.comboBoxWildcardPresets.Name = "comboBoxWildcardPresets";
			this.comboBoxWildcardPresets.Size = new System.Drawing.Size(267, 21);
			this.comboBoxWildcardPresets.TabIndex = 9;
			// 
			// checkBoxMatchCase
			// 
			this.checkBoxMatchCase.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxMatchCase.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxMatchCase.Location = new System.Drawing.Point(11, 60);
			this.checkBoxMatchCase.Name = "checkBoxMatchCase";
			this.checkBoxMatchCase.Size = new System.Drawing.Size(260, 24);
			this.checkBoxMatchCase.TabIndex = 5;
			this.checkBoxMatchCase.Text = "Match ca&se";
			// 
			// checkBoxMatchWholeWord
			// 
			this.checkBoxMatchWholeWord.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxMatchWholeWord.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxMatchWholeWord.Location = new System.Drawing.Point(11, 81);
			this.checkBoxMatchWholeWord.Name = "checkBoxMatchWholeWord";
			this.checkBoxMatchWholeWord.Size = new System.Drawing.Size(260, 24);
			this.checkBoxMatchWholeWord.TabIndex = 6;
			this.checkBoxMatchWholeWord.Text = "Match whole &word";
			// 
			// checkBoxSearchBackwards
			// 
			this.checkBoxSearchBackwards.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxSearchBackwards.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxSearchBackwards.Location = new System.Drawing.Point(11, 102);
			this.checkBoxSearchBackwards.Name = "checkBoxSearchBackwards";
			this.checkBoxSearchBackwards.Size = new System.Drawing.Size(260, 24);
			this.checkBoxSearchBackwards.TabIndex = 7;
			this.checkBoxSearchBackwards.Text = "Search &backwards";
			// 
			// buttonReplace
			// 
			this.buttonReplace.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonReplace.Enabled = false;
			this.buttonReplace.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonReplace.Location = new System.Drawing.Point(374, 34);
			this.buttonReplace.Name = "buttonReplace";
			this.buttonReplace.Size = new System.Drawing.Size(75, 23);
			this.buttonReplace.TabIndex = 14;
			this.buttonReplace.Text = "&Replace";
			this.buttonReplace.Click += new System.EventHandler(this.buttonReplace_Click);
			// 
			// buttonReplaceAll
			// 
			this.buttonReplaceAll.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonReplaceAll.Enabled = false;
			this.buttonReplaceAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonReplaceAll.Location = new System.Drawing.Point(374, 61);
			this.buttonReplaceAll.Name = "buttonReplaceAll";
			this.buttonReplaceAll.Size = new System.Drawing.Size(75, 23);
			this.buttonReplaceAll.TabIndex = 15;
			this.buttonReplaceAll.Text = "Replace &All";
			this.buttonReplaceAll.Click += new System.EventHandler(this.buttonReplaceAll_Click);
			// 
			// buttonMarkAll
			// 
			this.buttonMarkAll.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonMarkAll.Enabled = false;
			this.buttonMarkAll.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonMarkAll.Location = new System.Drawing.Point(374, 88);
			this.buttonMarkAll.Name = "buttonMarkAll";
			this.buttonMarkAll.Size = new System.Drawing.Size(75, 23);
			this.buttonMarkAll.TabIndex = 16;
			this.buttonMarkAll.Text = "&Mark All";
			this.buttonMarkAll.Click += new System.EventHandler(this.buttonMarkAll_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonCancel.Location = new System.Drawing.Point(374, 115);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(75, 23);
			this.buttonCancel.TabIndex = 17;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// labelReplaceWith
			// 
			this.labelReplaceWith.AutoSize = true;
			this.labelReplaceWith.Location = new System.Drawing.Point(8, 36);
			this.labelReplaceWith.Name = "labelReplaceWith";
			this.labelReplaceWith.Size = new System.Drawing.Size(72, 13);
			this.labelReplaceWith.TabIndex = 3;
			this.labelReplaceWith.Text = "&Replace with:";
			// 
			// textBoxReplaceWith
			// 
			this.textBoxReplaceWith.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.textBoxReplaceWith.Location = new System.Drawing.Point(101, 33);
			this.textBoxReplaceWith.Name = "textBoxReplaceWith";
			this.textBoxReplaceWith.Size = new System.Drawing.Size(265, 20);
			this.textBoxReplaceWith.TabIndex = 4;
			// 
			// checkBoxSearchSelection
			// 
			this.checkBoxSearchSelection.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxSearchSelection.Checked = true;
			this.checkBoxSearchSelection.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSearchSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxSearchSelection.Location = new System.Drawing.Point(203, 102);
			this.checkBoxSearchSelection.Name = "checkBoxSearchSelection";
			this.checkBoxSearchSelection.Size = new System.Drawing.Size(156, 24);
			this.checkBoxSearchSelection.TabIndex = 12;
			this.checkBoxSearchSelection.Text = "E&xpand searched area";
			this.checkBoxSearchSelection.Visible = false;
			// 
			// checkBoxSearchInSelection
			// 
			this.checkBoxSearchInSelection.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxSearchInSelection.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxSearchInSelection.Location = new System.Drawing.Point(203, 81);
			this.checkBoxSearchInSelection.Name = "checkBoxSearchInSelection";
			this.checkBoxSearchInSelection.Size = new System.Drawing.Size(156, 24);
			this.checkBoxSearchInSelection.TabIndex = 11;
			this.checkBoxSearchInSelection.Text = "Search in selecti&on";
			// 
			// checkBoxSearchHiddenText
			// 
			this.checkBoxSearchHiddenText.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.checkBoxSearchHiddenText.Checked = true;
			this.checkBoxSearchHiddenText.CheckState = System.Windows.Forms.CheckState.Checked;
			this.checkBoxSearchHiddenText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.checkBoxSearchHiddenText.Location = new System.Drawing.Point(203, 60);
			this.checkBoxSearchHiddenText.Name = "checkBoxSearchHiddenText";
			this.checkBoxSearchHiddenText.Size = new System.Drawing.Size(156, 24);
			this.checkBoxSearchHiddenText.TabIndex = 10;
			this.checkBoxSearchHiddenText.Text = "Search hid&den text";
			// 
			// buttonWildcardInsert
			// 
			this.buttonWildcardInsert.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
			this.buttonWildcardInsert.Enabled = false;
			this.buttonWildcardInsert.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.buttonWildcardInsert.Location = new System.Drawing.Point(347, 7);
			this.buttonWildcardInsert.Name = "buttonWildcardInsert";
			this.buttonWildcardInsert.Size = new System.Drawing.Size(20, 22);
			this.buttonWildcardInsert.TabIndex = 2;
			this.buttonWildcardInsert.Text = "?";
			this.buttonWildcardInsert.Click += new System.EventHandler(this.buttonWildcardInsert_Click);
			// 
			// FindReplaceForm
			// 
			this.AcceptButton = this.buttonFind;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(457, 156);
			this.Controls.Add(this.buttonWildcardInsert);
			this.Controls.Add(this.checkBoxSearchHiddenText);
			this.Controls.Add(this.checkBoxSearchInSelection);
			this.Controls.Add(this.checkBoxSearchSelection);
			this.Controls.Add(this.labelReplaceWith);
			this.Controls.Add(this.labelFind);
			this.Controls.Add(this.textBoxReplaceWith);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonMarkAll);
			this.Controls.Add(this.buttonReplaceAll);
			this.Controls.Add(this.buttonReplace);
			this.Controls.Add(this.checkBoxSearchBackwards);
			this.Controls.Add(this.checkBoxMatchWholeWord);
			this.Controls.Add(this.checkBoxMatchCase);
			this.Controls.Add(this.comboBoxWildcardPresets);
			this.Controls.Add(this.checkBoxWildcardSearch);
			this.Controls.Add(this.buttonFind);
			this.Controls.Add(this.textBoxFind);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FindReplaceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Find";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Event Handlers

		/// <summary>
		/// Close goes through OnClosing, which cancels it and hides the form instead of destroying
		/// it.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e) {
			// Close actions
			this.Close();
		}

		/// <summary>
		/// Syncs the options, raises a Find status, then runs one find on the editor's selected
		/// view.
		/// </summary>
		private void buttonFind_Click(object sender, System.EventArgs e) {
			FindReplaceResultSet		result;

			// Update Options
			this.SyncToOptions();

			// Validate editor
			if (syntaxEditor == null)
				return;

			// Update status
			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Find, this.options));

			// Execute the find
			try {
				result = syntaxEditor.SelectedView.FindReplace.Find(this.options);
			}
			catch (Exception ex) {
				// Any exception from the search is shown with its message and ends the handler, so
				// the result checks below never see a partial result.
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_SearchError") + " " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Handle result
			if (result.PastDocumentEnd) {
				// Reached the end
				this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.PastDocumentEnd, this.options));
			}
			// PastSearchStartOffset is checked first, so the not-found message appears whenever it
			// is true, whatever Count is; only otherwise does Count == 0 trigger the same message.
			// PastDocumentEnd is handled separately above and can combine with either message.
			if (result.PastSearchStartOffset) {
				// Passed the search start
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotFind"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else if (result.Count == 0) {
				// Nothing found
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotFind"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Unlike Find and Replace, this handler raises no StatusChanged event.
		/// </summary>
		private void buttonMarkAll_Click(object sender, System.EventArgs e) {
			FindReplaceResultSet		result;

			// Update Options
			this.SyncToOptions();

			// Validate editor
			if (syntaxEditor == null)
				return;

			// Execute the mark all (use the grammar error indicator if not checked)
			try {
				// The checked state, which is the default, uses the plain overload. The unchecked
				// state passes GrammarErrorSpanIndicator as the indicator type to mark matches
				// with.
				if (this.checkBoxSearchSelection.Checked)
					result = syntaxEditor.SelectedView.FindReplace.MarkAll(options);
				else
					result = syntaxEditor.SelectedView.FindReplace.MarkAll(options, typeof(GrammarErrorSpanIndicator));
			}
			catch (Exception ex) {
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_SearchError") + " " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Handle result
			if (result.Count == 0) {
				// Nothing found
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotFind"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Syncs the options, raises a Replace status, then replaces through the selected view.
		/// </summary>
		private void buttonReplace_Click(object sender, System.EventArgs e) {
			FindReplaceResultSet		result;

			// Update Options
			this.SyncToOptions();

			// Validate editor
			if (syntaxEditor == null)
				return;

			// Update status
			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Replace, this.options));

			// Execute the replace
			try {
				result = syntaxEditor.SelectedView.FindReplace.Replace(this.options);
			}
			catch (Exception ex) {
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_ReplaceError") + " " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Handle result
			if (result.PastDocumentEnd) {
				// Reached the end
				this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.PastDocumentEnd, this.options));
			}
			// With no remaining match, the message depends on how the search ended. If a
			// replacement happened and the search went past the document end, "cannot find" is
			// shown. Any other empty result, such as no match at all, shows "cannot replace".
			if (result.Count == 0) {
				if ((result.PastDocumentEnd) && (result.ReplaceOccurred))
					MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotFind"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				else
					// Nothing found
					MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotReplace"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		/// <summary>
		/// Replaces every match in one call and reports the count. For example, Count 3 shows "3 "
		/// followed by the FF_MSG_ReplacedOccurrences text, and Count 0 shows the not-found message
		/// instead.
		/// </summary>
		private void buttonReplaceAll_Click(object sender, System.EventArgs e) {
			FindReplaceResultSet		result;

			// Update Options
			this.SyncToOptions();

			// Validate editor
			if (syntaxEditor == null)
				return;

			// Execute the replace all
			try {
				result = syntaxEditor.SelectedView.FindReplace.ReplaceAll(options);
			}
			catch (Exception ex) {
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_ReplaceError") + " " + ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Handle result
			if (result.Count == 0) {
				// Nothing found
				MessageBox.Show(this, AssemblyInfo.Instance.Resources.GetString("FF_MSG_CannotFind"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				// Number replaced
				MessageBox.Show(this, result.Count.ToString() + " " + AssemblyInfo.Instance.Resources.GetString("FF_MSG_ReplacedOccurrences"), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Builds a new context menu on every click; the token set depends on the preset combo's
		/// current index.
		/// </summary>
		private void buttonWildcardInsert_Click(object sender, System.EventArgs e) {
			// Create the menu
			OwnerDrawContextMenu	contextMenu	= new OwnerDrawContextMenu();

			// Setup menu
			if (comboBoxWildcardPresets.SelectedIndex != 0) {
				// In each item, the last argument is the Tag holding the literal token that
				// buttonWildcardInsert_Select inserts; the first is only the localized label.
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_icon"),							-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "."));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_number_0_or_more"),					-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "*"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_one_character_in_this_set"),		-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "[abc]"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_one_character_not_in_this_set"),	-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "[^abc]"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_number_of_the_prior_characters"),	-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "@"));
			}
			else {
				// Index 0, the regular-expression preset, offers these backslash and anchor
				// tokens.
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Start_of_word_caret"),					-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, "<"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_End_of_word_angle_brace"),				-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, ">"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_End_of_line_dollar_sign"),				-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\$"));
				// A "-" caption creates a separator, which has no Tag or click handler.
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem("-"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Newline_character_backslash_n"),			-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\n"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Tab_character_backslash_t"),				-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\t"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_alphabetic_character"),				-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\a"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_alphabetic_or_numeric_character"),		-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\w"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_uppercase_character"),					-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\u"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem("-"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_lowercase_character"),					-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\l"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_punctuation_character"),					-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\p"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_printable_ASCII_character"),			-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\c"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_control_ASCII_character"),			-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\b"));
				contextMenu.MenuItems.Add(new OwnerDrawMenuItem(AssemblyInfo.Instance.Resources.GetString("WP_Any_hexadecimal_ASCII_character"),		-1, new EventHandler(this.buttonWildcardInsert_Select), Shortcut.None, @"\h"));
			}

			// Display
			contextMenu.Show(this.buttonWildcardInsert, new Point(buttonWildcardInsert.ClientRectangle.Right, buttonWildcardInsert.ClientRectangle.Top));
		}

		/// <summary>
		/// The getter returns the object the actions write into. The setter rejects null and
		/// immediately resyncs the controls, discarding any unsaved edits in the dialog.
		/// </summary>
		public FindReplaceOptions Options{
			get{
				return this.options;
			}
			set{
				// Validate options not null
				if (value == null) throw new ArgumentNullException("value");

				// Set member
				this.options = value;
				this.SyncFromOptions();
			}
		}

		/// <summary>
		/// Replaces the find box's current selection with the item's Tag text, or inserts it at the
		/// caret. For example, "foo" with the caret at the end becomes "foo[abc]" after choosing
		/// the "[abc]" item.
		/// </summary>
		private void buttonWildcardInsert_Select(object sender, System.EventArgs e) {
			// Insert presets based on text tags
			this.textBoxFind.SelectedText = ((OwnerDrawMenuItem)sender).Tag.ToString();
		}

		/// <summary>
		/// Also fires when SyncFromOptions sets Checked, so the controls follow the loaded
		/// SearchType.
		/// </summary>
		private void checkBoxWildcardSearch_CheckedChanged(object sender, System.EventArgs e) {
			// Change button sensitivity on wildcards
			this.buttonWildcardInsert.Enabled = this.checkBoxWildcardSearch.Checked;
			this.comboBoxWildcardPresets.Enabled = this.checkBoxWildcardSearch.Checked;
		}

		/// <summary>
		/// Uses the same test for all four buttons: any non-empty find text enables them, and
		/// clearing the box disables them.
		/// </summary>
		private void textBoxFind_TextChanged(object sender, System.EventArgs e) {
			// Change button sensitivity based on embedded search criteria
			this.buttonFind.Enabled = (this.textBoxFind.Text.Length > 0);
			this.buttonReplace.Enabled = this.buttonFind.Enabled;
			this.buttonReplaceAll.Enabled = (this.textBoxFind.Text.Length > 0);
			this.buttonMarkAll.Enabled = this.buttonReplaceAll.Enabled;
		}


		#endregion

		#region Form Methods/Event Handlers

		/// <summary>
		/// Event handler for the Activated event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnActivated(EventArgs e) {
			// Handle default behavior
			base.OnActivated(e);

			// Select all Find contents
			this.textBoxFind.SelectAll();
			// Selecting all the text before focusing means that typing on each activation replaces
			// the previous search text.
			this.textBoxFind.Focus();
		}

		/// <summary>
		/// Event handler for the Closing event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected override void OnClosing(CancelEventArgs e) {
			// Update status
			this.OnStatusChanged(new FindReplaceStatusChangeEventArgs(FindReplaceStatusChangeType.Ready, this.options));

			// The base handler runs first, so any Closing subscribers run before the close is
			// forcibly cancelled below.
			base.OnClosing(e);

			// Cancel close and hide
			e.Cancel = true;

			// Reactivate the owner
			if (this.Owner != null) this.Owner.Activate();

			// Hiding keeps every control and the options in place for the next Show. The Ready
			// status above is raised on every close attempt.
			this.Hide();
		}

		#endregion

		#region Action Methods

		/// <summary>
		/// Syncs the form values with the current options.
		/// </summary>
		private void SyncFromOptions() {
			// Copies every bound option into its control; the hidden checkBoxSearchSelection is
			// left alone.
			this.textBoxFind.Text = this.options.FindText;
			this.textBoxReplaceWith.Text = this.options.ReplaceText;
			this.checkBoxMatchCase.Checked = this.options.MatchCase;
			this.checkBoxMatchWholeWord.Checked = this.options.MatchWholeWord;
			this.checkBoxSearchBackwards.Checked = this.options.SearchUp;
			this.checkBoxSearchHiddenText.Checked = this.options.SearchHiddenText;
			this.checkBoxSearchInSelection.Checked = this.options.SearchInSelection;
			// Normal clears the wildcard box and any other type checks it. Only Wildcard selects
			// index 1, so RegularExpression loads as checked with index 0, which SyncToOptions
			// maps back to RegularExpression.
			this.checkBoxWildcardSearch.Checked = (this.options.SearchType != FindReplaceSearchType.Normal);
			this.comboBoxWildcardPresets.SelectedIndex = (this.options.SearchType == FindReplaceSearchType.Wildcard ? 1 : 0);
		}

		/// <summary>
		/// Syncs the current options with the form values.
		/// </summary>
		private void SyncToOptions() {
			// Store members
			this.options.FindText = this.textBoxFind.Text;
			// Overwrites every bound option from the controls, including empty strings from the
			// text boxes.
			this.options.ReplaceText = this.textBoxReplaceWith.Text;
			this.options.MatchCase = this.checkBoxMatchCase.Checked;
			this.options.MatchWholeWord = this.checkBoxMatchWholeWord.Checked;
			this.options.SearchHiddenText = this.checkBoxSearchHiddenText.Checked;
			this.options.SearchInSelection = this.checkBoxSearchInSelection.Checked;
			this.options.SearchUp = this.checkBoxSearchBackwards.Checked;
			// For example, unchecked gives Normal whatever the combo shows; checked with index 0
			// gives RegularExpression; checked with index 1 gives Wildcard.
			this.options.SearchType = (!this.checkBoxWildcardSearch.Checked) ? FindReplaceSearchType.Normal : ((this.comboBoxWildcardPresets.SelectedIndex == 0) ? FindReplaceSearchType.RegularExpression : FindReplaceSearchType.Wildcard);
		}

		#endregion

		#region Event Definitions and Delegates

		// StatusChanged
		/// <summary>
		/// Occurs when there is a status change.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when there is a status change.")]
		public event FindReplaceStatusChangeEventHandler StatusChanged;

		/// <summary>
		/// Raises the <see cref="StatusChanged"/> event.
		/// </summary>
		/// <param name="e">An <see cref="FindReplaceStatusChangeEventArgs"/> that contains event data.</param>
		protected virtual void OnStatusChanged(FindReplaceStatusChangeEventArgs e) {
			// Fire event
			if (this.StatusChanged != null)
				this.StatusChanged(this, e);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the syntax editor.
		/// </summary>
		/// <value>The syntax editor.</value>
		public SyntaxEditor SyntaxEditor {
			// Actions read this field at click time, so a new editor takes effect on the next
			// button press.
			get {
				return syntaxEditor;
			}
			set {
				// No resync or null check happens here; setting null makes every action return
				// early after syncing the options.
				syntaxEditor = value;
			}
		}

		#endregion
	}

}
