namespace QuaneniaSoftware.SyntaxEditor {

    /// <summary>
    /// Specifies the divider type for a content divider <see cref="TokenKind"/>.
    /// </summary>
    public enum TokenContentDividerType {
        /// <summary>
        /// The content divider appears within a <see cref="LexicalPatternGroup"/>.
        /// </summary>
        LexicalPatternGroup,
        /// <summary>
        /// The content divider appears before the group.
        /// </summary>
        Before,
        /// <summary>
        /// The content divider appears after the group.
        /// </summary>
        After,
        /// <summary>
        /// The content divider doesn't actually reside within the text, so another type does not apply.
        /// </summary>
        None
    }
}
