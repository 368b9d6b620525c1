using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies which namespaces and types of an assembly are added to a member list.
	/// </summary>
	[Flags]
	public enum IntelliPromptNamespaceAndTypeFlags {

		/// <summary>
		/// Nothing is added.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// Namespaces are added.
		/// </summary>
		Namespaces = 0x1,

		/// <summary>
		/// Types are added.
		/// </summary>
		Types = 0x2,

		/// <summary>
		/// Public types are added.
		/// </summary>
		Public = 0x4,

		/// <summary>
		/// Non-public types are added.
		/// </summary>
		NonPublic = 0x8,

		/// <summary>
		/// The <c>Attribute</c> suffix is removed from attribute type names.
		/// </summary>
		CleanAttributeNames = 0x10

	}

}
