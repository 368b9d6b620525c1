namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Represents the execution context for an <see cref="EditCommand"/>.
	/// </summary>
	public class EditCommandContext {

		private Selection selection;
		private bool isFromKeyTyping = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditCommandContext"/> class.
		/// </summary>
		/// <param name="selection">The <see cref="Selection"/> instance specifying the target location.</param>
		/// <param name="isFromKeyTyping">True if the command is being called as part of a key automatic key processing; otherwise, false.</param>
		public EditCommandContext(Selection selection, bool isFromKeyTyping) {
			this.selection = selection;
			this.isFromKeyTyping = isFromKeyTyping;
		}

		/// <summary>
		/// Gets the associated <see cref="Document"/>.
		/// </summary>
		/// <value>The associated <see cref="Document"/>.</value>
		public Document Document  {
			get { return this.selection.View.SyntaxEditor.Document; }
		}

		/// <summary>
		/// Gets a value indicating if the command is being called from key processing.
		/// </summary>
		/// <value>True if the current <see cref="EditCommand"/> is being called as part of a key automatic key processing; otherwise, false.</value>
		public bool IsFromKeyTyping {
			get { return this.isFromKeyTyping; }
		}

		/// <summary>
		/// Gets the associated selection.
		/// </summary>
		/// <value>The associated selection.</value>
		public Selection Selection {
			get { return this.selection; }
		}

		/// <summary>
		/// Gets the associated <see cref="SyntaxEditor"/>.
		/// </summary>
		/// <value>The associated <see cref="SyntaxEditor"/>.</value>
		public SyntaxEditor SyntaxEditor {
			get { return this.selection.View.SyntaxEditor; }
		}

		/// <summary>
		/// Gets the associated <see cref="EditorView"/>.
		/// </summary>
		/// <value>The associated <see cref="EditorView"/>.</value>
		public EditorView View {
			get { return this.selection.View; }
		}
	}
}
