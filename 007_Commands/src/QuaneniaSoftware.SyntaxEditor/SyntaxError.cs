using System;

namespace QuaneniaSoftware.SyntaxEditor {
	////////////////////////////////////////////////////////////////////////

	/// <summary>
	/// Implements a syntax error.
	/// </summary>
	public class SyntaxError : System.IComparable, ITextRange {
		private string fMessage;
		private QuaneniaSoftware.SyntaxEditor.TextRange fTextRange;

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxError"/> class.
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> of the error.</param>
		/// <param name="message">The error message.</param>
		public SyntaxError(TextRange textRange, string message) {
			this.fTextRange = textRange;
			this.fMessage = message;
		}

		int System.IComparable.CompareTo(object obj) {
			if (obj is ITextRange) return this.fTextRange.CompareTo(((ITextRange) obj).TextRange);
			else return 0;
		}

		/// <summary>
		/// Gets the error message.
		/// </summary>
		/// <value>The error message.</value>
		public string Message {
			get { return fMessage; }
		}

		/// <summary>
		/// Gets or sets the <see cref="TextRange"/> of the syntax error.
		/// </summary>
		/// <value>The <see cref="TextRange"/> of the syntax error.</value>
		public TextRange TextRange {
			get { return this.fTextRange; }
			set { this.fTextRange = value; }
		}
	}
}
