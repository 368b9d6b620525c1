using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	#region LexicalScopeLexicalStateTransition

	/// <summary>
	/// Represents a pair of <see cref="ILexicalScope"/> and <see cref="ILexicalState"/> objects that indicate the start of a lexical scope whose child nodes should use the child lexical state.
	/// </summary>
	public class LexicalScopeLexicalStateTransition : LogicalTreeNodeBase {
		
		private ILexicalScope childLexicalScope;
		private ILexicalState childLexicalState;
		private ILexicalScope parentLexicalScope;
	
		/// <summary>
		/// Initializes a new instance of <c>LexicalScopeLexicalStateTransition</c>.
		/// </summary>
		/// <param name="childLexicalState">An <see cref="ILexicalState"/> to use within the <paramref name="childLexicalScope"/>.</param>
		/// <param name="childLexicalScope">An <see cref="ILexicalScope"/> that contains nodes that should use the <paramref name="childLexicalState"/>.</param>
		public LexicalScopeLexicalStateTransition(ILexicalState childLexicalState, ILexicalScope childLexicalScope) {
			this.childLexicalState = childLexicalState;
			this.childLexicalScope = childLexicalScope;
			childLexicalScope.Parent = this;
		}
		
		/// <summary>
		/// Gets an <see cref="ILexicalScope"/> that contains nodes that should use the <see cref="ILexicalState"/>.
		/// </summary>
		public ILexicalScope ChildLexicalScope {
			get { return childLexicalScope; }
		}

		/// <summary>
		/// Gets an <see cref="ILexicalState"/> to use within the <see cref="ILexicalScope"/>.
		/// </summary>
		public ILexicalState ChildLexicalState {
			get { return childLexicalState; }
		}
		
		/// <summary>
		/// Handles when the <see cref="LogicalTreeNodeBase.Parent"/> property has changed.
		/// </summary>
		protected override void OnParentChanged() {
			base.OnParentChanged();
			parentLexicalScope = Parent as ILexicalScope;
		}
		
		/// <summary>
		/// Gets an <see cref="ILexicalScope"/> that starts the lexical scope when encountered in the syntax tree.
		/// </summary>
		public ILexicalScope ParentLexicalScope {
			get { return parentLexicalScope; }
		}
	}

	#endregion

}
