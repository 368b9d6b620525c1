/*
 * Adapts generated text to the grammar's output language by turning C#-style '///' documentation
 * comment markers into Visual Basic's ''' form when VB is chosen.
 */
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
            // Every '///' anywhere in the text is replaced, not only at line starts; other output
            // languages get the text back unchanged.
            if (grammar.OutputLanguage == RecursiveDescentSemanticParserGeneratorOutputLanguage.VB)
                return text.Replace("///", "'''");
            else
                return text;
        }
    }
}
