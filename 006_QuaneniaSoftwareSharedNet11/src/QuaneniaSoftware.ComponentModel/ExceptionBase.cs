using System;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides the base class for the exceptions of the Quanenia Software products.
	/// </summary>
	[Serializable]
	public class ExceptionBase : Exception {

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionBase"/> class.
		/// </summary>
		public ExceptionBase() {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionBase"/> class with the specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		public ExceptionBase(string message) : base(message) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ExceptionBase"/> class with the specified error message and the exception that caused it.
		/// </summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">The exception that is the cause of this exception.</param>
		public ExceptionBase(string message, Exception innerException) : base(message, innerException) {
		}

	}

}
