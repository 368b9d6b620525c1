using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Represents the collection of the child elements of an <see cref="IUIElement"/>.
	/// </summary>
	/// <remarks>
	/// The owner becomes the <see cref="ILogicalTreeNode.Parent"/> of the elements that are added.  The elements are drawn
	/// in the order of the collection, so the last one is on top.
	/// </remarks>
	public class UIElementCollection : LogicalTreeNodeCollection {

		/// <summary>
		/// Initializes a new instance of the <see cref="UIElementCollection"/> class.
		/// </summary>
		/// <param name="owner">The <see cref="IUIElement"/> that owns the collection.</param>
		public UIElementCollection(IUIElement owner) : base(owner) {
		}

	}

}
