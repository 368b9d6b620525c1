/*
 * Checks the dynamic language loader against the C definition stored beside the test binaries. It
 * covers tokens and their styles, relexing after edits, save and reload, errors in edited
 * definitions, and export and import of highlighting styles. LoadEdited produces the edited
 * definitions by patching the XML text in memory. Results are compared as the string lists that
 * Describe builds from a document's tokens.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;

namespace Tests.SyntaxEditorLanguages
{
	public class DynamicLanguageTests
	{
		private static readonly string DefinitionPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Path.Combine("Languages", "C.xml"));

		/// <summary>
		/// In the source text the string literal reads a\"b, so the lexer must see an escaped quote
		/// rather than the end of the string.
		/// </summary>
		private const string Sample = "int n = 42; /* note */\nchar *s = \"a\\\"b\"; // end\n";

		/// <summary>Loads the shipped definition with one of its patterns or names replaced.</summary>
		private static DynamicSyntaxLanguage LoadEdited(string oldText, string newText)
		{
			string xml = File.ReadAllText(DefinitionPath);
			// Asserting that the old text is present makes the test fail when the definition
			// changes, instead of loading it unedited.
			Assert.Contains(oldText, xml);
			return DynamicSyntaxLanguage.LoadFromXml(new MemoryStream(Encoding.UTF8.GetBytes(xml.Replace(oldText, newText))), 0);
		}

		/// <summary>The tokens that are not whitespace, as "text|token key|style key".</summary>
		private static List<string> Describe(Document document)
		{
			List<string> result = new List<string>();
			for (int i = 0; i < document.Tokens.Count; i++)
			{
				IToken token = document.Tokens[i];
				// Zero-length and whitespace tokens are skipped, so the lists name only visible
				// text.
				if ((token.Length > 0) && (!token.IsWhitespace))
					result.Add(document.GetTokenText(token) + "|" + token.Key + "|" + document.Language.GetHighlightingStyle(token).Key);
			}
			return result;
		}

		private static Document Tokenize(SyntaxLanguage language, string text)
		{
			Document document = new Document();
			document.Language = language;
			document.Text = text;
			return document;
		}

		[Fact]
		public void ShippedDefinitionTokenizesKeywordsNumbersCommentsAndStringsWithTheirStyles()
		{
			Document document = new Document();
			document.LoadLanguageFromXml(DefinitionPath, 0);
			document.Text = Sample;

			Assert.Equal(new[] {
				"int|KeywordToken|KeywordStyle", "n|IdentifierToken|DefaultStyle", "=|DefaultToken|DefaultStyle", "42|NumberToken|NumberStyle",
				";|DefaultToken|DefaultStyle", "/*|CommentStartToken|CommentStyle", " note |CommentTextToken|CommentStyle", "*/|CommentEndToken|CommentStyle",
				"char|KeywordToken|KeywordStyle", "*|DefaultToken|DefaultStyle", "s|IdentifierToken|DefaultStyle", "=|DefaultToken|DefaultStyle",
				"\"|StringStartToken|StringStyle", "a|StringTextToken|StringStyle", "\\\"|EscapedCharacterToken|StringStyle", "b|StringTextToken|StringStyle",
				"\"|StringEndToken|StringStyle", ";|DefaultToken|DefaultStyle", "//|CommentStartToken|CommentStyle", " end|CommentTextToken|CommentStyle" },
				Describe(document));
			// The first token, int, must use the keyword style's blue foreground.
			Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), document.Language.GetHighlightingStyle(document.Tokens[0]).ForeColor.ToArgb());
		}

		[Fact]
		public void KeywordsDoNotMatchInsideLongerWordsAndMacrosFollowAnAtom()
		{
			// "0x{SetHexDigits}+" puts a macro right after a character and uses the hex digit class
			Document document = Tokenize(LoadEdited("[0-9]+ (\\. [0-9]+)?", "0x{SetHexDigits}+ | [0-9]+"), "integer 0x1fA 7");

			Assert.Equal(new[] { "integer|IdentifierToken|DefaultStyle", "0x1fA|NumberToken|NumberStyle", "7|NumberToken|NumberStyle" }, Describe(document));

			// A pattern list followed by the next group's tag with no blank between loses no group
			document = Tokenize(LoadEdited("</LexicalPatterns>\n\t\t\t\t</LexicalPatternGroup>\n\t\t\t\t", "</LexicalPatterns></LexicalPatternGroup>"), "if x1");
			Assert.Equal(new[] { "if|KeywordToken|KeywordStyle", "x1|IdentifierToken|DefaultStyle" }, Describe(document));
		}

		private static IToken FindToken(Document document, string text)
		{
			for (int i = 0; i < document.Tokens.Count; i++)
			{
				if (document.GetTokenText(document.Tokens[i]) == text)
					return document.Tokens[i];
			}
			return null;
		}

		[Fact]
		public void AnEditRelexesOnlyWhatChanged()
		{
			Document document = new Document();
			document.LoadLanguageFromXml(DefinitionPath, 0);
			document.Text = "int first;\n\n" + Sample + "\n\nint last;\n";
			IToken first = FindToken(document, "first");
			IToken last = FindToken(document, "last");

			// The lines before and after the edited one keep their tokens
			document.InsertText(DocumentModificationType.Typing, document.GetText(LineTerminator.Newline).IndexOf(" note"), "x");

			Assert.Same(first, FindToken(document, "first"));
			Assert.Same(last, FindToken(document, "last"));
			Assert.Contains("x note |CommentTextToken|CommentStyle", Describe(document));

			// Opening a comment turns the following text into comment text up to the end of the comment
			document.InsertText(DocumentModificationType.Typing, document.GetText(LineTerminator.Newline).IndexOf("int n"), "/*");
			List<string> tokens = Describe(document);
			Assert.Equal(new[] { "/*|CommentStartToken|CommentStyle", "int n = 42; /|CommentTextToken|CommentStyle", "*|CommentDefaultToken|CommentStyle" }, tokens.GetRange(3, 3));
			Assert.Equal(Describe(Tokenize(document.Language, document.Text)), tokens);
		}

		[Fact]
		public void SavedLanguageLoadsBackAndTokenizesTheSame()
		{
			DynamicSyntaxLanguage language = DynamicSyntaxLanguage.LoadFromXml(DefinitionPath, 0);
			MemoryStream saved = new MemoryStream();
			// The language is saved to a memory stream and read back from a copy of its bytes, so
			// no file is involved.
			language.SaveToXml(saved, 0);

			DynamicSyntaxLanguage reloaded = DynamicSyntaxLanguage.LoadFromXml(new MemoryStream(saved.ToArray()), 0);

			Assert.Equal("C", reloaded.Key);
			Assert.Equal(language.ExampleText, reloaded.ExampleText);
			Assert.Equal(Describe(Tokenize(language, Sample)), Describe(Tokenize(reloaded, Sample)));
			// The comment style's colour (0, 128, 0) must survive the round trip.
			Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), reloaded.HighlightingStyles["CommentStyle"].ForeColor.ToArgb());
		}

		[Fact]
		public void DefinitionErrorsAreReportedAsInvalidLanguageDefinitions()
		{
			// An unclosed character class must fail with a message naming the token whose pattern
			// is broken. The other three cases use an unknown macro, an unknown style and a
			// renamed DefaultState.
			InvalidLanguageDefinitionException badPattern = Assert.Throws<InvalidLanguageDefinitionException>(() => LoadEdited("[0-9]+ (\\. [0-9]+)?", "[0-9"));
			Assert.Contains("NumberToken", badPattern.Message);
			Assert.Throws<InvalidLanguageDefinitionException>(() => LoadEdited("{IdentifierMacro}", "{NoSuchMacro}"));
			Assert.Throws<InvalidLanguageDefinitionException>(() => LoadEdited("HighlightingStyle=\"NumberStyle\"", "HighlightingStyle=\"NoSuchStyle\""));
			Assert.Throws<InvalidLanguageDefinitionException>(() => LoadEdited("<LexicalState ID=\"DefaultState\"", "<LexicalState ID=\"OtherState\""));
		}

		[Fact]
		public void ExportedStylesImportIntoAnotherLanguageAndMissingColoursStayUnset()
		{
			DynamicSyntaxLanguage source = DynamicSyntaxLanguage.LoadFromXml(DefinitionPath, 0);
			source.HighlightingStyles["KeywordStyle"].ForeColor = Color.FromArgb(255, 0, 0);
			source.HighlightingStyles["KeywordStyle"].Bold = QuaneniaSoftware.ComponentModel.DefaultableBoolean.True;
			// The keyword style is changed to red and bold before the export, so the import into a
			// freshly loaded language must carry both changes.
			XmlNode settings = source.HighlightingStyles.ExportStyleSettings();

			DynamicSyntaxLanguage target = DynamicSyntaxLanguage.LoadFromXml(DefinitionPath, 0);
			target.HighlightingStyles.ImportStyleSettings(settings);
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), target.HighlightingStyles["KeywordStyle"].ForeColor.ToArgb());
			Assert.Equal(QuaneniaSoftware.ComponentModel.DefaultableBoolean.True, target.HighlightingStyles["KeywordStyle"].Bold);

			XmlDocument partial = new XmlDocument();
			partial.LoadXml("<HighlightingStyles><HighlightingStyle Key=\"CommentStyle\" Name=\"Comment\" ForeColor=\"#FF00FF\" UnderlineStyle=\"Solid\" /></HighlightingStyles>");
			// This partial import sets only the foreground and the underline style. The back and
			// underline colours it omits must stay Color.Empty.
			target.HighlightingStyles.ImportStyleSettings(partial.DocumentElement);
			HighlightingStyle comment = target.HighlightingStyles["CommentStyle"];
			Assert.Equal(Color.FromArgb(255, 0, 255).ToArgb(), comment.ForeColor.ToArgb());
			Assert.Equal(Color.Empty, comment.BackColor);
			Assert.Equal(Color.Empty, comment.UnderlineColor);
			Assert.Equal(HighlightingStyleLineStyle.Solid, comment.UnderlineStyle);

			// A setting that cannot be read stops the import and leaves the language updating again
			partial.LoadXml("<HighlightingStyles><HighlightingStyle Key=\"CommentStyle\" Bold=\"Maybe\" /></HighlightingStyles>");
			Assert.Throws<ArgumentException>(() => target.HighlightingStyles.ImportStyleSettings(partial.DocumentElement));
			Assert.False(target.IsUpdating);

			// A style without a name is named after its key
			DynamicSyntaxLanguage named = LoadEdited("<HighlightingStyle Key=\"$WhiteSpace\" Name=\"Whitespace\" />", "<HighlightingStyle Key=\"$WhiteSpace\" Name=\"Whitespace\" /><HighlightingStyle Key=\"Note \" />");
			// The added style's key "Note " keeps its trailing blank, while the name derived from
			// it is trimmed to "Note".
			Assert.Equal("Note", named.HighlightingStyles["Note "].Name);
		}
	}
}
