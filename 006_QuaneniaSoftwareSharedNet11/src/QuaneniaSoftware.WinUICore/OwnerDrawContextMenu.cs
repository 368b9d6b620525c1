namespace QuaneniaSoftware.WinUICore {
    // Imports.
    using System.ComponentModel;
    using System.Windows.Forms;
    using QuaneniaSoftware.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel.Design;

	/// <summary>
	/// Provides owner-draw capability for a context menu.
	/// </summary>
	public class OwnerDrawContextMenu : ContextMenu {

		private WindowsColorScheme colorScheme = null;
        private ImageList imageList = null;

		#region OwnerDrawContextMenu
		/// <summary>
		/// Initializes a new instance of the <see cref="OwnerDrawContextMenu"/> class.
		/// </summary>
		public OwnerDrawContextMenu() {
		}
		#endregion

		#region OwnerDrawContextMenu (imageList)
		/// <summary>
		/// Initializes a new instance of the <see cref="OwnerDrawContextMenu"/> class.
		/// </summary>
		/// <param name="imageList">The <see cref="ImageList"/> to be used to draw images.</param>
		public OwnerDrawContextMenu(ImageList imageList) {
			this.imageList = imageList;
		}
		#endregion

		#region ColorSchemeResolved
		/// <summary>
		/// Gets the resolved <see cref="ColorScheme"/> associated with this item.
		/// </summary>
        [Browsable(false)]
		internal WindowsColorScheme ColorSchemeResolved {
			get {
				if (this.colorScheme != null)
					return this.colorScheme;
				else
					return WindowsColorScheme.WindowsDefault;
			}
		}
		#endregion

		#region ColorScheme
		/// <summary>
		/// Gets or sets the <see cref="WindowsColorScheme"/> for the item.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WindowsColorScheme ColorScheme { get { return this.colorScheme; } set { this.colorScheme = value; } }
		#endregion

        #region ImageList
        /// <summary>
        /// Gets or sets the <see cref="ImageList"/> used to draw images.
        /// </summary>
        [
        DefaultValue(null),
        Category("Behavior"),
        Description("The ImageList control used by the control.")
        ]
        public ImageList ImageList { get { return this.imageList; } set { this.imageList = value; } }
        #endregion
    }
}
