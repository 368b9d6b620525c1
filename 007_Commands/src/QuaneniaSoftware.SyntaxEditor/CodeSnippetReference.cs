using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a .NET assembly reference.
	/// </summary>
	public class CodeSnippetReference
	{
		/// <summary>CodeSnippetReference</summary>
		public CodeSnippetReference(string assembly)
		{
			_assembly = assembly;
		}
		
		private string _assembly;
		private string _url;

		/// <summary>Gets or sets the name of the assembly.</summary>
		/// <value>String</value>
		public string Assembly
		{get{return _assembly;} set{_assembly = value;}
		}
		
		/// <summary>Gets or sets the URL of the assembly.</summary>
		/// <value>String</value>
		public string Url
		{get{return _url;} set{_url = value;}
		}
	}
}
