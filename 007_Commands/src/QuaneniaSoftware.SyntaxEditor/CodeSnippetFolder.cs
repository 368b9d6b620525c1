using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.IO;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a folder for a code snippets.
	/// </summary>
	public class CodeSnippetFolder
	{
		/// <summary>CodeSnippetFolder that is not read from disk.</summary>
		public CodeSnippetFolder(string name) : this(name, null, null, true)
		{
		}

		/// <summary>CodeSnippetFolder</summary>
		public CodeSnippetFolder(string name, string path, string searchPattern) : this(name, path, searchPattern, true)
		{
		}

		/// <summary>CodeSnippetFolder</summary>
		public CodeSnippetFolder(string name, string path, string searchPattern, bool headerOnly)
		{
			_name = name;
			_path = path;
			_searchPattern = searchPattern;
			this.Refresh(headerOnly);
		}

		private CodeSnippetFolderCollection _childFolders = new CodeSnippetFolderCollection();
		private CodeSnippetCollection _codeSnippets = new CodeSnippetCollection();
		private string _description;
		private int _imageIndex = 0;
		private string _name;
		private string _path;
		private string _searchPattern;
		private object _tag;

		/// <summary>Gets the child <see cref="CodeSnippetFolder"/> collection.</summary>
		/// <value>CodeSnippetFolderCollection</value>
		public CodeSnippetFolderCollection ChildFolders
		{get{return _childFolders;}
		}
		
		/// <summary>Gets the <see cref="CodeSnippet"/> collection.</summary>
		/// <value>CodeSnippetCollection</value>
		public CodeSnippetCollection CodeSnippets
		{get{return _codeSnippets;}
		}

		/// <summary>Gets or sets the description of the object.</summary>
		/// <value>String</value>
		public string Description
		{get{return _description;} set{_description = value;}
		}

		/// <summary>
		/// Searches for and returns the CodeSnippet within the folder that has a matching shortcut.
		/// </summary>
		/// <param name="shortcut">The shortcut to search.</param>
		/// <param name="caseSensitive">A value indicating whether to search using case-sensitive comparisons.</param>
		public CodeSnippet FindCodeSnippetWithShortcut(string shortcut, bool caseSensitive)
		{
			if (caseSensitive)
			{
				foreach(CodeSnippet codeSnippet in _codeSnippets)
				{
					if (codeSnippet.Shortcut == shortcut)
						return codeSnippet;
				}
			}
			else
			{
				foreach(CodeSnippet codeSnippet in _codeSnippets)
				{
					if (string.Compare(codeSnippet.Shortcut, shortcut, !caseSensitive) == 0)
						return codeSnippet;
				}
			}
			foreach(CodeSnippetFolder folder in _childFolders)
			{
				CodeSnippet codeSnippetResult = folder.FindCodeSnippetWithShortcut(shortcut, caseSensitive);
				if (codeSnippetResult != null)
					return codeSnippetResult;
			}
			return null;
		}
		
		/// <summary>
		/// Returns a value indicating whether the folder contains code snippets of the specified type.
		/// </summary>
		/// <param name="type">The <see cref="CodeSnippetTypes"/> of the folder to search.</param>
		/// <param name="recurse">A value indicating whether to search all child folders.</param>
		public bool HasCodeSnippetsOfType(CodeSnippetTypes type, bool recurse)
		{
			foreach (CodeSnippet codeSnippet in _codeSnippets)
			{
				if ((codeSnippet.SnippetTypes & type) != 0)
					return true;
			}
			if (recurse)
			{
				foreach (CodeSnippetFolder childFolder in _childFolders)
					if (childFolder.HasCodeSnippetsOfType(type, recurse)) return true;
			}
			return false;
		}

		/// <summary>Gets or sets the index of the image in an ImageList which is associated with the node.</summary>
		/// <value>Int32</value>
		public int ImageIndex
		{get{return _imageIndex;} set{_imageIndex = value;}
		}

		/// <summary>Gets or sets the name of the object.</summary>
		/// <value>String</value>
		public string Name
		{get{return _name;} set{_name = value;}
		}

		/// <summary>Merges a folder into the current folder.</summary>
		public void Merge(CodeSnippetFolder folder, bool insertDuplicates)
		{
			// Create new folders as necessary
			foreach (CodeSnippetFolder folderInner in folder.ChildFolders)
			{
				bool match = false;
				for (int index = 0; index < _childFolders.Count; index++)
				{
					CodeSnippetFolder childFolder = _childFolders[index];
					if (folderInner.Name.ToLower() == childFolder.Name.ToLower())
					{
						match = true;
						childFolder.Merge(folderInner, insertDuplicates);
						break;
					}
				}
				if (!match)
					_childFolders.Add(folderInner);
			}
			
			// Add snippets
			foreach (CodeSnippet codeSnippet in folder.CodeSnippets)
			{
				if (insertDuplicates)
					_codeSnippets.Add(codeSnippet);
				else
				{
					bool duplicate = false;
					for (int index = 0; index < _codeSnippets.Count; index++)
					{
						CodeSnippet codeSnippetInner = _codeSnippets[index];
						if (codeSnippet.Title.ToLower() == codeSnippetInner.Title.ToLower())
						{
							duplicate = true;
							break;
						}
					}
					if (!duplicate)
						_codeSnippets.Add(codeSnippet);
				}
			}
		}

		/// <summary>Gets or sets the path of the folder.</summary>
		/// <value>String</value>
		public string Path
		{get{return _path;} set{_path = value;}
		}

		/// <summary>Refreshes the folder from disk.</summary>
		public void Refresh()
		{
			this.Refresh(true);
		}

		/// <summary>Refreshes the folder from disk.</summary>
		public void Refresh(bool headerOnly)
		{
			// Clear the collections first
			_childFolders.Clear();
			_codeSnippets.Clear();

			// Check for the folder path
			if (_path != null)
			{
				// Load static code snippets if the folder exists
				if (Directory.Exists(_path))
				{
					// Load the folders
					string[] folderArray = Directory.GetDirectories(_path);
					foreach (string folderPathInner in folderArray)
					{
						string folderNameInner = System.IO.Path.GetFileNameWithoutExtension(folderPathInner);
						CodeSnippetFolder childFolder = new CodeSnippetFolder(folderNameInner, folderPathInner, _searchPattern, headerOnly);
						_childFolders.Add(childFolder);
					}

					// Load the code snippets
					string xmlFile;
					string[] fileArray = Directory.GetFiles(_path, _searchPattern);
					foreach (string filePath in fileArray)
					{
						xmlFile = filePath;
						try
						{
							// Insert all new snippets
							_codeSnippets.AddRange(CodeSnippet.LoadFromXml(xmlFile, headerOnly));
						}
						catch
						{
						}
					}
				}
			}
		}
		
		/// <summary>Gets or sets the search pattern.</summary>
		/// <value>String</value>
		public string SearchPattern
		{get{return _searchPattern;} set{_searchPattern = value;}
		}

		/// <summary>
		/// Gets or sets a user defined object that contains additional data about the object.
		/// </summary>
		/// <value>Object</value>
		/// <remarks>
		/// In most cases, an object would be made up of two or more pieces, for example a filename and its associated metadata, which could be either a file size or timestamp or any other type of primitive data. These individual, secondary bits of metadata can be combined together inside an object and then stored in the Tag property.
		/// </remarks>
		public object Tag
		{get{return _tag;} set{_tag = value;}
		}
	}
}
