using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Specifies options for a semantic parse.
	/// </summary>
	[Flags]
	public enum SemanticParseFlags {
		/// <summary>No options.</summary>
		None = 0x0,
		/// <summary>The parse follows a text replacement made by code rather than by the user.</summary>
		ProgrammaticTextReplacement = 0x1,
	}
}
