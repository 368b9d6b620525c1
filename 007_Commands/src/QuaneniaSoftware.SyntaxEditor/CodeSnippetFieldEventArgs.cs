namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents data for a field event that involves a <see cref="CodeSnippet"/>.
	/// </summary>
	public class CodeSnippetFieldEventArgs : CodeSnippetEventArgs
	{
		/// <summary>CodeSnippetFieldEventArgs</summary>
		public CodeSnippetFieldEventArgs(CodeSnippet codeSnippet, string declarationID, CodeSnippetIndicator indicator) : base(codeSnippet)
		{
			_declarationID = declarationID;
			_indicator = indicator;
		}

		private string _declarationID;
		private CodeSnippetIndicator _indicator;

		/// <summary>Gets the ID of the declaration.</summary>
		/// <value>String</value>
		public string DeclarationID
		{get{return _declarationID;}
		}
		
		/// <summary>Gets the indicator associated with the field declaration.</summary>
		/// <value>CodeSnippetIndicator</value>
		public CodeSnippetIndicator Indicator
		{get{return _indicator;}
		}

		/// <summary>Returns a <see cref="String"/> that represents the current <see cref="CodeSnippetFieldEventArgs"/>.</summary>
		public override string ToString()
		{
			return string.Format("{0}: {1}", this.GetType().Name, _declarationID);
		}
	}
}
