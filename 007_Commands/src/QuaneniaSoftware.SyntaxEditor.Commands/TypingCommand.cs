using System;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{

	/// <summary>
	/// Executes a typing action.
	/// </summary>
	public class TypingCommand : EditCommand {
		private char			keyChar = '\0';
		private bool			overwrite;


		/// <summary>
		/// Initializes a new instance of the TypingCommand class.
		/// </summary>
		public TypingCommand() {
		}


		/// <summary>
		/// Initializes a new instance of the TypingCommand class.
		/// </summary>
		/// <param name="keyChar">The key character.</param>
		/// <param name="overwrite">A value indicating whether to overwrite instead of insert.</param>
		public TypingCommand(char keyChar, bool overwrite) {
			this.keyChar = keyChar;
			this.overwrite = overwrite;
		}


		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains the information required to execute the command.</param>
		public override void Execute(EditCommandContext context) {

			context.View.Focus();

			if ((this.keyChar == (char)0) || (char.IsControl(this.keyChar)))
				return;

			try {
				context.Selection.SuspendEvents();

				// Move to the next position when overwriting
				if ((overwrite) && (context.Selection.IsZeroLength))
					context.Selection.EndEditPosition = new EditPosition(context.Selection.EndEditPosition.Line, context.Selection.EndEditPosition.Character + 1);

				// Insert the character
				context.View.ReplaceSelectedText(DocumentModificationType.Typing, keyChar.ToString(), DocumentModificationOptions.CheckReadOnly);
			}
			finally {
				context.Selection.ResumeEvents();
			}
		}


		/// <summary>
		/// Reads the command from XML input.
		/// </summary>
		/// <param name="reader">An <see cref="XmlTextReader"/> positioned at the command start element.</param>
		public override void ReadFromXml(XmlReader reader) {
			this.keyChar = reader.GetAttribute("keyChar")[0];
			this.overwrite = Convert.ToBoolean(reader.GetAttribute("overwrite"));
		}


		/// <summary>
		/// Writes the command to XML output.
		/// </summary>
		/// <param name="writer">An <see cref="XmlTextWriter"/> to write output to.</param>
		public override void WriteToXml(XmlWriter writer) {
			writer.WriteAttributeString("keyChar", keyChar.ToString());
			writer.WriteAttributeString("overwrite", overwrite.ToString());
		}

	}
	
}
