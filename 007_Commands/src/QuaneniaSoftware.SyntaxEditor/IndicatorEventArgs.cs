using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for an event that concerns an <see cref="Indicator"/>.
	/// </summary>
	public class IndicatorEventArgs : EventArgs {

		/// <summary>
		/// The constructor does not check for null, so handlers receive whatever value was passed
		/// in.
		/// </summary>
		private Indicator indicator;

		/// <summary>
		/// Initializes a new instance of the <c>IndicatorEventArgs</c> class.
		/// </summary>
		/// <param name="indicator">The <see cref="Indicator"/> that the event concerns.</param>
		public IndicatorEventArgs(Indicator indicator) {
			this.indicator = indicator;
		}

		/// <summary>
		/// Gets the <see cref="Indicator"/> that the event concerns.
		/// </summary>
		public Indicator Indicator {
			get { return indicator; }
		}

	}

	/// <summary>
	/// Represents the method that handles an event that concerns an <see cref="Indicator"/>.
	/// </summary>
	public delegate void IndicatorEventHandler(object sender, IndicatorEventArgs e);

}
