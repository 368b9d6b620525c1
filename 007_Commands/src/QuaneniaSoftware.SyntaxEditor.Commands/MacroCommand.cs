namespace QuaneniaSoftware.SyntaxEditor.Commands {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Xml;

	/// <summary>
	/// Represents a sequence of other edit commands.
	/// </summary>
	[Browsable(false)]
	[DisplayName("(Macro)")]
	public class MacroCommand : EditCommand {
		private ArrayList commands;

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroCommand"/> class.
		/// </summary>
		public MacroCommand() : this(null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="MacroCommand"/> class.
		/// </summary>
		/// <param name="commands">An array of <see cref="EditCommand"/> instances to add.</param>
		public MacroCommand(ICollection commands) {
			this.commands = new ArrayList();
			if (commands != null)
			  this.commands.AddRange(commands);
		}

		/// <summary>
		/// Adds an <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> instance to add.</param>
		/// <returns>The zero-based index of the added <see cref="EditCommand"/>.</returns>
		public int Add(object command) {
			return this.Add((EditCommand)command);
		}

		/// <summary>
		/// Adds an <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> instance to add.</param>
		/// <returns>The zero-based index of the added <see cref="EditCommand"/>.</returns>
		public int Add(EditCommand command) {
      if (!command.CanRecordInMacro)
				throw new ApplicationException("Only commands that can be recorded in macros are allowed.");
				
			return this.commands.Add(command);
		}

		/// <summary>
		/// Gets a value indicating if the <see cref="EditCommand"/> can be recorded in a macro.
		/// </summary>
		/// <value><b>true</b> if the <see cref="EditCommand"/> can be recorded in a macro; otherwise, <b>false</b>.</value>
		public sealed override bool CanRecordInMacro {
			get { return false; }
		}

		/// <summary>
		/// Gets the number of items in the collection.
		/// </summary>
		/// <value>The number of items in the collection.</value>
		public int Count {
			get { return this.commands.Count; }
		}

		/// <summary>
		/// Executes the <see cref="EditCommand"/>.
		/// </summary>
		/// <param name="context">A <see cref="EditCommandContext"/> that indicates the context under which the command is being executed.</param>
		public override void Execute(EditCommandContext context) {
			EditorView selectedView = context.SyntaxEditor.SelectedView;
			foreach(EditCommand command in this.commands)
				selectedView.RaiseEditCommand(command);
		}

		/// <summary>
		/// Gets an enumerator that can iterate through the collection.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> instance.</returns>
		public IEnumerator GetEnumerator() {
			return this.commands.GetEnumerator();
		}

		/// <summary>
		/// Restores the object's state by reading the XML.
		/// </summary>
		/// <param name="reader">A <see cref="XmlReader"/> to use for reading XML.</param>
		public override void ReadFromXml(XmlReader reader) {
			// Move to self
			reader.Read();
			
			// Check for empty element
			if (!reader.IsEmptyElement) {
				int selfDepth = reader.Depth;
				reader.Read();

				// Read child tags
				while (!reader.EOF && reader.Depth > selfDepth) {
					if (reader.NodeType == XmlNodeType.Element) {
						switch(string.IsInterned(reader.Name)) {
							case XmlCommandTag:
				        string fullAssemblyName = reader.GetAttribute(XmlAssemblyAttribute);
				        string typeFullName = reader.GetAttribute(XmlTypeAttribute);
				        Type editCommandType = DynamicLanguageXmlLoader.ResolveType(string.Format(XmlCommandTypeNameFormat, fullAssemblyName, typeFullName));
								if (editCommandType != null) {
					        EditCommand editCommand = Activator.CreateInstance(editCommandType) as EditCommand;
					        if (editCommand != null) {
					        	editCommand.ReadFromXml(reader);
					        	this.Add(editCommand);
									}
								}
								break;
						}
					}
					reader.Read();
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="EditCommand"/> instance at the specified index.
		/// </summary>
		/// <value>The <see cref="EditCommand"/> instance at the specified index.</value>
		public EditCommand this[int index] {
			get { return (EditCommand)this.commands[index]; }
		}

		/// <summary>
		/// Stores the object's state as an XML node.
		/// </summary>
		/// <param name="writer">An <see cref="XmlWriter"/> to use for writing XML.</param>
		public override void WriteToXml(XmlWriter writer) {
			writer.WriteStartElement(XmlCommandsTag);
			foreach(EditCommand command in this) {
				writer.WriteStartElement(XmlCommandTag);
				
				string shortAssemblyName = command.GetType().Assembly.FullName;
        int commaPos = shortAssemblyName.IndexOf(',');
        if (commaPos > 0)
          shortAssemblyName = shortAssemblyName.Substring(0, commaPos);
				writer.WriteAttributeString(XmlAssemblyAttribute, shortAssemblyName);
        writer.WriteAttributeString(XmlTypeAttribute, command.GetType().FullName);
				command.WriteToXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
