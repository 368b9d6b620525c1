using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="CodeSnippetFolder"/> objects.
	/// </summary>
	public class CodeSnippetFolderCollection : ReadOnlyCollectionBase
	{
		/// <summary>CodeSnippetFolderCollection</summary>
		public CodeSnippetFolderCollection()
		{
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">CodeSnippetFolder</param>
		public int Add(CodeSnippetFolder item)
		{
			return this.InnerList.Add((object)item);
		}
		
		/// <summary>
		/// AddRange
		/// </summary>
		/// <param name="items">CodeSnippetFolder[]</param>
		public void AddRange(CodeSnippetFolder[] items)
		{
			foreach(CodeSnippetFolder folder in items)
				this.Add(folder);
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
		/// <param name="item">CodeSnippetFolder</param>
		public bool Contains(CodeSnippetFolder item)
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
		/// Searches for and returns the CodeSnippet within the collection that has a matching shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut to search.</param>
		/// <param name="caseSensitive">A value indicating whether to search using case-sensitive comparisons.</param>
		public CodeSnippet FindCodeSnippetWithShortcut(string shortcut, bool caseSensitive)
		{
			foreach(CodeSnippetFolder folder in this)
			{
				CodeSnippet codeSnippetResult = folder.FindCodeSnippetWithShortcut(shortcut, caseSensitive);
				if (codeSnippetResult != null)
					return codeSnippetResult;
			}
			return null;
		}
		
		/// <summary>
		/// IndexOf
		/// </summary>
		/// <param name="item">CodeSnippetFolder</param>
		public int IndexOf(CodeSnippetFolder item)
		{
			return this.InnerList.IndexOf((object)item);
		}
		
		/// <summary>
		/// Insert
		/// </summary>
		/// <param name="item">CodeSnippetFolder</param>
		public void Insert(int index, CodeSnippetFolder item)
		{
			this.InnerList.Insert(index, (object)item);
		}
		
		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="item">CodeSnippetFolder</param>
		public void Remove(CodeSnippetFolder item)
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

		/// <summary>Gets the CodeSnippetFolder at the specified index.</summary>
		/// <value>CodeSnippetFolder</value>
		public CodeSnippetFolder this[int index]
		{get{return (CodeSnippetFolder)this.InnerList[index];}
		}
		
		/// <summary>
		/// Copies all items from the collection to an array.
		/// </summary>
		public CodeSnippetFolder[] ToArray()
		{
			return (CodeSnippetFolder[])this.InnerList.ToArray(typeof(CodeSnippetFolder));
		}
	}
}
