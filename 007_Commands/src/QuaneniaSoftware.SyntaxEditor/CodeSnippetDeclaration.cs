namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a field declaration within a code snippet.
	/// </summary>
	public abstract class CodeSnippetDeclaration
	{
		/// <summary>CodeSnippetDeclaration</summary>
		public CodeSnippetDeclaration(string id, string @default, string toolTip)
		{
			_id = id;
			_default = @default;
			_toolTip = toolTip;
		}
		
		private string _default;
		private bool _editable = true;
		private string _function;
		private string _id;
		private string _toolTip;
		private string _type;

		/// <summary>Gets or sets the default of the object.</summary>
		/// <value>String</value>
		public string Default
		{get{return _default;} set{_default = value;}
		}
		
		/// <summary>Gets or sets whether the declaration is editable.</summary>
		/// <value>Boolean</value>
		public bool Editable
		{get{return _editable;} set{_editable = value;}
		}
		
		/// <summary>Gets or sets the function of the object.</summary>
		/// <value>String</value>
		public string Function
		{get{return _function;} set{_function = value;}
		}
		
		/// <summary>Gets or sets the ID of the object.</summary>
		/// <value>String</value>
		public string ID
		{get{return _id;} set{_id = value;}
		}
		
		/// <summary>Gets or sets the toolTip of the object.</summary>
		/// <value>String</value>
		public string ToolTip
		{get{return _toolTip;} set{_toolTip = value;}
		}
		
		/// <summary>Gets or sets the type of the object.</summary>
		/// <value>String</value>
		public string Type
		{get{return _type;} set{_type = value;}
		}
	}
}
