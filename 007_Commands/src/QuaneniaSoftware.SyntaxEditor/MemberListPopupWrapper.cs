using System;

namespace QuaneniaSoftware.SyntaxEditor
{

	#region Class StateFlags

	/// <summary>
	/// Stores a pair of state flags.
	/// </summary>
	[Serializable()]
	internal class StateFlags
	{
		internal bool		IsPrimary;
		internal bool		IsSecondary;

		/// <summary>
		/// Initializes a new instance of the <b>StateFlags</b> class.
		/// </summary>
		/// <param name="isPrimary">The value of the first flag.</param>
		/// <param name="isSecondary">The value of the second flag.</param>
		internal StateFlags(bool isPrimary, bool isSecondary)
		{
			this.IsPrimary = isPrimary;
			this.IsSecondary = isSecondary;
		}
	}
	#endregion
}
