namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a single automatically replaceable word.
	/// </summary>
	public class AutoReplaceEntry : QuaneniaSoftware.ComponentModel.DisposableObject {
		private string findText;
		private string replaceText;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEntry"/> class.
		/// </summary>
		/// <param name="findText">The text to find.</param>
		/// <param name="replaceText">The text to replace with.</param>
		public AutoReplaceEntry(string findText, string replaceText) {
			this.findText = findText;
			this.replaceText = replaceText;
		}
		
		/// <summary>
		/// Gets the text to find.
		/// </summary>
		/// <value>The text to find.</value>
		public string FindText {
			get { return this.findText; }
		}

		/// <summary>
		/// Gets the text to replace.
		/// </summary>
		/// <value>The text to replace.</value>
		public string ReplaceText {
			get { return this.replaceText; }
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string.</returns>
		public override string ToString() {
			return "[" + string.Format("FindText={0},ReplaceText={1}", findText, replaceText) + "]";
		}
	}
}
