using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides event arguments for an <see cref="AutoReplaceEntry"/> event.
	/// </summary>
	public class AutoReplaceEventArgs : EventArgs {
		private AutoReplaceEntry autoReplaceEntry;
		private int length;
		private int offset;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEventArgs"/> class.
		/// </summary>
		/// <param name="autoReplaceEntry">The <see cref="AutoReplaceEntry"/>.</param>
		/// <param name="offset">The offset at which replacement should occur.</param>
		/// <param name="length">The length of the string to be replaced.</param>
		public AutoReplaceEventArgs(AutoReplaceEntry autoReplaceEntry, int offset, int length) {
			this.autoReplaceEntry = autoReplaceEntry;
			this.offset = offset;
			this.length = length;
		}
		
		/// <summary>
		/// Gets the <see cref="AutoReplaceEntry"/>.
		/// </summary>
		/// <value>The <see cref="AutoReplaceEntry"/>.</value>
		public AutoReplaceEntry AutoReplaceEntry {
			get { return this.autoReplaceEntry; }
		}

		/// <summary>
		/// Gets the length of the string to be replaced.
		/// </summary>
		/// <value>The length of the string to be replaced.</value>
		public int Length {
			get { return this.length; }
		}

		/// <summary>
		/// Gets the offset at which replacement should occur.
		/// </summary>
		/// <value>The offset at which replacement should occur.</value>
		public int Offset {
			get { return this.offset; }
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string.</returns>
		public override string ToString() {
			return "[" + string.Format("AutoReplaceEntry={0}", this.autoReplaceEntry) + "]";
		}
	}
}
