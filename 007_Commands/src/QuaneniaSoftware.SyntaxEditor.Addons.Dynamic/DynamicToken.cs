using System;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
    /// <summary>
    /// Represents a token within a dynamic language.
    /// </summary>
    public partial class DynamicToken : MergableToken
    {
        #region Fields
        /// <summary>
        /// The ID to assign to a DocumentEnd token.
        /// </summary>
        public const Int32 DocumentEndTokenID = -1;

        /// <summary>
        /// The ID to assign to a Invalid token.
        /// </summary>
        public const Int32 InvalidTokenID = 0;

        private HighlightingStyle customHighlightingStyle = null;
        private Object semanticParseData;
        #endregion
        
        #region StringTokenAutoCaseCorrectText
        /// <summary>
        /// Gets the text that should be applied when auto-case correction is done on this token.
        /// </summary>
        /// <value>The <see cref="String"/> that is the strict case text that should be applied whne auto-case correction is performed.</value>
        public override String AutoCaseCorrectText
        {
            get
            {
                if (this.LexicalParseData is LexicalPatternParseData)
                    return ((LexicalPatternParseData)this.LexicalParseData).GetKeywordLexicalPattern().Pattern;
                else
                    return null;
            }
        }
        #endregion

        #region Clone
        /// <summary>
        /// Returns a copy of the token as a separate object given the new text range.
        /// </summary>
        /// <param name="startOffset">The start offset in the source document that the new token should begin at.</param>
        /// <param name="length">The length of the token's text.</param>
        /// <returns>An <see cref="IMergableToken"/> instance that is a clone of this token.</returns>
        /// <remarks>The <see cref="Document"/> will be set when the returned token is inserted into the <see cref="Document"/> object.</remarks>
        public override IToken Clone(int startOffset, int length)
        {
            return new DynamicToken(startOffset, length, this.LexicalParseFlags, this.ParentToken, this.LexicalParseData);
        }
        #endregion

        #region CustomHighlightingStyle
        /// <summary>
        /// Gets or sets an optional custom <see cref="HighlightingStyle"/> for this token.
        /// </summary>
        /// <value>
        /// The optional custom <see cref="HighlightingStyle"/> for this token.
        /// </value>
        public HighlightingStyle CustomHighlightingStyle
        {
            get { return this.customHighlightingStyle; }
            set { this.customHighlightingStyle = value; }
        }
        #endregion
        
        #region HighlightingStyle
        /// <summary>
        /// Gets the <see cref="HighlightingStyle"/> that should be applied when displaying the token.
        /// </summary>
        /// <value>The <see cref="HighlightingStyle"/> that should be applied when displaying the token.</value>
        public override HighlightingStyle HighlightingStyle
        {
            get 
            {
                if (this.customHighlightingStyle == null)
                    return this.LexicalParseData.HighlightingStyle;

                return this.customHighlightingStyle;
            }
        }
        #endregion

        #region IsDocumentEnd
        /// <summary>
        /// Gets a value indicating whether the token is a document end token.
        /// </summary>
        /// <value>
        /// <b>true</b> if the token is a document end token; otherwise, <b>false</b>.
        /// </value>
        public override bool IsDocumentEnd
        {
            get { return (this.LexicalParseData is UnknownTokenParseData); }
        }
        #endregion

        #region LexicalPattern
        /// <summary>
        /// Gets the token's match's <see cref="LexicalPattern"/>.
        /// </summary>
        /// <value>The token's matched <see cref="LexicalPattern"/>.</value>
        public LexicalPattern LexicalPattern
        {
            get
            {
                if (this.LexicalParseData is LexicalPatternParseData)
                    return ((LexicalPatternParseData)this.LexicalParseData).GetKeywordLexicalPattern();
                else
                    return null;
            }
        }
        #endregion

        #region LexicalPatternGroup
        /// <summary>
        /// Gets the token's matched <see cref="LexicalPatternGroup"/>.
        /// </summary>
        /// <value>The token's matched <see cref="LexicalPatternGroup"/>.</value>
        public LexicalPatternGroup LexicalPatternGroup
        {
            get
            {
                if (this.LexicalParseData is LexicalPatternParseData)
                    return ((LexicalPatternParseData)this.LexicalParseData).GetLexicalPatternGroup();
                else
                    return null;
            }
        }
        #endregion

        #region SemanticParseData
        /// <summary>
        /// Gets or sets the <see cref="Object"/> that stores information about the semantics of the token.
        /// </summary>
        /// <value>The <see cref="Object"/> that stores information about the semantics of the token.</value>
        public Object SemanticParseData
        {
            get { return this.semanticParseData; }
            set { this.semanticParseData = value; }
        }
        #endregion
    }
}
