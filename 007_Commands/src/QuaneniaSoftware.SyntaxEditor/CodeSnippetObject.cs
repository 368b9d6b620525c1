namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an object field declaration within a code snippet.
	/// </summary>
	public class CodeSnippetObject : CodeSnippetDeclaration
	{
		/// <summary>CodeSnippetObject</summary>
		public CodeSnippetObject(string id, string @default, string toolTip) : base(id, @default, toolTip)
		{
		}
	}
}
