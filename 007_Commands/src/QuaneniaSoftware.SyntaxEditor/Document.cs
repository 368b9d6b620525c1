using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor.Addons.PlainText;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using QuaneniaSoftware.WinUICore;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a document loaded in the editor.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.GenericExpandableNullableObjectConverter))]
	public partial class Document: DisposableObject, ISemanticParseDataTarget
	{

		// Fields
		private bool autoCaseCorrectEnabled = false;
		private bool autoCaseCorrectOnlyOnModification = false;
		private CharacterCasing autoCharacterCasing = CharacterCasing.Normal;
		private bool autoConvertTabsToSpaces;
		private int autoLineNumberingBase = 1;
		private bool autoTrimTrailingWhitespaceOnPaste;
		private bool autoTrimTrailingWhitespaceOnTextReplacement;
		private TextRange cachedDirtyTextRange = TextRange.Deleted;
		private bool deletedTokenTrackingEnabled;
		private DocumentLineCollection documentLines;
		private string filename;
		private DocumentFindReplace findReplace;
		private string footerText;
		private string guid;
		private string headerText;
		private bool lexicalParsingEnabled = true;
		private bool lineModificationMarkingEnabled = false;
		private TextRange lastModificationTextRange = TextRange.Deleted;
		private bool multiline = true;
		private SyntaxLanguage mySyntaxLanguage;
		private object languageData;
		private DocumentLineIndicatorCollection myLineIndicators;
		private bool modified;
		private bool readOnly;
		private Outlining outlining;
		private byte parsingSuspendCount;
		private SpanIndicatorLayerCollection spanIndicatorLayers;
		private int tabSize = 4;
		private ISemanticParseData semanticParseData;
		private bool semanticParsingEnabled = true;
		private StringBuilder sourceStringBuilder;
		private int stringBuilderLength;
		private object tag;
		private TokenCollection tokens;
		private UndoRedo undoRedo;
		private DocumentModificationEventHandler eventAutomaticOutliningComplete;
		private System.EventHandler eventFilenameChanged;
		private IndicatorEventHandler eventIndicatorAdded;
		private IndicatorEventHandler eventIndicatorRemoved;
		private IndicatorEventHandler eventIndicatorResized;
		private EventHandler eventModifiedChanged;
		private EventHandler eventMultilineChanged;
		private EventHandler eventOutliningModeChanged;
		private OutliningNodeEventHandler eventOutliningNodeExpandedChanged;
		private DocumentModificationEventHandler eventPreTextChanged;
		private DocumentModificationEventHandler eventPreTextChanging;
		private EventHandler eventSemanticParseDataChanged;
		private SyntaxLanguageEventHandler eventSyntaxLanguageChanged;
		private SyntaxLanguageEventHandler eventSyntaxLanguageLoaded;
		private SyntaxLanguageEventHandler eventSyntaxLanguageLoading;
		private DocumentModificationEventHandler eventTextChanged;
		private DocumentModificationEventHandler eventTextChanging;
		private UndoRedoStateChangedEventHandler eventUndoRedoStateChanged;
		private UserInterfaceCommandEventHandler eventUserInterfaceCommand;

		private object mySyncRoot = new object();
		private bool ParseDocumentWhenSettingLanguage;

		/// <summary>
		/// Raised after automatic outlining is performed on the document.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after automatic outlining is performed on the document.")
		]
		public event DocumentModificationEventHandler AutomaticOutliningComplete
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventAutomaticOutliningComplete += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventAutomaticOutliningComplete -= value;
			}
		}

		/// <summary>
		/// Occurs after the value of the <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Filename" /> property has changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the value of the Filename property has changed.")
		]
		public event EventHandler FilenameChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventFilenameChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventFilenameChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is added to the current document.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs when an indicator is added to the current document.")
		]
		public event IndicatorEventHandler IndicatorAdded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventIndicatorAdded += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventIndicatorAdded -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is removed from the current document.
		/// </summary>
		[
		Category("Action"),
		Description("Occurs when an indicator is removed from the current document.")
		]
		public event IndicatorEventHandler IndicatorRemoved
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventIndicatorRemoved += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventIndicatorRemoved -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is resized.
		/// </summary>
		[
		Category("Action"),
		Description("Occurs when an indicator is resized.")
		]
		public event IndicatorEventHandler IndicatorResized
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventIndicatorResized += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventIndicatorResized -= value;
			}
		}

		/// <summary>
		/// Occurs after the value of the <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Modified" /> property has changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the value of the Modified property has changed.")
		]
		public event EventHandler ModifiedChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventModifiedChanged = (EventHandler)Delegate.Combine(this.eventModifiedChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventModifiedChanged = (EventHandler)Delegate.Remove(this.eventModifiedChanged, value);
			}
		}

		/// <summary>
		/// Occurs after the value of the <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Multiline" /> property has changed.
		/// </summary>
		[
		Category("Action"),
		Description("Occurs after the value of the Multiline property has changed.")
		]
		public event EventHandler MultilineChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventMultilineChanged = (EventHandler)Delegate.Combine(this.eventMultilineChanged, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventMultilineChanged = (EventHandler)Delegate.Remove(this.eventMultilineChanged, value);
			}
		}

		/// <summary>
		/// Occurs after the value of the <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Outlining.Mode" /> property has changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the value of the Outlining.Mode property has changed.")
		]
		public event EventHandler OutliningModeChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventOutliningModeChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventOutliningModeChanged -= value;
			}
		}

		/// <summary>
		/// Occurs after an outlining node's expanded state is changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after an outlining node's expanded state is changed.")
		]
		public event OutliningNodeEventHandler OutliningNodeExpandedChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventOutliningNodeExpandedChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventOutliningNodeExpandedChanged -= value;
			}
		}

		/// <summary>
		/// Occurs after the document's text is changed, but before the <see cref="E:QuaneniaSoftware.SyntaxEditor.Document.TextChanged" /> event occurs.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the document's text is changed, but before the TextChanged event occurs.")
		]
		internal event DocumentModificationEventHandler PreTextChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventPreTextChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventPreTextChanged -= value;
			}
		}

		/// <summary>
		/// Occurs before the document's text is changed, allowing for the change to be cancelled.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs before the document's text is changed, allowing for the change to be cancelled.")
		]
		public event DocumentModificationEventHandler PreTextChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventPreTextChanging += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventPreTextChanging -= value;
			}
		}

		/// <summary>
		/// Raised after the SemanticParseData property has changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the value of the SemanticParseData property has changed.")
		]
		public event System.EventHandler SemanticParseDataChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventSemanticParseDataChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventSemanticParseDataChanged -= value;
			}
		}

		/// <summary>
		/// Occurs after settings on the current SyntaxLanguage are changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after settings on the current SyntaxLanguage are changed.")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventSyntaxLanguageChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventSyntaxLanguageChanged -= value;
			}
		}

		/// <summary>
		/// Occurs after a SyntaxLanguage is finished loading.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after a SyntaxLanguage is finished loading.")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoaded
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventSyntaxLanguageLoaded += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventSyntaxLanguageLoaded -= value;
			}
		}

		/// <summary>
		/// Occurs before a SyntaxLanguage is about to load.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs before a SyntaxLanguage is about to load.")
		]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoading
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventSyntaxLanguageLoading += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventSyntaxLanguageLoading -= value;
			}
		}

		/// <summary>
		/// Occurs after the document's text is changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the document's text is changed.")
		]
		public event DocumentModificationEventHandler TextChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventTextChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventTextChanged -= value;
			}
		}

		/// <summary>
		/// Occurs before the document's text is changed.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs before the document's text is changed.")
		]
		public event DocumentModificationEventHandler TextChanging
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventTextChanging += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventTextChanging -= value;
			}
		}

		/// <summary>
		/// Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
		/// </summary>
		[
		Category("Action"), 
		Description("Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.")
		]
		public event UndoRedoStateChangedEventHandler UndoRedoStateChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventUndoRedoStateChanged += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventUndoRedoStateChanged -= value;
			}
		}

		/// <summary>
		/// Occurs when a user interface command should be executed.
		/// </summary>
		[
		Category("Action"),
		Description("Occurs when a user interface command should be executed.")
		]
		internal event UserInterfaceCommandEventHandler UserInterfaceCommand
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.eventUserInterfaceCommand += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.eventUserInterfaceCommand -= value;
			}
		}

		/// <summary>
		/// Initializes a new instance of the Document class.
		/// </summary>
		public Document()
			: base()
		{
			this.ResetLanguage();
			this.sourceStringBuilder = new StringBuilder();
			this.documentLines = new DocumentLineCollection(this);
			this.undoRedo = new UndoRedo(this);
			this.myLineIndicators = new DocumentLineIndicatorCollection(this);
			this.outlining = new Outlining(this);
			this.spanIndicatorLayers = new SpanIndicatorLayerCollection(this);
			this.tokens = new TokenCollection(this);
			this.findReplace = new DocumentFindReplace(this);
			this.guid = System.Guid.NewGuid().ToString();
			
			ParseDocumentWhenSettingLanguage = true;
		}



		/// <summary>
		/// Notifies the target that a semantic parse operation is complete.
		/// </summary>
		/// <param name="request">The request containing the results of the semantic parse operation.</param>
		void ISemanticParseDataTarget.NotifySemanticParseComplete(SemanticParserServiceRequest request)
		{
			if (this.IsDisposed)
				return;
			this.SafeSetSemanticParseData(request.SemanticParseData, request.ParseTextRange, 
				((request.Flags & SemanticParseFlags.ProgrammaticTextReplacement) == SemanticParseFlags.ProgrammaticTextReplacement), 
				request.SyncRoot);
			return;
		}



		/// <summary>
		/// Handles the Changed event of the SyntaxLanguage object.
		/// </summary>
		/// <param name="sender">The object raising the event.</param>
		/// <param name="e">A SyntaxLanguageEventArgs that contains the event data.</param>
		private void mySyntaxLanguage_Changed(object sender, SyntaxLanguageEventArgs e)
		{

			this.OnSyntaxLanguageChanged(e);
			this.Reparse();
		}

		/// <summary>
		/// Attempts a document modification.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The initial offset.</param>
		/// <param name="deleteLength">The length of text being deleted.</param>
		/// <param name="insertedText">The text being inserted.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <param name="source">The source of the modification.</param>
		/// <returns><c>true</c> if the modification was allowed; otherwise, <c>false</c> if the change was cancelled.</returns>
		internal bool ModifyText(DocumentModificationType type, int offset, int deleteLength, string insertedText, DocumentModificationOptions options, WeakReference source)
		{

			if (((options & DocumentModificationOptions.CheckReadOnly) == DocumentModificationOptions.CheckReadOnly) && (this.IsTextRangeReadOnly(new TextRange(offset, offset + deleteLength))))
				return false;

			DocumentModification modification = new DocumentModification(
				this,
				type,
				offset,
				this.GetSubstring(offset, deleteLength, LineTerminator.Newline),
				insertedText,
				((options & DocumentModificationOptions.RetainSelection) == DocumentModificationOptions.RetainSelection ? DocumentModificationFlags.RetainSelection : DocumentModificationFlags.None));

			modification.Source = source;
			return this.fnModify(modification, false);

		}

		/// <summary>
		/// Ensures that the specified text range is visible by expanding any collapsed outlining nodes.
		/// </summary>
		/// <param name="textRange">The text range to make visible.</param>
		internal void EnsureTextRangeVisible(TextRange textRange)
		{
			this.outlining.EnsureVisible(textRange);
		}

		/// <summary>
		/// Gets whether the specified text range is visible.
		/// </summary>
		/// <param name="textRange">The text range to check.</param>
		/// <returns><c>true</c> if the text range is visible; otherwise, <c>false</c>.</returns>
		private bool IsTextRangeVisible(TextRange textRange)
		{
			return this.outlining.IsRangeVisible(textRange);
		}

		/// <summary>
		/// Gets the text range of the last modification.
		/// </summary>
		internal TextRange LastModificationTextRange
		{
			get
			{
				return this.lastModificationTextRange;
			}
		}



		/// <summary>
		/// Called when the AutomaticOutliningComplete event is fired.
		/// </summary>
		/// <param name="e">A DocumentModificationEventArgs that contains the event data.</param>
		protected void OnAutomaticOutliningComplete(DocumentModificationEventArgs e)
		{
			if (this.eventAutomaticOutliningComplete != null)
				this.eventAutomaticOutliningComplete(this, e);
		}

		/// <summary>
		/// Called when the FilenameChanged event is fired.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnFilenameChanged(EventArgs e)
		{
			if (this.eventFilenameChanged != null)
				this.eventFilenameChanged(this, e);
		}

		/// <summary>
		/// Called when the IndicatorAdded event is fired.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected internal virtual void OnIndicatorAdded(IndicatorEventArgs e)
		{
			if (this.eventIndicatorAdded != null)
				this.eventIndicatorAdded(this, e);
		}

		/// <summary>
		/// Called when the IndicatorRemoved event is fired.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected internal virtual void OnIndicatorRemoved(IndicatorEventArgs e)
		{
			if (this.eventIndicatorRemoved != null)
				this.eventIndicatorRemoved(this, e);
		}

		/// <summary>
		/// Called when the IndicatorResized event is fired.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected internal virtual void OnIndicatorResized(IndicatorEventArgs e)
		{
			if (this.eventIndicatorResized != null)
				this.eventIndicatorResized(this, e);
		}

		/// <summary>
		/// Called when the ModifiedChanged event is fired.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnModifiedChanged(EventArgs e)
		{
			if (this.eventModifiedChanged != null)
				this.eventModifiedChanged(this, e);
		}

		/// <summary>
		/// Called when the MultilineChanged event is fired.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnMultilineChanged(EventArgs e)
		{
			if (this.eventMultilineChanged != null)
				this.eventMultilineChanged(this, e);
		}

		/// <summary>
		/// Called when the OutliningModeChanged event is fired.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected internal virtual void OnOutliningModeChanged(EventArgs e)
		{
			if (this.eventOutliningModeChanged != null)
				this.eventOutliningModeChanged(this, e);
		}

		/// <summary>
		/// Called when the OutliningNodeExpandedChanged event is fired.
		/// </summary>
		/// <param name="e">An OutliningNodeEventArgs that contains the event data.</param>
		protected internal virtual void OnOutliningNodeExpandedChanged(OutliningNodeEventArgs e)
		{
			if (this.eventOutliningNodeExpandedChanged != null)
				this.eventOutliningNodeExpandedChanged(this, e);
		}

		/// <summary>
		/// Called when the OnPreTextChanged event is fired.
		/// </summary>
		/// <param name="e">An DocumentModificationEventArgs that contains the event data.</param>
		private void OnPreTextChanged(DocumentModificationEventArgs e)
		{
			// Raise the event
			if (this.eventPreTextChanged != null)
				this.eventPreTextChanged(this, e);
		}

		/// <summary>
		/// Called when the PreTextChanging event is fired.
		/// </summary>
		/// <param name="e">An DocumentModificationEventArgs that contains the event data.</param>
		private void OnPreTextChanging(DocumentModificationEventArgs e)
		{
			// Raise the event
			if (this.eventPreTextChanging != null)
				this.eventPreTextChanging(this, e);
		}

		/// <summary>
		/// Called when the SemanticParseDataChanged event is fired.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnSemanticParseDataChanged(System.EventArgs e)
		{
			if (this.eventSemanticParseDataChanged != null)
				this.eventSemanticParseDataChanged(this, e);
		}

		/// <summary>
		/// Called when the SyntaxLanguageChanged event is fired.
		/// </summary>
		/// <param name="e">An SyntaxLanguageEventArgs that contains the event data.</param>
		protected virtual void OnSyntaxLanguageChanged(SyntaxLanguageEventArgs e)
		{
			if (this.eventSyntaxLanguageChanged != null)
				this.eventSyntaxLanguageChanged(this, e);
		}

		/// <summary>
		/// Called when the SyntaxLanguageLoaded event is fired.
		/// </summary>
		/// <param name="e">An SyntaxLanguageEventArgs that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoaded(SyntaxLanguageEventArgs e)
		{
			if (this.eventSyntaxLanguageLoaded != null)
				this.eventSyntaxLanguageLoaded(this, e);
		}

		/// <summary>
		/// Called when the SyntaxLanguageLoading event is fired.
		/// </summary>
		/// <param name="e">An SyntaxLanguageEventArgs that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoading(SyntaxLanguageEventArgs e)
		{
			if (this.eventSyntaxLanguageLoading != null)
				this.eventSyntaxLanguageLoading(this, e);
		}

		/// <summary>
		/// Called when the TextChanged event is fired.
		/// </summary>
		/// <param name="e">An DocumentModificationEventArgs that contains the event data.</param>
		protected virtual void OnTextChanged(DocumentModificationEventArgs e)
		{
			if (this.eventTextChanged != null)
				this.eventTextChanged(this, e);
		}

		/// <summary>
		/// Called when the TextChanging event is fired.
		/// </summary>
		/// <param name="e">An DocumentModificationEventArgs that contains the event data.</param>
		protected virtual void OnTextChanging(DocumentModificationEventArgs e)
		{
			if (this.eventTextChanging != null)
				this.eventTextChanging(this, e);
		}

		/// <summary>
		/// Called when the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
		/// </summary>
		protected internal virtual void OnUndoRedoStateChanged(UndoRedoStateChangedEventArgs e)
		{
			if (this.eventUndoRedoStateChanged != null)
				this.eventUndoRedoStateChanged(this, e);
		}

		/// <summary>
		/// Raises the UserInterfaceCommand event.
		/// </summary>
		/// <param name="e">An ItemEventArgs that contains the event data.</param>
		internal void RaiseUserInterfaceCommand(ItemEventArgs e)
		{
			if (this.eventUserInterfaceCommand != null)
				this.eventUserInterfaceCommand(this, e);
		}




		/// <summary>
		/// Gets a value indicating whether parsing is currently suspended.
		/// </summary>
		/// <value>If <c>true</c>, parsing is suspended; otherwise, <c>false</c>.</value>
		internal bool ParsingSuspended
		{
			get
			{
				return (this.parsingSuspendCount > 0);
			}
		}







		private TextRange DoAutomaticOutlining(TextRange dirtyTextRange, AutomaticOutliningBehavior behavior, DocumentModification modification, bool isProgrammaticTextReplacement)
		{

			// Make sure we have outlining node data
			if (this.outlining != null) {

				// Make sure automatic outlining is enabled and the behavior is valid
				if (
						(this.outlining.Mode == OutliningMode.Automatic) && 
						(this.mySyntaxLanguage != null) && 
						(behavior == this.mySyntaxLanguage.AutomaticOutliningBehavior)
					) {

					TextRange dirtyOutliningTextRange;
					// Lock the object for thread safety
					lock (this.SyncRoot) {
						dirtyOutliningTextRange = this.mySyntaxLanguage.PerformAutomaticOutlining(this, dirtyTextRange);
					}

					DocumentModificationEventArgs e = new DocumentModificationEventArgs(this, modification);
					e.DirtyTextRange = dirtyOutliningTextRange;
					e.IsProgrammaticTextReplacement = isProgrammaticTextReplacement;
		
					// Raise the event
					this.OnAutomaticOutliningComplete(e);
		
					// Let the language handle the event
					this.mySyntaxLanguage.OnDocumentAutomaticOutliningComplete(this, e);

					return dirtyOutliningTextRange;

				}
		
			}

			return TextRange.Deleted;

		}

		/// <summary>
		/// Applies an undo or redo edit operation to the document.
		/// </summary>
		/// <param name="operation">The edit operation to apply.</param>
		/// <param name="isUndo">Whether the operation is being undone.</param>
		internal void ApplyDocumentEdit(DocumentEditOperation operation, bool isUndo)
		{
			this.fnModify(operation.CreateModification(this, isUndo), true);
			if (this.lineModificationMarkingEnabled)
				this.undoRedo.UpdateLineTracking(isUndo, operation.GetModifiedTextRanges());
		}

		/// <summary>
		/// Handles a change of the outlining mode.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		internal void HandleOutliningModeChanged(EventArgs e)
		{
			this.OnOutliningModeChanged(e);
			if (this.outlining.Mode == OutliningMode.Automatic) {
				this.Reparse();
				return;
			}
			this.outlining.Clear();
		}

		/// <summary>
		/// Resumes the parsing of document modifications and parses any cached dirty range.
		/// </summary>
		internal void ProcessPendingParse()
		{

			if (this.parsingSuspendCount > 0)
				this.parsingSuspendCount--;

			if (this.ParsingSuspended)
				return;

			// Check for a cached dirty range
			if (this.cachedDirtyTextRange.IsDeleted)
				return;

			if (this.lexicalParsingEnabled)
				this.cachedDirtyTextRange = this.mySyntaxLanguage.PerformLexicalParse(this, this.cachedDirtyTextRange, this.tokens);

			if (this.semanticParsingEnabled) {
				this.mySyntaxLanguage.PerformSemanticParse(this, this.cachedDirtyTextRange, SemanticParseFlags.None);
				this.DoAutomaticOutlining(this.cachedDirtyTextRange, AutomaticOutliningBehavior.PostSemanticParse, null, false);
			}
			else if (this.outlining.Mode == OutliningMode.Automatic)
				this.outlining.Clear();

			this.cachedDirtyTextRange = TextRange.Deleted;

		}

		/// <summary>
		/// Searches forward for a pattern match.
		/// </summary>
		/// <param name="pattern">The pattern to match.</param>
		/// <param name="startOffset">The offset at which to start searching.</param>
		/// <param name="endOffset">The last offset at which a match may start.</param>
		/// <param name="searchHiddenText">Whether matches in collapsed text are accepted.</param>
		/// <param name="allowBoundaryMatch">Whether a match may start at the end of the document.</param>
		/// <param name="matchOffset">Returns the offset of the match.</param>
		/// <param name="matchLength">Returns the length of the match.</param>
		/// <param name="groups">Returns the groups of the match.</param>
		/// <returns><c>true</c> if a match was found; otherwise, <c>false</c>.</returns>
		internal bool FindTextForward(PatternMatcher pattern, int startOffset, int endOffset, bool searchHiddenText, bool allowBoundaryMatch, out int matchOffset, out int matchLength, out FindReplaceGroupCollection groups)
		{

			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(this.sourceStringBuilder, 0, startOffset);
			matchOffset = -1;
			matchLength = -1;
			groups = new FindReplaceGroupCollection();
			int[] groupOffsets = null;

			// Determine the last offset at which a match may start
			int lastOffset = this.Length - ((allowBoundaryMatch || (startOffset < this.Length)) ? 0 : 1);

			while (reader.Offset <= lastOffset) {
				startOffset = reader.Offset;
				if (startOffset > endOffset)
					break;

				if (pattern.MatchWithGroups(reader, out groupOffsets) != 0) {
					if (searchHiddenText || this.IsTextRangeVisible(new TextRange(startOffset, reader.Offset))) {
						matchOffset = startOffset;
						matchLength = reader.Offset - startOffset;
						break;
					}
					reader.Offset = startOffset;
				}
				reader.Offset++;
			}

			// Add the groups
			if (groupOffsets != null) {
				for (int i = 0; i < groupOffsets.Length; i += 2) {
					if (groupOffsets[i] == -1)
						continue;
					int groupLength = Math.Abs(groupOffsets[i + 1] - groupOffsets[i]);
					string groupName = (i == 0 ? "" : (i / 2).ToString());
					groups.Add(new FindReplaceGroup(groupName, groupOffsets[i], groupLength, this.GetSubstring(groupOffsets[i], groupLength)));
				}
			}

			return (matchOffset != -1);

		}

		/// <summary>
		/// Searches backward for a pattern match.
		/// </summary>
		/// <param name="pattern">The pattern to match.</param>
		/// <param name="startOffset">The offset at which to start searching.</param>
		/// <param name="endOffset">The first offset at which a match may start.</param>
		/// <param name="searchHiddenText">Whether matches in collapsed text are accepted.</param>
		/// <param name="allowBoundaryMatch">Whether an empty match may end at the start offset.</param>
		/// <param name="matchOffset">Returns the offset of the match.</param>
		/// <param name="matchLength">Returns the length of the match.</param>
		/// <param name="groups">Returns the groups of the match.</param>
		/// <returns><c>true</c> if a match was found; otherwise, <c>false</c>.</returns>
		internal bool FindTextBackward(PatternMatcher pattern, int startOffset, int endOffset, bool searchHiddenText, bool allowBoundaryMatch, out int matchOffset, out int matchLength, out FindReplaceGroupCollection groups)
		{

			StringBuilderTextBufferReader reader = new StringBuilderTextBufferReader(this.sourceStringBuilder, 0, startOffset);
			int initialOffset = startOffset;
			matchOffset = -1;
			matchLength = -1;
			groups = new FindReplaceGroupCollection();
			int[] groupOffsets = null;

			while (reader.Offset >= 0) {
				startOffset = reader.Offset;
				if (startOffset < endOffset)
					break;

				if (pattern.MatchWithGroups(reader, out groupOffsets) != 0) {
					int matchEndOffset = reader.Offset;
					int boundary = ((allowBoundaryMatch || (reader.Offset != startOffset)) ? 0 : 1);

					// The match may not extend past the initial offset
					if (matchEndOffset + boundary <= initialOffset) {
						if (searchHiddenText || this.IsTextRangeVisible(new TextRange(startOffset, reader.Offset))) {
							matchOffset = startOffset;
							matchLength = reader.Offset - startOffset;
							break;
						}
					}
					reader.Offset = startOffset;
				}
				reader.Offset--;
			}

			// Add the groups
			if (groupOffsets != null) {
				for (int i = 0; i < groupOffsets.Length; i += 2) {
					if (groupOffsets[i] == -1)
						continue;
					int groupLength = Math.Abs(groupOffsets[i + 1] - groupOffsets[i]);
					string groupName = (i == 0 ? "" : (i / 2).ToString());
					groups.Add(new FindReplaceGroup(groupName, groupOffsets[i], groupLength, this.GetSubstring(groupOffsets[i], groupLength)));
				}
			}

			return (matchOffset != -1);

		}



		/// <summary>
		/// Sets the semantic parse data and raises the related notifications.
		/// </summary>
		/// <param name="semanticParseData">The new semantic parse data.</param>
		/// <param name="parseTextRange">The text range that was parsed.</param>
		/// <param name="isProgrammaticTextReplacement">Whether the parse was the result of a programmatic text replacement.</param>
		/// <param name="syncRoot">An object to pulse once the data is set, or <c>null</c>.</param>
		private void SafeSetSemanticParseData(ISemanticParseData semanticParseData, TextRange parseTextRange, bool isProgrammaticTextReplacement, object syncRoot) {

			// Lock the object for thread safety
			lock(this.SyncRoot) {
			
				// Make sure this isn't a redundant set
				if ((this.semanticParseData == null) && (semanticParseData == null))
					return;
				if ((this.semanticParseData != null) && (this.semanticParseData.Equals(semanticParseData)))
					return;

				this.semanticParseData = semanticParseData;

			}

			// Notify any waiting thread
			if (syncRoot != null) {
				lock(syncRoot) {
					Monitor.Pulse(syncRoot);
				}
			}

			if (this.mySyntaxLanguage != null)
				// Let the language handle it first
				this.mySyntaxLanguage.HandleDocumentSemanticParseDataChanged(this, System.EventArgs.Empty);

			this.OnSemanticParseDataChanged(System.EventArgs.Empty);
			this.DoAutomaticOutlining(parseTextRange, AutomaticOutliningBehavior.SemanticParseDataChange, null, isProgrammaticTextReplacement);
		}


		/// <summary>
		/// Suspends the parsing of document modifications.
		/// </summary>
		internal void IncrementParsingSuspension()
		{
			// Prevent rollovers
			this.parsingSuspendCount = (byte)Math.Min(this.parsingSuspendCount + 1, 255);
		}






		/// <summary>
		/// Appends the specified text at the end of the document.
		/// </summary>
		/// <param name="text">The text to append.</param>
		/// <returns><c>true</c> if the text was appended; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool AppendText(string text)
		{
			return this.AppendText(text, DocumentModificationOptions.None);
		}

		/// <summary>
		/// Appends the specified text at the end of the document.
		/// </summary>
		/// <param name="text">The text to append.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the text was appended; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool AppendText(string text, DocumentModificationOptions options)
		{
			return this.InsertText(DocumentModificationType.Typing, this.Length, text, options);
		}

		/// <summary>
		/// Gets or sets a value indicating whether auto case correction is enabled for the document.
		/// </summary>
		/// <value>
		/// <c>true</c> if auto case correction is enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Specifies whether auto case correction is enabled.")]
		public bool AutoCaseCorrectEnabled
		{
			get
			{
				return this.autoCaseCorrectEnabled;
			}
			set
			{
				if (this.autoCaseCorrectEnabled != value) {
					this.autoCaseCorrectEnabled = value;
					if (this.autoCaseCorrectEnabled && !autoCaseCorrectOnlyOnModification)
						if (!CaseCorrectText(0, this.documentLines.Count-1).IsDeleted)
							this.InvalidatePaint();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether auto case correction occurs after document modifications.
		/// </summary>
		/// <value>
		/// If <c>true</c>, auto case correction occurs after modification; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Specifies whether auto case correction occurs only after a document modification.")]
		public bool AutoCaseCorrectOnlyOnModification
		{
			get
			{
				return this.autoCaseCorrectOnlyOnModification;
			}
			set
			{
				this.autoCaseCorrectOnlyOnModification = value;
			}
		}

		/// <summary>
		/// Gets or sets how the case of text should be modified when it is inserted into the editor.
		/// </summary>
		/// <value>An enumerated value that specifies how the case of text should be modified when it is inserted into the editor.</value>
		[Category("Behavior")]
		[DefaultValue(CharacterCasing.Normal)]
		[Description("Specifies how to modify the case of text that is inserted into the editor.")]
		public CharacterCasing AutoCharacterCasing
		{
			get
			{
				return this.autoCharacterCasing;
			}
			set
			{
				this.autoCharacterCasing = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically convert tabs to spaces when the Tab key is pressed or indenting occurs.
		/// </summary>
		/// <value>
		/// If <c>true</c>, tabs are converted to spaces; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Whether to convert tabs to spaces when the Tab key is pressed or indenting occurs.")]
		public bool AutoConvertTabsToSpaces
		{
			get
			{
				return this.autoConvertTabsToSpaces;
			}
			set
			{
				this.autoConvertTabsToSpaces = value;
			}
		}

		/// <summary>
		/// Gets or sets the base number to use when performing automatic line numbering.
		/// </summary>
		/// <value>The base number to use when performing automatic line numbering.</value>
		[Category("Appearance")]
		[DefaultValue(1)]
		[Description("The base number to use when performing automatic line numbering for document lines.")]
		public int AutoLineNumberingBase
		{
			get
			{
				return this.autoLineNumberingBase;
			}
			set
			{

				// Check if we should skip
				if (this.autoLineNumberingBase == value)
					return;

				this.autoLineNumberingBase = value;
				this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Margins));
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically trim trailing whitespace on pasted text.
		/// </summary>
		/// <value>
		/// If <c>true</c>, trailing whitespace is trimmed on pasted text; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Whether to automatically trim trailing whitespace on pasted text.")]
		public bool AutoTrimTrailingWhitespaceOnPaste
		{
			get
			{
				return this.autoTrimTrailingWhitespaceOnPaste;
			}
			set
			{
				this.autoTrimTrailingWhitespaceOnPaste = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether to automatically trim trailing whitespace on text that replaces the contents of the Document.
		/// </summary>
		/// <value>
		/// If <c>true</c>, trailing whitespace is trimmed on text replacements; otherwise, <c>false</c>.
		/// </value>
		/// <remarks>
		/// This property only has an affect when the Text property is set.
		/// </remarks>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Whether to automatically trim trailing whitespace on text that replaces the contents of the Document.")]
		public bool AutoTrimTrailingWhitespaceOnTextReplacement
		{
			get
			{
				return this.autoTrimTrailingWhitespaceOnTextReplacement;
			}
			set
			{
				this.autoTrimTrailingWhitespaceOnTextReplacement = value;
			}
		}

		/// <summary>
		/// Performs case corrections to the specified range of text.
		/// </summary>
		/// <param name="startLineIndex">The starting index of the text lines to correct.</param>
		/// <param name="endLineIndex">The ending index of the text lines to correct.</param>
		/// <returns>A TextRange object containing the encompassing dirty offsets as a result of the corrections.</returns>
		/// <remarks>No events are fired and no undo information is kept as a result of case correction.</remarks>
		public TextRange CaseCorrectText(int startLineIndex, int endLineIndex)
		{

			TextRange textRange = TextRange.Deleted;

			// Walk the tokens
			int tokenIndex, startOffset, endOffset;
			startOffset = this.documentLines[startLineIndex].StartOffset;
			endOffset = this.documentLines[endLineIndex].EndOffset;
			tokenIndex = this.tokens.IndexOf(startOffset);
			if (tokenIndex != -1) {
				while (this.tokens[tokenIndex].StartOffset < endOffset) {
					if ((this.tokens[tokenIndex].HasFlag(QuaneniaSoftware.SyntaxEditor.LexicalParseFlags.LooseMatch)) && (this.tokens[tokenIndex].AutoCaseCorrectText != null)) {

						// Perform the correction
						string newText = this.tokens[tokenIndex].AutoCaseCorrectText;

						if (newText.Length == this.tokens.GetTokenLength(tokenIndex)) {

							// Update the dirty range
							if (textRange.IsDeleted)
								textRange = new TextRange(this.tokens[tokenIndex].StartOffset, this.tokens.GetTokenEndOffset(tokenIndex));
							else
								textRange = new TextRange(textRange.StartOffset, this.tokens.GetTokenEndOffset(tokenIndex));

							this.tokens[tokenIndex].SetFlag(QuaneniaSoftware.SyntaxEditor.LexicalParseFlags.LooseMatch, false);
							this.sourceStringBuilder.Remove(this.tokens[tokenIndex].StartOffset, newText.Length);
							this.sourceStringBuilder.Insert(this.tokens[tokenIndex].StartOffset, newText);
						}

					}
					tokenIndex++;
					if (tokenIndex >= this.tokens.Count)
						break;
				}
			}

			return textRange;

		}

		/// <summary>
		/// Changes the color of the selection marks.
		/// </summary>
		/// <param name="from">The color to replace.</param>
		/// <param name="to">The new color.</param>
		public void ChangeSelectionMarginMarkColor(System.Drawing.Color from, System.Drawing.Color to)
		{
			foreach(DocumentLine line in this.documentLines)
				if (line.SelectionMarginMarkColor == from)
					line.SelectionMarginMarkColor = to;
			this.InvalidatePaint();
		}

		/// <summary>
		/// Gets or sets a value indicating whether to track deleted tokens during a lexical parse operation.
		/// </summary>
		/// <value>
		/// If <c>true</c>, track deleted tokens; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Whether to track the deleted tokens after each lexical parse operation in the TokenCollection.DeletedTokens collection.")]
		public bool DeletedTokenTrackingEnabled
		{
			get
			{
				return this.deletedTokenTrackingEnabled;
			}
			set
			{
				this.deletedTokenTrackingEnabled = value;
			}
		}

		/// <summary>
		/// Deletes text from the document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="textRange">The range of text to delete.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool DeleteText(DocumentModificationType type, TextRange textRange)
		{
			return this.DeleteText(type, textRange.FirstOffset, textRange.AbsoluteLength);
		}

		/// <summary>
		/// Deletes text from the document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="textRange">The range of text to delete.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool DeleteText(DocumentModificationType type, TextRange textRange, DocumentModificationOptions options)
		{
			return this.DeleteText(type, textRange.FirstOffset, textRange.AbsoluteLength, options);
		}

		/// <summary>
		/// Deletes text from the document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to delete.</param>
		/// <param name="length">The length of text to delete.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool DeleteText(DocumentModificationType type, int offset, int length)
		{
			return this.DeleteText(type, offset, length, DocumentModificationOptions.None);
		}

		/// <summary>
		/// Deletes text from the document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to delete.</param>
		/// <param name="length">The length of text to delete.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool DeleteText(DocumentModificationType type, int offset, int length, DocumentModificationOptions options)
		{
			return this.DeleteTextWithSource(type, offset, length, options, null);
		}

		/// <summary>
		/// Deletes text from the document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to delete.</param>
		/// <param name="length">The length of text to delete.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <param name="source">The source of the modification.</param>
		/// <returns><c>true</c> if the text was deleted; otherwise, <c>false</c> if the change was cancelled.</returns>
		internal bool DeleteTextWithSource(DocumentModificationType type, int offset, int length, DocumentModificationOptions options, WeakReference source)
		{
			return this.ModifyText(type, offset, length, string.Empty, options, source);
		}

		/// <summary>
		/// Releases the managed and unmanaged resources used by this object.
		/// </summary>
		/// <param name="disposing">A value indicating whether the dispose operation has been explicitly called, or if it was triggered by the garbage collector.</param>
		protected override void Dispose(bool disposing)
		{

			if (disposing) {

				if (this.documentLines != null)
					this.documentLines = null;

				if (this.myLineIndicators != null)
					this.myLineIndicators = null;

				if (this.spanIndicatorLayers != null)
					this.spanIndicatorLayers = null;

				if (this.tokens != null)
					this.tokens = null;

				if (this.undoRedo != null) {
					this.undoRedo.Dispose();
					this.undoRedo = null;
				}

				if (this.mySyntaxLanguage != null) {
					this.mySyntaxLanguage.Changed -= new SyntaxLanguageEventHandler(this.mySyntaxLanguage_Changed);
					this.mySyntaxLanguage = null;
				}

				if (this.sourceStringBuilder != null)
					this.sourceStringBuilder = null;

			}

			base.Dispose (disposing);

		}



		/// <summary>
		/// Gets or sets the name of the file currently loaded in the document.
		/// </summary>
		[
		Category("Data"), 
		DefaultValue(null), 
		Description("The name of the file currently loaded in the document.")
		]
		public string Filename
		{
			get
			{
				return this.filename;
			}
			set
			{
				// Check if we should skip
				if (this.filename == value)
					return;

				// Fire before event
				this.mySyntaxLanguage.OnDocumentFilenameChanging(this, EventArgs.Empty);

				// Actually change it
				this.filename = value;

				// Fire after event
				this.mySyntaxLanguage.OnDocumentFilenameChanged(this, EventArgs.Empty);
				this.OnFilenameChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Finds the line indicator with the specified name after the specified line.
		/// </summary>
		/// <param name="startLineIndex">The index of the line at which to start searching.</param>
		/// <param name="name">The name of the line indicator to find.</param>
		/// <returns>A LineIndicator object; otherwise, <c>null</c> if not found.</returns>
		public LineIndicator FindNextLineIndicator(int startLineIndex, string name)
		{
			return this.SearchLineIndicatorsForward(startLineIndex, name, true);
		}

		/// <summary>
		/// Finds the span indicator with the specified name after the specified offset.
		/// </summary>
		/// <param name="layer">The layer to find the span indicator in.</param>
		/// <param name="startOffset">The starting document offset to search.</param>
		/// <param name="name">The name of the span indicator to find.</param>
		/// <returns>A SpanIndicator object; otherwise, <c>null</c> if not found.</returns>
		public SpanIndicator FindNextSpanIndicator(SpanIndicatorLayer layer, int startOffset, string name)
		{
			return this.SearchSpanIndicatorsForward(layer, startOffset, name, true);
		}

		/// <summary>
		/// Finds the next line indicator with the specified name.
		/// </summary>
		/// <param name="startLineIndex">The index of the line at which to start searching.</param>
		/// <param name="name">The name of the line indicator to find.</param>
		/// <param name="searchCollapsedRegions">Whether to search in collapsed regions.</param>
		/// <returns>A LineIndicator object; otherwise, <c>null</c> if not found.</returns>
		internal LineIndicator SearchLineIndicatorsForward(int startLineIndex, string name, bool searchCollapsedRegions)
		{

			int lineCount = this.Lines.Count;
			DocumentLineLineIndicatorCollection lineIndicators;
			for (int i = startLineIndex + 1; i < lineCount; i++) {
				lineIndicators = this.Lines[i].LineIndicators;
				foreach (LineIndicator li in lineIndicators) {
					if (searchCollapsedRegions || li.CanNavigateTo)
						if (li.Name == name)
							return li;
				}
			}
			for (int i = 0; i <= startLineIndex; i++) {
				lineIndicators = this.Lines[i].LineIndicators;
				foreach (LineIndicator li in lineIndicators) {
					if (searchCollapsedRegions || li.CanNavigateTo)
						if (li.Name == name)
							return li;
				}
			}

			return null;

		}

		/// <summary>
		/// Finds the span indicator with the specified name after the specified offset.
		/// </summary>
		/// <param name="layer">The layer to find the span indicator in.</param>
		/// <param name="startOffset">The starting document offset to search.</param>
		/// <param name="name">The name of the span indicator to find.</param>
		/// <param name="searchCollapsedRegions">Whether to search in collapsed regions.</param>
		/// <returns>A SpanIndicator object; otherwise, <c>null</c> if not found.</returns>
		internal SpanIndicator SearchSpanIndicatorsForward(SpanIndicatorLayer layer, int startOffset, string name, bool searchCollapsedRegions)
		{

			// Get the item after this index
			int index = layer.BinarySearch(startOffset);
			if (index < 0)
				index = ~index;

			for (int i = index; i < layer.Count; i++) {
				SpanIndicator si = layer[i];
				if (si.TextRange.StartOffset <= startOffset)
					continue;
				if (searchCollapsedRegions || si.CanNavigateTo)
					if (si.Name == name)
						return si;
			}

			// Wrap around to the first element with the name
			for (int i = 0; i < layer.Count; i++)
				if ((searchCollapsedRegions || layer[i].CanNavigateTo) && (layer[i].Name == name))
					return layer[i];

			return null;
		}

		/// <summary>
		/// Finds the previous line indicator with the specified name.
		/// </summary>
		/// <param name="startLineIndex">The index of the line at which to start searching.</param>
		/// <param name="name">The name of the line indicator to find.</param>
		/// <returns>A LineIndicator object; otherwise, <c>null</c> if not found.</returns>
		public LineIndicator FindPreviousLineIndicator(int startLineIndex, string name)
		{
			return this.SearchLineIndicatorsBackward(startLineIndex, name, true);
		}

		/// <summary>
		/// Finds the span indicator with the specified name before the specified offset.
		/// </summary>
		/// <param name="layer">The layer to find the span indicator in.</param>
		/// <param name="startOffset">The starting document offset to search.</param>
		/// <param name="name">The name of the span indicator to find.</param>
		/// <returns>A SpanIndicator object; otherwise, <c>null</c> if not found.</returns>
		public SpanIndicator FindPreviousSpanIndicator(SpanIndicatorLayer layer, int startOffset, string name)
		{
			return this.SearchSpanIndicatorsBackward(layer, startOffset, name, true);
		}

		/// <summary>
		/// Finds the line indicator with the specified name before the specified line.
		/// </summary>
		/// <param name="startLineIndex">The index of the line at which to start searching.</param>
		/// <param name="name">The name of the line indicator to find.</param>
		/// <param name="searchCollapsedRegions">Whether to search in collapsed regions.</param>
		/// <returns>A LineIndicator object; otherwise, <c>null</c> if not found.</returns>
		internal LineIndicator SearchLineIndicatorsBackward(int startLineIndex, string name, bool searchCollapsedRegions)
		{

			int lineCount = this.Lines.Count;
			DocumentLineLineIndicatorCollection lineIndicators;
			for (int i = startLineIndex - 1; i >= 0; i--) {
				lineIndicators = this.Lines[i].LineIndicators;
				foreach (LineIndicator li in lineIndicators) {
					if (searchCollapsedRegions || li.CanNavigateTo)
						if (li.Name == name)
							return li;
				}
			}
			for (int i = lineCount - 1; i >= startLineIndex; i--) {
				lineIndicators = this.Lines[i].LineIndicators;
				foreach (LineIndicator li in lineIndicators) {
					if (searchCollapsedRegions || li.CanNavigateTo)
						if (li.Name == name)
							return li;
				}
			}

			return null;

		}

		/// <summary>
		/// Finds the span indicator with the specified name before the specified offset.
		/// </summary>
		/// <param name="layer">The layer to find the span indicator in.</param>
		/// <param name="startOffset">The starting document offset to search.</param>
		/// <param name="name">The name of the span indicator to find.</param>
		/// <param name="searchCollapsedRegions">Whether to search in collapsed regions.</param>
		/// <returns>A SpanIndicator object; otherwise, <c>null</c> if not found.</returns>
		internal SpanIndicator SearchSpanIndicatorsBackward(SpanIndicatorLayer layer, int startOffset, string name, bool searchCollapsedRegions)
		{

			// Get the item before this index
			int index = layer.BinarySearch(startOffset);
			if (index < 0)
				index = ~index;

			for (int i = Math.Min(index, layer.Count - 1); i >= 0; i--) {
				SpanIndicator si = layer[i];
				if (si.TextRange.EndOffset >= startOffset)
					continue;
				if (searchCollapsedRegions || si.CanNavigateTo)
					if (si.Name == name)
						return si;
			}

			// Wrap around to the last element with the name
			for (int i = layer.Count - 1; i >= 0; i--)
				if ((searchCollapsedRegions || layer[i].CanNavigateTo) && (layer[i].Name == name))
					return layer[i];

			return null;
		}

		/// <summary>
		/// Gets an object that manages the find and replace operations.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentFindReplace FindReplace
		{
			get
			{
				return this.findReplace;
			}
		}

		/// <summary>
		/// Gets or sets the footer text to append to the end of the document's <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Text" /> when building the code for the parser service.
		/// </summary>
		/// <value>The footer text to append to the end of the document's Text when building the code for the parser service.</value>
		[
		Category("Data"), 
		DefaultValue(null), 
		Editor(typeof(MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)), 
		Description("The footer text to append to the end of the document's Text when building the code for the semantic parser service.")
		]
		public string FooterText
		{
			get
			{
				return this.footerText;
			}
			set
			{
				this.footerText = value;
			}
		}

		/// <summary>
		/// Gets the current contents of the source text buffer.
		/// </summary>
		public StringBuilder GetCoreTextBuffer()
		{
			return this.sourceStringBuilder;
		}

		/// <summary>
		/// Gets the substring from the current source stream.
		/// </summary>
		/// <param name="offset">The starting source offset.</param>
		/// <param name="length">The length of the substring to return.</param>
		/// <returns>The current source string at the specified offset and length.</returns>
		/// <remarks>The line terminator is CarriageReturnNewline.</remarks>
		public string GetSubstring(int offset, int length)
		{
			return this.GetSubstring(new TextRange(offset, offset + length), LineTerminator.CarriageReturnNewline);
		}

		/// <summary>
		/// Gets the substring from the current source stream.
		/// </summary>
		/// <param name="textRange">The text range.</param>
		/// <returns>The current source string at the specified offset and length.</returns>
		/// <remarks>The line terminator is CarriageReturnNewline.</remarks>
		public string GetSubstring(TextRange textRange)
		{
			return this.GetSubstring(textRange, LineTerminator.CarriageReturnNewline);
		}

		/// <summary>
		/// Gets the substring from the current source stream.
		/// </summary>
		/// <param name="offset">The starting source offset.</param>
		/// <param name="length">The length of the substring to return.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The current source string at the specified offset and length.</returns>
		public string GetSubstring(int offset, int length, LineTerminator lineTerminator)
		{
			return this.GetSubstring(new TextRange(offset, offset + length), lineTerminator);
		}

		/// <summary>
		/// Gets the substring from the current source stream.
		/// </summary>
		/// <param name="textRange">The text range.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The current source string at the specified offset and length.</returns>
		public string GetSubstring(TextRange textRange, LineTerminator lineTerminator)
		{

			// Trim negative lengths
			textRange.FixupTextRange(this);

			// Get the line delimiter
			string sLineTerminator = IndentationHelper.GetLineTerminatorText(lineTerminator);

			// Build the text
			switch (lineTerminator) {
				case LineTerminator.Newline:
					return this.sourceStringBuilder.ToString(textRange.FirstOffset, textRange.AbsoluteLength);
				default:
					return this.sourceStringBuilder.ToString(textRange.FirstOffset, textRange.AbsoluteLength).Replace("\n", sLineTerminator);
			}

		}

		/// <summary>
		/// Gets a specified substring as HTML.
		/// </summary>
		/// <param name="exportType">A HtmlExportType value.</param>
		/// <param name="offset">The starting source offset.</param>
		/// <param name="length">The length of the substring to return.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The specified substring as HTML.</returns>
		public string GetSubstringAsHtml(HtmlExportType exportType, int offset, int length, LineTerminator lineTerminator)
		{

			Hashtable classNames = new Hashtable();
			
			MemoryStream reportStream;
			XmlTextWriter builder;
			
			// Create the writer
			reportStream = new MemoryStream();
			builder = new XmlTextWriter(reportStream, null);
			builder.Formatting = Formatting.Indented;

			// Start the document
			if (exportType != HtmlExportType.InlineFragment) {
				builder.WriteStartDocument();
				builder.WriteStartElement("html");
				builder.WriteStartElement("body");
				builder.WriteElementString("b", "      ");
			}

			// Add style if needed
			if (exportType == HtmlExportType.ClassBased) {
				builder.WriteStartElement("style");
				builder.WriteString("      ");
				foreach (SyntaxLanguage syntaxLanguage in SyntaxLanguage.GetLanguageCollection(this.mySyntaxLanguage)) {
					foreach (HighlightingStyle highlightingStyle in (QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection)syntaxLanguage.HighlightingStyles) {
						string styleCacheKey = string.Format("{0}~~~{1}", syntaxLanguage.Key, highlightingStyle.Key);
						if (!classNames.ContainsKey(styleCacheKey)) {
							StringBuilder classNameBuilder = new StringBuilder();
							for(int i = 0; i < styleCacheKey.Length; i++) {
								char c = styleCacheKey[i];
								if ((c >= 'A') && (c <= 'Z') || (c >= 'a') && (c <= 'z'))
									classNameBuilder.Append(c);
								else if ((c >= '0') && (c <= '9'))
									classNameBuilder.Append(c);
								else if (c == '-')
									classNameBuilder.Append(c);
								else
									classNameBuilder.Append("_" + ((int)c).ToString());
							}
							classNames[styleCacheKey] = classNameBuilder.ToString();
							builder.WriteString(string.Format("span.{0} {{ background-color: {1} }}", classNameBuilder.ToString(), highlightingStyle.BuildStyleString(syntaxLanguage.BackColor)));
						}
					}
				}
				builder.WriteEndElement();
			}

			if (exportType != HtmlExportType.InlineFragment) {
				builder.WriteEndElement();
				builder.WriteStartElement("pre");
				builder.WriteStartElement("code");
				builder.WriteRaw("\r\n");
			}

			// Generate the text
			HighlightingStyle previousStyle = null;
			TextStream stream = this.GetTextStream(offset);
			while (stream.Offset < offset + length) {

				IToken token = stream.Token;
				char c = stream.ReadCharacter();

				// Check for token start
				if ((token != null) && (token.StartOffset == stream.Offset - 1)) {

					// Check for dissimilar syntax languages
					SyntaxLanguage syntaxLanguage = token.Language;
					if (syntaxLanguage == null)
						syntaxLanguage = this.mySyntaxLanguage;

					HighlightingStyle highlightingStyle = syntaxLanguage.GetHighlightingStyle(token);
					if (!highlightingStyle.Equals(previousStyle)) {
						if (previousStyle != null)
							builder.WriteRaw("</span>");

						if (exportType != HtmlExportType.ClassBased) {
							builder.WriteRaw(String.Format("<span style=\"background-color:{0}\">", highlightingStyle.BuildStyleString(syntaxLanguage.BackColor)));
						} else {
							string styleName = classNames[string.Format("{0}~~~{1}", syntaxLanguage.Key, syntaxLanguage.GetHighlightingStyle(token).Key)].ToString();
							builder.WriteRaw(String.Format("<span class=\"{0}\">", styleName));
						}
					}
					previousStyle = highlightingStyle;
				}

				// Encode the character
				switch (c) {

					case '\t':		// Tab
						builder.WriteString(new string(' ', this.tabSize));
						break;
					case '\n':		// Newline
						builder.WriteString("\r\n");
						break;
					default:
						builder.WriteString(c.ToString());
						break;

				}

			}
		
			// End the last style
			if (previousStyle != null)
				builder.WriteRaw("</span>");

			// End the document
			if (exportType != HtmlExportType.InlineFragment) {
				builder.WriteEndElement();
				builder.WriteEndElement();
				builder.WriteEndElement();
				builder.WriteEndDocument();
			}

			// Dump the string and return
			builder.Flush();
			reportStream.Position = 0;
			StreamReader streamReader = new StreamReader(reportStream);
			string streamText = streamReader.ReadToEnd();
			reportStream.Close();
			switch(lineTerminator) {
				case LineTerminator.Newline:
					return streamText.Replace("\r\n", "\n");
				case LineTerminator.CarriageReturn:
					return streamText.Replace("\r\n", "\r");
				default:
					return streamText;
			}

		}

		/// <summary>
		/// Gets a specified substring as RTF.
		/// </summary>
		/// <param name="font">The Font to use when writing the RTF.</param>
		/// <param name="offset">The starting source offset.</param>
		/// <param name="length">The length of the substring to return.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The specified substring as RTF.</returns>
		public string GetSubstringAsRtf(Font font, int offset, int length, LineTerminator lineTerminator)
		{

			StringBuilder builder = new StringBuilder();
			ArrayList usedForeColors = new ArrayList();

			int foreColorIndex = 0;
			HighlightingStyle previousStyle = null;

			// Generate the text
			TextStream stream = this.GetTextStream(offset);
			while (stream.Offset < offset+length) {

				if (stream.IsAtDocumentEnd)
					break;

				IToken token = stream.Token;
				char c = stream.ReadCharacter();

				// Check for token start
				if ((token != null) && ((previousStyle == null) || (token.StartOffset == stream.Offset - 1))) {

					HighlightingStyle highlightingStyle = this.mySyntaxLanguage.ResolveHighlightingStyle(token);
					if (!highlightingStyle.Equals(previousStyle)) {

						// Handle underline styles
						if ((previousStyle != null) && (previousStyle.UnderlineStyle != HighlightingStyleLineStyle.Default) && (previousStyle.UnderlineStyle != HighlightingStyleLineStyle.None))
							builder.Append(@"\ulnone ");
						if ((highlightingStyle.UnderlineStyle != HighlightingStyleLineStyle.Default) && (highlightingStyle.UnderlineStyle != HighlightingStyleLineStyle.None))
							builder.Append(@"\ul ");

						// Handle bold styles
						if ((previousStyle != null) && (previousStyle.Bold == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True))
							builder.Append(@"\b0 ");
						if (highlightingStyle.Bold == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True)
							builder.Append(@"\b ");

						// Handle italic styles
						if ((previousStyle != null) && (previousStyle.Italic == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True))
							builder.Append(@"\i0 ");
						if (highlightingStyle.Italic == QuaneniaSoftware.ComponentModel.DefaultableBoolean.True)
							builder.Append(@"\i ");

						// Handle foreground color change
						if ((previousStyle == null) || !previousStyle.ForeColor.Equals(highlightingStyle.ForeColor)) {

							foreColorIndex = usedForeColors.IndexOf(highlightingStyle.ForeColor) + 1;	// rtf color tables are 1 based
							if (foreColorIndex == 0) {
								usedForeColors.Add(highlightingStyle.ForeColor);
								foreColorIndex = usedForeColors.Count;
							}
							builder.Append(@"\cf" + foreColorIndex);

						}
					}
					previousStyle = highlightingStyle;

				}

				// Encode the character
				switch (c) {

					case '\n':		// Newline
						builder.Append(@"\par ");
						break;
					case '\\':		// Escape backslash
						builder.Append(@"\\");
						break;
					case '{':		// Escape beginning bracket
						builder.Append(@"\{");
						break;
					case '}':		// Escape ending bracket
						builder.Append(@"\}");
						break;
					default:
						builder.Append(c);
						break;

				}

			}

			// Generate the color table
			builder.Append("}");
			StringBuilder colorTableBuilder = new StringBuilder();
			colorTableBuilder.Append("{");
			foreach(Color color in usedForeColors) {
				colorTableBuilder.AppendFormat(@"\red{0}\green{1}\blue{2};", color.R, color.G, color.B);
			}
			colorTableBuilder.Append("}");


			// Dump the string and return
			string rtfBody = string.Format(@"{{\rtf1\ansi\ansicpg1252\deff0\deflang2067{{\fonttbl{{\f0\fnil {0};}}}}{1}\viewkind4\uc1\pard\f0\fs{2} {3}}}", font.FontFamily.Name, colorTableBuilder, Math.Round(font.SizeInPoints) * 2, builder);
			switch(lineTerminator) {
				case LineTerminator.CarriageReturnNewline:
					return rtfBody.Replace(@"\par ", @"\par" + IndentationHelper.GetLineTerminatorText(LineTerminator.CarriageReturnNewline));
				case LineTerminator.CarriageReturn:
					return rtfBody.Replace(@"\par ", @"\par" + IndentationHelper.GetLineTerminatorText(LineTerminator.CarriageReturn));
				default:
					return rtfBody.Replace(@"\par ", @"\par" + IndentationHelper.GetLineTerminatorText(LineTerminator.Newline));
			}

		}

		/// <summary>
		/// Gets the text using the specified line terminator.
		/// </summary>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The current text using the specified line terminator.</returns>
		public string GetText(LineTerminator lineTerminator)
		{

			// Get the line delimiter
			string sLineTerminator = IndentationHelper.GetLineTerminatorText(lineTerminator);

			// Build the text
			switch (lineTerminator) {
				case LineTerminator.Newline:
					return this.sourceStringBuilder.ToString();
				default:
					return this.sourceStringBuilder.ToString().Replace("\n", sLineTerminator);
			}
		}

		/// <summary>
		/// Gets a specified substring as HTML.
		/// </summary>
		/// <param name="exportType">A HtmlExportType value.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The specified substring as HTML.</returns>
		public string GetTextAsHtml(HtmlExportType exportType, LineTerminator lineTerminator)
		{
			return this.GetSubstringAsHtml(exportType, 0, this.Length, lineTerminator);
		}

		/// <summary>
		/// Gets the current text of the document as RTF.
		/// </summary>
		/// <param name="font">The Font to use when writing the RTF.</param>
		/// <param name="lineTerminator">The line terminator to use as an end-of-line marker.</param>
		/// <returns>The current text of the document as RTF.</returns>
		public string GetTextAsRtf(Font font, LineTerminator lineTerminator)
		{
			return this.GetSubstringAsRtf(font, 0, this.Length, lineTerminator);
		}

		/// <summary>
		/// Gets the statistics for the currently loaded text.
		/// </summary>
		/// <returns>The statistics for the currently loaded text.</returns>
		public TextStatistics GetTextStatistics()
		{
			TextStatistics stats = this.mySyntaxLanguage.TextStatistics;
			if (stats != null)
				stats.CalculateStatistics(this, new TextRange(0,this.stringBuilderLength));
			return stats;
		}

		/// <summary>
		/// Gets a text stream with the specified text source offset.
		/// </summary>
		/// <param name="offset">The initial source stream offset.</param>
		/// <returns>A TextStream object.</returns>
		public TextStream GetTextStream(int offset)
		{
			return new TextStream(this, offset);
		}

		/// <summary>
		/// Gets a new token stream using the current tokens.
		/// </summary>
		/// <param name="tokenIndex">The index of the initial token.</param>
		/// <returns>A TokenStream object that contains a snapshot of the current tokens.</returns>
		public TokenStream GetTokenStream(int tokenIndex)
		{
			return new TokenStream(this.tokens, tokenIndex);
		}

		/// <summary>
		/// Gets a new token stream using the current tokens.
		/// </summary>
		/// <param name="token">The initial token.</param>
		/// <returns>A TokenStream object that contains a snapshot of the current tokens.</returns>
		public TokenStream GetTokenStream(IToken token)
		{
			int tokenIndex = this.tokens.IndexOf(token.StartOffset);
			if (tokenIndex != -1)
				return this.GetTokenStream(tokenIndex);
			return null;
		}

		/// <summary>
		/// Gets the current text of a specified token.
		/// </summary>
		/// <param name="token">The token.</param>
		/// <returns>The text of the token.</returns>
		public string GetTokenText(IToken token)
		{
			if (token.StartOffset >= this.Length)
				return "";			// Sanity check for the length
			return this.GetSubstring(token.StartOffset, token.Length, LineTerminator.Newline);
		}

		/// <summary>
		/// Gets the word at the specified offset.
		/// </summary>
		/// <param name="offset">The initial source offset.</param>
		/// <returns>The word at the specified document offset or "" if not found.</returns>
		public string GetWordText(int offset)
		{
			return this.GetSubstring(this.GetWordTextRange(offset), LineTerminator.Newline);
		}

		/// <summary>
		/// Gets the word range as the specified offset.
		/// </summary>
		/// <param name="offset">The initial source offset.</param>
		/// <returns>The text range for the word at the specified document offset or an invalid <see cref="T:QuaneniaSoftware.SyntaxEditor.TextRange"/> if not found.</returns>
		public TextRange GetWordTextRange(int offset)
		{
			int endOffset = this.Language.WordBreakFinder.FindCurrentWordEnd(this, offset);
			int startOffset= this.Language.WordBreakFinder.FindCurrentWordStart(this, endOffset);
			return new TextRange(startOffset, endOffset);
		}

		/// <summary>
		/// Gets the globally unique identifier (GUID) for the document.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string Guid
		{
			get
			{
				return this.guid;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this document has content.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasContent
		{
			get
			{
				return (this.stringBuilderLength > 0);
			}
		}

		/// <summary>
		/// Gets or sets the header text to append to the start of the document's <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Text" /> when building the code for the parser service.
		/// </summary>
		/// <value>The header text to append to the start of the document's Text when building the code for the parser service.</value>
		[
		Category("Data"), 
		DefaultValue(null), 
		Editor(typeof(MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)), 
		Description("The header text to append to the start of the document's Text when building the code for the semantic parser service.")
		]
		public string HeaderText
		{
			get
			{
				return this.headerText;
			}
			set
			{
				this.headerText = value;
			}
		}

		/// <summary>
		/// Inserts the specified text at the specified offset.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The initial offset.</param>
		/// <param name="text">The text to insert.</param>
		/// <returns><c>true</c> if the text was inserted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool InsertText(DocumentModificationType type, int offset, string text)
		{
			return this.InsertText(type, offset, text, DocumentModificationOptions.None);
		}

		/// <summary>
		/// Inserts the specified text at the specified offset.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The initial offset.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the text was inserted; otherwise, <c>false</c> if the change was cancelled.</returns>
		public bool InsertText(DocumentModificationType type, int offset, string text, DocumentModificationOptions options)
		{
			return this.InsertTextWithSource(type, offset, text, options, null);
		}

		/// <summary>
		/// Inserts the specified text at the specified offset.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The initial offset.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <param name="source">The source of the modification.</param>
		/// <returns><c>true</c> if the text was inserted; otherwise, <c>false</c> if the change was cancelled.</returns>
		internal bool InsertTextWithSource(DocumentModificationType type, int offset, string text, DocumentModificationOptions options, WeakReference source)
		{
			return this.ModifyText(type, offset, 0, text, options, source);
		}

		/// <summary>
		/// Invalidates the document so that the editor is scheduled for repainting.
		/// </summary>
		public void InvalidatePaint()
		{
			this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Content));
		}

		/// <summary>
		/// Determines whether the specified text range overlaps text that is read-only.
		/// </summary>
		/// <param name="textRange">The text range to check.</param>
		/// <returns><c>true</c> if the document is read-only or if specified text range overlaps a read-only marking region; otherwise, <c>false</c>.</returns>
		public bool IsTextRangeReadOnly(TextRange textRange)
		{

			// Check if the document is marked as readonly
			if (this.readOnly)
				return true;

			// Check if any read-only spans are in the range
			SpanIndicatorLayer layer = this.spanIndicatorLayers[ReadOnlySpanIndicator.LayerKey];
			if (layer != null) {
				if (layer.OverlapsWith(textRange))
					return true;
			}
			return false;

		}

		/// <summary>
		/// Gets or sets the SyntaxLanguage that is currently used.
		/// </summary>
		/// <remarks>Reloads any syntax-related data if the language is different.</remarks>
		[Category("Data"), Description("The SyntaxLanguage that is currently loaded.")]
		public SyntaxLanguage Language
		{
			get
			{
				return this.mySyntaxLanguage;
			}
			set
			{

				// Check for null
				if (value == null)
					throw new System.ArgumentNullException();

				// Make sure the language changed
				if (this.mySyntaxLanguage == value)
					return;

				// Fire the language loading event
				this.OnSyntaxLanguageLoading(new SyntaxLanguageEventArgs(value));

				// Unhook the old language handlers if it exists
				if (this.mySyntaxLanguage != null)
					this.mySyntaxLanguage.Changed -= new SyntaxLanguageEventHandler(this.mySyntaxLanguage_Changed);

				// Load the new language
				this.mySyntaxLanguage = value;

				// Hook the new language handlers if it exists
				if (this.mySyntaxLanguage != null)
					this.mySyntaxLanguage.Changed += new SyntaxLanguageEventHandler(this.mySyntaxLanguage_Changed);

				// Reset the semantic parse data
				this.SemanticParseData = null;

				// Fire the language loaded event
				this.OnSyntaxLanguageLoaded(new SyntaxLanguageEventArgs(value));
				if (!this.ParseDocumentWhenSettingLanguage)
					return;

				this.Reparse();

			}
		}

		/// <summary>
		/// Resets the <see cref="P:QuaneniaSoftware.SyntaxEditor.Document.Language" /> property to its default plain text value.
		/// </summary>
		public virtual void ResetLanguage()
		{
			this.Language = SyntaxLanguage.PlainText;
		}

		/// <summary>
		/// Indicates whether the language is different from the default.
		/// </summary>
		public virtual bool ShouldSerializeLanguage()
		{
			return !(this.Language is PlainTextSyntaxLanguage);
		}

		/// <summary>
		/// Gets or sets the language-specific data.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object LanguageData
		{
			get 
			{
				return this.languageData;
			}
			set 
			{
				this.languageData = value;
			}
		}

		/// <summary>
		/// Gets the number of characters in the document, excluding any carriage-returns but including newlines.
		/// </summary>
		/// <value>The length.</value>
		[Category("Data"), Description("The number of characters in the document, excluding any carriage-returns but including newlines.")]
		public int Length
		{
			get
			{
				return this.stringBuilderLength;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether lexical parsing is enabled for the document.
		/// </summary>
		/// <value>
		/// If <c>true</c>, lexical parsing is enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether lexical parsing is enabled for the document.")]
		public bool LexicalParsingEnabled
		{
			get
			{
				return this.lexicalParsingEnabled;
			}
			set
			{

				// Check to see if we should skip
				if (this.lexicalParsingEnabled == value)
					return;

				this.lexicalParsingEnabled = value;
				if (this.lexicalParsingEnabled)
					this.Reparse();
				else {
					this.tokens.Clear();
					this.Outlining.Clear();
					this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Margins));
				}
			}
		}

		/// <summary>
		/// Gets the line indicator collection.
		/// </summary>
		/// <value>The line indicator collection.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentLineIndicatorCollection LineIndicators
		{
			get
			{
				return this.myLineIndicators;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether line modification marks are enabled.
		/// </summary>
		/// <value>
		/// If <c>true</c>, line modification marks are enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("Appearance")]
		[DefaultValue(false)]
		[Description("Whether line modification marking is enabled.")]
		public bool LineModificationMarkingEnabled
		{
			get 
			{ 
				return this.lineModificationMarkingEnabled; 
			}
			set 
			{
				// Check if we should skip
				if (this.lineModificationMarkingEnabled == value)
					return;

				this.lineModificationMarkingEnabled = value;

				// Reset the modification marks
				this.undoRedo.ClearLineModifications();

				this.InvalidatePaint();
			}
		}

		/// <summary>
		/// Gets the line collection.
		/// </summary>
		/// <value>The line collection.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentLineCollection Lines
		{
			get
			{
				return this.documentLines;
			}
		}

		/// <summary>
		/// Loads the specified file into the document.
		/// </summary>
		/// <param name="path">The path to the file to load.</param>
		/// <returns>The LineTerminator used in the document.</returns>
		public LineTerminator LoadFile(string path)
		{

			this.Filename = path;
			StreamReader stream = File.OpenText(path);
			string source = stream.ReadToEnd();
			stream.Close();
			this.Text = source;
			return IndentationHelper.DetectLineTerminator(source);

		}

		/// <summary>
		/// Loads the specified file into the document using the specified Encoding.
		/// </summary>
		/// <param name="path">The path to the file to load.</param>
		/// <param name="encoding">An Encoding value.</param>
		/// <returns>The LineTerminator used in the document.</returns>
		public LineTerminator LoadFile(string path, Encoding encoding)
		{
			this.Filename = path;
			FileStream stream = File.OpenRead(path);
			LineTerminator lineTerminator = this.LoadFile(stream, encoding);
			stream.Close();
			return lineTerminator;
		}

		/// <summary>
		/// Loads the specified file into the document using the specified Encoding.
		/// </summary>
		/// <param name="stream">The stream to load the file from.</param>
		/// <param name="encoding">An Encoding value.</param>
		/// <returns>The LineTerminator used in the document.</returns>
		public LineTerminator LoadFile(Stream stream, Encoding encoding)
		{
			StreamReader reader = new StreamReader(stream, encoding);
			string source = reader.ReadToEnd();
			this.Text = source;
			return IndentationHelper.DetectLineTerminator(source);
		}

		/// <summary>
		/// Loads a specified language from an XML file.
		/// </summary>
		/// <param name="filename">The name of the XML file.</param>
		/// <param name="encryptionKey">The encryption key to decrypt the XML file</param>
		public void LoadLanguageFromXml(string filename, int encryptionKey)
		{
			this.Language = DynamicSyntaxLanguage.LoadFromXml(filename, encryptionKey);
		}

		/// <summary>
		/// Loads a specified language from an XML file stream.
		/// </summary>
		/// <param name="stream">The xml file stream.</param>
		/// <param name="encryptionKey">The encryption key to decrypt the XML file</param>
		public void LoadLanguageFromXml(Stream stream, int encryptionKey)
		{
			this.Language = DynamicSyntaxLanguage.LoadFromXml(stream, encryptionKey);
		}

		/// <summary>Gets or sets a value indicating whether the document content has been modified.</summary>
		/// <value>If <c>true</c>, the document content has been modified; otherwise, <c>false</c>.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Modified
		{
			get 
			{
				return this.modified;
			}
			set 
			{
			
				// Check if we should skip
				if (this.modified == value)
					return;

				this.modified = value;
				if (!this.modified) {
					this.lastModificationTextRange = TextRange.Deleted;
					this.undoRedo.SetSavePoint();
				}

				this.InvalidatePaint();
				this.OnModifiedChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the document supports multiple lines.
		/// </summary>
		/// <value>
		/// If <c>true</c>, the document supports multiple lines; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether the control is a multiline text box control.")]
		public bool Multiline
		{
			get
			{
				return this.multiline;
			}
			set
			{
			
				// Check to see if we should skip
				if (this.multiline == value)
					return;

				this.multiline = value;

				// Make sure we clean up the text to contain only the first line
				if (!this.multiline) {
					if (this.documentLines[0].EndOffset != this.Length)
						this.Text = this.documentLines[0].Text;
				}

				this.OnMultilineChanged(System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Gets the document position for the specified offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>A DocumentPosition object that represents the specified offset.</returns>
		public DocumentPosition OffsetToPosition(int offset)
		{
			if (offset == -1)
				return DocumentPosition.Empty;
			int line = this.documentLines.IndexOf(offset);
			return new DocumentPosition(line, offset - this.documentLines[line].StartOffset);
		}

		/// <summary>
		/// Gets the outlining object for the document.
		/// </summary>
		/// <value>The outlining object.</value>
		[
		Category("Data"),
		Description("An object that manages the outlining of the document."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public Outlining Outlining
		{
			get
			{
				return this.outlining;
			}
		}

		/// <summary>
		/// Gets the document offset that represents the specified position.
		/// </summary>
		/// <param name="position">A DocumentPosition object.</param>
		/// <returns>The offset of the specified position.</returns>
		public int PositionToOffset(DocumentPosition position)
		{
			if (position.IsEmpty)
				return -1;
			DocumentLine line = this.documentLines[position.Line];
			return line.StartOffset + Math.Min(position.Character, line.Length);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the document is in read-only mode.
		/// </summary>
		/// <value>If <c>true</c>, the document is in read-only mode; otherwise, <c>false</c>.</value>
		[Category("Behavior"), DefaultValue(false), Description("Controls whether text in the edit control can be changed.")]
		public bool ReadOnly
		{
			get
			{
				return this.readOnly;
			}
			set
			{
				if (this.readOnly == value)
					return;
				
				// Set it
				this.readOnly = value;

				// Repaint
				this.InvalidatePaint();
			}
		}

		/// <summary>
		/// Reruns all parsers for the document.
		/// </summary>
		public void Reparse()
		{

			TextRange dirtyTextRange = new TextRange(0, this.stringBuilderLength);

			// Clear the current tokens
			this.tokens.Clear();

			if (this.ParsingSuspended) {

				// Cache the dirty range to be reparsed when parsing is resumed
				this.cachedDirtyTextRange = dirtyTextRange;

			}
			else if (this.LexicalParsingEnabled)
				this.mySyntaxLanguage.PerformLexicalParse(this, dirtyTextRange, this.tokens);

			this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Margins));

			if (this.SemanticParsingEnabled) {
				if (!this.ParsingSuspended) {
					this.mySyntaxLanguage.PerformSemanticParse(this, dirtyTextRange, SemanticParseFlags.ProgrammaticTextReplacement);

					// Do outlining
					this.DoAutomaticOutlining(dirtyTextRange, AutomaticOutliningBehavior.PostSemanticParse, null, true);
				}
			}
			else if (this.Outlining.Mode == OutliningMode.Automatic)
				this.Outlining.Clear();

			this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.LexicalParse));
			
		}

		/// <summary>
		/// Attempts a find and replace change on the current document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="textRange">A TextRange object.</param>
		/// <param name="text">The text to replace.</param>
		/// <returns><c>true</c> if the change was successful; otherwise, <c>false</c>.</returns>
		public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text)
		{
			return this.ReplaceText(type, textRange.FirstOffset, textRange.AbsoluteLength, text);
		}

		/// <summary>
		/// Attempts a find and replace change on the current document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="textRange">A TextRange object.</param>
		/// <param name="text">The text to replace.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the change was successful; otherwise, <c>false</c>.</returns>
		public bool ReplaceText(DocumentModificationType type, TextRange textRange, string text, DocumentModificationOptions options)
		{
			return this.ReplaceText(type, textRange.FirstOffset, textRange.AbsoluteLength, text, options);
		}

		/// <summary>
		/// Attempts a find and replace change on the current document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to replace.</param>
		/// <param name="length">The length of the text to replace.</param>
		/// <param name="text">The text to replace.</param>
		/// <returns><c>true</c> if the change was successful; otherwise, <c>false</c>.</returns>
		public bool ReplaceText(DocumentModificationType type, int offset, int length, string text)
		{
			return this.ReplaceText(type, offset, length, text, DocumentModificationOptions.None);
		}

		/// <summary>
		/// Attempts a find and replace change on the current document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to replace.</param>
		/// <param name="length">The length of the text to replace.</param>
		/// <param name="text">The text to replace.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <returns><c>true</c> if the change was successful; otherwise, <c>false</c>.</returns>
		public bool ReplaceText(DocumentModificationType type, int offset, int length, string text, DocumentModificationOptions options)
		{
			return this.ReplaceTextWithSource(type, offset, length, text, options, null);
		}

		/// <summary>
		/// Attempts a find and replace change on the current document.
		/// </summary>
		/// <param name="type">A DocumentModificationType value.</param>
		/// <param name="offset">The offset of the text to replace.</param>
		/// <param name="length">The length of the text to replace.</param>
		/// <param name="text">The text to replace.</param>
		/// <param name="options">A DocumentModificationOptions value.</param>
		/// <param name="source">The source of the find and replace action.</param>
		/// <returns><c>true</c> if the change was successful; otherwise, <c>false</c>.</returns>
		internal bool ReplaceTextWithSource(DocumentModificationType type, int offset, int length, string text, DocumentModificationOptions options, WeakReference source)
		{
			return this.ModifyText(type, offset, length, text, options, source);
		}

		/// <summary>
		/// Saves the current file to the specified path.
		/// </summary>
		/// <param name="path">The path to save the file to.</param>
		/// <param name="lineTerminator">The LineTerminator to use when saving the file.</param>
		public void SaveFile(string path, LineTerminator lineTerminator)
		{
			StreamWriter stream = File.CreateText(path);
			stream.Write(this.GetText(lineTerminator));
			stream.Flush();
			stream.Close();
		}

		/// <summary>
		/// Saves the current file to the specified path using the specified Encoding.
		/// </summary>
		/// <param name="path">The path to save the file to.</param>
		/// <param name="encoding">An Encoding value.</param>
		/// <param name="lineTerminator">The LineTerminator to use when saving the file.</param>
		public void SaveFile(string path, Encoding encoding, LineTerminator lineTerminator)
		{
			FileStream stream = File.Create(path);
			this.SaveFile(stream, encoding, lineTerminator);
			stream.Close();
		}

		/// <summary>
		/// Saves the current file to the specified path using the specified Encoding.
		/// </summary>
		/// <param name="stream">The undelying stream to save the document to.</param>
		/// <param name="encoding">An Encoding value.</param>
		/// <param name="lineTerminator">The LineTerminator to use when saving the file.</param>
		public void SaveFile(Stream stream, Encoding encoding, LineTerminator lineTerminator)
		{
			StreamWriter writer = new StreamWriter(stream, encoding);
			writer.Write(this.GetText(lineTerminator));
			writer.Flush();
		}

		/// <summary>
		/// Saves the current text to a file as HTML.
		/// </summary>
		/// <param name="path">The path to save the file to.</param>
		/// <param name="exportType">The export type.</param>
		/// <param name="lineTerminator">The LineTerminator to use when saving the file.</param>
		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineTerminator lineTerminator)
		{
			StreamWriter stream = File.CreateText(path);
			stream.Write(this.GetTextAsHtml(exportType, lineTerminator));
			stream.Flush();
			stream.Close();
		}

		/// <summary>
		/// Saves the current text to a file as RTF.
		/// </summary>
		/// <param name="path">The path to save the file to.</param>
		/// <param name="font">A Font.</param>
		/// <param name="lineTerminator">The LineTerminator to use when saving the file.</param>
		public void SaveFileAsRtf(string path, Font font, LineTerminator lineTerminator)
		{
			StreamWriter stream = File.CreateText(path);
			stream.Write(this.GetTextAsRtf(font, lineTerminator));
			stream.Flush();
			stream.Close();
		}

		/// <summary>
		/// Saves a specified language to an XML file.
		/// </summary>
		/// <param name="path">The path to the file to save.</param>
		/// <param name="encryptionKey">The encryption key to encrypt the XML file</param>
		public void SaveLanguageToXml(string path, int encryptionKey)
		{
			if (this.mySyntaxLanguage is DynamicSyntaxLanguage)
				((DynamicSyntaxLanguage)this.mySyntaxLanguage).SaveToXml(path, encryptionKey);
			else
				throw new System.ApplicationException("Only dynamic syntax languages can be saved to XML.");
		}

		/// <summary>
		/// Saves a specified language to an XML file stream.
		/// </summary>
		/// <param name="stream">The xml stream.</param>
		/// <param name="encryptionKey">The encryption key to encrypt the XML file</param>
		public void SaveLanguageToXml(Stream stream, int encryptionKey)
		{
			if (this.mySyntaxLanguage is DynamicSyntaxLanguage)
				((DynamicSyntaxLanguage)this.mySyntaxLanguage).SaveToXml(stream, encryptionKey);
			else
				throw new System.ApplicationException("Only dynamic syntax languages can be saved to XML.");
		}

		/// <summary>
		/// Gets or sets the semantic parse data that indicates matching information about the document's contents.
		/// </summary>
		/// <remarks>Care should be used when setting this property.</remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ISemanticParseData SemanticParseData
		{
			get
			{
				return this.semanticParseData;
			}
			set
			{
				this.SafeSetSemanticParseData(value, new TextRange(0, this.Length), false, null);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether semantic parsing is enabled for the document.
		/// </summary>
		/// <value>
		/// If <c>true</c>, semantic parsing is enabled; otherwise, <c>false</c>.
		/// </value>
		[Category("Behavior")]
		[DefaultValue(true)]
		[Description("Whether semantic parsing is enabled for the document.")]
		public bool SemanticParsingEnabled
		{
			get 
			{ 
				return this.semanticParsingEnabled; 
			}
			set
			{
			
				// Check to see if we should skip
				if (this.semanticParsingEnabled == value)
					return;

				this.semanticParsingEnabled = value;
				if (this.semanticParsingEnabled)
					this.Reparse();
				else {
					this.SemanticParseData = null;
				}
			}
		}


		/// <summary>
		/// Gets the span indicator layer collection.
		/// </summary>
		/// <value>The span indicator layer collection.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SpanIndicatorLayerCollection SpanIndicatorLayers
		{
			get
			{
				return this.spanIndicatorLayers;
			}
		}

		/// <summary>
		/// Gets an object for thread synchronization when viewing or updating text in the editor.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object SyncRoot
		{
			get
			{
				return this.mySyncRoot;
			}
		}

		/// <summary>
		/// Gets or sets the distance in spaces between tab stops.
		/// </summary>
		/// <value>The distance in spaces between tab stops.</value>
		[Category("Appearance")]
		[DefaultValue(4)]
		[Description("The distance in spaces between tab stops.")]
		public int TabSize
		{
			get
			{
				return this.tabSize;
			}
			set
			{

				// Verify argument ranges
				if (value < 1)
					throw new ArgumentOutOfRangeException("value must be 1 or greater.");

				// Check if we should skip
				if (this.tabSize == value)
					return;

				this.tabSize = value;
				this.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Margins));
			}
		}

		/// <summary>
		/// Gets or sets an object that contains user-defined data about the document.
		/// </summary>
		/// <value>An object that contains user-defined data.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}

		/// <summary>
		/// Gets or sets the entire text of the document using the carriage return new line as the end-of-line delimiter.  If text is set to null, an empty string will be used.
		/// </summary>
		[
		Category("Data"), 
		Editor(typeof(MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor)), 
		DefaultValue(""), 
		Description("The entire text of the document using LineTerminator.CarriageReturnNewline for line ends.")
		]
		public string Text
		{
			get
			{
				return this.GetText(LineTerminator.CarriageReturnNewline);
			}
			set
			{

				// Clear any pending semantic parse requests
				SemanticParserService.RemovePendingRequests(SemanticParserServiceRequest.GetParseHashKey(this, this));

				// Update the GUID
				this.guid = System.Guid.NewGuid().ToString();

				// Handle null
				if (value == null)
					value = "";

				// Build a document modification
				DocumentModification documentModification = new DocumentModification(this, DocumentModificationType.Typing, 0, this.GetText(LineTerminator.Newline), value, DocumentModificationFlags.ProgrammaticTextReplacement);

				// Modify the document
				this.fnModify(documentModification, false);

			}
		}

		/// <summary>
		/// Gets the character at the specified offset (read-only).
		/// </summary>
		/// <value>The character at the specified offset.</value>
		[System.Runtime.CompilerServices.IndexerName("Characters")]
		public char this[int index] { 
				get {
					if (index < this.stringBuilderLength)
						return this.sourceStringBuilder[index];
					else
						return '\0';
				} 
		}

		/// <summary>
		/// Gets the token collection.
		/// </summary>
		/// <value>The token collection.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TokenCollection Tokens
		{
			get
			{
				return this.tokens;
			}
		}


		/// <summary>
		/// Trims trailing whitespace from the lines of the document.
		/// </summary>
		/// <returns><c>true</c> if any text was modified; otherwise, <c>false</c> if no change was made.</returns>
		public bool TrimTrailingWhitespace()
		{

			// Check for trailing whitespace
			string bufferText = this.GetText(LineTerminator.Newline);
			if (!IndentationHelper.TrimTrailingSpaces(ref bufferText))
				return false;

			// Replace the old text with the new text
			this.ReplaceText(DocumentModificationType.TrimTrailingWhitespace, new TextRange(0, this.Length), bufferText);

			return true;

		}

		/// <summary>
		/// Gets the undo redo manager.
		/// </summary>
		/// <value>The undo redo manager.</value>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UndoRedo UndoRedo
		{
			get
			{
				return this.undoRedo;
			}
		}
	}
}
