/*
 * Generates a recursive-descent parser for sums of numbers from an XML grammar, compiles it in
 * memory together with a hand-written language class, and runs the result. CreateLanguage compiles
 * once and caches the assembly; each call then hands out a fresh language instance carrying the
 * lexical definition. Parse feeds text through a Document to get back the compilation unit that
 * PerformSemanticParse returns. Further tests cover the squiggle the editor draws for a syntax
 * error, how the background parser service handles a failing processor, the code the generator
 * emits for optional and repeated items, and the errors it raises for unknown symbols.
 */
using System;
using System.CodeDom.Compiler;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using QuaneniaSoftware.SyntaxEditor.ParserGenerator;
using Xunit;

namespace Tests.SyntaxEditorOutlining
{
	public class ParserGeneratorTests
	{
		/// <summary>Sums of numbers with parentheses; the parser builds an AST whose root keeps the syntax errors.</summary>
		private const string Grammar = @"<RecursiveDescentGrammar>
	<Grammar Name='Expr' SemanticClassName='ExprSemanticParser' SemanticNamespace='Sample' ChannelName='CompilationUnit' TokenIDEnumTypeName='ExprTokenID' LexicalStateEnumTypeName='ExprLexicalStateID'>
		<GrammarItem Type='CompilationUnit'>
			<Rule><![CDATA[ <% Expression expression; %> ""Expression<@ out expression @>"" <% this.compilationUnit.Expression = expression; %> ]]></Rule>
		</GrammarItem>
		<GrammarItem Type='Expression' Rule='out Expression expression'>
			<Rule><![CDATA[ <% Expression right; %> ""Term<@ out expression @>""
				{ 'Plus' ""Term<@ out right @>"" <% expression = new BinaryExpression(new TextRange(expression.StartOffset, right.EndOffset)) { Left = expression, Right = right }; %> } ]]></Rule>
		</GrammarItem>
		<GrammarItem Type='Term' Rule='out Expression term'>
			<Rule><![CDATA[ <% term = null; %>
				( ( 'Number' <% term = new NumberExpression(this.Token.TextRange) { Text = this.TokenText }; %> )
				| ( 'OpenParenthesis' ""Expression<@ out term @>"" 'CloseParenthesis' ) ) ]]></Rule>
		</GrammarItem>
	</Grammar>
	<Include>QuaneniaSoftware.SyntaxEditor</Include>
	<Include>QuaneniaSoftware.SyntaxEditor.ParserGenerator</Include>
	<Enum Mode='TokensEnum'>Invalid</Enum>
	<Enum Mode='TokensEnum'>Whitespace</Enum>
	<Enum Mode='TokensEnum'>Number</Enum>
	<Enum Mode='TokensEnum'>Plus</Enum>
	<Enum Mode='TokensEnum'>OpenParenthesis</Enum>
	<Enum Mode='TokensEnum'>CloseParenthesis</Enum>
	<Enum Mode='ChannelsAndLexicalStatesEnum'>DefaultState</Enum>
	<Ast Enabled='true' Namespace='Sample.Ast' NodeTypeEnumTypeName='AstNodeType' VisitorSupported='true'>
		<Node Name='CompilationUnit' Tokens='ICompilationUnit'>
			<Member Type='protected' Name='Expression' Scope='Expression' />
			<Code Call='' Type='default'><![CDATA[
private System.Collections.ArrayList syntaxErrors = new System.Collections.ArrayList();
public System.Collections.IList SyntaxErrors { get { return this.syntaxErrors; } }
public bool HasLanguageTransitions { get { return false; } }
public bool ShouldVisitChildNodesForOutlining(IAstNode node) { return true; }
public void UpdateOutliningParser(CollapsibleNodeOutliningParser outliningParser) {}
]]></Code>
		</Node>
		<Node Name='Expression' Abstract='true' />
		<Node Name='NumberExpression' Type='Expression'>
			<Member Type='public' Name='Text' Scope='string' />
		</Node>
		<Node Name='BinaryExpression' Type='Expression'>
			<Member Type='protected' Name='Left' Scope='Expression' />
			<Member Type='protected' Name='Right' Scope='Expression' />
		</Node>
	</Ast>
	<AstGrammar><![CDATA[
private Sample.Ast.CompilationUnit compilationUnit = new Sample.Ast.CompilationUnit();
public ExprSemanticParser(IRecursiveDescentLexicalParser lexicalParser) : base(lexicalParser) {}
public Sample.Ast.CompilationUnit CompilationUnit { get { return this.compilationUnit; } }
protected override void ReportSyntaxError(TextRange textRange, string message) {
	this.compilationUnit.SyntaxErrors.Add(new SyntaxError(textRange, message));
}
]]></AstGrammar>
</RecursiveDescentGrammar>";

