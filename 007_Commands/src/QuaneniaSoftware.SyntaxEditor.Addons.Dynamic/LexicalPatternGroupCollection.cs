using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Represents a collection of <see cref="LexicalPatternGroup"/> objects of a <see cref="DynamicLexicalState"/>, in matching order.
	/// </summary>
	public class LexicalPatternGroupCollection : KeyedLogicalTreeNodeCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternGroupCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="DynamicLexicalState"/> that owns the collection.</param>
		public LexicalPatternGroupCollection(ILogicalTreeNode owner) : base(owner)
		{
		}

		/// <summary>
		/// Gets whether several groups may have the same key; groups of one token key may be split for ordering.
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			// Several groups may share one token key. The string indexer returns only the first of
			// them.
			get { return true; }
		}

		/// <summary>
		/// Adds a group to the end of the collection.
		/// </summary>
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to add.</param>
		/// <returns>The index of the group.</returns>
		public int Add(LexicalPatternGroup lexicalPatternGroup)
		{
			return this.AddCore(lexicalPatternGroup);
		}

		/// <summary>
		/// Removes all groups.
		/// </summary>
		public new void Clear()
		{
			this.ClearCore();
			// The owning state is invalidated once all groups are gone, so it does not keep
			// indexing removed patterns.
			this.Invalidate();
		}

		private void Invalidate()
		{
			// Only an owner that is a DynamicLexicalState is invalidated; any other owner is left
			// alone.
			DynamicLexicalState lexicalState = this.OwnerCore as DynamicLexicalState;
			if (lexicalState != null)
				lexicalState.Invalidate();
		}

		/// <summary>
		/// Handles a group that was added: its lexical state must index its patterns again.
		/// </summary>
		/// <param name="index">The index of the group.</param>
		/// <param name="value">The group.</param>
		protected override void OnObjectAdded(int index, ILogicalTreeNode value)
		{
			// Base handling runs first, and only then is the owner told to rebuild.
			base.OnObjectAdded(index, value);
			this.Invalidate();
		}

		/// <summary>
		/// Handles a group that was removed: its lexical state must index its patterns again.
		/// </summary>
		/// <param name="index">The index of the group.</param>
		/// <param name="value">The group.</param>
		protected override void OnObjectRemoved(int index, ILogicalTreeNode value)
		{
			base.OnObjectRemoved(index, value);
			this.Invalidate();
		}

		/// <summary>
		/// Removes a group.
		/// </summary>
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to remove.</param>
		public void Remove(LexicalPatternGroup lexicalPatternGroup)
		{
			this.RemoveCore(lexicalPatternGroup);
		}

		/// <summary>
		/// Gets the group at the specified index.
		/// </summary>
		public LexicalPatternGroup this[int index]
		{
			get { return (LexicalPatternGroup)this.InnerList[index]; }
		}

		/// <summary>
		/// Gets the first group with the specified key, or <see langword="null"/>.
		/// </summary>
		public LexicalPatternGroup this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				// IndexOf returns -1 when no group has the key; this gives null instead of
				// throwing.
				return (index != -1 ? this[index] : null);
			}
		}
	}
}
