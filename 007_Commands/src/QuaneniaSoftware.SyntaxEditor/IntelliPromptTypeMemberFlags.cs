using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies which members of a type are added to a member list.
	/// </summary>
	[Flags]
	public enum IntelliPromptTypeMemberFlags {

		/// <summary>
		/// Nothing is added.
		/// </summary>
		None = 0x0,

		/// <summary>
		/// Public members are added.
		/// </summary>
		Public = 0x1,

		/// <summary>
		/// Protected members are added.
		/// </summary>
		Family = 0x2,

		/// <summary>
		/// Internal members are added.
		/// </summary>
		Assembly = 0x4,

		/// <summary>
		/// Private members are added.
		/// </summary>
		Private = 0x8,

		/// <summary>
		/// Static members are added.
		/// </summary>
		Static = 0x10,

		/// <summary>
		/// Instance members are added.
		/// </summary>
		Instance = 0x20,

		/// <summary>
		/// Constants are added.
		/// </summary>
		Constants = 0x40,

		/// <summary>
		/// Fields are added.
		/// </summary>
		Fields = 0x80,

		/// <summary>
		/// Properties are added.
		/// </summary>
		Properties = 0x100,

		/// <summary>
		/// Methods are added.
		/// </summary>
		Methods = 0x200,

		/// <summary>
		/// Events are added.
		/// </summary>
		Events = 0x400,

		/// <summary>
		/// Nested types are added.
		/// </summary>
		NestedTypes = 0x800

	}

}
