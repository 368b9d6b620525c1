using QuaneniaSoftware.SyntaxEditor;

internal partial class LexicalStateParseData {
    /// <summary>
    /// The lexical state whose default token the data describes.
    /// </summary>
    private ILexicalState oj;
}
