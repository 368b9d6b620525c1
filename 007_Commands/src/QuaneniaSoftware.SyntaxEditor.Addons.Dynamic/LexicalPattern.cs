using System;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
    /// <summary>
    /// Represents a lexical pattern.
    /// </summary>
	public class LexicalPattern : QuaneniaSoftware.ComponentModel.LogicalTreeNodeBase
	{
		private String pattern;
		private object tag = null;

		#region Internal
		internal PatternMatcher compiledPattern = null;
		internal CharClass charClass = null;
		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPattern"/> class.
		/// </summary>
		/// <param name="pattern">The pattern definition.</param>
		public LexicalPattern(String pattern)
		{
			this.pattern = pattern;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the <see cref="LexicalPatternGroup"/> that owns this pattern.
		/// </summary>
		/// <value>The owning <see cref="LexicalPatternGroup"/> or a null reference if the pattern is not owned by a <see cref="LexicalPatternGroup"/>.</value>
		public LexicalPatternGroup LexicalPatternGroup
		{
			get { return this.Parent as LexicalPatternGroup; }
		}

		/// <summary>
		/// Gets or sets the pattern definition.
		/// </summary>
		/// <value>The pattern definition.</value>
		public String Pattern
		{
			get { return this.pattern; }
			set 
			{
				if (this.pattern != value)
				{
					this.pattern = value;
					if (this.LexicalPatternGroup != null)
						this.LexicalPatternGroup.MarkPatternModified(this);
					else
						this.compiledPattern = null;
				}
			}
		}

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
	}
}
