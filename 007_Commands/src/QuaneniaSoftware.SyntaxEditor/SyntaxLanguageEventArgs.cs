using System;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents the method that handles an event that concerns a <see cref="SyntaxLanguage"/>.
	/// </summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> containing the event data.</param>
	public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);

	/// <summary>
	/// Provides event arguments for an event that concerns a <see cref="SyntaxLanguage"/>.
	/// </summary>
	public class SyntaxLanguageEventArgs : EventArgs {

		/// <summary>
		/// Set only by the constructor, so every handler of one event sees the same language.
		/// </summary>
		private SyntaxLanguage language;

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguageEventArgs"/> class.
		/// </summary>
		/// <param name="language">The <see cref="SyntaxLanguage"/> that the event concerns.</param>
		public SyntaxLanguageEventArgs(SyntaxLanguage language) {
			// There is no null check, so a null language is stored as given and returned by
			// Language.
			this.language = language;
		}

		/// <summary>
		/// Gets the <see cref="SyntaxLanguage"/> that the event concerns.
		/// </summary>
		public SyntaxLanguage Language {
			get { return this.language; }
		}
	}
}
