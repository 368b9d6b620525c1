/*
 * A token for the plain-text lexer that classifies itself only by its numeric ID. It can clone
 * itself at a new offset and length.
 */
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.PlainText;

internal class PlainTextToken : MergableToken
{
	public PlainTextToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData) : base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData)
	{
	}

	/// <summary>
	/// Flags, parent and parse data are carried over, so a clone keeps the same parse context as
	/// the source token.
	/// </summary>
	public override IToken Clone(int newStartOffset, int newLength)
	{
		return new PlainTextToken(newStartOffset, newLength, base.LexicalParseFlags, base.ParentToken, base.LexicalParseData);
	}

	public override string ToString()
	{
		return base.ToString("Base");
	}
	
	public override bool IsDocumentEnd
	{
		get
		{
			return this.ID == 1;
		}
	}

	public override bool IsInvalid
	{
		get
		{
			return this.ID == 0;
		}
	}

	public override bool IsWhitespace
	{
		get
		{
			// IDs 1, 3 and 4 count as whitespace. ID 1 is also the document-end ID, so the
			// document end reports as whitespace too.
			switch (this.ID)
			{
			case 1:
			case 3:
			case 4:
				break;
			default:
				return false;
			}
			return true;
		}
	}

	public override string Key
	{
		get
		{
			// The key is looked up from the ID rather than stored.
			return PlainTextTokenID.GetTokenKey(this.ID);
		}
	}
}
