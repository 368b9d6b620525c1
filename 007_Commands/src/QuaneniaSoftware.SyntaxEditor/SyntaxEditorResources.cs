namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the fixed strings of the AST node classes.
	/// </summary>
	internal sealed class SyntaxEditorResources {

		private SyntaxEditorResources() {
		}

		/// <summary>
		/// These are format strings, so callers must pass one argument for each numbered
		/// placeholder.
		/// </summary>
		internal const string SelfParentReferenceNotAllowed = "The node {0} may not be its own parent.";
		internal const string AstNodeBase_ToString = "[{0}-{1}] {2}";
		internal const string LanguageTransition = "Language Transition";
	}
}
