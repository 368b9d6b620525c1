using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the method that handles a document modification event.
	/// </summary>
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);

	/// <summary>
	/// Represents the method that handles an event that concerns an <see cref="OutliningNode"/>.
	/// </summary>
	public delegate void OutliningNodeEventHandler(object sender, OutliningNodeEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.AutoReplacePerformed"/> event.
	/// </summary>
	public delegate void AutoReplaceEventHandler(object sender, AutoReplaceEventArgs e);

	/// <summary>
	/// Represents the method that handles an event that concerns a code snippet.
	/// </summary>
	public delegate void CodeSnippetEventHandler(object sender, CodeSnippetEventArgs e);

	/// <summary>
	/// Represents the method that handles an event that concerns a field of a code snippet.
	/// </summary>
	public delegate void CodeSnippetFieldEventHandler(object sender, CodeSnippetFieldEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.PasteDragDrop"/> event.
	/// </summary>
	public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.SmartIndent"/> event.
	/// </summary>
	public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);

	/// <summary>
	/// Represents the method that handles an event that concerns a split of the editor.
	/// </summary>
	public delegate void SyntaxEditorSplitEventHandler(object sender, SyntaxEditorSplitEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.IntelliPromptTipImageRequested"/> event.
	/// </summary>
	public delegate void IntelliPromptTipImageRequestedEventHandler(object sender, IntelliPromptTipImageRequestedEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.IntelliPromptTipLinkClick"/> event.
	/// </summary>
	public delegate void IntelliPromptTipLinkClickEventHandler(object sender, IntelliPromptTipLinkClickEventArgs e);

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.IncrementalSearch"/> event.
	/// </summary>
	public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);

	/// <summary>
	/// Represents the method that handles the user interface command event of a <see cref="Document"/>, by which the
	/// document asks its editors to refresh.
	/// </summary>
	internal delegate void UserInterfaceCommandEventHandler(object sender, ItemEventArgs e);

}
