namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
    public partial class DynamicToken
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicToken"/> class.
        /// </summary>
        /// <param name="startOffset">The start offset of the token.</param>
        /// <param name="length">The token length.</param>
        /// <param name="lexicalParseFlags">One or more <see cref="LexicalParseFlags"/> flags to apply.</param>
        /// <param name="parentToken">The parent token that provided the lexical state.</param>
        /// <param name="lexicalParseData">The <see cref="ITokenLexicalParseData"/> in use.</param>
        public DynamicToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
            : base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData)
        {
        }
    }
}
