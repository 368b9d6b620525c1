using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The exception that is thrown when a regular expression pattern is invalid.
	/// </summary>
	public class InvalidRegexPatternException : ApplicationException {

		/// <summary>
		/// Initializes a new instance of the <see cref="InvalidRegexPatternException"/> class.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidRegexPatternException(string message) : base(message) {
		}
	}
}
