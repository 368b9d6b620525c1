using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
	/// <summary>
	/// Represents a lexical macro.
	/// </summary>
	public class LexicalMacro : LogicalTreeNodeBase, IKeyedLogicalTreeNode
	{
		#region Fields
		private String key;
		private RegexNode regexNode = null;
		private String pattern;
		private object tag = null;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalMacro"/> class.
		/// </summary>
		/// <param name="key">The lexical macro key.</param>
		/// <param name="pattern">The regular expression that defines the lexical macro.</param>
		public LexicalMacro(String key, String pattern)
		{
			this.key = key;
			this.pattern = pattern;
		}
		#endregion

		#region Properties

		#region RegexNode
		/// <summary>
		/// Gets the root of the compiled regular expression parse tree.
		/// </summary>
		/// <value>The root of the compiled regular expression parse tree.</value>
		/// <exception cref="InvalidRegexPatternException">One or more lexical macros contain invalid regular expressions.</exception>
		internal RegexNode RegexNode
		{
			get
			{
				if (this.regexNode == null)
				{
					try
					{
						this.regexNode = new RegexParser().ParseWithMacros(this.pattern, false, false, new LexicalMacroCollection(), CaseSensitivity.Sensitive);
					}
					catch (InvalidRegexPatternException ex)
					{
						throw new InvalidRegexPatternException(ex.Message + Environment.NewLine + String.Format(Constants.InvalidRegexParseErrorMacroDef, this.key, this.pattern));
					}
				}

				return this.regexNode;
			}
		}
		#endregion

		#region Pattern
		/// <summary>
		/// Gets the lexical macro's pattern.
		/// </summary>
		/// <value>The lexical macro's regular expression that defines the lexical macro.</value>
		public String Pattern
		{
			get { return this.pattern; }
		}
		#endregion

		#region Key
		/// <summary>
		/// Gets the key identifying the node.
		/// </summary>
		/// <value>The key identifying the node.</value>
		public String Key
		{
			get { return this.key; }
		}
		#endregion

		#region Tag
		/// <summary>
		/// Gets or sets optional tag information.
		/// </summary>
		/// <value>The optional tag information.</value>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}
		#endregion

		#endregion

		#region Methods

		#region ToString
		/// <summary>
		/// Returns a <see cref="String"/> that identifies the item.
		/// </summary>
		/// <returns>A <see cref="String"/> that identifies the item.</returns>
		public override string ToString()
		{
			return Constants.KeyedItemOpen + String.Format(Constants.LexicalMacroToStringKeyFormat, this.key) + Constants.KeyedItemClose;
		}
		#endregion
		
		#endregion
	}
}
