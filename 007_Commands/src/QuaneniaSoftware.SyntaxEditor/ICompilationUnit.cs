using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the requirements for the root node of an abstract syntax tree that is the result of a semantic parse.
	/// </summary>
	public interface ICompilationUnit : IAstNode, ISemanticParseData {

		/// <summary>
		/// Returns whether the child nodes of the specified node are visited for outlining.
		/// </summary>
		/// <param name="node">The <see cref="IAstNode"/> to check.</param>
		/// <returns><see langword="true"/> if the child nodes are visited; otherwise, <see langword="false"/>.</returns>
		bool ShouldVisitChildNodesForOutlining(IAstNode node);

		/// <summary>
		/// Adds any outlining data that is specific to the language to the outlining parser.
		/// </summary>
		/// <param name="outliningParser">The <see cref="CollapsibleNodeOutliningParser"/> to update.</param>
		void UpdateOutliningParser(CollapsibleNodeOutliningParser outliningParser);

		/// <summary>Gets whether the compilation unit contains language transitions.</summary>
		bool HasLanguageTransitions { get; }

		/// <summary>Gets the list of <see cref="SyntaxError"/> objects found by the parse.</summary>
		IList SyntaxErrors { get; }
	}
}
