/*
 * Supplies token parse data built from a lexical state. The base class answers every
 * ITokenLexicalParseData member from the wrapped state's defaults, gives no lexical scope and
 * reports neither whitespace nor a content divider. Two subclasses reuse it but fix the token ID,
 * -1 or 0, and supply their own token key. Equality needs a compatible type and the same wrapped
 * state instance.
 */
using System;
using QuaneniaSoftware.SyntaxEditor;

internal partial class LexicalStateParseData : ITokenLexicalParseData {
    /// <summary>
    /// Style, language, ID and key all come from the state passed to the constructor, so each
    /// instance follows that state's defaults.
    /// </summary>
    HighlightingStyle ITokenLexicalParseData.HighlightingStyle => oj.DefaultHighlightingStyle;

    bool ITokenLexicalParseData.IsContentDivider => false;

    bool ITokenLexicalParseData.IsWhitespace => false;

    SyntaxLanguage ITokenLexicalParseData.Language => oj.Language;

    ILexicalScope ITokenLexicalParseData.LexicalScope => null;

    ILexicalState ITokenLexicalParseData.LexicalState => oj;

    int ITokenLexicalParseData.TokenID => oj.DefaultTokenID;

    string ITokenLexicalParseData.TokenKey => oj.DefaultTokenKey;

    internal LexicalStateParseData(ILexicalState lexicalState) => oj = lexicalState;

    public override bool Equals(object obj) {
        // Any subclass instance also passes this test, so a match depends only on the wrapped
        // state.
        if (obj == null || !(obj is LexicalStateParseData)) {
            return false;
        }
        LexicalStateParseData other = (LexicalStateParseData)obj;
        // Interface-typed == compares references, so the instances are equal only when they wrap
        // the same state object.
        return oj == other.oj;
    }

    /// <summary>
    /// The hash comes from the same state that Equals compares, so equal instances give equal
    /// values.
    /// </summary>
    public virtual int GetHashCode2() => oj.GetHashCode();
}

/// <summary>
/// Re-listing the interface lets this class's explicit TokenID and TokenKey replace the base
/// versions, while all other members still come from the base.
/// </summary>
internal class UnknownTokenParseData : LexicalStateParseData, ITokenLexicalParseData {
    int ITokenLexicalParseData.TokenID => -1;

    string ITokenLexicalParseData.TokenKey {
        get {
            int stringIndex = 4;
            return Module.DecodeString("", stringIndex);
        }
    }

    internal UnknownTokenParseData(ILexicalState lexicalState) : base(lexicalState) {
    }

    public override bool Equals(object obj) {
        // The subtype is checked first, then the base compares the wrapped states.
        if (obj == null || !(obj is UnknownTokenParseData)) {
            return false;
        }
        return base.Equals(obj);
    }

    public override int GetHashCode2() => base.GetHashCode2();
}

internal class DefaultTokenParseData : LexicalStateParseData, ITokenLexicalParseData {
    /// <summary>
    /// The fixed ID 0 replaces the state's DefaultTokenID.
    /// </summary>
    int ITokenLexicalParseData.TokenID => 0;

    string ITokenLexicalParseData.TokenKey {
        get {
            int stringIndex = 11;
            return Module.DecodeString("", stringIndex);
        }
    }

    internal DefaultTokenParseData(ILexicalState lexicalState) : base(lexicalState) {
    }

    public override bool Equals(object obj) {
        if (obj == null || !(obj is DefaultTokenParseData)) {
            return false;
        }
        return base.Equals(obj);
    }

    public override int GetHashCode2() => base.GetHashCode2();
}
