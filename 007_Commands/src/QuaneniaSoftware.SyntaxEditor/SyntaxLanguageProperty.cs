using QuaneniaSoftware.ComponentModel;
using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Represents a property on the language.
	/// </summary>
	public class SyntaxLanguageProperty : LogicalTreeNodeBase, IKeyedLogicalTreeNode {
		private string fKey;
		private string fValue;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageProperty"/> class.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="value">The value.</param>
		public SyntaxLanguageProperty(string key, string value) : base() {
			this.fKey = key;
			this.fValue = value;
		}

		/// <summary>
		/// Gets the property key/name.
		/// </summary>
		/// <value>The property key/name.</value>
		public string Key { 
			get { return this.fKey; } 
		}
		/// <summary>
		/// Returns the qualified name of the node.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> indicating the qualified name of the node.
		/// </returns>
		public override string ToString() {
			return "[" + string.Format("{0}:{1}", this.fKey, this.fValue) + "]";
		}

		/// <summary>
		/// Gets the property value.
		/// </summary>
		/// <value>The property value.</value>
		public string Value { 
			get { return this.fValue; } 
			set { this.fValue = value; } 
		}
	}

	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Implements a strongly-typed collection of <see cref="SyntaxLanguageProperty"/> objects.
	/// </summary>
	public class SyntaxLanguagePropertyCollection : CollectionBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguagePropertyCollection"/> class.
		/// </summary>
		public SyntaxLanguagePropertyCollection() : base() {}

		/// <summary>
		/// Adds a <see cref="SyntaxLanguageProperty"/> to the collection.
		/// </summary>
		/// <param name="property">The <see cref="SyntaxLanguageProperty"/> to add.</param>
		/// <returns>
		/// The index the <see cref="SyntaxLanguageProperty"/> was added to.
		/// </returns>
		public int Add(SyntaxLanguageProperty property) {
			return base.List.Add(property);
		}

		/// <summary>
		/// Gets whether the specific key exists in the collection.
		/// </summary>
		/// <param name="key">The <see cref="SyntaxLanguageProperty"/> key to get the owner of.</param>
		/// <returns>
		/// <c>true</c> if a <see cref="SyntaxLanguageProperty"/> exists with the specified key; otherwise, <c>false</c>.
		/// </returns>
		public bool Contains(string key) {
			return (this.IndexOf(key) != -1);
		}

		/// <summary>
		/// Returns the index of the specific key in the collection.
		/// </summary>
		/// <param name="key">The <see cref="SyntaxLanguageProperty"/> key to get the owner of.</param>
		/// <returns>
		/// The index of the key; or -1 if not found.
		/// </returns>
		public int IndexOf(string key) {
			for (int i = 0; i < base.InnerList.Count; i++)
				if (this[i].Key == key) return i;

			return -1;
		}

		/// <summary>
		/// Inserts a <see cref="SyntaxLanguageProperty"/> into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index to insert at.</param>
		/// <param name="property">The <see cref="SyntaxLanguageProperty"/> to insert.</param>
		public void Insert(int index, SyntaxLanguageProperty property) {
			base.List.Insert(index, property);
		}

		/// <summary>
		/// Removes the specified <see cref="SyntaxLanguageProperty"/> from the collection.
		/// </summary>
		/// <param name="property">The <see cref="SyntaxLanguageProperty"/> to remove.</param>
		public void Remove(SyntaxLanguageProperty property) {
			base.List.Remove(property);
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguageProperty"/> at the specified index.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguageProperty"/> at the specified index.</value>
		public SyntaxLanguageProperty this[int index] {
			get { return (SyntaxLanguageProperty) base.List[index]; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguageProperty"/> for the specified key.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguageProperty"/> for the specified key.</value>
		public SyntaxLanguageProperty this[string key] {
			get {
				int index = this.IndexOf(key);
				if (index != -1) return this[index];
				return null;
			}
		}
	}
}
