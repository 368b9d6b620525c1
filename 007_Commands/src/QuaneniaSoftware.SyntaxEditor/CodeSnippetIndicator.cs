using QuaneniaSoftware.Shared;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a code snippet field indicator.
	/// </summary>
	public class CodeSnippetIndicator : SpanIndicator
	{
		internal CodeSnippetIndicator(string declarationID, HighlightingStyle activeStyle, HighlightingStyle editableStyle) : base(CodeSnippetIndicator.DefaultName)
		{
			_declarationID = declarationID;
			_activeHighlightingStyle = activeStyle;
			_editableHighlightingStyle = editableStyle;
		}
		
		private string _declarationID;
		private HighlightingStyle _activeHighlightingStyle;
		private bool _forceExpandOnBoundaries = false;
		private HighlightingStyle _editableHighlightingStyle;
		private bool _isActive = false;
		private bool _isDependent = false;
		private bool _isEditable = false;

		/// <summary>
		/// Gets or sets a value indicating whether boundaries are always expanded when text is inserted at a boundary.
		/// </summary>
		internal bool ForceExpandOnBoundaries
		{get{return _forceExpandOnBoundaries;} set{_forceExpandOnBoundaries = value;}
		}
		
		/// <summary>Applies highlighting style adornments to a <see cref="HighlightingStyleResolver"/>.</summary>
		/// <param name="resolver">The <see cref="HighlightingStyleResolver"/> to resolve.</param>
		protected internal override void ApplyHighlightingStyleAdornments(HighlightingStyleResolver resolver)
		{
			// Check for active
			if (_isActive)
			{
				// Check for editable
				if (_isEditable)
				{
					// Check if it is dependent
					if (_isDependent)
					{
						// Apply the editable highlighting style adornments if they are set, otherwise a dotted border
						if (_editableHighlightingStyle != null)
							resolver.ApplyHighlightingStyleAdornments(_editableHighlightingStyle);
						else
							resolver.ApplyBorder(Color.Black, HighlightingStyleLineStyle.Dot, HighlightingStyleBorderCornerStyle.Square);
					}
					else
					{
						// Apply the active highlighting style adornments if they are set, otherwise a solid border
						if (_activeHighlightingStyle != null)
							resolver.ApplyHighlightingStyleAdornments(_activeHighlightingStyle);
						else
							resolver.ApplyBorder(Color.Black, HighlightingStyleLineStyle.Solid, HighlightingStyleBorderCornerStyle.Square);
					}
				}
			}
		}

		/// <summary>Applies highlighting style colors to a <see cref="HighlightingStyleResolver"/>.</summary>
		/// <param name="resolver">The <see cref="HighlightingStyleResolver"/> to resolve.</param>
		protected internal override void ApplyHighlightingStyleColors(HighlightingStyleResolver resolver)
		{
			// Check for editable
			if (_isEditable)
			{
				// Check for not dependent
				if (!_isDependent)
				{
					// Apply the active highlighting style colors if they are set, otherwise a default back color
					if (_activeHighlightingStyle != null)
						resolver.ApplyHighlightingStyleColors(_activeHighlightingStyle);
					else
						resolver.SetBackColor(Color.FromArgb(180,228,180));
				}
				else if (_isActive)
				{
					// Apply the editable highlighting style colors if they are set
					if (_editableHighlightingStyle != null)
						resolver.ApplyHighlightingStyleColors(_editableHighlightingStyle);
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether a zero-length span should be valid and maintained when the underlying text buffer is empty.
		/// </summary>
		/// <value>true if a zero-length span should be valid and maintained when the underlying text buffer is empty; otherwise, false.</value>
		protected internal override bool AllowZeroLength
		{get{return true;}
		}

		/// <summary>Gets the ID of the declaration.</summary>
		/// <value>String</value>
		public string DeclarationID
		{get{return _declarationID;}
		}
		
		/// <summary>Gets the default name of the indicator.</summary>
		public static string DefaultName
		{get{return "CodeSnippet";}
		}

		/// <summary>
		/// Gets a value indicating whether boundaries should be expanded when text is inserted at a boundary.
		/// </summary>
		/// <value>true if boundaries should be expanded; otherwise, false.</value>
		protected internal override bool ExpandOnBoundaries
		{
			get
			{
				if (this._forceExpandOnBoundaries) return true;
				return _isDependent ? false : true;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the indicator has a change in the font used to render text.
		/// </summary>
		/// <value>true if the indicator has a change in font; otherwise, false.</value>
		public override bool HasFontChange
		{get{return false;}
		}
		
		/// <summary>Gets or sets the value indicating whether the declaration is active (accepting input).</summary>
		/// <value>Boolean</value>
		public bool IsActive
		{get{return _isActive;} set{_isActive = value;}
		}
		
		/// <summary>Gets or sets a value indicating whether the declaration is dependent upon another declaration.</summary>
		/// <value>Boolean</value>
		public bool IsDependent
		{get{return _isDependent;} set{_isDependent = value;}
		}
		
		/// <summary>Gets or sets a value indicating whether the declaration is editable.</summary>
		/// <value>Boolean</value>
		public bool IsEditable
		{get{return _isEditable;} set{_isEditable = value;}
		}
	}
}
