using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Runtime.CompilerServices;
using QuaneniaSoftware.Properties;
using QuaneniaSoftware.SyntaxEditor.Addons.PlainText;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor 
{

	/// <summary>
	/// Represents a syntax definition for a language.
	/// </summary>
	[TypeConverter(typeof(GenericExpandableNullableObjectConverter))]
	[Editor(typeof(SyntaxLanguageEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public abstract class SyntaxLanguage : LogicalTreeNodeBase, IComponent, IKeyedLogicalTreeNode
	{

		AutoReplaceEntryCollection			autoReplace;
		/// <summary>
		/// PostSemanticParse is the default here, and ShouldSerializeAutomaticOutliningBehavior and
		/// ResetAutomaticOutliningBehavior rely on that same value.
		/// </summary>
		AutomaticOutliningBehavior			automaticOutliningBehavior = AutomaticOutliningBehavior.PostSemanticParse;
		Color								backColor = Color.Empty;
		SyntaxLanguageEventHandler			changed;
		SyntaxLanguageCollection			childLanguages;
		ILexicalState						defaultLexicalState;
		bool								errorDisplayEnabled;
		string								exampleText;
		HighlightingStyleCollection			highlightingStyles;
		bool								isUpdatingInternal = false;
		string								key;
		LexicalStateCollection				lexicalStates;
		string								lineCommentDelimiter;
		SyntaxLanguagePropertyCollection	properties;
		ISite								site;
		object								tag;
		TriggerCollection					triggers;
		/// <summary>
		/// This default must match the DefaultValue(1000) attribute on UserInterfaceUpdateDelay, or
		/// the designer will persist or reset it wrongly.
		/// </summary>
		int									userInterfaceUpdateDelay = 1000;

		/// <summary>
		/// Preliminary event that is raised when the syntax definition has changed.
		/// </summary>
		public event SyntaxLanguageEventHandler Changed
		{
			// Synchronized locks on this instance, so concurrent subscribe and unsubscribe calls
			// cannot lose a handler in the combine or remove.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.changed += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.changed -= value;
			}
		}

		/// <summary>
		/// Initializes a <see cref="SyntaxLanguage"/> instance.
		/// </summary>
		/// <param name="key">The <see cref="Key"/> of the language.</param>
		public SyntaxLanguage(string key)
		{

			// Set the key
			this.key = key;

			// Create initial AutoReplace
			this.autoReplace = new AutoReplaceEntryCollection();

			// Create initial ChildLanguages
			this.childLanguages = new SyntaxLanguageCollection(this);
	
			// Create initial HighlightingStyles
			this.highlightingStyles = new HighlightingStyleCollection(this);
	
			// Create initial LexicalStates
			this.lexicalStates = new LexicalStateCollection(this, true);
	
			// Create initial Properties
			this.properties = new SyntaxLanguagePropertyCollection();
		
			// Create initial Triggers
			this.triggers = new TriggerCollection(this);
		
			// Reset default property values
			this.ResetAutomaticOutliningBehavior();
			// These Reset methods are virtual, so a derived override runs here before the derived
			// constructor body has run.
			this.ResetLineCommentDelimiter();
			this.ResetErrorDisplayEnabled();

		}

		/// <summary>
		/// This removes the syntax-error layer, found by name, from the document. It does nothing
		/// when no such layer exists.
		/// </summary>
		private void	ClearMarkers(Document document)
		{
			// The lookup and the removal happen under the same lock, so another thread cannot
			// remove or replace the layer between the two steps.
			lock (document.SpanIndicatorLayers.SyncRoot)
			{
				SpanIndicatorLayer layer = document.SpanIndicatorLayers[SR.GetString("Layer_SyntaxErrors")];
				if (layer != null)
					document.SpanIndicatorLayers.Remove(layer);
			}
		}
		
		/// <summary>
		/// Tokens produced inside a child language carry that language. They are styled by it, and
		/// only tokens with no language fall back to this language's styles.
		/// </summary>
		internal HighlightingStyle	ResolveHighlightingStyle(IToken token)
		{
			if (token.Language != null)
				return token.Language.GetHighlightingStyle(token);
			return this.GetHighlightingStyle(token);
		}
		
		private bool	IsUpdatingInternal
		{
			get
			{
				return this.isUpdatingInternal;
			}
			set
			{
				if (this.isUpdatingInternal != value)
				{
					// Only leaving update mode does any work. The direct child list is rebuilt
					// from the lexical states, which may have gained or lost transitions while
					// updating, and then Changed is raised. Entering update mode only sets the
					// flag.
					if (!value)
					{
						this.ChildLanguages.ClearLanguages();
						// This is non-recursive, so ChildLanguages holds only languages reached
						// directly from this language's states and scopes, not their descendants.
						this.AddChildLanguages(this.ChildLanguages, false);
						this.OnChanged(new SyntaxLanguageEventArgs(this));
					}
					// The flag is cleared only after Changed has been raised, so handlers of that
					// event still see IsUpdating as true.
					this.isUpdatingInternal = value;
				}
			}
		}

		internal void HandleDocumentSemanticParseDataChanged(Document doc, EventArgs e)
		{
			// Removing the error layer here is what lets fresh markers appear. DoClearMarkers
			// returns early whenever the layer already exists, so without this the markers from
			// the previous parse would stay on screen.
			if (this.ErrorDisplayEnabled)
				this.ClearMarkers(doc);
			this.OnDocumentSemanticParseDataChanged(doc, e);
		}

		internal void HandleSyntaxEditorUserInterfaceUpdate(SyntaxEditor syntaxEditor, EventArgs e)
		{
			// When error display is enabled, each UI update re-adds markers from the current parse
			// data if the layer has been cleared.
			if (this.ErrorDisplayEnabled)
				this.DoClearMarkers(syntaxEditor);
			this.OnSyntaxEditorUserInterfaceUpdate(syntaxEditor, e);
		}

		internal void HandleSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
		{
			if (this.ErrorDisplayEnabled)
			{
				lock (syntaxEditor.Document.SpanIndicatorLayers.SyncRoot)
				{
					// The range covers the single character at the hit offset, for example offset
					// 42 gives [42, 43). Indicators touching that character are included.
					SpanIndicator[] indicators = syntaxEditor.Document.SpanIndicatorLayers.GetIndicatorsForTextRange(new TextRange(e.HitTestResult.Offset, e.HitTestResult.Offset + 1), true);
					if (indicators.Length > 0)
					{
						// Look for syntax error markers
						SyntaxError error;
						// If several syntax errors overlap the character, each one overwrites the
						// tooltip, so the last one in the returned order wins.
						foreach (SpanIndicator indicator in indicators)
						{
							if (indicator is SyntaxErrorSpanIndicator)
							{
								// DoClearMarkers stores the SyntaxError in each indicator's Tag,
								// and an indicator without one is ignored.
								error = indicator.Tag as SyntaxError;
								if (error != null)
									e.ToolTipText = IntelliPrompt.EscapeMarkupText(error.Message);
							}
						}
					}
				}
			}
			// The hook runs after the tooltip has been set, so an override can read or replace the
			// error text.
			this.OnSyntaxEditorViewMouseHover(syntaxEditor, e);
		}

		/// <summary>
		/// Key has no public setter, so this internal method is the only way to change it after
		/// construction.
		/// </summary>
		internal void SetKey(string key)
		{
			this.key = key;
		}

		/// <summary>
		/// Despite its name, this method adds syntax-error markers. It builds them only from
		/// ICompilationUnit parse data. With no errors it removes the layer. If the layer is
		/// already present it is taken as current and left untouched.
		/// </summary>
		private void DoClearMarkers(SyntaxEditor syntaxEditor)
		{
			// Find parse data
			IList syntaxErrors = null;
			if (syntaxEditor.Document.SemanticParseData is ICompilationUnit)
				syntaxErrors = ((ICompilationUnit)syntaxEditor.Document.SemanticParseData).SyntaxErrors;
			
			// Add markers
			if (syntaxErrors != null)
			{
				lock (syntaxEditor.Document.SpanIndicatorLayers.SyncRoot)
				{
					// Find existing layer
					SpanIndicatorLayer layer = syntaxEditor.Document.SpanIndicatorLayers[SR.GetString("Layer_SyntaxErrors")];
					
					// Check if there are any syntax errors
					if (syntaxErrors.Count == 0)
					{
						// Remove the existing layer
						if (layer != null)
							syntaxEditor.Document.SpanIndicatorLayers.Remove(layer);
						// With no errors, no layer is created, so the hover lookup finds nothing.
						return;
					}

					// Check if the markers are already displayed
					if (layer != null)
						return;
					
					// Create layer
					layer = new SpanIndicatorLayer(SR.GetString("Layer_SyntaxErrors"), 900);
					// The layer is added to the document before it is filled. Both steps happen
					// under the document's layer lock, so the layer is seen only once it is
					// complete.
					syntaxEditor.Document.SpanIndicatorLayers.Add(layer);
						
					// Add new markers
					lock (layer.SyncRoot)
					{
						for (int i = 0; i < syntaxErrors.Count; i++)
						{
							// The cast throws InvalidCastException if the compilation unit's
							// SyntaxErrors list holds anything other than SyntaxError.
							SyntaxError error = (SyntaxError)syntaxErrors[i];
							TextRange textRange = error.TextRange;
							// Zero-length errors get no indicator, so they are neither drawn nor
							// found by the hover lookup.
							if (!textRange.IsZeroLength)
							{
								SyntaxErrorSpanIndicator indicator = new SyntaxErrorSpanIndicator();
								indicator.Tag = error;
								layer.Add(indicator, error.TextRange, false);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Raised when the language has changed.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains event data.</param>
		[SuppressMessage("Microsoft.Naming", "CA1716:ReservedKeywordsMustNotBeUsed", MessageId = "Changed")]
		protected virtual void OnChanged(SyntaxLanguageEventArgs e)
		{
			if (this.changed != null)
				this.changed(this, e);
		}

		/// <summary>
		/// Raised when a document's DocumentModificationEventArgs.ModificationType property returns <c>DocumentModificationType.AutomaticOutlining</c> and the OnDocumentTextChanged method has returned.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> being affected.</param>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentAutomaticOutliningComplete(Document document, DocumentModificationEventArgs e)
		{
		}

		/// <summary>
		/// Raised after the document's filename changes.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose filename has changed.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentFilenameChanged(Document document, EventArgs e)
		{
		}

		/// <summary>
		/// Raised before the document's filename has changed.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose filename is being changed.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentFilenameChanging(Document document, EventArgs e)
		{
		}

		/// <summary>
		/// Raised before the document's text is changed.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose text is being changed.</param>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentPreTextChanging(Document document, DocumentModificationEventArgs e)
		{
		}

		/// <summary>
		/// Raised after the document's <c>SemanticParseData</c> property is changed.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose text is being changed.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected virtual void OnDocumentSemanticParseDataChanged(Document document, EventArgs e)
		{
		}

		/// <summary>
		/// Raised when a document's text is changed.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose text is being changed.</param>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
		{
		}

		/// <summary>
		/// Raised when a document's text is changing.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose text is being changed.</param>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		protected internal virtual void OnDocumentTextChanging(Document document, DocumentModificationEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised after the member list is closed
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListClosed(SyntaxEditor syntaxEditor, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Raised before the member list is closed
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="CancelEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListClosing(SyntaxEditor syntaxEditor, CancelEventArgs e)
		{
		}

		/// <summary>
		/// Raised when the member list item's description is needed
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptMemberListItemDescriptionRequested(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when the index of the active parameter in an <c>IntelliPrompt</c> parameter info tip has changed.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoParameterIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when the selected item changes in an <c>IntelliPrompt</c> parameter info tip.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptParameterInfoSelectedIndexChanged(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when an <c>IntelliPrompt</c> tip requests an icon or image.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="IntelliPromptTipImageRequestedEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptTipImageRequested(SyntaxEditor syntaxEditor, IntelliPromptTipImageRequestedEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when a tip with an embedded link is clicked.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="IntelliPromptTipLinkClickEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorIntelliPromptTipLinkClick(SyntaxEditor syntaxEditor, IntelliPromptTipLinkClickEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised after a key has been typed.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="KeyTypedEventArgs"/> that contains event data.</param>
		/// <remarks>
		/// <p>Key may not fire properly on non-Unicode operating systems (such as Windows 9x/Me) with complex languages/character sets.  This is a platform limitation.</p>
		/// <p>Note that <c>modifiers</c> are not guaranteed to be accurate when it is the last shift key released.  This is a limitation of Windows (something that will not be fixed).</p>
		/// </remarks>
		protected internal virtual void OnSyntaxEditorKeyTyped(SyntaxEditor syntaxEditor, KeyTypedEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised after a key is typed, but before it is inserted.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="KeyTypingEventArgs"/> that contains event data.</param>
		/// <remarks>
		/// <p>Key typing may not fire properly on non-Unicode operating systems (such as Windows 9x/Me) with complex languages/character sets.  This is a platform limitation.</p>
		/// <p>Note that <c>modifiers</c> are not guaranteed to be accurate when it is the last shift key released.  This is a limitation of Windows (something that will not be fixed).</p>
		/// </remarks>
		protected internal virtual void OnSyntaxEditorKeyTyping(SyntaxEditor syntaxEditor, KeyTypingEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when a smart indent is needed.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="SmartIndentEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorSmartIndent(SyntaxEditor syntaxEditor, SmartIndentEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when an <see cref="Trigger"/> is activated.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="TriggerEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorTriggerActivated(SyntaxEditor syntaxEditor, TriggerEventArgs e)
		{
		}
		
		/// <summary>
		/// Raises every <c>UserInterfaceUpdateSecondaryDelay</c> when <c>UserInterfaceUpdateEnabled</c> is <c>true</c>.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains event data.</param>
		protected virtual void OnSyntaxEditorUserInterfaceUpdate(SyntaxEditor syntaxEditor, EventArgs e)
		{
		}
		
		/// <summary>
		/// Raised during a view bracket highlighting update.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EditorViewBracketHighlightingEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorViewBracketHighlightingUpdate(SyntaxEditor syntaxEditor, EditorViewBracketHighlightingEventArgs e)
		{
		}

		/// <summary>
		/// Raised when the mouse is down.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains event data.</param>
		protected internal virtual void OnSyntaxEditorViewMouseDown(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
		{
		}
		
		/// <summary>
		/// Raised when the mouse is hovering.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> where the event occurred.</param>
		/// <param name="e">A <see cref="EditorViewMouseEventArgs"/> that contains event data.</param>
		protected virtual void OnSyntaxEditorViewMouseHover(SyntaxEditor syntaxEditor, EditorViewMouseEventArgs e)
		{
		}
		
		/// <summary>
		/// Performs automatic outlining.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to update.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in the document to parse.  A <c>document.Length</c> offset indicates parsing should continue until the end of the document.</param>
		/// <returns>A <see cref="TextRange"/> containing the text range that was parsed.</returns>
		/// <remarks>
		/// <p>Automatic outlining should be as fast as possible since no metadata is available.  Use this method to approximate semantic (parser-based) outlining to remain responsive, and then use the semantic outlining to fine-tune the results.</p>
		/// <p>Note that when adding new top-level nodes, the nodes should be contiguous (i.e. node0.NextSibling is node1).</p>
		/// </remarks>
		public virtual TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
		{
			// By default all outlining is cleared and TextRange.Deleted is returned, so a language
			// that does not override this shows no outlining nodes.
			document.Outlining.Clear();
			return TextRange.Deleted;
		}

		/// <summary>
		/// Performs lexical parsing of scheduled work.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to parse.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in the document to parse.  A <c>document.Length</c> offset indicates parsing should continue until the end of the document.</param>
		/// <param name="parseTarget">The <see cref="ILexicalParseTarget"/> to fill with parse tokens.</param>
		/// <returns>A <see cref="TextRange"/> containing the text range that was parsed.</returns>
		public abstract TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget parseTarget);
		
		/// <summary>
		/// Performs semantic parsing of scheduled work.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to parse.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in the document to parse.  A <c>document.Length</c> offset indicates parsing should continue until the end of the document.</param>
		/// <param name="flags">The <see cref="SemanticParseFlags"/> to be used.</param>
		public virtual void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
		{
		}

		/// <summary>
		/// Gets a <see cref="SyntaxLanguage"/> that represents no formatting.
		/// </summary>
		/// <value>A <see cref="SyntaxLanguage"/> that represents no formatting.</value>
		public static SyntaxLanguage PlainText
		{
			get
			{
				// A new instance is created on every read, so two reads never compare equal by
				// reference and settings made on one are not seen by the next.
				return new PlainTextSyntaxLanguage();
			}
		}

		/// <summary>
		/// Sets the description for a collapsed node.
		/// </summary>
		/// <param name="node">An <see cref="OutliningNode"/> collapsed by a user in the editor.</param>
		public virtual void SetOutliningNodeCollapsedText(OutliningNode node)
		{
		}
		
		/// <summary>
		/// Shows an <c>IntelliPrompt</c> code snippet list popup.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose <c>IntelliPrompt</c> session to show.</param>
		/// <param name="labelText">The label text to use above the list.</param>
		/// <param name="type">The type of code snippets to show.</param>
		/// <returns><c>true</c> if code snippets are supported for the language; otherwise, <c>false</c>.</returns>
		public virtual bool ShowIntelliPromptInsertSnippetPopup(SyntaxEditor syntaxEditor, string labelText, CodeSnippetTypes type)
		{
			return false;
		}
		
		/// <summary>
		/// Shows an <c>IntelliPrompt</c> member list.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose <c>IntelliPrompt</c> session to show.</param>
		/// <returns><c>true</c> if member lists are supported for the language; otherwise, <c>false</c>.</returns>
		public virtual bool ShowIntelliPromptMemberList(SyntaxEditor syntaxEditor)
		{
			return false;
		}
		
		/// <summary>
		/// Shows an <c>IntelliPrompt</c> parameter info tip.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose <c>IntelliPrompt</c> session to show.</param>
		/// <returns><c>true</c> if parameter info tips are supported for the language; otherwise, <c>false</c>.</returns>
		public virtual bool ShowIntelliPromptParameterInfo(SyntaxEditor syntaxEditor)
		{
			return false;
		}
		
		/// <summary>
		/// Shows an <c>IntelliPrompt</c> quick info tip.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> whose <c>IntelliPrompt</c> session to show.</param>
		/// <returns><c>true</c> if quick info tips are supported for the language; otherwise, <c>false</c>.</returns>
		public virtual bool ShowIntelliPromptQuickInfo(SyntaxEditor syntaxEditor)
		{
			return false;
		}
		
		/// <summary>
		/// Contracts the containment selection of the selected view.
		/// </summary>
		/// <param name="syntaxEditor"></param>
		/// <returns>The result of contracting the selection.</returns>
		public bool CodeBlockSelectionContract(SyntaxEditor syntaxEditor)
		{
			// This is not virtual and does not consult CodeBlockSelectionSupported. It always
			// delegates to the selection's own collapse.
			return syntaxEditor.SelectedView.Selection.TryCollapseCodeBlock();
		}

		/// <summary>
		/// Indicates whether containment selection is supported.
		/// </summary>
		/// <param name="syntaxEditor"></param>
		/// <returns><c>true</c> if containment selection is supported; otherwise, <c>false</c>.</returns>
		/// <remarks>
		/// <p>Override this to achieve custom contained selection behavior for the language.</p>
		/// </remarks>
		public virtual bool CodeBlockSelectionExpand(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		/// <summary>
		/// Gets a value indicating whether containment selection is supported.
		/// </summary>
		/// <value><c>true</c> if containment selection is supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to achieve custom contained selection behavior for the language.</p>
		/// </remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public virtual bool CodeBlockSelectionSupported
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets / sets the <see cref="ILexicalState"/> to use when parsing begins.  If the value is <c>null</c> the first <see cref="LexicalState"/> in the <see cref="LexicalStates"/> collection may be used.
		/// </summary>
		/// <value>An <see cref="ILexicalState"/>.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ILexicalState DefaultLexicalState
		{
			get
			{
				return this.defaultLexicalState;
			}
			set
			{
				this.defaultLexicalState = value;
			}
		}

		/// <summary>
		/// Gets / sets the automatic error display enabled.
		/// </summary>
		/// <value><c>true</c> if automatic error display is enabled; otherwise, <c>false</c>.</value>
		/// <remarks>Note that the <see cref="Changed"/> event will not fire when this option is toggled.</remarks>
		[Category("Behavior")]
		[Description("Indicates whether automatic error display is enabled.")]
		public bool ErrorDisplayEnabled
		{
			get
			{
				return this.errorDisplayEnabled;
			}
			set
			{
				this.errorDisplayEnabled = value;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="ErrorDisplayEnabled"/> property should be persisted.
		/// </summary>
		/// <returns>A value indicating whether the <see cref="ErrorDisplayEnabled"/> property should be persisted.</returns>
		public virtual bool	ShouldSerializeErrorDisplayEnabled()
		{
			// The default is false, so the property is persisted only when it is true.
			return this.ErrorDisplayEnabled;
		}
	  
		/// <summary>
		/// Resets the <see cref="ErrorDisplayEnabled"/> property to its default value.
		/// </summary>
		public virtual void	ResetErrorDisplayEnabled()
		{
			// False is the default that ShouldSerializeErrorDisplayEnabled compares against.
			this.ErrorDisplayEnabled = false;
		}
	  
		/// <summary>
		/// Gets / sets the example text for a language.
		/// </summary>
		/// <value>Sample text for a language.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string ExampleText
		{
			get
			{
				return this.exampleText;
			}
			set
			{
				this.exampleText = value;
			}
		}
		
		/// <summary>
		/// Formats the syntax-highlighted code for a document.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to format.</param>
		public void FormatDocument(Document document)
		{
			// The range spans the whole text, from 0 to document.Length.
			this.FormatTextRange(document, new TextRange(0, document.Length));
		}
		
		/// <summary>
		/// Formats the syntax-highlighted code for the current selection.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> to format.</param>
		public void FormatSelection(SyntaxEditor syntaxEditor)
		{
			// Only the selected view's selection is formatted, even when other views of the same
			// document exist.
			this.FormatTextRange(syntaxEditor.Document, syntaxEditor.SelectedView.Selection.TextRange);
		}
		
		/// <summary>
		/// Formats the syntax-highlighted code for a text range.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to format.</param>
		/// <param name="textRange">The text range in the document to format.</param>
		/// <remarks>
		/// <p>Override this function to achieve custom formatting functionality for the language.</p>
		/// </remarks>
		public virtual void FormatTextRange(Document document, TextRange textRange)
		{
			// The base method always throws. Callers should check FormattingSupported, which is
			// false unless overridden, before calling FormatDocument or FormatSelection.
			throw new NotImplementedException(String.Format(SR.GetString("Exception_NoOverriddenMethodDefinition_QPI"), this.Key));
		}
		
		/// <summary>
		/// Gets a value indicating whether formatting is supported.
		/// </summary>
		/// <value><c>true</c> if formatting is supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to achieve custom formatting functionality for the language.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool FormattingSupported
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Returns the collection of available lexical languages from this node on down through the hierarchy.
		/// </summary>
		/// <param name="rootLanguage">The root <see cref="SyntaxLanguage"/> in the hierarchy.</param>
		/// <returns>The collection of available lexical languages from this node on down through the hierarchy.</returns>
		public static SyntaxLanguageCollection GetLanguageCollection(SyntaxLanguage rootLanguage)
		{
			// The root is added first, so recursion that leads back to it stops at the Contains
			// check instead of adding it twice.
			SyntaxLanguageCollection languages = new SyntaxLanguageCollection();
			languages.AddLanguage(rootLanguage);
			rootLanguage.AddChildLanguages(languages, true);
			return languages;
		}

		/// <summary>
		/// Returns this language object's token name given a token ID.
		/// </summary>
		/// <param name="tokenID">The token ID.</param>
		/// <returns>The token ID string, or <c>null</c> if the token ID was not found.</returns>
		/// <remarks>
		/// <p>Override this function to achieve custom functionality for the language.</p>
		/// </remarks>
		public virtual string GetTokenString(int tokenID)
		{
			// Not Supported - Override this method!
			return null;
		}
		
		/// <summary>
		/// Gets the <see cref="HighlightingStyleCollection"/> associated with this language's lexical parser.  This collection usually contains one or more <see cref="HighlightingStyle"/>s for each token identified by the lexical parser.
		/// </summary>
		/// <value>The <see cref="HighlightingStyleCollection"/> associated with this language's lexical parser.  This collection usually contains one or more <see cref="HighlightingStyle"/>s for each token identified by the lexical parser.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public HighlightingStyleCollection HighlightingStyles
		{
			get
			{
				return this.highlightingStyles;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether code snippets are supported.
		/// </summary>
		/// <value><c>true</c> if code snippets are supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to provide code snippet functionality.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool IntelliPromptCodeSnippetsSupported
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Completes the word in an <c>IntelliPrompt</c> instance.
		/// </summary>
		/// <param name="syntaxEditor"></param>
		/// <returns><c>true</c> if IntelliPrompt CompleteWord functionality is supported; otherwise, <c>false</c>.</returns>
		/// <remarks>Override this function to achieve custom CompleteWord functionality for the language.</remarks>
		public virtual bool	IntelliPromptCompleteWord(SyntaxEditor syntaxEditor)
		{
			return false;
		}

		/// <summary>
		/// Gets a value indicating whether member lists are supported.
		/// </summary>
		/// <value><c>true</c> if member lists are supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to provide member list functionality.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool IntelliPromptMemberListSupported
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether parameter info tips are supported.
		/// </summary>
		/// <value><c>true</c> if parameter info tips are supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to provide parameter info tip functionality.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool IntelliPromptParameterInfoSupported
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether quick info tips are supported.
		/// </summary>
		/// <value><c>true</c> if quick info tips are supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to provide quick info tip functionality.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool IntelliPromptQuickInfoSupported
		{
			get
			{
				return false;
			}
		}
		
		/// <summary>
		/// Gets / sets whether the language is in an updating state.
		/// </summary>
		/// <value><c>true</c> if the language is in an updating state; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// While this value is <c>true</c> the language should suspend any semantics that may impact performance or logic that may rely on the current state.
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public bool IsUpdating
		{
			get
			{
				return this.IsUpdatingInternal;
			}
			set
			{
				// The hierarchy is collected once, before any flag changes. The root comes first,
				// so it leaves update mode and rebuilds its children while its descendants still
				// report updating. The getter reads only this language's flag.
				SyntaxLanguageCollection languages = GetLanguageCollection(this);
				foreach (SyntaxLanguage language in languages)
					language.IsUpdatingInternal = value;
			}
		}

		/// <summary>
		/// Gets the language key.
		/// </summary>
		/// <value>The language key.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		public string Key
		{
			get
			{
				return this.key;
			}
		}
		
		/// <summary>
		/// Gets a <see cref="SyntaxLanguageCollection"/> that contains all the child languages.
		/// </summary>
		/// <value>A <see cref="SyntaxLanguageCollection"/> that contains all the child languages.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SyntaxLanguageCollection ChildLanguages
		{
			get
			{
				return this.childLanguages;
			}
		}

		/// <summary>
		/// Adds child languages to the <see cref="SyntaxLanguageCollection"/>.
		/// </summary>
		/// <param name="languages">The <see cref="SyntaxLanguageCollection"/>.</param>
		/// <param name="recurse"><c>true</c> if child languages should be recursively added; otherwise, <c>false</c>.</param>
		protected internal virtual void AddChildLanguages(SyntaxLanguageCollection languages, bool recurse)
		{
			// Child languages come from two sources: a state's own transition state and each
			// scope's transition. Transitions back into this language are skipped. The Contains
			// check stops duplicates and ends recursion when languages refer to each other in a
			// cycle.
			foreach (ILexicalState lexicalState in LexicalStates)
			{
				if (lexicalState.LexicalStateTransitionLexicalState != null)
				{
					if (lexicalState.LexicalStateTransitionLexicalState.Language != this)
					{
						if (!languages.Contains(lexicalState.LexicalStateTransitionLexicalState.Language))
						{
							languages.AddLanguage(lexicalState.LexicalStateTransitionLexicalState.Language);
							if (recurse)
								lexicalState.LexicalStateTransitionLexicalState.Language.AddChildLanguages(languages, recurse);
						}
					}
				}
				foreach (ILexicalScope lexicalScope in lexicalState.LexicalScopes)
				{
					// Both the scope transition and its child state's language are read here. The
					// language is compared by reference with this instance.
					if ((lexicalScope.LexicalStateTransition != null) && (lexicalScope.LexicalStateTransition.ChildLexicalState.Language != this))
					{
						if (!languages.Contains(lexicalScope.LexicalStateTransition.ChildLexicalState.Language))
						{
							languages.AddLanguage(lexicalScope.LexicalStateTransition.ChildLexicalState.Language);
							if (recurse)
								lexicalScope.LexicalStateTransition.ChildLexicalState.Language.AddChildLanguages(languages, recurse);
						}
					}
				}
			}
		}
		 
		/// <summary>
		/// Gets the auto-replace entries.
		/// </summary>
		/// <value>A <see cref="AutoReplaceEntryCollection"/> containing auto-replace entries.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AutoReplaceEntryCollection AutoReplace
		{
			get
			{
				return this.autoReplace;
			}
		}

		/// <summary>
		/// Gets / sets the <see cref="AutomaticOutliningBehavior"/>.
		/// </summary>
		/// <value>The <see cref="AutomaticOutliningBehavior"/> to use.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AutomaticOutliningBehavior AutomaticOutliningBehavior
		{
			get
			{
				return this.automaticOutliningBehavior;
			}
			set
			{
				this.automaticOutliningBehavior = value;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="AutomaticOutliningBehavior"/> property should be persisted.
		/// </summary>
		/// <returns>A value indicating whether the <see cref="AutomaticOutliningBehavior"/> property should be persisted.</returns>
		public virtual bool	ShouldSerializeAutomaticOutliningBehavior()
		{
			// The property is persisted only when it differs from the default, PostSemanticParse,
			// which is the same value used by the field initializer and the Reset method.
			return this.AutomaticOutliningBehavior != AutomaticOutliningBehavior.PostSemanticParse;
		}
	  
		/// <summary>
		/// Resets the <see cref="AutomaticOutliningBehavior"/> property to its default value.
		/// </summary>
		public virtual void	ResetAutomaticOutliningBehavior()
		{
			this.AutomaticOutliningBehavior = AutomaticOutliningBehavior.PostSemanticParse;
		}
	  
		/// <summary>
		/// Gets / sets a <see cref="Color"/> that represents an html color used when saving documents as html.  This property defaults to <c>Color.Empty</c> which indicates the default <c>BackColor</c> for a SyntaxEditor should be used.
		/// </summary>
		/// <value>A <see cref="Color"/> that represents an html color used when saving documents as html.  This property defaults to <c>Color.Empty</c> which indicates the default <c>BackColor</c> for a SyntaxEditor should be used.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				this.backColor = value;
			}
		}

		/// <summary>
		/// Gets / sets the line comment delimiter.  A <c>null</c> value indicates no line commenting is supported.
		/// </summary>
		/// <value>The line comment delimiter.  A <c>null</c> value indicates no line commenting is supported.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public string LineCommentDelimiter
		{
			get
			{
				return this.lineCommentDelimiter;
			}
			set
			{
				this.lineCommentDelimiter = value;
			}
		}

		/// <summary>
		/// Returns a value indicating whether the <see cref="LineCommentDelimiter"/> property should be persisted.
		/// </summary>
		/// <returns>A value indicating whether the <see cref="LineCommentDelimiter"/> property should be persisted.</returns>
		public virtual bool	ShouldSerializeLineCommentDelimiter()
		{
			// Null is the default and means no line commenting, so only a non-null delimiter is
			// persisted.
			return this.LineCommentDelimiter != null;
		}
	  
		/// <summary>
		/// Resets the <see cref="LineCommentDelimiter"/> property to its default value.
		/// </summary>
		public virtual void	ResetLineCommentDelimiter()
		{
			this.LineCommentDelimiter = null;
		}

		/// <summary>
		/// Gets the <see cref="LexicalStateCollection"/> associated with this language's lexical parser.
		/// </summary>
		/// <value>The <see cref="LexicalStateCollection"/> associated with this language's lexical parser.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public LexicalStateCollection LexicalStates
		{
			get
			{
				return this.lexicalStates;
			}
		}

		/// <summary>
		/// Gets the <see cref="HighlightingStyle" /> bound to the specified token ID.
		/// </summary>
		/// <param name="token">The <see cref="IToken" /> whose <see cref="HighlightingStyle" /> to retrieve.</param>
		/// <returns>The <see cref="HighlightingStyle" />.</returns>
		/// <remarks>
		/// <p>This optimized method will be called frequently during the painting and text walking procedures.</p>
		/// <p>You may override this method to achieve more custom behavior; however, it's recommended to use the contents of the <see cref="LexicalStates"/> collection to specify token to highlighting mappings when possible.</p>
		/// </remarks>
		public abstract HighlightingStyle GetHighlightingStyle(IToken token);

		/// <summary>
		/// Gets / sets a collection of <see cref="IDisplayProperty"/> objects that can be used to display properties for the language.
		/// </summary>
		/// <value>A collection of <see cref="IDisplayProperty"/> objects that can be used to display properties for the language.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public SyntaxLanguagePropertyCollection Properties
		{
			get
			{
				return this.properties;
			}
		}

		/// <summary>
		/// Gets / sets the component's <c>ISite</c> property.
		/// </summary>
		/// <value>The component's <c>ISite</c> property.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual ISite Site
		{
			get
			{
				return this.site;
			}
			set
			{
				this.site = value;
			}
		}

		/// <summary>
		/// Gets / sets a value that developers can use to bind custom data to the language.
		/// </summary>
		/// <value>A value that developers can use to bind custom data to the language.</value>
		/// <remarks>
		/// <p>Note that the data must be Serializable if the language is serialized.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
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
		/// Gets a value indicating whether smart indenting is supported.
		/// </summary>
		/// <value><c>true</c> if smart indenting is supported; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// <p>This defaults to <c>false</c>.  Override this property to <c>true</c> to provide smart indenting.</p>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]		
		[Browsable(false)]
		public virtual bool	SmartIndentSupported
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns TextStatistics information about the document.
		/// </summary>
		/// <value>A <see cref="TextStatistics"/> containing statistics about the document.</value>
		/// <remarks>Override this function to return custom statistics.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual TextStatistics TextStatistics
		{
			get
			{
				// A fresh, empty statistics object is returned on each read unless a derived
				// language overrides this.
				return new TextStatistics();
			}
		}

		/// <summary>
		/// Gets the <see cref="TriggerCollection"/> of the language.
		/// </summary>
		/// <value>The <see cref="TriggerCollection"/> of the language.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public TriggerCollection Triggers
		{
			get
			{
				return this.triggers;
			}
		}
		
		/// <summary>
		/// Creates a new <see cref="DocumentEndToken"/>.
		/// </summary>
		/// <param name="startOffset">The token's starting offset.</param>
		/// <param name="lexicalState">The token's <see cref="ILexicalState" />.</param>
		/// <returns>A new <see cref="DocumentEndToken"/>.</returns>
		public abstract IToken	CreateDocumentEndToken(int startOffset, ILexicalState lexicalState);
	  
		/// <summary>
		/// Creates a new <see cref="InvalidToken"/>.
		/// </summary>
		/// <param name="startOffset">The token's starting offset.</param>
		/// <param name="length">The token's length.</param>
		/// <param name="lexicalState">The token's <see cref="ILexicalState" />.</param>
		/// <returns>A new <see cref="InvalidToken"/>.</returns>
		public abstract IToken	CreateInvalidToken(int startOffset, int length, ILexicalState lexicalState);
		
		/// <summary>
		/// Gets the <see cref="WordBreakFinder"/> for the language to handle word double-click selection.
		/// </summary>
		/// <value>The <see cref="WordBreakFinder"/> for the language to handle word double-click selection.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public abstract IWordBreakFinder WordBreakFinder
		{
			get;
		}
		
		/// <summary>
		/// Gets / sets the delay (in milliseconds) after a document's text is changed before the <c>OnSyntaxEditorUserInterfaceUpdate</c> method is fired.
		/// </summary>
		/// <value>The delay (in milliseconds) after a document's text is changed before the <c>OnSyntaxEditorUserInterfaceUpdate</c> method is fired.</value>
		[Category("Behavior")]
		[Description("Indicates the delay (in milliseconds) after a document's text is changed before the OnSyntaxEditorUserInterfaceUpdate method is fired.")]
		[System.ComponentModel.DefaultValue(1000)]
		public int UserInterfaceUpdateDelay
		{
			get
			{
				return this.userInterfaceUpdateDelay;
			}
			set
			{
				// Negative delays are clamped to zero, for example -50 becomes 0. Any value of
				// zero or more is stored unchanged.
				this.userInterfaceUpdateDelay = Math.Max(0, value);
			}
		}

		/// <summary>
		/// Occurs when the component is disposed.
		/// </summary>
		event System.EventHandler System.ComponentModel.IComponent.Disposed 
		{
			add 
			{
				// The explicit IComponent event forwards to the base class Disposed event, so
				// subscribers through either interface share one handler list.
				base.Disposed += value;
			}
			remove 
			{
				base.Disposed -= value;
			}
		}

	}

}
