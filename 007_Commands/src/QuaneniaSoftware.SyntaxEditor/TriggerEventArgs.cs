using System;

namespace QuaneniaSoftware.SyntaxEditor {
	#region TriggerEventArgs
	/// <summary>
	/// Stores information about an editor event involving a trigger.
	/// </summary>
	public class TriggerEventArgs : EventArgs {
		
		private Trigger trigger;
	
		/// <summary>
		/// Initializes a new instance of <c>TriggerEventArgs</c>.
		/// </summary>
		/// <param name="trigger">The <see cref="Trigger"/> that is associated with the event.</param>
		public TriggerEventArgs(Trigger trigger) {
			this.trigger = trigger;
		}
		
		/// <summary>
		/// Returns a string representation of the <c>TriggerEventArgs</c>.
		/// </summary>
		/// <returns>A string that represents the <c>TriggerEventArgs</c>.</returns>
		public override string ToString() {
			return KeyStrings.TriggerEventArgs + '{' + string.Format(KeyStrings.TriggerEventArgs, trigger) + '}';
		}

		/// <summary>
		/// Gets the <see cref="Trigger"/> that is associated with the event.
		/// </summary>
		public Trigger Trigger {
			get { return trigger; }
		}
	}

	#endregion
}
