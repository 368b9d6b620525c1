namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Specifies the text and menu group under which a command is shown in a context menu.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContextMenuDisplayTextAttribute : Attribute {

		/// <summary>
		/// The text keeps its '&amp;' access-key marker, for example "&amp;Copy".
		/// </summary>
		private string text;
		private string group;

		/// <summary>
		/// Initializes a new instance of the <c>ContextMenuDisplayTextAttribute</c> class.
		/// </summary>
		/// <param name="text">The text of the menu item, with <c>&amp;</c> before the access key.</param>
		/// <param name="group">The name of the menu the item belongs to.</param>
		public ContextMenuDisplayTextAttribute(string text, string group) {
			this.text = text;
			this.group = group;
		}

		/// <summary>
		/// Gets the text of the menu item.
		/// </summary>
		public string Text {
			get { return text; }
		}

		/// <summary>
		/// Gets the name of the menu the item belongs to.
		/// </summary>
		public string Group {
			get { return group; }
		}

	}

	/// <summary>
	/// Specifies the group of related items that a command's context menu item belongs to.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ContextMenuGroupAttribute : Attribute {

		/// <summary>
		/// This group is separate from the menu name. BackspaceCommand names the "Edit" menu but
		/// the "Editing" group.
		/// </summary>
		private string group;

		/// <summary>
		/// Initializes a new instance of the <c>ContextMenuGroupAttribute</c> class.
		/// </summary>
		/// <param name="group">The name of the group.</param>
		public ContextMenuGroupAttribute(string group) {
			this.group = group;
		}

		/// <summary>
		/// Gets the name of the group.
		/// </summary>
		public string Group {
			get { return group; }
		}

	}

	/// <summary>
	/// Specifies the description of a command that is shown in a keyboard map.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class DefaultKeyboardDisplayTextAttribute : Attribute {

		/// <summary>
		/// A sentence such as "Deletes the previous character in the control".
		/// </summary>
		private string text;

		/// <summary>
		/// Initializes a new instance of the <c>DefaultKeyboardDisplayTextAttribute</c> class.
		/// </summary>
		/// <param name="text">The description.</param>
		public DefaultKeyboardDisplayTextAttribute(string text) {
			this.text = text;
		}

		/// <summary>
		/// Gets the description.
		/// </summary>
		public string Text {
			get { return text; }
		}

	}

	/// <summary>
	/// Specifies the key of the image that shows a command in a menu or toolbar.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ImageIndexAttribute : Attribute {

		private string imageKey;

		/// <summary>
		/// Initializes a new instance of the <c>ImageIndexAttribute</c> class.
		/// </summary>
		/// <param name="imageKey">The key of the image.</param>
		public ImageIndexAttribute(string imageKey) {
			this.imageKey = imageKey;
		}

		/// <summary>
		/// Gets the key of the image.
		/// </summary>
		public string ImageKey {
			get { return imageKey; }
		}

	}

	/// <summary>
	/// Specifies a key combination that runs a command; a command may have several.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class ShortcutAttribute : Attribute {

		/// <summary>
		/// AllowMultiple lets one command carry several shortcuts, for example both Back and
		/// Shift+Back.
		/// </summary>
		private Keys keys;

		/// <summary>
		/// Initializes a new instance of the <c>ShortcutAttribute</c> class.
		/// </summary>
		/// <param name="keys">The key combination.</param>
		public ShortcutAttribute(Keys keys) {
			// Modifier flags are combined with the key, for example Keys.Control | Keys.C.
			this.keys = keys;
		}

		/// <summary>
		/// Gets the key combination.
		/// </summary>
		public Keys Keys {
			get { return keys; }
		}

	}
}
