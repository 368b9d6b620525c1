using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="CodeSnippetReference"/> objects.
	/// </summary>
	public class CodeSnippetReferenceCollection : ReadOnlyCollectionBase
	{
		/// <summary>CodeSnippetReferenceCollection</summary>
		public CodeSnippetReferenceCollection()
		{
		}
		
		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">CodeSnippetReference</param>
		public int Add(CodeSnippetReference item)
		{
			return this.InnerList.Add((object)item);
		}
		
		/// <summary>
		/// AddRange
		/// </summary>
		/// <param name="items">CodeSnippetReference[]</param>
		public void AddRange(CodeSnippetReference[] items)
		{
			foreach(CodeSnippetReference reference in items)
				this.Add(reference);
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
		/// <param name="item">CodeSnippetReference</param>
		public bool Contains(CodeSnippetReference item)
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
		/// <param name="item">CodeSnippetReference</param>
		public int IndexOf(CodeSnippetReference item)
		{
			return this.InnerList.IndexOf((object)item);
		}
		
		/// <summary>
		/// Insert
		/// </summary>
		/// <param name="item">CodeSnippetReference</param>
		public void Insert(int index, CodeSnippetReference item)
		{
			this.InnerList.Insert(index, (object)item);
		}
		
		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="item">CodeSnippetReference</param>
		public void Remove(CodeSnippetReference item)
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

		/// <summary>Gets the CodeSnippetReference at the specified index.</summary>
		/// <value>CodeSnippetReference</value>
		public CodeSnippetReference this[int index]
		{get{return (CodeSnippetReference)this.InnerList[index];}
		}
	}
}
