using System;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Provides data for the <b>OutliningNodeExpandedChanged</b> event.
    /// </summary>
    public class OutliningNodeEventArgs : EventArgs
    {
        private OutliningNode outliningNode;

		/// <summary>
        /// Initializes a new instance of the <see cref="OutliningNodeEventArgs"/> class.
		/// </summary>
		/// <param name="outliningNode">The <see cref="OutliningNode"/> the event occurred for.</param>
        public OutliningNodeEventArgs(OutliningNode outliningNode) {
            this.outliningNode = outliningNode;
        }

        /// <summary>
        /// Gets the <see cref="OutliningNode"/> the event occurred for.
        /// </summary>
		public OutliningNode OutliningNode => this.outliningNode;

		/// <summary>
		/// Returns a string representation of this instance.
		/// </summary>
        /// <returns>A <see cref="String"/> that represents this instance.</returns>
        public override string ToString() => (this.GetType().Name + '[' + string.Format(@"{0}", this.outliningNode) + ']');
    }
}
