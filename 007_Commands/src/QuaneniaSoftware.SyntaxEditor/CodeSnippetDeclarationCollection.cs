using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="CodeSnippetDeclaration"/> objects.
	/// </summary>
	public class CodeSnippetDeclarationCollection : ReadOnlyCollectionBase
	{
		/// <summary>CodeSnippetDeclarationCollection </summary>
		public CodeSnippetDeclarationCollection()
		{
		}

		/// <summary>
		/// Add
		/// </summary>
		/// <param name="item">CodeSnippetDeclaration</param>
		public int Add(CodeSnippetDeclaration item)
		{
			return this.InnerList.Add((object)item);
		}
		
		/// <summary>
		/// AddRange
		/// </summary>
		/// <param name="items">CodeSnippetDeclaration[]</param>
		public void AddRange(CodeSnippetDeclaration[] items)
		{
			foreach(CodeSnippetDeclaration declaration in items)
				this.Add(declaration);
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
		/// <param name="item">CodeSnippetDeclaration</param>
		public bool Contains(CodeSnippetDeclaration item)
		{
			return this.InnerList.Contains((object)item);
		}
		
		/// <summary>
		/// Contains
		/// </summary>
		/// <param name="id">ID</param>
		public bool Contains(string id)
		{
			return (this.IndexOf(id) != -1);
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
		/// <param name="item">CodeSnippetDeclaration</param>
		public int IndexOf(CodeSnippetDeclaration item)
		{
			return this.InnerList.IndexOf((object)item);
		}
		
		/// <summary>
		/// IndexOf
		/// </summary>
		/// <param name="id">ID</param>
		public int IndexOf(string id)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (this[i].ID == id)
					return i;
			}
			return -1;
		}
		
		/// <summary>
		/// Insert
		/// </summary>
		/// <param name="item">CodeSnippetDeclaration</param>
		public void Insert(int index, CodeSnippetDeclaration item)
		{
			this.InnerList.Insert(index, (object)item);
		}

		/// <summary>
		/// Remove
		/// </summary>
		/// <param name="item">CodeSnippetDeclaration</param>
		public void Remove(CodeSnippetDeclaration item)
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

		/// <summary>Gets the <see cref="CodeSnippetDeclaration"/> at the specified index.</summary>
		/// <value>CodeSnippetDeclaration</value>
		public CodeSnippetDeclaration this[int index]
		{get{return (CodeSnippetDeclaration)this.InnerList[index];}
		}

		/// <summary>Gets the <see cref="CodeSnippetDeclaration"/> with the matching ID.</summary>
		/// <value>CodeSnippetDeclaration</value>
		public CodeSnippetDeclaration this[string id]
		{get{int index = this.IndexOf(id); return (index != -1) ? this[index] : null;}
		}
	}
}
