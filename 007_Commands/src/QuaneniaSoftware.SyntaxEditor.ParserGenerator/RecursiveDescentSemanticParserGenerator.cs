/*
 * Gives the partial parser-generator class a public constructor that does nothing.
 */
namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {
    public partial class RecursiveDescentSemanticParserGenerator {
        public RecursiveDescentSemanticParserGenerator() { }
    }
}
