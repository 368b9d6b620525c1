using System;
using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents data for an event that involves a <see cref="CodeSnippet"/>.
	/// </summary>
	public class CodeSnippetEventArgs : CancelEventArgs
	{
		private CodeSnippet _codeSnippet;
		private string _codeText;

		/// <summary>CodeSnippetEventArgs</summary>
		public CodeSnippetEventArgs(CodeSnippet codeSnippet)
		{
			_codeSnippet = codeSnippet;
		}

		/// <summary>Gets the <see cref="CodeSnippet"/> object.</summary>
		/// <value>CodeSnippet</value>
		public CodeSnippet CodeSnippet
		{get{return _codeSnippet;}
		}
		
		/// <summary>Gets or sets the code text of the snippet.</summary>
		/// <value>String</value>
		public string CodeText
		{get{return _codeText;} set{_codeText = value;}
		}
		
		/// <summary>Returns a string that represents the current object.</summary>
		/// <returns>A String instance.</returns>
		public override string ToString()
		{
			return string.Format("{0}: {1}", this.GetType().Name, _codeSnippet.Title);
		}
	}
}
