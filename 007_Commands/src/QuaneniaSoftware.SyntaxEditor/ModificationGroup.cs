using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a group of modifications that is undone or redone as one item, started with
	/// <see cref="UndoRedo.StartGroup"/> and ended with <see cref="UndoRedo.EndGroup"/>.
	/// </summary>
	public class ModificationGroup : IUndoableModification {

		private DocumentModificationType type;
		private UndoableModificationStack modifications;

		/// <summary>
		/// Initializes a new instance of the <c>ModificationGroup</c> class.
		/// </summary>
		/// <param name="type">The kind of modification that the group makes.</param>
		internal ModificationGroup(DocumentModificationType type) {
			this.type = type;
			this.modifications = new UndoableModificationStack();
			// A group holds all of its modifications
			this.modifications.Capacity = -1;
		}

		/// <summary>
		/// Gets the modifications of the group, in the order they were made.
		/// </summary>
		public UndoableModificationStack Modifications {
			get { return this.modifications; }
		}

		/// <summary>
		/// Gets the name of the group.
		/// </summary>
		public string Name {
			get { return DocumentModification.GetLocalizedTypeName(this.type); }
		}

		/// <summary>
		/// Undoes or redoes the modifications of the group, the last first.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to modify.</param>
		/// <param name="isUndo">Whether the group is undone (otherwise redone).</param>
		/// <returns>The group for the opposite stack, whose modifications are in the order they were now applied.</returns>
		internal IUndoableModification PerformModification(Document document, bool isUndo) {
			// The result is built by walking from the last entry to the first, so its order is the
			// reverse of this group. Performing the result later reverses it back again.
			ModificationGroup result = new ModificationGroup(this.type);
			for (int index = this.modifications.Count - 1; index >= 0; index--) {
				IUndoableModification modification = this.modifications[index];
				if (modification is DocumentEditOperation) {
					// The entry for the opposite stack is constructed before the edit is applied
					// to the document. Keep this order.
					result.modifications.Push(new DocumentEditOperation(document, (DocumentEditOperation)modification));
					document.ApplyDocumentEdit((DocumentEditOperation)modification, isUndo);
				}
				else if (modification is ModificationGroup)
					result.modifications.Push(((ModificationGroup)modification).PerformModification(document, isUndo));
			}
			return result;
		}

	}

}
