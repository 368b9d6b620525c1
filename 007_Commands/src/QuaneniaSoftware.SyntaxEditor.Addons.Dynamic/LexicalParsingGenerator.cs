namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic {
    using QuaneniaSoftware.SyntaxEditor;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Specifies the type of a lexical pattern.
    /// </summary>
    public enum LexicalPatternType {
        /// <summary>
        /// Explicit pattern.
        /// </summary>
        Explicit,
        /// <summary>
        /// Regular expression.
        /// </summary>
        Regex
    }
}
