using System;
using System.Xml;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands
{

    /// <summary>
    /// Represents a class that outdents the current line.
    /// </summary>
    public class OutdentCommand : EditCommand
    {
		private bool isFromKeyTyping;
        
        /// <summary>
        /// Initializes a new instance of the <c>OutdentCommand</c> class.
        /// </summary>
        public OutdentCommand() : base() { }

        /// <summary>
        /// Initializes a new instance of the <c>OutdentCommand</c> class.
        /// </summary>
        /// <param name="isFromKeyTyping">A value indicating whether the command was executed from a key typing environment.</param>
        public OutdentCommand(bool isFromKeyTyping) { this.isFromKeyTyping = isFromKeyTyping; }

        /// <summary>
        /// Reads the serialized XML element into its associated object instance.
        /// </summary>
        /// <param name="reader">The <c>XmlReader</c> that is being deserialized.</param>
        public override void ReadFromXml(XmlReader reader) {
			this.isFromKeyTyping = System.Convert.ToBoolean(reader.GetAttribute("IsFromKeyTyping"));
        }
        
        /// <summary>
        /// Writes the object instance XML element out to its associated serialized XML element.
        /// </summary>
        /// <param name="writer">The <c>XmlWriter</c> that is being serialized.</param>
        public override void WriteToXml(XmlWriter writer) {
			writer.WriteAttributeString("IsFromKeyTyping", this.isFromKeyTyping.ToString());
        }
    }
}