		/// <summary>The language that the program using the generated parser writes around it.</summary>
		private const string LanguageCode = @"using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.ParserGenerator;
namespace Sample {
	public class ExprLanguage : QuaneniaSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage {
		public ExprLanguage() { this.TokenIDType = typeof(ExprTokenID); }
		public override string GetTokenString(int tokenID) { return ExprTokenID.GetKey(tokenID); }
		protected override object PerformSemanticParse(MergableLexicalParserManager manager) {
			ExprLexicalParser lexicalParser = new ExprLexicalParser(this, manager);
			lexicalParser.InitializeTokens();
			ExprSemanticParser semanticParser = new ExprSemanticParser(lexicalParser);
			semanticParser.Parse();
			return semanticParser.CompilationUnit;
		}
	}
	public class ExprLexicalParser : MergableRecursiveDescentLexicalParser {
		public ExprLexicalParser(MergableSyntaxLanguage language, MergableLexicalParserManager manager) : base(language, manager) {}
		protected override IToken GetNextTokenCore() {
			IToken token = base.GetNextTokenCore();
			while (token.IsWhitespace)
				token = base.GetNextTokenCore();
			return token;
		}
	}
}";

		/// <summary>
		/// Lexical rules the language reads through DefinitionXml. Each pattern yields a token key
		/// made of one of the grammar's token names plus "Token". Whitespace is flagged so the
		/// lexical parser can skip it, and any unmatched character gets InvalidToken.
		/// </summary>
		private const string LanguageDefinition = @"<LexicalState ID='Expr' Type='Language' Secure='False'>
	<HighlightingStyles>
		<HighlightingStyle Key='DefaultStyle' Name='Default Text' />
		<HighlightingStyle Key='$WhiteSpace' Name='Whitespace' />
	</HighlightingStyles>
	<LexicalStates>
		<LexicalState ID='DefaultState' DefaultTokenKey='InvalidToken' DefaultHighlightingStyle='DefaultStyle'>
			<LexicalPatternGroups>
				<LexicalPatternGroup Type='Regex' TokenKey='WhitespaceToken' HighlightingStyle='$WhiteSpace' IsWhitespace='True' Pattern='{SetWhitespace}+' />
				<LexicalPatternGroup Type='Regex' TokenKey='NumberToken' Pattern='[0-9]+' />
				<LexicalPatternGroup Type='Explicit' TokenKey='PlusToken' Pattern='+' />
				<LexicalPatternGroup Type='Explicit' TokenKey='OpenParenthesisToken' Pattern='(' />
				<LexicalPatternGroup Type='Explicit' TokenKey='CloseParenthesisToken' Pattern=')' />
			</LexicalPatternGroups>
		</LexicalState>
	</LexicalStates>
</LexicalState>";

		/// <summary>
		/// Holds the compiled assembly after the first successful CreateLanguage call, so later
		/// calls reuse it instead of generating and compiling again.
		/// </summary>
		private static Assembly generated;

