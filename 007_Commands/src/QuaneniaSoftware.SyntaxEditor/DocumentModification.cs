using System;
namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Encapsulates information about a logical document modification.
	/// </summary>
	public class DocumentModification
	{
		/// <summary>
		/// Maximum number of inserted characters shown in the modification name.
		/// </summary>
		internal const int MaxNameLength = 20;

		// Declare member variables
		private string mstrDeletedText;
		private DocumentModificationFlags menuFlags;
		private string mstrInsertedText;
		private int mintLinesDeleted;
		private int mintLinesInserted;
		private object moSource;
		/// <summary>
		/// Both parse ranges stay TextRange.Deleted until Document.fnModify sets them after
		/// applying the modification.
		/// </summary>
		private TextRange moLexicalParseTextRange = TextRange.Deleted;
		private TextRange moOutliningParseTextRange = TextRange.Deleted;
		private int mintStartLineIndex;
		private DocumentModificationType menuType;
		private int mintStartOffset;
		private bool mboolStartOffsetIsAtLineTerminator;

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentModification"/> class. for user interface modifications.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that the logical modification belongs to.</param>
		/// <param name="modificationType">A <see cref="DocumentModificationType"/> representing the type of modification.</param>
		/// <param name="startOffset">The start offset of the text that was deleted and/or inserted.</param>
		/// <param name="deletedText">The text that was deleted.</param>
		/// <param name="insertedText">The text that was inserted.</param>
		/// <param name="modificationFlags">A <see cref="DocumentModificationFlags"/> representing flags associated with the modification.</param>
		internal DocumentModification(Document document, DocumentModificationType modificationType, int startOffset, string deletedText, string insertedText, DocumentModificationFlags modificationFlags)
		{
			unchecked
			{
				// Check to see if the insertion text is null
				if (insertedText == null) {
					// Null inserted text becomes empty so the trimming, line counting and Length
					// checks below never see null. Deleted text gets no such default and must be
					// non-null.
					insertedText = String.Empty;
				}

				// Check to see if the modification should have whitespace trimmed to the end of each line
				bool trimmed = false;
				// Trailing whitespace is trimmed only for a paste, or for a programmatic
				// replacement, and only when the matching document option is on.
				if (((document.AutoTrimTrailingWhitespaceOnPaste) && (modificationType == DocumentModificationType.Paste)) ||
					((document.AutoTrimTrailingWhitespaceOnTextReplacement) && ((modificationFlags & DocumentModificationFlags.ProgrammaticTextReplacement) == DocumentModificationFlags.ProgrammaticTextReplacement))) {
					trimmed = IndentationHelper.TrimTrailingSpaces(ref insertedText);
				}
				// Line terminators are normalized to \n only when no trimming took place. "\r\n"
				// is replaced before lone '\r' so it yields one \n, not two; e.g. "a\r\nb\rc"
				// becomes "a\nb\nc".
				if ((!trimmed) && (insertedText.IndexOf('\r') != -1)) {
					insertedText = insertedText.Replace("\r\n", "\n").Replace('\r', '\n');
				}

				// Check to see if the file is single-line
				if (!(document.Multiline)) {
					// Trim anything after a line terminator
					int newlineIndex = insertedText.IndexOf('\n');
					// A single-line document keeps only the text before the first \n; e.g.
					// "ab\ncd" becomes "ab".
					if (newlineIndex != -1) insertedText = insertedText.Substring(0, newlineIndex);
				}

				// Set the member variables
				this.menuType = modificationType;
				this.mintStartOffset = startOffset;
				this.mstrDeletedText = deletedText;
				this.mstrInsertedText = insertedText;
				this.menuFlags = modificationFlags;
				// This reads the document as it is before the modification is applied, so it
				// records the state at the first modification of an aggregation.
				this.mboolStartOffsetIsAtLineTerminator = document[startOffset] == '\n';

				// Compute the lines and flags
				// ... for deletions
				int index = deletedText.IndexOf('\n');
				// Each \n in the deleted text removes one line; e.g. "a\nb\n" gives 2.
				while (index != -1) {
					mintLinesDeleted++;
					index = deletedText.IndexOf('\n', index + 1);
				}

				// ... for insertions
				index = insertedText.IndexOf('\n');
				while (index != -1) {
					mintLinesInserted++;
					index = insertedText.IndexOf('\n', index + 1);
				}

				// Get the starting line index
				mintStartLineIndex = document.Lines.IndexOf(startOffset);

				// Update the flags
				if (deletedText.Length > 0) menuFlags |= DocumentModificationFlags.Delete;
				if (insertedText.Length > 0) menuFlags |= DocumentModificationFlags.Insert;
				// This also holds when an empty document gets text inserted at offset 0, since
				// both lengths are 0.
				if ((startOffset == 0) && (deletedText.Length == document.Length)) menuFlags |= DocumentModificationFlags.TextReplacement;
			}
		}

		/// <summary>
		/// Returns the modification name string for the given type of modification.
		/// </summary>
		/// <param name="type">A <see cref="DocumentModificationType"/> representing the type of modification.</param>
		/// <returns>The modification name.</returns>
		internal static string GetLocalizedTypeName(DocumentModificationType type)
		{
			unchecked
			{
				// The resource key is the enum name with a prefix, e.g. "ModificationType.Paste".
				return QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetString("ModificationType." + type);
			}
		}

		/// <summary>
		/// Returns whether the specified modification can be combined with this one.
		/// </summary>
		/// <param name="modification">A <see cref="DocumentModification"/> to combine with this one.</param>
		/// <returns>true if the modifications can be aggregated; otherwise, false.</returns>
		internal bool TryMerge(DocumentModification modification)
		{
			unchecked
			{
				// Only typing that continues exactly at the end of the previous typed insertion
				// and deletes nothing merges. E.g. "ab" inserted at 10 ends at 12, so typing "c"
				// at 12 merges into "abc". Only the inserted text grows; line counts, flags and
				// start offset keep their first values.
				if (Type == DocumentModificationType.Typing)
				{
					if ((modification.Type == DocumentModificationType.Typing) && (InsertionEndOffset == modification.StartOffset) && (modification.DeletedText.Length == 0)) {
						mstrInsertedText += modification.InsertedText;
						return true;
					}
				}
				return false;
			}
		}

		internal void SetLexicalParseTextRange(TextRange range) {
			this.moLexicalParseTextRange = range;
		}

		internal void SetOutliningParseTextRange(TextRange range) {
			this.moOutliningParseTextRange = range;
		}

		#region Properties

		/// <summary>
		/// Gets and sets the source object associated with the modification.
		/// </summary>
		/// <returns>An object.</returns>
		internal object Source
		{
			get
			{
				unchecked
				{
					return moSource;
				}
			}
			set
			{
				unchecked
				{
					moSource = value;
				}
			}
		}

		/// <summary>
		/// Gets the deleted text.
		/// </summary>
		/// <returns>A <see cref="string"/> representing the deleted text.</returns>
		public string DeletedText
		{
			get
			{
				unchecked
				{
					return mstrDeletedText;
				}
			}
		}

		/// <summary>
		/// Gets the first <see cref="DocumentLine"/> effected by the deleted portion of the modification.
		/// </summary>
		/// <returns>An int.</returns>
		public int DeletionEndLineIndex
		{
			get
			{
				unchecked
				{
					return mintStartLineIndex + mintLinesDeleted;
				}
			}
		}

		/// <summary>
		/// Gets the index into the end of the line after the block of deleted text.
		/// </summary>
		/// <returns>An int.</returns>
		public int DeletionEndOffset
		{
			get
			{
				unchecked
				{
					// E.g. start offset 5 with deleted "abc" gives 8.
					return mintStartOffset + mstrDeletedText.Length;
				}
			}
		}

		/// <summary>
		/// Gets whether the modification had the flag specified.
		/// </summary>
		/// <param name="flag">A <see cref="DocumentModificationFlags"/> enumeration specifying the flag to check.</param>
		/// <returns>true if the modification has the flag; otherwise, false.</returns>
		public bool HasFlag(DocumentModificationFlags flag)
		{
			unchecked
			{
				return (menuFlags & flag) == flag;
			}
		}

		/// <summary>
		/// Gets the inserted text.
		/// </summary>
		/// <returns>A <see cref="string"/> representing the inserted text.</returns>
		public string InsertedText
		{
			get
			{
				unchecked
				{
					return mstrInsertedText;
				}
			}
		}

		/// <summary>
		/// Gets the first <see cref="DocumentLine"/> effected by the inserted portion of the modification.
		/// </summary>
		/// <returns>An int.</returns>
		public int InsertionEndLineIndex
		{
			get
			{
				unchecked
				{
					return mintStartLineIndex + mintLinesInserted;
				}
			}
		}

		/// <summary>
		/// Gets the index into the end of the line after the block of inserted text.
		/// </summary>
		/// <returns>An int.</returns>
		public int InsertionEndOffset
		{
			get
			{
				unchecked
				{
					// E.g. start offset 5 with inserted "xy" gives 7.
					return mintStartOffset + mstrInsertedText.Length;
				}
			}
		}

		/// <summary>
		/// Gets the change in length (positive or negative) caused by the modification.
		/// </summary>
		/// <returns>An int.</returns>
		public int LengthDelta
		{
			get
			{
				unchecked
				{
					// E.g. deleting "abc" and inserting "x" gives -2.
					return mstrInsertedText.Length - mstrDeletedText.Length;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="TextRange"/> that needs to be parsed for syntax.
		/// </summary>
		/// <returns>A <see cref="TextRange"/> representing the text range that needs to be parsed for syntax.</returns>
		public TextRange LexicalParseTextRange
		{
			get
			{
				unchecked
				{
					return moLexicalParseTextRange;
				}
			}
		}

		/// <summary>
		/// Gets the number of deleted lines caused by the document modification.
		/// </summary>
		/// <returns>An integer containing the number of lines deleted.</returns>
		public int LinesDeleted
		{
			get
			{
				unchecked
				{
					return mintLinesDeleted;
				}
			}
		}

		/// <summary>
		/// Gets the net number of lines (positive or negative) inserted or removed by the modification.
		/// </summary>
		/// <returns>An int.</returns>
		public int LinesDelta
		{
			get
			{
				unchecked
				{
					return mintLinesInserted - mintLinesDeleted;
				}
			}
		}

		/// <summary>
		/// Gets the number of inserted lines caused by the document modification.
		/// </summary>
		/// <returns>An integer containing the number of lines inserted.</returns>
		public int LinesInserted
		{
			get
			{
				unchecked
				{
					return mintLinesInserted;
				}
			}
		}

		/// <summary>
		/// Gets the name of the modification.
		/// </summary>
		/// <returns>A <see cref="string"/> containing the name of the modification.</returns>
		public string Name
		{
			get
			{
				unchecked
				{
					if (menuType == DocumentModificationType.Typing) {
						string insertedText = this.mstrInsertedText;
						// E.g. 25 typed characters show as the first 20 followed by an ellipsis
						// (U+2026). The name always ends with a space.
						if (insertedText.Length > MaxNameLength) {
							insertedText = insertedText.Substring(0, MaxNameLength) + "\x2026";
						}
						return DocumentModification.GetLocalizedTypeName(this.menuType) + "\x0020" + insertedText + "\x0020";
					}
					else {
						return DocumentModification.GetLocalizedTypeName(this.menuType);
					}
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="TextRange"/> that needs to be parsed for outlining.
		/// </summary>
		/// <returns>A <see cref="TextRange"/> representing the text range that needs to be parsed for outlining.</returns>
		public TextRange OutliningParseTextRange
		{
			get
			{
				unchecked
				{
					return moOutliningParseTextRange;
				}
			}
		}

		/// <summary>
		/// Gets the starting index where the modification occurred.
		/// </summary>
		/// <returns>An int.</returns>
		public int StartOffset
		{
			get
			{
				unchecked
				{
					return mintStartOffset;
				}
			}
		}

		/// <summary>
		/// Gets whether the <see cref="StartOffset"/> is currently at a line terminator.
		/// </summary>
		/// <returns>true if the modification is at a line terminator; otherwise, false.</returns>
		/// <remarks>When several modifications are aggregated, it is possible that they may span line terminators.  This boolean tells you what the state was at the first atomic modification in the aggregation.  Since insertions are aggregated as part of a single modification, this boolean only really applies to deletions.</remarks>
		public bool StartOffsetIsAtLineTerminator
		{
			get
			{
				unchecked
				{
					return mboolStartOffsetIsAtLineTerminator;
				}
			}
		}

		/// <summary>
		/// Gets the first <see cref="DocumentLine"/> effected by the modification.
		/// </summary>
		/// <returns>An int.</returns>
		public int StartLineIndex
		{
			get
			{
				unchecked
				{
					return mintStartLineIndex;
				}
			}
		}

		/// <summary>
		/// Gets the type of modification.
		/// </summary>
		/// <returns>A <see cref="DocumentModificationType"/> representing the type of modification.</returns>
		public DocumentModificationType Type
		{
			get
			{
				unchecked
				{
					return menuType;
				}
			}
		}

		#endregion
	}
}
