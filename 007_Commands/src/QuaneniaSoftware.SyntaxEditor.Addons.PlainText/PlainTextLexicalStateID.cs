namespace QuaneniaSoftware.SyntaxEditor.Addons.PlainText {

	using System;
	using System.Reflection;

	/// <summary>
	/// Specifies an identifier for a plain text lexical state.
	/// </summary>
	public class PlainTextLexicalStateID {

		/// <summary>Defaults to plain text</summary>
		public const int Default = 0;

		public static string GetLexicalStateKey(int id) {
			FieldInfo[] fields = typeof(PlainTextLexicalStateID).GetFields();
			foreach (FieldInfo field in fields) {
				if (field.IsStatic) {
					if (field.IsLiteral) {
						if (id.Equals(field.GetValue(null))) {
							return field.Name;
						}
					}
				}
			}
			return null;
		}
	}
}
