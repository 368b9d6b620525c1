using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="CodeSnippetImport"/> objects.
	/// </summary>
	public class CodeSnippetImportCollection : ReadOnlyCollectionBase
	{
		/// <summary>CodeSnippetImportCollection</summary>
		public CodeSnippetImportCollection()
		{
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">CodeSnippetImport</param>
		public int Add(CodeSnippetImport item)
		{
			return this.InnerList.Add((object)item);
		}
		
		/// <summary>
		/// AddRange
		/// </summary>
		/// <param name="items">CodeSnippetImport[]</param>
		public void AddRange(CodeSnippetImport[] items)
		{
			foreach(CodeSnippetImport import in items)
				this.Add(import);
		}
		
		/// <summary>
		/// Clear
		/// </summary>
		public void Clear()
		{
			this.InnerList.Clear();
		}
		
		/// <summary>
		/// Contains
		/// </summary>
		/// <param name="item">CodeSnippetImport</param>
		public bool Contains(CodeSnippetImport item)
		{
			return this.InnerList.Contains((object)item);
		}
		
		/// <summary>
		/// CopyTo
		/// </summary>
		/// <param name="array">Array</param>
		/// <param name="startIndex">Int32</param>
		public void CopyTo(Array array, int startIndex)
		{
			for (int index = 0; index < this.Count; index++)
				array.SetValue(this[index], startIndex + index);
		}
		
		/// <summary>
		/// IndexOf
		/// </summary>
		/// <param name="item">CodeSnippetImport</param>
		public int IndexOf(CodeSnippetImport item)
		{
			return this.InnerList.IndexOf((object)item);
		}
		
		/// <summary>
		/// Insert
		/// </summary>
		/// <param name="item">CodeSnippetImport</param>
		public void Insert(int index, CodeSnippetImport item)
		{
			this.InnerList.Insert(index, (object)item);
		}
		
		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="item">CodeSnippetImport</param>
		public void Remove(CodeSnippetImport item)
		{
			this.InnerList.Remove((object)item);
		}
		
		/// <summary>
		/// RemoveAt
		/// </summary>
		/// <param name="index">Int32</param>
		public void RemoveAt(int index)
		{
			this.InnerList.RemoveAt(index);
		}

		/// <summary>Gets the CodeSnippetImport at the specified index.</summary>
		/// <value>CodeSnippetImport</value>
		public CodeSnippetImport this[int index]
		{get{return (CodeSnippetImport)this.InnerList[index];}
		}
	}
}
