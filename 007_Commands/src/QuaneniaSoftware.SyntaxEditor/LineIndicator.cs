namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents an indicator of a specific line in a document.
	/// </summary>
	public abstract class LineIndicator : Indicator {

	// Private Fields (1) 

		private int displayPriority;

	// Private Fields (1) 

		private int documentLineIndex = -1;

	// Public Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <see cref="LineIndicator"/> class.
		/// </summary>
		/// <param name="name">The name to uniquely identify the indicator.</param>
		/// <param name="displayPriority">The priority with which the indicator will be displayed.</param>
		public LineIndicator(string name, int displayPriority) : base(name) {
			this.displayPriority = displayPriority;
		}

	// Internal Methods (1) 

		// This sets the reference to the line the indicator is bound to
		internal void BindToDocumentLine(int documentLineIndex) => this.documentLineIndex = documentLineIndex;

        // Public Properties (5)

        /// <summary>
        /// Gets the priority with which the indicator will be displayed.
        /// </summary>
        public override int DisplayPriority => displayPriority;

        /// <summary>
        /// Gets the zero-based index in <c>DocumentLineCollection</c> where the line indicator resides.
        /// Returns -1 if not bound to a document.
        /// </summary>
        public int DocumentLineIndex => documentLineIndex;

        /// <summary>
		/// Gets whether the indicator has a font change.
		/// </summary>
		public override bool HasFontChange => false;

        /// <summary>
		/// Gets whether the indicator has a glyph.
		/// </summary>
		public override bool HasGlyph => true;

        /// <summary>
		/// Gets whether the indicator is bound to a <see cref="Document"/> instance and an index could be returned through <see cref="DocumentLineIndex"/>.
		/// </summary>
		public override bool IsBound => !(documentLineIndex == -1);

        // Public Methods (1)

        /// <summary>
		/// Returns a string that represents the indicator.
		/// </summary>
		/// <returns>A string that represents the indicator.</returns>
		public override string ToString() => @"[" + string.Format(@"Name={0}, DocumentLine={1}", Name, DocumentLineIndex) + @"]";
    }
}
