using System;
using System.Collections;
using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore.Commands {

	/// <summary>
	/// Represents a collection of <see cref="CommandLink"/> objects.
	/// </summary>
	public class CommandLinkCollection : CollectionBase {

		/// <summary>
		/// Initializes a new instance of the <see cref="CommandLinkCollection"/> class.
		/// </summary>
		public CommandLinkCollection() {
		}

		/// <summary>
		/// Adds an array of <see cref="CommandLink"/> objects to the end of the collection.
		/// </summary>
		/// <param name="values">The links to add.</param>
		public void AddRange(CommandLink[] values) {
			// Adding through InnerList skips the CollectionBase hooks, so elements are not
			// validated; a null array throws ArgumentNullException.
			this.InnerList.AddRange(values);
		}

		/// <summary>
		/// Returns the links whose key binding applies to a key press, in the order of the collection.
		/// </summary>
		/// <param name="keyData">The key code and modifier bits of the key press.</param>
		/// <returns>An array of the applicable <see cref="CommandLink"/> objects; empty if there are none.</returns>
		public CommandLink[] GetApplicableCommandLinks(Keys keyData) {
			ArrayList links = new ArrayList();
			foreach (CommandLink link in this.InnerList) {
				// Links without a key binding are skipped; all matches are returned, not just the
				// first.
				if ((link.KeyBinding != null) && (link.KeyBinding.Matches(keyData)))
					links.Add(link);
			}
			// The typed ToArray is what makes the cast to CommandLink[] succeed.
			return (CommandLink[])links.ToArray(typeof(CommandLink));
		}

	}

}
