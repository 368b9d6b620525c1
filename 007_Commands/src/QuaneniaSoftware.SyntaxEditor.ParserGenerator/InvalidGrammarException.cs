using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor.ParserGenerator {

	/// <summary>
	/// The exception that is thrown when an invalid grammar is detected.
	/// </summary>
	public class InvalidGrammarException : ExceptionBase {

		private string				nonTerminalKey = null;
		private int					productionOffset = -1;

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class.
		/// </summary>
		public InvalidGrammarException() {}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string message) : base(message) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class with a specified non-terminal key and error message.
		/// </summary>
		/// <param name="nonTerminalKey">The non-terminal key containing the error.</param>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string nonTerminalKey, string message) : this(message) {
			this.nonTerminalKey = nonTerminalKey;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class with a specified non-terminal key, production offset and error message.
		/// </summary>
		/// <param name="nonTerminalKey">The non-terminal key containing the error.</param>
		/// <param name="productionOffset">The offset of the invalid production in the non-terminal key.</param>
		/// <param name="message">The message that describes the error.</param>
		public InvalidGrammarException(string nonTerminalKey, int productionOffset, string message) : this(message) {
			this.nonTerminalKey = nonTerminalKey;
			this.productionOffset = productionOffset;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidGrammarException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of the current exception.</param>
		public InvalidGrammarException(string message, System.Exception innerException) : base(message, innerException) {
		}

		/// <summary>
		/// Gets the non-terminal key containing the error.
		/// </summary>
		/// <value>The non-terminal key containing the error.</value>
		public string			NonTerminalKey {
			get { return nonTerminalKey; }
		}

		/// <summary>
		/// Gets the offset of the invalid production in the non-terminal key.
		/// </summary>
		/// <value>The offset of the invalid production in the non-terminal key.</value>
		public int				ProductionOffset {
			get { return productionOffset; }
		}
	}

}
