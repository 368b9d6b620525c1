namespace QuaneniaSoftware.ComponentModel {
	/// <summary>
	/// Represents the delegate used for logical tree node collection notification.
	/// </summary>
	public delegate void LogicalTreeNodeCollectionEventHandler(object sender, LogicalTreeNodeCollectionEventArgs e);

}
