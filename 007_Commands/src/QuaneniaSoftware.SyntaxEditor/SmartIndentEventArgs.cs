using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the event arguments used for the <see cref="SyntaxEditor.SmartIndent"/> event.
	/// </summary>
	public class SmartIndentEventArgs : EventArgs {

	// Private Fields (1) 

		private int indentAmount;

	// Public Constructors (1) 

		/// <summary>
		/// Initializes a new instance of the <c>SmartIndentEventArgs</c> class.
		/// </summary>
		public SmartIndentEventArgs() {
		}

	// Public Properties (1) 

		/// <summary>
		/// Gets or sets the amount of indent a line should receive.
		/// </summary>
		public int IndentAmount {
			get => indentAmount;
            set => indentAmount = Math.Max(0, value);
        }
	}
}
