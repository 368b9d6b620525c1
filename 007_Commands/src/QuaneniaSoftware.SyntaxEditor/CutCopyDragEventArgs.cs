using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.CutCopyDrag"/> event, raised before data is placed on the
	/// clipboard or dragged, so that more formats can be added.
	/// </summary>
	public class CutCopyDragEventArgs : EventArgs {

		private CutCopyDragSource source;
		/// <summary>
		/// The caller's data object itself is stored, so formats a handler adds to it are present
		/// on the object once the event returns.
		/// </summary>
		private IDataObject dataObject;

		/// <summary>
		/// Initializes a new instance of the <c>CutCopyDragEventArgs</c> class.
		/// </summary>
		/// <param name="source">The operation that raised the event.</param>
		/// <param name="dataObject">The <see cref="IDataObject"/> that holds the data.</param>
		public CutCopyDragEventArgs(CutCopyDragSource source, IDataObject dataObject) {
			this.source = source;
			this.dataObject = dataObject;
		}

		/// <summary>
		/// Gets the <see cref="IDataObject"/> that holds the data.
		/// </summary>
		public IDataObject DataObject {
			get { return dataObject; }
		}

		/// <summary>
		/// Gets the operation that raised the event.
		/// </summary>
		public CutCopyDragSource Source {
			get { return source; }
		}

	}

	/// <summary>
	/// Represents the method that handles the <see cref="SyntaxEditor.CutCopyDrag"/> event.
	/// </summary>
	public delegate void CutCopyDragEventHandler(object sender, CutCopyDragEventArgs e);

}
