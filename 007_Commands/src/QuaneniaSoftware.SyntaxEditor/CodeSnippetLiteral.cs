namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a literal field declaration within a code snippet.
	/// </summary>
	public class CodeSnippetLiteral : CodeSnippetDeclaration
	{
		/// <summary>CodeSnippetLiteral</summary>
		public CodeSnippetLiteral(string id, string @default, string toolTip) : base(id, @default, toolTip)
		{
		}
	}
}
