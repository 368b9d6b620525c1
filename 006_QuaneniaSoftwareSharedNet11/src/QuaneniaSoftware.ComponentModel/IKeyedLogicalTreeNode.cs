namespace QuaneniaSoftware.ComponentModel {
	/// <summary>
	/// Represents a <see cref="ILogicalTreeNode"/> assigned to a collection with a unique key.
	/// </summary>
    public interface IKeyedLogicalTreeNode : ILogicalTreeNode {

		/// <summary>
		/// Gets the key value for the item.
		/// </summary>
		/// <value>The key value for the item.</value>
		string Key { get; }
   }

}