		/// <summary>Generates the parser and compiles it with the language around it, as a program using the generator does.</summary>
		private static DynamicSyntaxLanguage CreateLanguage()
		{
			if (generated == null)
			{
				// The generator turns the grammar XML into C# source that LanguageCode relies on:
				// ExprTokenID, ExprSemanticParser and the Sample.Ast node classes.
				string code = new RecursiveDescentSemanticParserGenerator().Generate(Grammar).ToString();
				CompilerParameters parameters = new CompilerParameters();
				parameters.GenerateInMemory = true;
				parameters.ReferencedAssemblies.Add("System.dll");
				parameters.ReferencedAssemblies.Add(typeof(Document).Assembly.Location);
				parameters.ReferencedAssemblies.Add(typeof(QuaneniaSoftware.ComponentModel.ILogicalTreeNode).Assembly.Location);
				// Both sources go into one assembly because LanguageCode names generated types.
				// The references cover the core framework, the editor assembly and the assembly
				// holding ILogicalTreeNode.
				CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromSource(parameters, code, LanguageCode);
				// A compile error fails the test here, listing the errors, before anything is
				// cached.
				Assert.Empty(results.Errors);
				generated = results.CompiledAssembly;
			}
			// Each call returns a new instance, so settings one test makes on its language, such
			// as error display, do not carry over to another test.
			DynamicSyntaxLanguage language = (DynamicSyntaxLanguage)generated.CreateInstance("Sample.ExprLanguage");
			language.DefinitionXml = LanguageDefinition;
			return language;
		}

		/// <summary>
		/// Returns the compilation unit that the language's PerformSemanticParse built for the
		/// text, read back from the document's semantic parse data.
		/// </summary>
		private static ICompilationUnit Parse(DynamicSyntaxLanguage language, string text)
		{
			Document document = new Document();
			document.Language = language;
			document.Text = text;
			return (ICompilationUnit)document.SemanticParseData;
		}

		[Fact]
		public void GeneratedParserBuildsAnAstAndReportsSyntaxErrors()
		{
			DynamicSyntaxLanguage language = CreateLanguage();

			ICompilationUnit unit = Parse(language, "1 + (2 + 3) + 4");
			Assert.Empty(unit.SyntaxErrors);
			// Expression folds Terms left to right, and each BinaryExpression spans from its left
			// operand's start to its right operand's end. A parenthesized Term yields the inner
			// expression itself, so "(2 + 3)" is 5-10, not 4-11. The outer sums then become 0-10
			// and 0-15.
			Assert.Equal("CompilationUnit\n\tBinaryExpression 0-15\n\t\tBinaryExpression 0-10\n\t\t\tNumberExpression 0-1\n\t\t\tBinaryExpression 5-10\n"
				+ "\t\t\t\tNumberExpression 5-6\n\t\t\t\tNumberExpression 9-10\n\t\tNumberExpression 14-15\n", Tree(unit, 0));

			// After "1 + 2" the parenthesized Term expects CloseParenthesis but meets the number 3
			// at 7-8. ReportSyntaxError stores that range with the expected token's name as the
			// message on the compilation unit.
			unit = Parse(language, "(1 + 2 3)");
			SyntaxError error = (SyntaxError)Assert.Single(unit.SyntaxErrors);
			Assert.Equal(new TextRange(7, 8), error.TextRange);
			Assert.Equal("CloseParenthesis", error.Message);

			// After Plus, Term needs a Number or an OpenParenthesis, so the error lands on the ')'
			// at 4-5.
			error = (SyntaxError)Assert.Single(Parse(language, "1 + )").SyntaxErrors);
			Assert.Equal(new TextRange(4, 5), error.TextRange);
		}

		/// <summary>
		/// Renders the AST one line per node: tab-indented by depth, with the node type and its
		/// start-end offsets, except the compilation unit, which gets no offsets. Children follow
		/// their parent depth-first in ChildNodes order, which is why left operands come before
		/// right ones in the expected strings.
		/// </summary>
		private static string Tree(IAstNode node, int depth)
		{
			string text = new string('\t', depth) + node.GetType().Name + (node is ICompilationUnit ? string.Empty : " " + node.StartOffset + "-" + node.EndOffset) + "\n";
			foreach (IAstNode child in node.ChildNodes)
				text += Tree(child, depth + 1);
			return text;
		}

