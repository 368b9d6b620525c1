namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {

    /// <summary>
    /// Specifies an output language for the recursive descent semantic parser generator.
    /// </summary>
    public enum RecursiveDescentSemanticParserGeneratorOutputLanguage {
        /// <summary>
        /// Specifies the C# language.
        /// </summary>
        CSharp,
        /// <summary>
        /// Specifies the VB.NET language.
        /// </summary>
        VB 
    }
}
