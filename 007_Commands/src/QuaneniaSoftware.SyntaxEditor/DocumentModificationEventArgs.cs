using System;
namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Provides information about a document modification event.
	/// </summary>
	public class DocumentModificationEventArgs : EventArgs
	{
		// Declare member variables
		private bool mboolCancel;
		private TextRange moDirtyTextRange;
		private Document moDocument;
		private bool mboolIsProgrammaticTextReplacement;
		private DocumentModification moModification;

		/// <summary>
		/// Initializes a new instance of the <c>DocumentModificationEventArgs</c> class.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that is modified.</param>
		/// <param name="modification">The <see cref="DocumentModification"/> that describes the modification.</param>
		public DocumentModificationEventArgs(Document document, DocumentModification modification)
		{
			moDocument = document;
			moModification = modification;
			// The dirty range stays TextRange.Deleted until Document.fnModify sets it after the
			// lexical parse.
			moDirtyTextRange = TextRange.Deleted;
		}

		/// <summary>
		/// Gets and sets whether the event should be cancelled. This is not applicable for after modification events.
		/// </summary>
		/// <returns>true if the event is to be cancelled; otherwise, false.</returns>
		public bool Cancel
		{
			get
			{
				unchecked
				{
					// Document.fnModify reads this only after the changing events. Setting it in a
					// changed handler has no effect.
					return mboolCancel;
				}
			}
			set
			{
				unchecked
				{
					mboolCancel = value;
				}
			}
		}

		/// <summary>
		/// Gets and sets a <see cref="TextRange"/> representing the dirty text range.
		/// </summary>
		/// <returns>A <see cref="TextRange"/>.</returns>
		public TextRange DirtyTextRange
		{
			get
			{
				unchecked
				{
					return moDirtyTextRange;
				}
			}
			set
			{
				unchecked
				{
					moDirtyTextRange = value;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="Document"/>.
		/// </summary>
		/// <returns>A <see cref="Document"/>.</returns>
		public Document Document
		{
			get
			{
				unchecked
				{
					return moDocument;
				}
			}
		}

		/// <summary>
		/// Gets and sets whether the modification event resulted from a programmatic text replacement. This is not applicable for before modification events.
		/// </summary>
		public bool IsProgrammaticTextReplacement
		{
			get
			{
				unchecked
				{
					return mboolIsProgrammaticTextReplacement;
				}
			}
			set
			{
				unchecked
				{
					// Document.fnModify sets this from the ProgrammaticTextReplacement flag before
					// raising any event.
					mboolIsProgrammaticTextReplacement = value;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="DocumentModification"/>.
		/// </summary>
		/// <returns>A <see cref="DocumentModification"/>.</returns>
		public DocumentModification Modification
		{
			get
			{
				unchecked
				{
					return moModification;
				}
			}
		}
	}
}
