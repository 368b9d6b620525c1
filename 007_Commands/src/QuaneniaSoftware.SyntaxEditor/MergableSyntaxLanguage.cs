using System;
using System.ComponentModel;
using System.Reflection;
using QuaneniaSoftware.Properties;
using QuaneniaSoftware.SyntaxEditor.Addons.PlainText;

namespace QuaneniaSoftware.SyntaxEditor 
{

	/// <summary>
	/// Represents a syntax definition with merged lexical and semantic parsers.
	/// </summary>
	/// <seealso cref="SyntaxLanguage"/>
	public abstract class MergableSyntaxLanguage : SyntaxLanguage, ISemanticParserServiceProcessor
	{

		/// <summary>
		/// The defaults here must match the DefaultValue attributes on the two properties below: no
		/// lines of look-ahead and one line of look-behind.
		/// </summary>
		byte				lexicalParserLineLookAhead = 0;
		byte				lexicalParserLineLookBehind = 1;
		IWordBreakFinder	wordBreakFinder;

		/// <summary>
		/// Initializes a new instance of the <see cref="MergableSyntaxLanguage"/> class.
		/// </summary>
		/// <param name="key">The <see cref="SyntaxLanguage.Key"/> of the language.</param>
		public MergableSyntaxLanguage(string key) : base(key)
		{
			// The field is private and is only set here, so the word break finder stays the same
			// for the whole life of the language.
			this.wordBreakFinder = new DefaultWordBreakFinder();
		}
		
		/// <summary>
		/// Creates a new <see cref="MergableToken" />.
		/// </summary>
		/// <param name="startOffset">The token's starting offset.</param>
		/// <param name="length">The token's length.</param>
		/// <param name="lexicalParseFlags">The <see cref="LexicalParseFlags" /> associated with the token.</param>
		/// <param name="parentToken">The token's parent.</param>
		/// <param name="lexicalParseData">The token's associated lexical parse data.</param>
		/// <returns>A new <see cref="MergableToken" />.</returns>
		public virtual IToken CreateToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
		{
			// Virtual so that a derived language can return its own token type. The arguments are
			// passed through unchanged.
			return new MergableToken(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData);
		}

		/// <summary>
		/// Gets / sets the number of lines to lexical parse through when a modification is made.
		/// </summary>
		/// <value>The number of lines to lexical parse through when a modification is made.</value>
		[DefaultValue((byte)0)]
		[Description("Indicates the number of lines to lexical parse through when a modification is made.")]
		[Category("Behavior")]
		public byte LexicalParserLineLookAhead
		{
			get
			{
				return this.lexicalParserLineLookAhead;
			}
			set
			{
				// A byte is never below zero, so every value is stored as given.
				this.lexicalParserLineLookAhead = Math.Max((byte)0, value);
			}
		}

		/// <summary>
		/// Gets / sets the number of lines back to start lexical parsing from when a modification is made.
		/// </summary>
		/// <value>The number of lines back to start lexical parsing from when a modification is made.</value>
		[DefaultValue((byte)1)]
		[Description("Indicates the number of lines back to start lexical parsing from when a modification is made.")]
		[Category("Behavior")]
		public byte LexicalParserLineLookBehind
		{
			get
			{
				return this.lexicalParserLineLookBehind;
			}
			set
			{
				// Values below 1 are raised to 1, so lexical parsing always starts at least one
				// line before the modification.
				this.lexicalParserLineLookBehind = Math.Max((byte)1, value);
			}
		}

		/// <summary>
		/// Fires the <see cref="SyntaxLanguage.Changed"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains event data.</param>
		protected override void OnChanged(SyntaxLanguageEventArgs e)
		{
			// Check that all languages in the collection are MergableSyntaxLanguage
			if (this.Parent == null)
			{
				// The check only runs on a language with no parent. A collection with a single
				// language is never checked.
				SyntaxLanguageCollection languages = GetLanguageCollection(this);
				if (languages.Count > 1)
				{
					// This throws on the first language that is not mergable, before
					// base.OnChanged runs, so the Changed event is not raised for a mixed
					// hierarchy.
					foreach (SyntaxLanguage language in languages)
						if (!(language is MergableSyntaxLanguage))
							throw new ApplicationException(String.Format(SR.GetString("Exception_CannotAddNonMergableLanguageInHierarchy_QPI"), language.Key));
				}
			}

			base.OnChanged(e);
		}

