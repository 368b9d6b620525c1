using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using Microsoft.VisualBasic;
using Microsoft.CSharp;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator
{
    public partial class RecursiveDescentSemanticParserGenerator
    {
        private string ApplyLanguageReplacements(ParserGrammar grammar, string text)
        {
            int stringKey = 7;
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                return text.Replace(Module.DecodeString("", stringKey), Module.DecodeString("", stringKey));
            else
                return text;
        }
    }
}
