using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.WinUICore.Input;


namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The <b>SyntaxEditor</b> control is a Windows Forms syntax highlighting editor which allows language declarations that use regular expressions to dictate the syntax highlighting.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget {


		/// <summary>
		/// Unlinks all <see cref="Command"/> objects previously linked to the <see cref="SyntaxEditor"/> using the <see cref="CommandLink"/> method and re-establishes the default command links.
		/// </summary>
		public virtual void ResetCommandLinks() {
			// Clear the link list
			commandLinks.Clear();

			// Link the commands with default shortcut keys
			commandLinks.AddRange(new CommandLink[]{
				new CommandLink(new InsertLineBreakCommand(), new KeyBinding(ModifierKeys.None | ModifierKeys.Shift, Keys.Enter)), 
				new CommandLink(new OpenLineAboveCommand(), new KeyBinding(ModifierKeys.Control, Keys.Enter)), 
				new CommandLink(new OpenLineBelowCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Enter)), 
				new CommandLink(new DeleteCommand(), new KeyBinding(ModifierKeys.None, Keys.Delete)), 
				new CommandLink(new DeleteLineCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.L)), 
				new CommandLink(new DeleteToNextWordCommand(), new KeyBinding(ModifierKeys.Control, Keys.Delete)), 
				new CommandLink(new BackspaceCommand(), new KeyBinding(ModifierKeys.None | ModifierKeys.Shift, Keys.Back)), 
				new CommandLink(new BackspaceToPreviousWordCommand(), new KeyBinding(ModifierKeys.Control, Keys.Back)), 
				new CommandLink(new CopyToClipboardCommand(), new KeyBinding(ModifierKeys.Control, Keys.C)), 
				new CommandLink(new CopyToClipboardCommand(), new KeyBinding(ModifierKeys.Control, Keys.Insert)), 
				new CommandLink(new CutLineToClipboardCommand(), new KeyBinding(ModifierKeys.Control, Keys.L)), 
				new CommandLink(new CutToClipboardCommand(), new KeyBinding(ModifierKeys.Control, Keys.X)), 
				new CommandLink(new CutToClipboardCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Delete)), 
				new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(ModifierKeys.Control, Keys.V)), 
				new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Insert)), 
				new CommandLink(new UndoCommand(), new KeyBinding(ModifierKeys.Control, Keys.Z)), 
				new CommandLink(new RedoCommand(), new KeyBinding(ModifierKeys.Control, Keys.Y)), 
				new CommandLink(new RedoCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Z)), 
				new CommandLink(new MoveDownCommand(), new KeyBinding(ModifierKeys.None, Keys.Down)), 
				new CommandLink(new MoveUpCommand(), new KeyBinding(ModifierKeys.None, Keys.Up)), 
				new CommandLink(new MoveLeftCommand(), new KeyBinding(ModifierKeys.None, Keys.Left)), 
				new CommandLink(new MoveRightCommand(), new KeyBinding(ModifierKeys.None, Keys.Right)), 
				new CommandLink(new MoveToPreviousWordCommand(), new KeyBinding(ModifierKeys.Control, Keys.Left)), 
				new CommandLink(new MoveToNextWordCommand(), new KeyBinding(ModifierKeys.Control, Keys.Right)), 
				new CommandLink(new MoveToLineStartCommand(), new KeyBinding(ModifierKeys.None, Keys.Home)), 
				new CommandLink(new MoveToLineEndCommand(), new KeyBinding(ModifierKeys.None, Keys.End)), 
				new CommandLink(new MoveToDocumentStartCommand(), new KeyBinding(ModifierKeys.Control, Keys.Home)), 
				new CommandLink(new MoveToDocumentEndCommand(), new KeyBinding(ModifierKeys.Control, Keys.End)), 
				new CommandLink(new MovePageUpCommand(), new KeyBinding(ModifierKeys.None, Keys.PageUp)), 
				new CommandLink(new MovePageDownCommand(), new KeyBinding(ModifierKeys.None, Keys.PageDown)), 
				new CommandLink(new MoveToVisibleTopCommand(), new KeyBinding(ModifierKeys.Control, Keys.PageUp)), 
				new CommandLink(new MoveToVisibleBottomCommand(), new KeyBinding(ModifierKeys.Control, Keys.PageDown)), 
				new CommandLink(new MoveToMatchingBracketCommand(), new KeyBinding(ModifierKeys.Control, Keys.OemCloseBrackets)), 
				new CommandLink(new ScrollDownCommand(), new KeyBinding(ModifierKeys.Control, Keys.Down)), 
				new CommandLink(new ScrollUpCommand(), new KeyBinding(ModifierKeys.Control, Keys.Up)), 
				new CommandLink(new IndentCommand(true), new KeyBinding(ModifierKeys.None, Keys.Tab)), 
				new CommandLink(new OutdentCommand(true), new KeyBinding(ModifierKeys.Shift, Keys.Tab)), 
				new CommandLink(new SelectDownCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Down)), 
				new CommandLink(new SelectUpCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Up)), 
				new CommandLink(new SelectLeftCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Left)), 
				new CommandLink(new SelectRightCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Right)), 
				new CommandLink(new SelectToPreviousWordCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Left)), 
				new CommandLink(new SelectToNextWordCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Right)), 
				new CommandLink(new SelectToLineStartCommand(), new KeyBinding(ModifierKeys.Shift, Keys.Home)), 
				new CommandLink(new SelectToLineEndCommand(), new KeyBinding(ModifierKeys.Shift, Keys.End)), 
				new CommandLink(new SelectToDocumentStartCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Home)), 
				new CommandLink(new SelectToDocumentEndCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.End)), 
				new CommandLink(new SelectPageUpCommand(), new KeyBinding(ModifierKeys.Shift, Keys.PageUp)), 
				new CommandLink(new SelectPageDownCommand(), new KeyBinding(ModifierKeys.Shift, Keys.PageDown)), 
				new CommandLink(new SelectToVisibleTopCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.PageUp)), 
				new CommandLink(new SelectToVisibleBottomCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.PageDown)), 
				new CommandLink(new SelectAllCommand(), new KeyBinding(ModifierKeys.Control, Keys.A)), 
				new CommandLink(new SelectWordCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.W)), 
				new CommandLink(new SelectToMatchingBracketCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.OemCloseBrackets)), 
				new CommandLink(new SelectBlockDownCommand(), new KeyBinding(ModifierKeys.ShiftAlt, Keys.Down)), 
				new CommandLink(new SelectBlockUpCommand(), new KeyBinding(ModifierKeys.ShiftAlt, Keys.Up)), 
				new CommandLink(new SelectBlockLeftCommand(), new KeyBinding(ModifierKeys.ShiftAlt, Keys.Left)), 
				new CommandLink(new SelectBlockRightCommand(), new KeyBinding(ModifierKeys.ShiftAlt, Keys.Right)), 
				new CommandLink(new SelectBlockToPreviousWordCommand(), new KeyBinding(ModifierKeys.ControlShiftAlt, Keys.Left)), 
				new CommandLink(new SelectBlockToNextWordCommand(), new KeyBinding(ModifierKeys.ControlShiftAlt, Keys.Right)), 
				new CommandLink(new IntelliPromptCompleteWordCommand(), new KeyBinding(ModifierKeys.Control, Keys.Space)), 
				new CommandLink(new ShowIntelliPromptParameterInfoCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.Space)), 
				new CommandLink(new ChangeCharacterCasingCommand(CharacterCasing.Upper), new KeyBinding(ModifierKeys.ControlShift, Keys.U)), 
				new CommandLink(new ChangeCharacterCasingCommand(CharacterCasing.Lower), new KeyBinding(ModifierKeys.Control, Keys.U)), 
				new CommandLink(new CodeBlockSelectionContractCommand(), new KeyBinding(ModifierKeys.Control, Keys.Subtract)), 
				new CommandLink(new CodeBlockSelectionExpandCommand(), new KeyBinding(ModifierKeys.Control, Keys.Add)), 
				new CommandLink(new CollapseSelectionCommand(), new KeyBinding(ModifierKeys.None, Keys.Escape)), 
				new CommandLink(new IncrementalSearchCommand(), new KeyBinding(ModifierKeys.Control, Keys.I)), 
				new CommandLink(new ReverseIncrementalSearchCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.I)), 
				new CommandLink(new ToggleOverwriteModeCommand(), new KeyBinding(ModifierKeys.None, Keys.Insert)), 
				new CommandLink(new TransposeCharactersCommand(), new KeyBinding(ModifierKeys.Control, Keys.T)), 
				new CommandLink(new TransposeWordsCommand(), new KeyBinding(ModifierKeys.ControlShift, Keys.T)), 
				new CommandLink(new TransposeLinesCommand(), new KeyBinding(ModifierKeys.ControlShiftAlt, Keys.T))
			});
		}


		/// <summary>
		/// Gets or sets whether to show content dividers.
		/// </summary>
		/// <value><c>true</c> if content dividers are shown; otherwise, <c>false</c>.</value>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Whether to show content dividers.")]
		public bool ContentDividersVisible {
			get { return this.contentDividersVisible; }
			set {
				// Assigning the current value again skips the update request entirely, so
				// redundant sets cost nothing.
				if (this.contentDividersVisible != value) {
					this.contentDividersVisible = value;
					// Only the Margins flag is raised for this change, so toggling dividers is
					// handled as a margin update rather than a content update.
					ApplyUpdateFlags(ChangeInfo.Margins);
				}
			}
		}


		/// <summary>
		/// Creates the <b>View</b> child objects.
		/// </summary>
		/// <returns>The <b>View</b> child objects.</returns>
		/// <remarks>
		/// Derived editors should override this method to create the appropriate views.  By default, a <see cref="EditorViewCollection"/> is returned.
		/// </remarks>
		protected override IList CreateChildren() {
			// This always creates a new EditorViewCollection bound to this editor. The cast
			// exposes it through the non-generic IList that the base class expects, and derived
			// editors replace it by overriding this method.
			return (IList)new EditorViewCollection(this);
		}


		/// <summary>
		/// Gets the collection of column guides for the editor.
		/// </summary>
		/// <value>A <see cref="ColumnGuideCollection"/> that represents the collection of column guides for the editor.</value>
		[Category("Appearance")]
		[Description("The collection of column guides for the editor.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ColumnGuideCollection ColumnGuides {
			// The collection is exposed without a setter, so callers change the guides in place
			// rather than swapping the collection.
			get { return this.columnGuides; }
		}


		/// <summary>
		/// Gets whether the <see cref="SyntaxEditor.ColumnGuides"/> property should be persisted.
		/// </summary>
		/// <returns><c>true</c> if the <b>ColumnGuides</b> property should be persisted; otherwise, <c>false</c>.</returns>
		public virtual bool ShouldSerializeColumnGuides() {
			// The designer finds this method by its name, so it must keep the ShouldSerialize
			// prefix plus the exact property name. An empty guide collection is not written out,
			// and the property has no setter. Because of its Content visibility, the designer
			// persists the individual guides rather than assigning a new collection.
			return this.ColumnGuides.Count > 0;
		}


		/// <summary>
		/// Gets or sets whether to apply background highlighting to the line that the caret is on.
		/// </summary>
		/// <value><c>true</c> if current line highlighting is visible; otherwise, <c>false</c>.</value>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Whether to apply background highlighting to the line that the caret is on.")]
		public bool CurrentLineHighlightingVisible {
			get { return this.currentLineHighlightingVisible; }
			set {
				// Setting the same value again does not request an update.
				if (this.currentLineHighlightingVisible != value) {
					this.currentLineHighlightingVisible = value;
					// Current line highlighting is drawn as part of the content. A change
					// therefore raises the Content flag, unlike the divider setting, which raises
					// Margins.
					ApplyUpdateFlags(ChangeInfo.Content);
				}
			}
		}


		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over the control.
		/// </summary>
		/// <value>The cursor that is displayed when the mouse pointer is over the control.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override Cursor Cursor {
			// A cursor set through this property takes precedence over the base value. The getter
			// consults the override field first, so the base cursor is returned only while no
			// override is stored.
			get { 
				// If the editor has an override for the cursor, use this value
				if (this.cursor != null)
					return this.cursor;
				return base.Cursor;
			}
			set {
				// This stores the override that the getter checks before falling back to the base
				// cursor.
				this.cursor = value;
				// The value is passed on to the base control as well as kept in the override
				// field, so the window shows the new cursor right away. Assigning null clears the
				// override, and the getter then falls back to whatever the base control reports.
				base.Cursor = value;
			}
		}


		/// <summary>
		/// Gets or sets whether cut/copy operations on a blank line with no selection overwrites the clipboard with the blank line.
		/// </summary>
		/// <value><c>true</c> to allow a cut/copy operation on a blank line with no selection to overwrite the clipboard with the blank line; otherwise, <c>false</c>.</value>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether cut/copy operations on a blank line with no selection overwrites the clipboard with the blank line.")]
		public bool CutCopyBlankLineWhenNoSelection {
			get { return this.cutCopyBlankLineWhenNoSelection; }
			// The DefaultValue attribute only tells the designer which value needs no
			// serialization. The field's initial value has to be true as well, or the designer
			// will mark the property as changed and persist it.
			set { this.cutCopyBlankLineWhenNoSelection = value; }
		}

	}
}
