using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Represents a collection of lexical macros.
	/// </summary>
	public class LexicalMacroCollection : KeyedLogicalTreeNodeCollection
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalMacroCollection"/> class.
		/// </summary>
		public LexicalMacroCollection() : this(null)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalMacroCollection"/> class.
		/// </summary>
		/// <param name="owner">The owning node.</param>
		public LexicalMacroCollection(ILogicalTreeNode owner) : base(owner)
		{}

		#endregion

		#region Methods

		/// <summary>
		/// Adds a <see cref="LexicalMacro"/> to the collection or replaces an existing <see cref="LexicalMacro"/> with the same <see cref="LexicalMacro.Key"/>.
		/// </summary>
		/// <param name="lexicalMacro">The <see cref="LexicalMacro"/> to add or replace.</param>
		/// <returns>The zero-based index at which the <see cref="LexicalMacro"/> is inserted.</returns>
		public int Add(LexicalMacro lexicalMacro)
		{
			// Check if hashed by key
			int existingItemIndex = this.IndexOf(lexicalMacro.Key);
			if (existingItemIndex != -1)
			{
				// Set the existing node to the new node
				this.SetCore(existingItemIndex, lexicalMacro);
				return existingItemIndex;
			}
			else
				return this.AddCore(lexicalMacro);
		}

		/// <summary>
		/// Removes all <see cref="LexicalMacro"/> objects from the collection.
		/// </summary>
		public void Clear()
		{
			this.ClearCore();
		}

		/// <summary>
		/// Removes a specific <see cref="LexicalMacro"/> from the collection.
		/// </summary>
		/// <param name="lexicalMacro">The <see cref="LexicalMacro"/> to remove.</param>
		public void Remove(LexicalMacro lexicalMacro)
		{
			this.RemoveCore(lexicalMacro);
		}

		/// <summary>
		/// Removes the <see cref="LexicalMacro"/> at the specific index.
		/// </summary>
		/// <param name="index">The index of the <see cref="LexicalMacro"/> to remove.</param>
		public void RemoveAt(int index)
		{
			this.RemoveAtCore(index);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="LexicalMacro"/> at the specified index.
		/// </summary>
		/// <param name="index">The index of the <see cref="LexicalMacro"/> to retrieve.</param>
		/// <exception cref="ArgumentOutOfRangeException">
		/// <i>index</i> is less than zero.<br/>
		/// -or-<br/>
		/// <i>index</i> is equal to or greater than <see cref="LogicalTreeNodeCollection.Count"/>.
		/// </exception>
		public new LexicalMacro this[int index]
		{
			get { return (LexicalMacro)this.InnerList[index]; }
		}

		/// <summary>
		/// Gets the <see cref="LexicalMacro"/> object with the specifed key.
		/// </summary>
		/// <param name="key">The key referencing the <see cref="LexicalMacro"/> object to retrieve.</param>
		/// <value>A <see cref="LexicalMacro"/> object matching the specified key or a null reference if there is no match.</value>
		/// <exception cref="ArgumentNullException"><i>key</i> parameter is a null reference.</exception>
		public new LexicalMacro this[String key]
		{
			get
			{
				int index = this.IndexOf(key);
				if (index != -1)
					return this[index];
				else
					return null;
			}
		}

		#endregion
	}
}