		[Fact]
		public void SyntaxErrorShowsAsASquiggleInTheEditor()
		{
			DynamicSyntaxLanguage language = CreateLanguage();
			// Error display turns syntax errors into span indicators, and a zero update delay lets
			// them appear within the single DoEvents below.
			language.ErrorDisplayEnabled = true;
			language.UserInterfaceUpdateDelay = 0;
			using (Form form = new Form())
			{
				SyntaxEditor editor = new SyntaxEditor();
				form.Controls.Add(editor);
				editor.Document.Language = language;
				editor.Document.Text = "(1 + 2 3)";
				form.Show();
				Application.DoEvents();

				// The only indicator over the whole text covers the unexpected '3' at 7-8, the
				// same range as the syntax error.
				SpanIndicator indicator = Assert.Single(editor.Document.SpanIndicatorLayers.GetIndicatorsForTextRange(new TextRange(0, 9), true));
				Assert.IsType<SyntaxErrorSpanIndicator>(indicator);
				Assert.Equal(new TextRange(7, 8), indicator.TextRange);

				// Once the text parses cleanly, the indicator is gone.
				editor.Document.Text = "(1 + 2)";
				Application.DoEvents();
				Assert.Empty(editor.Document.SpanIndicatorLayers.GetIndicatorsForTextRange(new TextRange(0, 7), true));
			}
		}

		/// <summary>
		/// Processor that throws on every Process call, used to check that the service recovers
		/// from a failed parse.
		/// </summary>
		private class FailingProcessor : ISemanticParserServiceProcessor
		{
			public void Process(SemanticParserServiceRequest request)
			{
				throw new InvalidOperationException("parse failed");
			}
		}

		[Fact]
		public void BackgroundSemanticParserServiceParsesTheDocument()
		{
			DynamicSyntaxLanguage language = CreateLanguage();
			Document document = new Document();
			document.Language = language;

			// A processor that fails leaves the service free for the next parse, inline and on the service thread
			Document other = new Document();
			SemanticParserServiceRequest failing = new SemanticParserServiceRequest(0, other, TextRange.Empty, SemanticParseFlags.None, new FailingProcessor(), other);
			// Before Start, the processor's exception comes straight back to the caller.
			Assert.Throws<InvalidOperationException>(() => SemanticParserService.Parse(failing));
			Assert.False(SemanticParserService.IsBusy);
			SemanticParserService.Start();
			try
			{
				// Once the service is started, this failing request raises nothing here; the
				// parses that follow show the service still works after it.
				SemanticParserService.Parse(failing);
				document.Text = "(1 + 2)";
				// The parse runs off the test thread, so the loop polls up to 50 times, waiting at
				// most 100 ms each, until the data is a compilation unit with an expression child.
				for (int i = 0; i < 50 && !(document.SemanticParseData is ICompilationUnit && ((IAstNode)document.SemanticParseData).ChildNodeCount > 0); i++)
					SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(document, document), 100);
				document.Text = "2";
				// The earlier "(1 + 2)" expression ended at 6, so an end offset of 1 shows a fresh
				// parse of "2".
				for (int i = 0; i < 50 && ((IAstNode)document.SemanticParseData).ChildNodes[0].EndOffset != 1; i++)
					SemanticParserService.WaitForParse(SemanticParserServiceRequest.GetParseHashKey(document, document), 100);
			}
			finally
			{
				// Stopping in finally keeps the service thread from running on after a failed
				// assertion or a timeout.
				SemanticParserService.Stop();
			}
			// A lone number parses to a NumberExpression rather than a BinaryExpression.
			Assert.Equal("NumberExpression", ((IAstNode)document.SemanticParseData).ChildNodes[0].GetType().Name);
		}

