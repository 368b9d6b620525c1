using System;
using System.Collections.Generic;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	#region LexicalStateCollection

	/// <summary>
	/// Represents a collection of <see cref="ILexicalState"/> references.
	/// </summary>
	public class LexicalStateCollection : KeyedLogicalTreeNodeCollection {
		
		private ILexicalState lexicalState;		// Stored for more efficient lookups
		private SyntaxLanguage language;		// Stored for more efficient lookups

		/// <summary>
		/// Initializes a new instance of <c>LexicalStateCollection</c>.
		/// </summary>
		public LexicalStateCollection() :
			this(null, false) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>LexicalStateCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		public LexicalStateCollection(ILogicalTreeNode owner) :
			this(owner, false) {
		}

		/// <summary>
		/// Initializes a new instance of <c>LexicalStateCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		internal LexicalStateCollection(ILogicalTreeNode owner, bool trackImportantLogicalChildNodes) :
			base(owner) {

			AutoAssignParent = trackImportantLogicalChildNodes;

			// Store the language for more efficient lookups
			this.language = owner as SyntaxLanguage;

			// Check lexical state
			this.lexicalState = owner as ILexicalState;
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that owns this collection.
		/// </summary>
		internal SyntaxLanguage Language {
			get { return language; }
		}

		/// <summary>
		/// Gets the <see cref="ILexicalState"/> that owns this collection.
		/// </summary>
		internal ILexicalState ParentLexicalState {
			get { return lexicalState; }
		}

		/// <summary>
		/// Adds an object to the end of the <c>LexicalStateCollection</c>.
		/// </summary>
		/// <param name="lexicalState">The <see cref="ILexicalState"/> to be added to the end of the <c>LexicalStateCollection</c>.</param>
		/// <returns>The <c>LexicalStateCollection</c> index at which the value has been added (and therefore, can be used to access the item).</returns>
		public int Add(ILexicalState lexicalState) {
			Insert(List.Count, lexicalState);
			return IndexOf(lexicalState.Key);
		}
	
		/// <summary>
		/// Removes all objects from the <c>LexicalStateCollection</c>.
		/// </summary>
		public void Clear() {
			ClearCore();
		}
	
		/// <summary>
		/// Inserts an <see cref="ILexicalState"/> into the <c>LexicalStateCollection</c> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the <see cref="ILexicalState"/> should be inserted.</param>
		/// <param name="lexicalState">The <see cref="ILexicalState"/> to insert.</param>
		public void Insert(int index, ILexicalState lexicalState) {
			int sameIndex = IndexOf(lexicalState.Key);
			if (sameIndex != -1)
				SetCore(sameIndex, lexicalState);
			else {
				InsertCore(index, lexicalState);
			}
		}	
	
		/// <summary>
		/// Removes the first occurrence of a specific <see cref="ILexicalState"/> from the <c>LexicalStateCollection</c>.
		/// </summary>
		/// <param name="lexicalState">The <see cref="ILexicalState"/> to remove from the <c>LexicalStateCollection</c>.  The value can be null.</param>
		public void Remove(ILexicalState lexicalState) {
			RemoveCore(lexicalState);
		}
	
		/// <summary>
		/// Removes the element at the specified index of the <c>LexicalStateCollection</c>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public void RemoveAt(int index) {
			RemoveAtCore(index);
		}
		
		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public ILexicalState this[int index] {
			get { return (ILexicalState)List[index]; } 
		}

		/// <summary>
		/// Returns the <see cref="ILexicalState"/> with the specified key.
		/// </summary>
		public ILexicalState this[string key] {
			get {
				int index = IndexOf(key);
				if (index != -1)
					return this[index];
				return null;
			}
		}
	}

	#endregion

}
