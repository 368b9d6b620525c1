namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Windows.Forms;
	using QuaneniaSoftware.ComponentModel;
	using QuaneniaSoftware.Text;
	using QuaneniaSoftware.SyntaxEditor.Commands;

	/// <summary>
	/// Provides data for a custom drag-and-drop <see cref="PasteOperation"/>.
	/// </summary>
	public class PasteDragDropEventArgs : EventArgs {

		private IDataObject		dataObject;
		private DragEventArgs	dragEventArgs;
		private PasteDragDropSource
								source;
		private string			text;

		/// <summary>
		/// Initializes a new instance of the <see cref="PasteDragDropEventArgs"/> class.
		/// </summary>
		/// <param name="source">The <see cref="PasteDragDropSource"/> value indicating the source of the drag-drop data.</param>
		/// <param name="dataObject">The <see cref="IDataObject"/> for the paste operation.</param>
		/// <param name="text">The text associated with the paste operation.</param>
		public PasteDragDropEventArgs(PasteDragDropSource source, IDataObject dataObject, string text) {
			this.source = source;
			this.dataObject = dataObject;
			this.text = text;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PasteDragDropEventArgs"/> class.
		/// </summary>
		/// <param name="source">The <see cref="PasteDragDropSource"/> value indicating the source of the drag-drop data.</param>
		/// <param name="dragEventArgs">The <see cref="DragEventArgs"/> for the paste operation.</param>
		/// <param name="text">The text associated with the paste operation.</param>
		public PasteDragDropEventArgs(PasteDragDropSource source, DragEventArgs dragEventArgs, string text) {
			this.source = source;
			this.dataObject = dragEventArgs.Data;
			this.dragEventArgs = dragEventArgs;
			this.text = text;
		}

		/// <summary>
		/// Gets the <see cref="IDataObject"/> for the paste operation.
		/// </summary>
		/// <value>The <see cref="IDataObject"/> for the paste operation.</value>
		public IDataObject DataObject { 
			get { return this.dataObject; }
		}

		/// <summary>
		/// Gets the <see cref="DragEventArgs"/> for the paste operation.
		/// </summary>
		/// <value>The <see cref="DragEventArgs"/> for the paste operation.</value>
		public DragEventArgs DragEventArgs { 
			get {
				return this.dragEventArgs;
			}
		}

		/// <summary>
		/// Gets a value indicating the source of the drag-drop data.
		/// </summary>
		/// <value>A <see cref="PasteDragDropSource"/> value indicating the source of the drag-drop data.</value>
		public PasteDragDropSource Source { 
			get {
				return this.source;
			}
		}

		/// <summary>
		/// Gets or sets the text for the paste operation.
		/// </summary>
		/// <value>The text for the paste operation.</value>
		/// <remarks>Any changes the event handler makes to this value will affect the behavior of the paste operation.</remarks>
		public string Text { 
			get { 
				return this.text; 
			}
			set {
				this.text = value;
			}
		}
	}
}