		/// <summary>
		/// Performs lexical parsing of scheduled work.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to parse.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in the document to parse.  A <c>document.Length</c> offset indicates parsing should continue until the end of the document.</param>
		/// <param name="parseTarget">The <see cref="ILexicalParseTarget"/> to fill with parse tokens.</param>
		/// <returns>A <see cref="TextRange"/> containing the text range that was parsed.</returns>
		public override TextRange PerformLexicalParse(Document document, TextRange parseTextRange, ILexicalParseTarget parseTarget)
		{
			// Create a new lexical range parser
			LexicalRangeParser parser = new LexicalRangeParser();

			// Perform the lexical parse
			return parser.ParseRange(document, parseTextRange, this.LexicalParserLineLookBehind, this.LexicalParserLineLookAhead, parseTarget);
		}
		
		/// <summary>
		/// Performs semantic parsing of scheduled work.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to parse.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> in the document to parse.</param>
		/// <param name="flags">The <see cref="SemanticParseFlags"/> to be used.</param>
		/// <remarks>A language that overrides <see cref="PerformSemanticParse(MergableLexicalParserManager)"/> has its document queued in the <see cref="SemanticParserService"/>, which sets the result as the document's semantic parse data.</remarks>
		public override void PerformSemanticParse(Document document, TextRange parseTextRange, SemanticParseFlags flags)
		{
			// NonPublic finds the protected internal overload by its signature. On this.GetType()
			// it resolves to the most derived override, so DeclaringType names the class that
			// overrides it.
			MethodInfo method = this.GetType().GetMethod("PerformSemanticParse", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(MergableLexicalParserManager) }, null);
			// When no subclass overrides it, no request is queued. This means the
			// NotImplementedException in the base overload is never reached through this path.
			if (method.DeclaringType != typeof(MergableSyntaxLanguage))
				SemanticParserService.Parse(new SemanticParserServiceRequest(SemanticParserServiceRequest.MediumPriority, document, parseTextRange, flags, this, document));
		}

		/// <summary>
		/// Performs the semantic parse of a request on the text it has captured.
		/// </summary>
		/// <param name="request">The <see cref="SemanticParserServiceRequest"/> to process.</param>
		void ISemanticParserServiceProcessor.Process(SemanticParserServiceRequest request)
		{
			// The result is cast with "as", so a returned object that is not ISemanticParseData is
			// stored as null instead of throwing.
			request.SemanticParseData = this.PerformSemanticParse(new MergableLexicalParserManager(this, request.TextBufferReader)) as ISemanticParseData;
		}

		/// <summary>
		/// Performs semantic parsing of scheduled work.
		/// </summary>
		/// <param name="manager">The <see cref="MergableLexicalParserManager"/> in effect.</param>
		/// <returns>A language-specific data object.</returns>
		/// <remarks>Override this method to define the semantic portion of a language.</remarks>
		protected internal virtual object PerformSemanticParse(MergableLexicalParserManager manager)
		{
			// Reached only when a subclass calls this base directly. The message includes the
			// language Key.
			throw new NotImplementedException(String.Format(SR.GetString("Exception_NoOverriddenMethodDefinition_QPI"), this.Key));
		}
		
		/// <summary>
		/// Gets the <see cref="WordBreakFinder"/> for the language to handle word double-click selection.
		/// </summary>
		/// <value>The <see cref="WordBreakFinder"/> for the language to handle word double-click selection.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override IWordBreakFinder WordBreakFinder
		{ 
			get
			{
				return this.wordBreakFinder;
			}
		}

		/// <summary>
		/// Gets an <see cref="IMergableLexicalParser"/> instance.
		/// </summary>
		/// <value>An <see cref="IMergableLexicalParser"/> instance.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		protected internal abstract IMergableLexicalParser MergableLexicalParser
		{
			get;
		}
		
	}

}
