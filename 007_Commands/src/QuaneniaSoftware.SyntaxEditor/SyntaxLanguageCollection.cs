using System.Collections.Generic;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	#region SyntaxLanguageCollection

	/// <summary>
	/// Represents a collection of <see cref="SyntaxLanguage"/> references.
	/// </summary>
	public class SyntaxLanguageCollection : KeyedLogicalTreeNodeCollection {
	
		/// <summary>
		/// Initializes a new instance of <c>SyntaxLanguageCollection</c>.
		/// </summary>
		public SyntaxLanguageCollection() :
			this(null) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>SyntaxLanguageCollection</c>.
		/// </summary>
		/// <param name="owner">The owner of the collection.</param>
		public SyntaxLanguageCollection(ILogicalTreeNode owner) :
			base(owner) {
		}

		/// <summary>
		/// Adds a <see cref="SyntaxLanguage"/> to the end of the <c>SyntaxLanguageCollection</c>.
		/// </summary>
		/// <param name="language">The <see cref="SyntaxLanguage"/> to be added to the end of the <c>SyntaxLanguageCollection</c>.  The value can be null.</param>
		/// <returns>The <c>SyntaxLanguageCollection</c> index at which the value has been added (and therefore, can be used to access the item).</returns>
		internal int AddLanguage(SyntaxLanguage language) {
			return AddCore(language);
		}
		
		/// <summary>
		/// Removes all objects from the <c>SyntaxLanguageCollection</c>.
		/// </summary>
		internal void ClearLanguages() {
			ClearCore();
		}

		/// <summary>
		/// Gets a value indicating if the <see cref="KeyedLogicalTreeNodeCollection"/> should allow duplicate key values.
		/// </summary>
		public override bool AllowDuplicateKeys {
			get { return true; }
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that owns this collection.
		/// </summary>
		public SyntaxLanguage Language {
			get { return OwnerCore as SyntaxLanguage; }
		}

		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the element to get.</param>
		/// <returns>The element at the specified index.</returns>
		public SyntaxLanguage this[int index] {
			get { return (SyntaxLanguage)List[index]; } 
		}

		/// <summary>
		/// Returns the <see cref="SyntaxLanguage"/> with the specified key.
		/// </summary>
		public SyntaxLanguage this[string key] {
			get {
				int index = IndexOf(key);
				if (index != -1)
					return this[index];
				return null;
			}
		}

		/// <summary>
		/// Returns a string that represents the object.
		/// </summary>
		/// <returns>A string that represents the object.</returns>
		public override string ToString() {

			// Create keys string
			string keysString = string.Empty;
			foreach (SyntaxLanguage language in this) {
				if (keysString.Length > 0)
					keysString += ", ";
				keysString += language.Key;
			}

			// Return value
			return "SyntaxLanguageCollection: " + keysString;
		}

	}

	#endregion

}
