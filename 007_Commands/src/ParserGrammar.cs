/// <summary>
/// Holds the state for generating a parser from a grammar: output settings, symbol and nonterminal
/// name lists, follow sets, pending values and a pool of distinct bit sets. AddBitSet deduplicates
/// bit arrays so equal sets share one index, and GetSymbolIndex turns a token name into its
/// position in Symbols or throws when the name is unknown.
/// </summary>
internal class ParserGrammar {
    internal System.Collections.ArrayList BitSets = new System.Collections.ArrayList();
    internal NodeCollection PendingValues = new NodeCollection();
    internal string OutputNamespace = null;
    internal System.Collections.Specialized.StringCollection NonTerminals =
        new System.Collections.Specialized.StringCollection();
    internal NodeCollection FollowSets = new NodeCollection();
    internal string GrammarName = null;
    internal System.Collections.Specialized.StringCollection Symbols =
        new System.Collections.Specialized.StringCollection();
    internal QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParserGeneratorOutputLanguage OutputLanguage =
        QuaneniaSoftware.SyntaxEditor.ParserGenerator.RecursiveDescentSemanticParserGeneratorOutputLanguage.CSharp;

    private const int NotFound = -1;

    /// <summary>
    /// Scans the stored sets in order and returns the index of the first one whose bits equal
    /// bitSet's bits, checked over bitSet's length; otherwise the set is appended. For example,
    /// adding the bits 1,0 twice returns 0 both times.
    /// </summary>
    internal int AddBitSet(System.Collections.BitArray bitSet) {
        for (int index = 0; index < this.BitSets.Count; index++) {
            bool matches = true;
            for (int bit = 0; bit < bitSet.Count; bit++)
                if (bitSet[bit] != ((System.Collections.BitArray)this.BitSets[index])[bit]) {
                    matches = false;
                    break;
                }

            if (matches) return index;
        }

        // ArrayList.Add returns the new element's position, which equals the count before the add.
        return this.BitSets.Add(bitSet);
    }

    internal int GetSymbolIndex(string symbol) {
        // If a name appears more than once, the first position is returned; IndexOf yields -1 when
        // the name is absent.
        int index = this.Symbols.IndexOf(symbol);
        if (index != NotFound) return index;
        throw new QuaneniaSoftware.SyntaxEditor.ParserGenerator.InvalidGrammarException(string.Format(
            "The token '{0}' is not defined in the tokens enumeration.", symbol));
    }
}
