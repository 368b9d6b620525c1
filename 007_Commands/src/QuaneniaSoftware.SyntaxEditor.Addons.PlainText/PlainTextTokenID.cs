namespace QuaneniaSoftware.SyntaxEditor.Addons.PlainText {

	using System;
	using System.Reflection;

	/// <summary>
	/// Specifies an identifier for a plain text token.
	/// </summary>
	public class PlainTextTokenID {

		/// <summary>Invalid token</summary>
		public const int Invalid = 0;

		/// <summary>Document end marker</summary>
		public const int DocumentEnd = 1;

		/// <summary>Defaults to plain text</summary>
		public const int Default = 2;

		/// <summary>Represents whitespace token IDs (spaces and tabs)</summary>
		public const int Whitespace = 3;

		/// <summary>Line terminator</summary>
		public const int LineTerminator = 4;

		/// <summary>Represents identifier token IDs</summary>
		public const int Identifier = 5;

		/// <summary>Represents numbers</summary>
		public const int Number = 6;

		public static string GetTokenKey(int id) {
			FieldInfo[] fields = typeof(PlainTextTokenID).GetFields();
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
