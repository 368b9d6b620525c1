using System;

namespace QuaneniaSoftware.SyntaxEditor {

	public partial class Selection {

		private bool eventPending;
		private EditPositionRange pendingRepaintRange = EditPositionRange.Empty;

		/// <summary>
		/// Initializes a new instance of the <c>Selection</c> class, collapsed at the start of the document.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that owns the selection.</param>
		internal Selection(EditorView view) {
			this.view = view;
			this.textRange = new TextRange(0);
			this.mode = SelectionModes.ContinuousStream;
			this.startBackup = DocumentPosition.Empty;
		}

		/// <summary>
		/// Stores a new selection, moves the caret to its end and raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> of the selection within the document.</param>
		/// <param name="startOffsetPerLines">The number of virtual lines past the document end at which the selection starts.</param>
		/// <param name="startColumnPerLines">The number of virtual columns past the start offset at which the selection starts.</param>
		/// <param name="endOffsetPerLines">The number of virtual lines past the document end at which the selection ends.</param>
		/// <param name="endColumnPerLines">The number of virtual columns past the end offset at which the selection ends.</param>
		/// <param name="selectionMode">A <see cref="SelectionModes"/> value.</param>
		/// <param name="preventAutoExpandCollapse">Whether collapsed outlining nodes at the caret stay collapsed.</param>
		internal void SelectRange(TextRange textRange, int startOffsetPerLines, int startColumnPerLines, int endOffsetPerLines, int endColumnPerLines, SelectionModes selectionMode, bool preventAutoExpandCollapse) {
			// An unchanged selection returns here, so it causes no repaint, no outlining expansion
			// and no event.
			if ((this.textRange == textRange) && (this.slave == startOffsetPerLines) && (this.start == startColumnPerLines) &&
				(this.masterLine == endOffsetPerLines) && (this.masterCharacter == endColumnPerLines) && (this.mode == selectionMode))
				return;

			// The old range is stale after a modification that shortened the document: it is then not repainted on its own
			EditPositionRange oldRange = (this.textRange.LastOffset <= this.View.SyntaxEditor.Document.Length ? this.EditPositionRange : EditPositionRange.Empty);
			this.textRange = textRange;
			this.slave = startOffsetPerLines;
			this.start = startColumnPerLines;
			this.masterLine = endOffsetPerLines;
			this.masterCharacter = endColumnPerLines;
			this.mode = selectionMode;

			if (!preventAutoExpandCollapse)
				this.View.SyntaxEditor.Document.EnsureTextRangeVisible(new TextRange(textRange.EndOffset));

			// The union covers both the old and the new area, so text that is no longer selected
			// is repainted too.
			EditPositionRange repaintRange = EditPositionRange.Union(oldRange.NormalizedEditPositionRange, this.EditPositionRange.NormalizedEditPositionRange);
			// The view repaints at once even while events are suspended; only the event is
			// deferred.
			this.View.HandleSelectionChanged(repaintRange);
			if (this.eventsSuspended > 0) {
				this.eventPending = true;
				// Ranges from every change during the suspension accumulate, so the one event
				// raised on resume covers all of them.
				this.pendingRepaintRange = EditPositionRange.Union(this.pendingRepaintRange, repaintRange);
				return;
			}
			this.OnSelectionChanged(new SelectionEventArgs(this, repaintRange));
		}

		/// <summary>
		/// Moves the selection for a document modification: a modification made through this view, an undo or a redo
		/// of the selected view leaves the caret after the inserted text, whose column up and down keys then keep; other
		/// modifications shift the selection.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		internal void OnDocumentModified(DocumentModificationEventArgs e) {
			DocumentModification modification = e.Modification;
			WeakReference source = modification.Source as WeakReference;
			// The source is held weakly; undo and redo count as this view's own only when this
			// view is the selected one.
			bool ownModification = ((source != null) && (source.Target == this.view)) ||
				(((modification.HasFlag(DocumentModificationFlags.Undo)) || (modification.HasFlag(DocumentModificationFlags.Redo))) && (this.view.SyntaxEditor.SelectedView == this.view));
			TextRange range = this.textRange;
			// Own modifications collapse the caret after the inserted text unless RetainSelection
			// is set; otherwise a text replacement resets it to offset 0.
			if ((ownModification) && (!modification.HasFlag(DocumentModificationFlags.RetainSelection)))
				range = new TextRange(modification.InsertionEndOffset);
			else if (modification.HasFlag(DocumentModificationFlags.TextReplacement))
				range = new TextRange(0);
			else
				range.ProcessDocumentModification(modification, false, false, true);
			// A selection removed entirely by a deletion collapses at the start of the
			// modification.
			if (range.IsDeleted)
				range = new TextRange(modification.StartOffset);
			range.FixupTextRange(e.Document);
			// Virtual offsets are dropped, an empty selection returns to stream mode, and
			// collapsed outlining is not expanded.
			this.SelectRange(range, 0, 0, 0, 0, (range.IsZeroLength ? SelectionModes.ContinuousStream : this.mode), true);
			// Only own modifications reset the preferred column; other views keep theirs.
			if (ownModification)
				this.UpdatePreferredColumn();
		}

		/// <summary>
		/// Suspends or resumes the raising of selection events; when the last suspension ends, a change that occurred
		/// meanwhile raises one event.
		/// </summary>
		/// <param name="suspend">Whether to suspend (otherwise resume) the events.</param>
		internal void SuspendEvents(bool suspend) {
			if (suspend) {
				this.SuspendEvents();
				return;
			}
			// Extra resume calls are ignored, so the count never goes below zero.
			if (this.eventsSuspended > 0)
				this.eventsSuspended--;
			if ((this.eventsSuspended == 0) && (this.eventPending)) {
				// Pending state is cleared before the event is raised, so a handler that suspends
				// again starts from an empty range.
				this.eventPending = false;
				EditPositionRange repaintRange = this.pendingRepaintRange;
				this.pendingRepaintRange = EditPositionRange.Empty;
				this.OnSelectionChanged(new SelectionEventArgs(this, repaintRange));
			}
		}

		/// <summary>
		/// Resumes raising selection events.
		/// </summary>
		/// <param name="raiseEvent">Whether a selection event is raised even if the selection did not change meanwhile.</param>
		public void ResumeEvents(bool raiseEvent) {
			// The forced event is still raised only when this call ends the last suspension.
			if (raiseEvent)
				this.eventPending = true;
			this.SuspendEvents(false);
		}

	}

}
