namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>Provides the member that decides whether an item of a member list matches the typed text.</summary>
    internal interface IntelliPromptFilter
    {
        /// <summary>Returns whether an item matches the typed text.</summary>
        /// <param name="list">The <see cref="IntelliPromptMemberList"/> that holds the item.</param>
        /// <param name="item">The <see cref="IntelliPromptMemberListItem"/> to examine.</param>
        /// <param name="filterText">The typed text.</param>
        /// <returns><c>true</c> if the item matches; otherwise, <c>false</c>.</returns>
        bool IsMatch(IntelliPromptMemberList list, IntelliPromptMemberListItem item, string filterText);
    }
}
