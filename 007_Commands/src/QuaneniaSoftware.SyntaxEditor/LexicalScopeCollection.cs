using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	#region LexicalScopeCollection

	/// <summary>
	/// Represents a collection of <see cref="ILexicalScope"/> references.
	/// </summary>
	public class LexicalScopeCollection : LogicalTreeNodeCollection {
	
		/// <summary>
		/// Initializes a new instance of <c>LexicalScopeCollection</c>.
		/// </summary>
		public LexicalScopeCollection() :
			this(null) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>LexicalScopeCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		public LexicalScopeCollection(ILogicalTreeNode owner) :
			base(owner) {
		}

		/// <summary>
		/// Adds an <see cref="ILexicalScope"/> to the end of the <c>LexicalScopeCollection</c>.
		/// </summary>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> to be added to the end of the <c>LexicalScopeCollection</c>.  The value can be null.</param>
		/// <returns>The <c>LexicalScopeCollection</c> index at which the value has been added (and therefore, can be used to access the item).</returns>
		public int Add(ILexicalScope lexicalScope) {
			return AddCore((ILogicalTreeNode)lexicalScope);
		}
		
		/// <summary>
		/// Removes all objects from the <c>LexicalScopeCollection</c>.
		/// </summary>
		public void Clear() {
			ClearCore();
		}
		
		/// <summary>
		/// Inserts an <see cref="ILexicalScope"/> into the <c>LexicalScopeCollection</c> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the <see cref="ILexicalScope"/> should be inserted.</param>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> to insert.  The value can be null.</param>
		public void Insert(int index, ILexicalScope lexicalScope) {
			InsertCore(index, (ILogicalTreeNode)lexicalScope); 
		}
		
		/// <summary>
		/// Gets the <see cref="ILexicalState"/> that owns this collection.
		/// </summary>
		public ILexicalState LexicalState {
			get { return OwnerCore as ILexicalState; }
		}

		/// <summary>
		/// Removes the first occurrence of a specific <see cref="ILexicalScope"/> from the <c>LexicalScopeCollection</c>.
		/// </summary>
		/// <param name="lexicalScope">The <see cref="ILexicalScope"/> to remove from the <c>LexicalScopeCollection</c>.  The value can be null.</param>
		public void Remove(ILexicalScope lexicalScope) {
			RemoveCore((ILogicalTreeNode)lexicalScope);
		}
		
		/// <summary>
		/// Removes the <see cref="ILexicalScope"/> at the specified index of the <c>LexicalScopeCollection</c>.
		/// </summary>
		/// <param name="index">The zero-based index of the <see cref="ILexicalScope"/> to remove.</param>
		public void RemoveAt(int index) {
			RemoveAtCore(index);
		}
	
		/// <summary>
		/// Gets the <see cref="ILexicalScope"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The <see cref="ILexicalScope"/> at the specified index.</returns>
		public ILexicalScope this[int index] {
			get { return (ILexicalScope)List[index]; } 
		}
	}

	#endregion

}
