namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Marks an object that is the result of a semantic parse.
	/// </summary>
	public interface ISemanticParseData {
	}
}