		[Fact]
		public void OptionalIsAnIfRepetitionAWhileAndAttributesAndFailureCodeAreRead()
		{
			// Once the XML is parsed, &lt;+ and +&gt; read as <+ and +>, wrapping code that goes
			// into the branch for a failed match of that 'A'. Item carries an attribute whose
			// condition can also start it.
			string code = new RecursiveDescentSemanticParserGenerator().Generate(@"<RecursiveDescentGrammar>
	<Grammar Name='G' SemanticClassName='P' SemanticNamespace='N' ChannelName='List' TokenIDEnumTypeName='T' LexicalStateEnumTypeName='S'>
		<GrammarItem Type='List'><Rule>[ 'A' ] { ""Item"" } 'A&lt;+ failed = true; +&gt;' { ""Sign"" 'A' }</Rule></GrammarItem>
		<GrammarItem Type='Item'>
			<Rule>'B'</Rule>
			<Attribute Type='IntegerAttribute'>this.LookAheadTokenText == ""x""</Attribute>
		</GrammarItem>
		<GrammarItem Type='Sign'><Rule>[ 'B' ] [ 'C' ]</Rule></GrammarItem>
	</Grammar>
	<Enum Mode='TokensEnum'>A</Enum>
	<Enum Mode='TokensEnum'>B</Enum>
	<Enum Mode='TokensEnum'>C</Enum>
	<Enum Mode='ChannelsAndLexicalStatesEnum'>Default</Enum>
</RecursiveDescentGrammar>").ToString();

			// [ 'A' ] becomes an if on the lookahead token.
			Assert.Contains("if (this.TokenIs(this.LookAheadToken, T.A)) {", code);
			// { "Item" } loops while the lookahead could start an Item: its first token B or its
			// attribute condition.
			Assert.Contains("while (this.TokenIs(this.LookAheadToken, T.B) || (this.LookAheadTokenText == \"x\")) {", code);
			// Carriage returns are stripped so the expected text can use \n whatever line ends the
			// generator writes.
			Assert.Contains("if (!this.Match(T.A)) {\n\t\t\t\tfailed = true;", code.Replace("\r", string.Empty));
			// A rule whose items are all optional may be empty, so what follows it can start the repetition
			Assert.Contains("while (this.TokenIs(this.LookAheadToken, T.A) || this.TokenIs(this.LookAheadToken, T.B) || this.TokenIs(this.LookAheadToken, T.C)) {", code);
		}

		[Fact]
		public void GrammarWithAnUnknownSymbolIsInvalid()
		{
			// The {0} slot takes each unknown symbol in turn; string.Format would reject any other
			// brace, so this template holds no repetition.
			string grammar = @"<RecursiveDescentGrammar>
	<Grammar Name='G' SemanticClassName='P' SemanticNamespace='N' ChannelName='List' TokenIDEnumTypeName='T' LexicalStateEnumTypeName='S'>
		<GrammarItem Type='List'><Rule>'A' {0}</Rule></GrammarItem>
	</Grammar>
	<Enum Mode='TokensEnum'>A</Enum>
	<Enum Mode='ChannelsAndLexicalStatesEnum'>Default</Enum>
</RecursiveDescentGrammar>";
			RecursiveDescentSemanticParserGenerator generator = new RecursiveDescentSemanticParserGenerator();

			// 'Minus' is a token absent from the enums, and the message quotes it.
			InvalidGrammarException e = Assert.Throws<InvalidGrammarException>(() => generator.Generate(string.Format(grammar, "'Minus'")));
			Assert.Contains("'Minus'", e.Message);
			// "Factor" is a non-terminal with no GrammarItem; the exception also names List, the
			// rule that used it.
			e = Assert.Throws<InvalidGrammarException>(() => generator.Generate(string.Format(grammar, "\"Factor\"")));
			Assert.Contains("Factor", e.Message);
			Assert.Equal("List", e.NonTerminalKey);
		}
	}
}
