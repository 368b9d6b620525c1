using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="CodeSnippet"/> objects.
	/// </summary>
	public class CodeSnippetCollection : ReadOnlyCollectionBase
	{
		/// <summary>CodeSnippetCollection</summary>
		public CodeSnippetCollection()
		{
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">CodeSnippet</param>
		public int Add(CodeSnippet item)
		{
			return this.InnerList.Add((object)item);
		}
		
		/// <summary>
		/// AddRange
		/// </summary>
		/// <param name="items">CodeSnippet[]</param>
		public void AddRange(CodeSnippet[] items)
		{
			foreach(CodeSnippet codeSnippet in items)
				this.Add(codeSnippet);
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
		/// <param name="item">CodeSnippet</param>
		public bool Contains(CodeSnippet item)
		{
			return this.InnerList.Contains((object)item);
		}
		
		/// <summary>
		/// Contains
		/// </summary>
		/// <param name="shortcut">Shortcut</param>
		public bool Contains(string shortcut)
		{
			return (this.IndexOf(shortcut) != -1);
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
		/// <param name="item">CodeSnippet</param>
		public int IndexOf(CodeSnippet item)
		{
			return this.InnerList.IndexOf((object)item);
		}

		/// <summary>
		/// IndexOf
		/// </summary>
		/// <param name="shortcut">Shortcut</param>
		public int IndexOf(string shortcut)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (this[i].Shortcut == shortcut)
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Insert
		/// </summary>
		/// <param name="item">CodeSnippet</param>
		public void Insert(int index, CodeSnippet item)
		{
			this.InnerList.Insert(index, (object)item);
		}
		
		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="item">CodeSnippet</param>
		public void Remove(CodeSnippet item)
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

		/// <summary>Gets the CodeSnippet at the specified index.</summary>
		/// <value>CodeSnippet</value>
		public CodeSnippet this[int index]
		{get{return (CodeSnippet)this.InnerList[index];}
		}

		/// <summary>Gets the CodeSnippet with the matching shortcut.</summary>
		/// <value>CodeSnippet</value>
		public CodeSnippet this[string shortcut]
		{get{int index = this.IndexOf(shortcut); return (index != -1) ? this[index] : null;}
		}
	}
}
