using System;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Provides data for a logical tree node collection notification.
	/// </summary>
	public class LogicalTreeNodeCollectionEventArgs : EventArgs {

		private ILogicalTreeNode item;

		/// <summary>
		/// Initializes a new instance of the <see cref="LogicalTreeNodeCollectionEventArgs"/> class.
		/// </summary>
		/// <param name="item">The <see cref="ILogicalTreeNode"/> that the notification is about.</param>
		public LogicalTreeNodeCollectionEventArgs(ILogicalTreeNode item) {
			// The item is stored unchecked and may be null.
			this.item = item;
		}

		/// <summary>
		/// Gets the <see cref="ILogicalTreeNode"/> that the notification is about.
		/// </summary>
		/// <value>The <see cref="ILogicalTreeNode"/> that the notification is about.</value>
		public ILogicalTreeNode Item {
			get {
				return this.item;
			}
		}

	}

}
