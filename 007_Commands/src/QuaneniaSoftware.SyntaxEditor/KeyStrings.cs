/*
 * Holds fixed strings for the language classes: the element and attribute names of the
 * highlighting style settings XML, the literal values written into it, a color format and a few
 * other keys. Because all members are constants, their values are compiled into each place that
 * uses them.
 */
namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the names and values used in the highlighting style settings XML and other fixed strings of the language classes.
	/// </summary>
	internal sealed class KeyStrings {

		/// <summary>
		/// The private constructor keeps the class from being instantiated, since it only holds
		/// constants.
		/// </summary>
		private KeyStrings() {
		}

		internal const string Element_Styles = "HighlightingStyles";
		internal const string Element_Style = "HighlightingStyle";
		internal const string Attribute_Key = "Key";
		internal const string Attribute_Name = "Name";
		/// <summary>
		/// The constant's name differs from its value; the XML attribute read or written is
		/// ForeColor.
		/// </summary>
		internal const string Attribute_Color = "ForeColor";
		internal const string Attribute_BackColor = "BackColor";
		internal const string Attribute_Bold = "Bold";
		internal const string Attribute_BorderColor = "BorderColor";
		internal const string Attribute_BorderCornerStyle = "BorderCornerStyle";
		internal const string Attribute_BorderStyle = "BorderStyle";
		internal const string Attribute_Cursor = "CursorName";
		internal const string Attribute_CursorModifier = "CursorModifierKeys";
		internal const string Attribute_FontFamilyName = "FontFamilyName";
		internal const string Attribute_FontSize = "FontSize";
		internal const string Attribute_Italic = "Italic";
		internal const string Attribute_StrikeOutColor = "StrikeOutColor";
		internal const string Attribute_StrikeOutStyle = "StrikeOutStyle";
		internal const string Attribute_StrikeOutWeight = "StrikeOutWeight";
		internal const string Attribute_Underline = "Underline";
		internal const string Attribute_UnderlineColor = "UnderlineColor";
		internal const string Attribute_UnderlineStyle = "UnderlineStyle";
		internal const string Attribute_UnderlineWeight = "UnderlineWeight";
		internal const string ValueNone = "None";
		internal const string ValueTrue = "True";
		internal const string ValueFalse = "False";
		internal const string ValueSolid = "Solid";
		/// <summary>
		/// The format expects three integer arguments and writes each as two uppercase hex digits;
		/// for example, 255, 128 and 0 give "#FF8000".
		/// </summary>
		internal const string WebColorFormat = "#{0:X2}{1:X2}{2:X2}";
		internal const string NormalText = "DefaultStyle";
		internal const string KeyPressTrigger = "KeyPressTrigger";
		internal const string TriggerEventArgs = "TriggerEventArgs";
		/// <summary>
		/// This message goes with Attribute_Key, the attribute it reports missing.
		/// </summary>
		internal const string Exception_Message_ElementMissingRequiredAttribute = "A highlighting style element is missing its required Key attribute.";
	}
}
