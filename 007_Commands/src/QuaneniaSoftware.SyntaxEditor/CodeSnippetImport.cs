using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an import of a .NET namespace.
	/// </summary>
	public class CodeSnippetImport
	{
		/// <summary>CodeSnippetImport</summary>
		public CodeSnippetImport(string @namespace)
		{
			_namespace = @namespace;
		}
		
		private string _namespace;

		/// <summary>Gets or sets the namespace of the object.</summary>
		/// <value>String</value>
		public string Namespace
		{get{return _namespace;} set{_namespace = value;}
		}
	}
}
