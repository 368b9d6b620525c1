using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	#region InvalidLanguageDefinitionException

	/// <summary>
	/// The exception that is thrown when a <see cref="SyntaxLanguage"/> definition is
	/// detected as being invalid.
	/// </summary>
	[Serializable]
	public class InvalidLanguageDefinitionException : ExceptionBase {
		/// <summary>
		/// Initializes a new instance of <c>InvalidLanguageDefinitionException</c>.
		/// </summary>
		public InvalidLanguageDefinitionException() :
			base() {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>InvalidLanguageDefinitionException</c>.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public InvalidLanguageDefinitionException(string message) :
			base(message) {
		}
		
		/// <summary>
		/// Initializes a new instance of <c>InvalidLanguageDefinitionException</c>.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of this exception.</param>
		public InvalidLanguageDefinitionException(string message, Exception innerException) :
			base(message, innerException) {
		}
	}

	#endregion

}
