namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System;
	using System.Xml;
	using QuaneniaSoftware.WinUICore.Commands;

	/// <summary>
	/// Provides the base class for a command that edits or navigates the text of a <see cref="SyntaxEditor"/>.
	/// </summary>
	/// <remarks>
	/// A command runs through <see cref="EditorView.RaiseEditCommand"/>, which builds an <see cref="EditCommandContext"/>
	/// for the view's selection, records the command while a macro is recording and calls <see cref="Execute"/>.
	/// </remarks>
	public abstract class EditCommand : Command {

		/// <summary>
		/// The text appended to a whole line that is cut or copied with no selection: the line terminator, so that the
		/// pasted text is a whole line.
		/// </summary>
		internal const string SmartClipboardFormatMarker = "\r\n";

		/// <summary>
		/// The name of the XML element that holds the commands of a macro.
		/// </summary>
		internal const string XmlCommandsTag = "Commands";

		/// <summary>
		/// The name of the XML element that holds one command of a macro.
		/// </summary>
		internal const string XmlCommandTag = "Command";

		/// <summary>
		/// The name of the XML attribute that holds the short name of a command's assembly.
		/// </summary>
		internal const string XmlAssemblyAttribute = "Assembly";

		/// <summary>
		/// The name of the XML attribute that holds the full type name of a command.
		/// </summary>
		internal const string XmlTypeAttribute = "Type";

		/// <summary>
		/// The format that joins an assembly name (<c>{0}</c>) and a type name (<c>{1}</c>) to an assembly-qualified type name.
		/// </summary>
		internal const string XmlCommandTypeNameFormat = "{1}, {0}";

		/// <summary>
		/// The name of the XML attribute that holds the clipboard text of a recorded paste.
		/// </summary>
		internal const string XmlClipboardStringAttribute = "ClipboardText";

		/// <summary>
		/// Initializes a new instance of the <c>EditCommand</c> class.
		/// </summary>
		protected EditCommand() {}

		/// <summary>
		/// Gets whether the command can be recorded in a macro.
		/// </summary>
		/// <value><c>true</c> if the command can be recorded in a macro; otherwise, <c>false</c>.</value>
		public virtual bool CanRecordInMacro {
			// Every command can be recorded by default. Commands that only change the view
			// override this to return false.
			get { return true; }
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public abstract void Execute(EditCommandContext context);

		/// <summary>
		/// Reads the settings of the command from the XML element the reader is on.
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> to use for reading XML.</param>
		public virtual void ReadFromXml(XmlReader reader) {}

		/// <summary>
		/// Writes the settings of the command as attributes or children of the current XML element.
		/// </summary>
		/// <param name="writer">A <see cref="XmlWriter"/> to use for writing XML.</param>
		public virtual void WriteToXml(XmlWriter writer) {}

	}
}
