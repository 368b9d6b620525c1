namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Specifies the type of word wrapping.
    /// </summary>
    public enum WordWrapType {
        /// <summary>
        /// No word wrapping.
        /// </summary>
        None,
        /// <summary>
        /// Wraps at any character.
        /// </summary>
        Character,
        /// <summary>
        /// Wraps at token boundaries.
        /// </summary>
        Token,
        /// <summary>
        /// Wraps at word boundaries.
        /// </summary>
        Word
    }
}
