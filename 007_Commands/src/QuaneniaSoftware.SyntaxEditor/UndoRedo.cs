using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides a context to support a multiple-level undo/redo capability.
	/// </summary>
	public class UndoRedo : QuaneniaSoftware.ComponentModel.DisposableObject {

		/// <summary>
		/// Clean means no edit since a clean reset, and AtSavePoint means the undo stack holds the
		/// save point. UndoneToSavePoint means an undo moved the save point onto the redo stack. In
		/// Changed, undo and redo always leave the document flagged as modified.
		/// </summary>
		internal enum ModificationState {
			Changed,
			Clean,
			AtSavePoint,
			UndoneToSavePoint,
		}

		private Document document;
		private UndoableModificationStack undoStack;
		private System.Collections.Stack groupStack;
		private UndoableModificationStack redoStack;

		private int initialUndoStackCapacity;

		private ModificationState modifiedFlagStatus = ModificationState.Clean;
		private TextRangeLayer unsavedChangesMarkedRanges = null;
		private TextRangeLayer savedChangesMarkedRanges = null;
		private object tag;

		/// <summary>
		/// Initializes a new instance of the <see cref="UndoRedo"/> class.
		/// </summary>
		internal UndoRedo(Document document) {
			this.document = document;

			this.undoStack = new UndoableModificationStack();
			this.redoStack = new UndoableModificationStack();
			// Kept so a later CapacityChanged can tell a shrink from a growth.
			this.initialUndoStackCapacity = this.undoStack.Capacity;

			// Hook into both undo stacks so that the modified flag can be updated properly
			this.redoStack.CapacityChanged += new EventHandler(redoStack_CapacityChanged);
			this.undoStack.CapacityChanged += new EventHandler(undoStack_CapacityChanged);

			this.savedChangesMarkedRanges = new TextRangeLayer("SavedChangesLineIndicator");
			this.unsavedChangesMarkedRanges = new TextRangeLayer("UnsavedChangesLineIndicator");
		}

		/// <summary>
		/// Occurs when the redo stack capacity changes.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
		private void redoStack_CapacityChanged(object sender, EventArgs e) {
			// If the save point is no longer on the redo stack, the document can only be considered changed
			if (this.modifiedFlagStatus == ModificationState.UndoneToSavePoint) {
				if (this.redoStack.ContainsSavePoint)
					return;
				this.modifiedFlagStatus = ModificationState.Changed;
			}
		}

		/// <summary>
		/// Occurs when the undo stack capacity changes.
		/// </summary>
		/// <param name="sender">The event sender.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains event data.</param>
		private void undoStack_CapacityChanged(object sender, EventArgs e) {
			// If the undo capacity shrinks, the document can no longer be considered clean
			if (this.modifiedFlagStatus == ModificationState.Clean) {
				if (this.undoStack.Capacity < this.initialUndoStackCapacity)
					this.modifiedFlagStatus = ModificationState.Changed;
			}
			// Updated on every change so the next one is compared with the current capacity.
			this.initialUndoStackCapacity = this.undoStack.Capacity;
		}

		/// <summary>
		/// Pushes the undo modification information has been changed.
		/// </summary>
		/// <param name="modificationArgs">A <see cref="DocumentModification"/> that describes what was changed in the document.</param>
		private void PushUndoModification(DocumentModification modificationArgs) {
			// lineRanges stays null when line marking is off and is passed on as null.
			TextRange[] lineRanges = null;
			if (this.document.LineModificationMarkingEnabled)
				lineRanges =
					this.unsavedChangesMarkedRanges.GetGapRanges(
						new TextRange(modificationArgs.StartOffset, modificationArgs.InsertionEndOffset)
					);

			IUndoableModification modification = new DocumentEditOperation(modificationArgs, lineRanges);
			// While a group is open, the edit goes only into the innermost group, with no merge,
			// no redo clear and no event. EndGroup does those for the whole group.
			if (this.groupStack != null) {
				ModificationGroup modificationGroup = (ModificationGroup)this.groupStack.Peek();
				modificationGroup.Modifications.Push(modification);
				return;
			}

			// Read before the push and the redo clear below change the counts. CanUndo turns on
			// when the undo stack was empty, and CanRedo turns off when the redo stack had items.
			bool shouldChangeEnabledStates = ((this.undoStack.Count == 0) || (this.redoStack.Count > 0));
			UndoRedoStateChangeType changeType = UndoRedoStateChangeType.Add;
			// Never merges into the entry that holds the save point, nor into a group.
			if ((this.undoStack.Count > 0) && (!this.undoStack.IsAtSavePoint) && (this.undoStack.Peek() is DocumentEditOperation)) {
				// Attempt to merge the modification into the previous modification
				DocumentEditOperation previousModification = (DocumentEditOperation)this.undoStack.Peek();
				if (previousModification.AddMerge(modificationArgs, lineRanges)) {
					// Remove the previous modification so that the merged one is pushed in its place
					this.undoStack.Pop();
					// The merged entry is pushed back as the single top entry and reported as
					// AddMerge.
					modification = previousModification;
					changeType = UndoRedoStateChangeType.AddMerge;
				}
			}

			// Push the modification onto the undo stack
			if (this.undoStack.Push(modification)) {
				// A trimmed stack can no longer return the document to its clean state
				if (this.modifiedFlagStatus == ModificationState.Clean) {
					this.modifiedFlagStatus = ModificationState.Changed;
				}
			}

			// Clear the redo stack
			this.redoStack.Clear();

			// Fire change event
			document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(document, modification, changeType, shouldChangeEnabledStates));
		}

		/// <summary>
		/// Updates the line modification tracking for the specified text ranges.
		/// </summary>
		/// <param name="exclude">If <see langword="true" />, the ranges are excluded from both the unsaved and saved changes ranges; otherwise they are tracked as changed.</param>
		/// <param name="textRanges">The set of <see cref="TextRange"/> objects to update.</param>
		internal void UpdateLineTracking(bool exclude, TextRange[] textRanges) {
			if (exclude) {
				foreach (TextRange textRange in textRanges) {
					this.unsavedChangesMarkedRanges.ExcludeRange(textRange);
					this.savedChangesMarkedRanges.ExcludeRange(textRange);
				}
			}
			else {
				foreach (TextRange range in textRanges) {
					// Changes that return to the save point are tracked as saved changes
					if ((this.modifiedFlagStatus == ModificationState.UndoneToSavePoint) || (this.undoStack.IsAtSavePoint))
						this.savedChangesMarkedRanges.GetGapRanges(range);
					else
						this.unsavedChangesMarkedRanges.GetGapRanges(range);
				}
			}
		}

		/// <summary>
		/// Clears the undo/redo stacks.
		/// </summary>
		/// <param name="isClean">Indicates whether the document should be considered unmodified afterwards.</param>
		internal void Reset(bool isClean) {
			// Read before the stacks are cleared; only a non-empty stack makes CanUndo or CanRedo
			// change.
			bool shouldChangeEnabledStates = ((this.undoStack.Count > 0) || (this.redoStack.Count > 0));

			this.modifiedFlagStatus = (isClean ? ModificationState.Clean : ModificationState.Changed);
			this.undoStack.Clear();
			this.redoStack.Clear();

			// Fire event
			this.document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(this.document, null, UndoRedoStateChangeType.Clear, shouldChangeEnabledStates));
		}

		/// <summary>
		/// Gets the line modification status for the specified text range.
		/// </summary>
		/// <param name="textRange">The text range for which to retrieve the line modification status.</param>
		/// <returns>An <see cref="UndoableModificationChangeType"/> value which represents the change status for the specified text.</returns>
		internal UndoableModificationChangeType GetChangeType(TextRange textRange) {
			if (this.document.LineModificationMarkingEnabled) {
				if (this.unsavedChangesMarkedRanges.OverlapsWith(textRange))
					return UndoableModificationChangeType.UnsavedChanges;
				else if (this.savedChangesMarkedRanges.OverlapsWith(textRange))
					return UndoableModificationChangeType.SavedChanges;
			}
			return UndoableModificationChangeType.None;
		}

		/// <summary>
		/// Updates the modified flag status and updates the unsaved changes marked ranges to be saved changes.
		/// </summary>
		internal void SetSavePoint() {
			// With nothing to undo, saving equals the clean start, so no stack is marked. Setting
			// the redo stack's flag to false drops a save point left there by an earlier undo.
			if (this.undoStack.Count > 0) {
				this.modifiedFlagStatus = ModificationState.AtSavePoint;
				this.undoStack.IsAtSavePoint = true;
				this.redoStack.IsAtSavePoint = false;
			}
			else
				this.modifiedFlagStatus = ModificationState.Clean;

			// Move unsaved changes to saved changes
			if (this.document.LineModificationMarkingEnabled) {
				for (int index = this.unsavedChangesMarkedRanges.Count - 1; index >= 0; index--)
					this.savedChangesMarkedRanges.GetGapRanges(this.unsavedChangesMarkedRanges.GetRange(index));
				this.unsavedChangesMarkedRanges.Clear();
			}
		}

		/// <summary>
		/// Occurs when a document changes.
		/// </summary>
		/// <param name="args">An <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		internal void OnDocumentModified(DocumentModificationEventArgs args) {
			// Notify the changes ranges in case a text range needs to be removed or updated
			if (this.document.LineModificationMarkingEnabled) {
				this.unsavedChangesMarkedRanges.NotifyDocumentTextChanged(args);
				this.savedChangesMarkedRanges.NotifyDocumentTextChanged(args);
			}

			// Record modifications that are neither undo/redo operations nor programmatic text replacements
			if ((!args.Modification.HasFlag(DocumentModificationFlags.Undo)) && (!args.Modification.HasFlag(DocumentModificationFlags.Redo)) &&
				(!args.Modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)))
				this.PushUndoModification(args.Modification);

			// Update the modified flag
			if (args.Modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)) {
				// OnDocumentModifying has already reset the stacks to clean and the edit is not
				// pushed, so text set this way counts as unmodified.
				this.document.Modified = false;
			}
			else if (args.Modification.HasFlag(DocumentModificationFlags.Redo)) {
				// Redo sets the flag once the item is back on the undo stack
			}
			else if (args.Modification.HasFlag(DocumentModificationFlags.Undo)) {
				// Undoing everything from a clean start leaves the document unmodified. Otherwise
				// only the AtSavePoint state, with the save point on top of the undo stack, clears
				// the flag.
				if ((this.modifiedFlagStatus == ModificationState.Clean) && (this.undoStack.Count == 0))
					this.document.Modified = false;
				else
					this.document.Modified = ((this.modifiedFlagStatus != ModificationState.AtSavePoint) || (!this.undoStack.IsAtSavePoint));
			}
			else {
				this.document.Modified = true;
			}
		}

		/// <summary>
		/// Occurs when a document changes.
		/// </summary>
		/// <param name="eventArgs">An <see cref="DocumentModificationEventArgs"/> that contains event data.</param>
		internal void OnDocumentModifying(DocumentModificationEventArgs eventArgs) {
			// If it is a "std" document.Text operation (e.g. not a redo or undo), clear all undo and redo buffers
			if (eventArgs.Modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement))
				this.Reset(true);

			if (this.document.LineModificationMarkingEnabled) {
				// Notify the changes ranges in case a text range needs to be removed or updated
				this.unsavedChangesMarkedRanges.NotifyDocumentTextChanging(eventArgs);
				this.savedChangesMarkedRanges.NotifyDocumentTextChanging(eventArgs);
			}
		}

		/// <summary>
		/// Removes all marked ranges.
		/// </summary>
		internal void ClearLineModifications() {
			if (this.document.LineModificationMarkingEnabled)
				this.Reset(true);
			else {
				this.unsavedChangesMarkedRanges.Clear();
				this.savedChangesMarkedRanges.Clear();
			}
		}

		/// <summary>
		/// Queries the changed text ranges of each edit operation on the undo stack.
		/// </summary>
		internal void ReconcileLineModifications() {
			for (int index = this.undoStack.Count - 1; index >= 0; index--) {
				if (this.undoStack[index] is DocumentEditOperation)
					((DocumentEditOperation)this.undoStack[index]).GetChangedTextRanges();
			}
		}

		/// <summary>
		/// Updates the modified flag status after the undo stack has been trimmed.
		/// </summary>
		private void ProcessModification() {
			// Called only after Push reports a trimmed stack. Changed and UndoneToSavePoint are
			// left as they are.
			switch (this.modifiedFlagStatus) {
				case ModificationState.AtSavePoint:
					if (!this.undoStack.ContainsSavePoint)
						this.modifiedFlagStatus = ModificationState.Changed;
					break;
				case ModificationState.Clean:
					this.modifiedFlagStatus = ModificationState.Changed;
					break;
			}
		}

		/// <summary>
		/// Gets a value indicating whether there are any actions that can be redone.
		/// </summary>
		/// <value><see langword="true" /> if there are any actions that can be redone; otherwise, <see langword="false" />.</value>
		public bool CanRedo {
			get { return (this.redoStack.Count > 0); }
		}

		/// <summary>
		/// Gets a value indicating whether there are any actions that can be undone.
		/// </summary>
		/// <value><see langword="true" /> if there are any actions that can be undone; otherwise, <see langword="false" />.</value>
		public bool CanUndo {
			get { return (this.undoStack.Count > 0); }
		}

		/// <summary>
		/// Removes all undo/redo state information, including the save point.
		/// </summary>
		public void Clear() {
			this.Reset(false);
		}

		/// <summary>
		/// Releases the resources used by the component.
		/// </summary>
		/// <param name="disposing"><see langword="true" /> if managed resources should be disposed; otherwise, <see langword="false" />.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				try {
					if (this.redoStack != null) {
						this.redoStack.CapacityChanged -= new System.EventHandler(this.redoStack_CapacityChanged);
					}
					if (this.undoStack != null) {
						this.undoStack.CapacityChanged -= new System.EventHandler(this.undoStack_CapacityChanged);
					}
				}
				catch {}

				if (this.undoStack != null) {
					this.undoStack.Clear();
					this.undoStack = null;
				}
				if (this.redoStack != null) {
					this.redoStack.Clear();
					this.redoStack = null;
				}
				if (this.groupStack != null) {
					this.groupStack.Clear();
					this.groupStack = null;
				}

				this.document = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Ends the creation of an undo/redo group.
		/// </summary>
		public void EndGroup() {
			// Without an open group this does nothing. Only the outermost EndGroup pushes onto the
			// undo stack; inner groups were already added to their enclosing group by StartGroup.
			if (this.groupStack != null) {
				// Pop the last group
				ModificationGroup previousGroup = (ModificationGroup)this.groupStack.Pop();

				// Exit if groups are still remaining on the stack
				if (this.groupStack.Count > 0)
					return;

				this.groupStack = null;

				bool shouldChangeEnabledStates = false;
				// An empty group pushes nothing and keeps the redo stack, but the event below
				// still fires, with shouldChangeEnabledStates false.
				if (previousGroup.Modifications.Count > 0) {
					shouldChangeEnabledStates = ((this.undoStack.Count == 0) || (this.redoStack.Count > 0));

					// If the only item in the group is a single modification, remove the group wrapper
					//   since it would never make sense to ever show this group
					if (previousGroup.Modifications.Count == 1) {
						IUndoableModification modification = previousGroup.Modifications[0];
						if (this.undoStack.Push(modification) == true) {
							// Save points that get trimmed from the stack, need to fix the modified status
							this.ProcessModification();
						}
					}
					else {
						// Add the entire group
						if (this.undoStack.Push(previousGroup) == true) {
							// Save points that get trimmed from the stack, need to fix the modified status
							this.ProcessModification();
						}
					}

					// Clear the redo stack
					this.redoStack.Clear();
				}

				// Fire change event
				document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(document, previousGroup, UndoRedoStateChangeType.TopLevelGroupEnded, shouldChangeEnabledStates));
			}
		}

		/// <summary>
		/// Redoes the most recent action.
		/// </summary>
		public void Redo() {
			if (this.redoStack.Count == 0)
				return;

			// Peek at the nextStackItem
			bool shouldChangeEnabledStates = ((this.undoStack.Count == 0) || (this.redoStack.Count == 1));
			// Captured before the pop. Above, CanUndo turns on when the undo stack was empty, and
			// CanRedo turns off when this is the last redo item.
			bool isAtSavePoint = this.redoStack.IsAtSavePoint;
			IUndoableModification nextStackItem = this.redoStack.Pop();

			// Perform the redo operation and keep track of the undo modification that is returned
			IUndoableModification lastActionPerformed = null;
			// The End command is raised even if the edit throws. The exception then leaves before
			// anything is pushed onto the undo stack.
			try {
				// Flag this as an undo/redo operation
				this.document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.UndoRedoOperationStart));

				if (nextStackItem is DocumentEditOperation) {
					// Created before ApplyDocumentEdit changes the document; it is what a later
					// Undo applies.
					lastActionPerformed = new DocumentEditOperation(this.document, (DocumentEditOperation)nextStackItem);
					this.document.ApplyDocumentEdit((DocumentEditOperation)nextStackItem, false);
				}
				else if (nextStackItem is ModificationGroup)
					lastActionPerformed = ((ModificationGroup)nextStackItem).PerformModification(this.document, false);
			}
			finally {
				// End undo/redo operation
				this.document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.UndoRedoOperationEnd));
			}

			// Push the item onto the undo stack
			if (this.undoStack.Push(lastActionPerformed))
				this.ProcessModification();

			// Restore the save point if it was reached again
			if (isAtSavePoint) {
				this.modifiedFlagStatus = ModificationState.AtSavePoint;
				this.undoStack.IsAtSavePoint = true;
			}
			// The document is unmodified only in the AtSavePoint state with the save point on top
			// of the undo stack.
			this.document.Modified = ((this.modifiedFlagStatus != ModificationState.AtSavePoint) || (!this.undoStack.IsAtSavePoint));

			// Fire change event
			document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(document, nextStackItem, UndoRedoStateChangeType.Redo, shouldChangeEnabledStates));
		}

		/// <summary>
		/// Gets the undoable modification redo stack.
		/// </summary>
		public UndoableModificationStack RedoStack {
			get { return redoStack; }
		}

		/// <summary>
		/// Begins the creation of an undo/redo group.
		/// </summary>
		/// <param name="groupModificationType">The <see cref="DocumentModificationType"/> for the group.</param>
		public void StartGroup(DocumentModificationType groupModificationType) {
			ModificationGroup group = new ModificationGroup(groupModificationType);

			if (this.groupStack == null) {
				this.groupStack = new System.Collections.Stack();
			}
			else {
				// The new group becomes an entry of the current innermost group and then the
				// innermost group itself, so groups nest in call order.
				ModificationGroup topLevelGroup = (ModificationGroup)this.groupStack.Peek();
				topLevelGroup.Modifications.Push(group);
			}
			this.groupStack.Push(group);
		}

		/// <summary>
		/// Gets or sets an object that contains data about the object.
		/// </summary>
		/// <value>An object that contains data about the object.</value>
		public object Tag {
			get { return this.tag; }
			set { this.tag = value; }
		}

		/// <summary>
		/// Undoes the most recent action.
		/// </summary>
		public void Undo() {
			if (this.undoStack.Count == 0)
				return;

			// Peek at the nextStackItem
			bool shouldChangeEnabledStates = ((this.undoStack.Count == 1) || (this.redoStack.Count == 0));
			// Captured before the pop. Above, CanUndo turns off when this is the last undo item,
			// and CanRedo turns on when the redo stack was empty.
			bool isAtSavePoint = this.undoStack.IsAtSavePoint;
			IUndoableModification nextStackItem = this.undoStack.Pop();

			// Perform the undo operation and keep track of the redo modification that is returned
			IUndoableModification lastActionPerformed = null;
			try {
				// Flag this as an undo/redo operation
				this.document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.UndoRedoOperationStart));

				if (nextStackItem is DocumentEditOperation) {
					lastActionPerformed = new DocumentEditOperation(this.document, (DocumentEditOperation)nextStackItem);
					this.document.ApplyDocumentEdit((DocumentEditOperation)nextStackItem, true);
				}
				else if (nextStackItem is ModificationGroup)
					lastActionPerformed = ((ModificationGroup)nextStackItem).PerformModification(this.document, true);
			}
			finally {
				// End undo/redo operation
				this.document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.UndoRedoOperationEnd));
			}

			// Push the item onto the redo stack and remember the save point if it was left
			this.redoStack.Push(lastActionPerformed);
			// Undoing off the save point moves it to the redo stack; redoing that entry restores
			// AtSavePoint.
			if (isAtSavePoint) {
				this.modifiedFlagStatus = ModificationState.UndoneToSavePoint;
				this.redoStack.IsAtSavePoint = true;
			}

			// Fire change event
			document.OnUndoRedoStateChanged(new UndoRedoStateChangedEventArgs(document, nextStackItem, UndoRedoStateChangeType.Undo, shouldChangeEnabledStates));
		}

		/// <summary>
		/// Gets the undoable modification undo stack.
		/// </summary>
		public UndoableModificationStack UndoStack {
			get { return undoStack; }
		}

	}

}
