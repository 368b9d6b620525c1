using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents information about a <see cref="SyntaxEditor.EditorViewRequestSplit"/> event.
	/// </summary>

	public class SyntaxEditorSplitEventArgs : EventArgs {
		private Orientation splitOrientation;

		public SyntaxEditorSplitEventArgs(Orientation splitOrientation) {
			this.splitOrientation = splitOrientation;
		}

		/// <summary>
		/// Gets the <see cref="Orientation"/> selected by the user for the split.
		/// </summary>
		/// <value>The <see cref="Orientation"/> selected by the user for the split.</value>
		/// <remarks>The possible values are <see cref="Orientation.Horizontal"/> and <see cref="Orientation.Vertical"/>.</remarks>

		public Orientation SplitOrientation {
			get { return splitOrientation; }
		}
		
		/// <summary>
		/// Returns the string representation of the event arguments.
		/// </summary>
		/// <returns>The string representation of the event arguments.</returns>

		public override string ToString() {
			return "SplitOrientation=" + string.Format("{0}", splitOrientation);
		}
	}
}
