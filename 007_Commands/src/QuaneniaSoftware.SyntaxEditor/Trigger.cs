using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a generic trigger.
	/// </summary>
	public abstract class Trigger : LogicalTreeNodeBase, IKeyedLogicalTreeNode {
		private bool allowInReadOnlyMode;
		private string key;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Trigger"/> class.
		/// </summary>
		protected Trigger(string key, bool allowInReadOnlyMode) {
			this.key = key;
			this.allowInReadOnlyMode = allowInReadOnlyMode;
		}

		/// <summary>
		/// Gets whether a lexical parser should allow triggers of this type even if
		/// the text for the lexical parse is read-only.
		/// </summary>
		/// <value>True if this trigger type should allow lexical parsing within read-only text.</value>
		/// <remarks>
		/// For example, symbol lookup (calltips) by default are allowed to appear while
		/// the mouse is over read-only text.  In addition, auto-complete can appear within
		/// read-only text ranges.  Things that would modify the text are normally not allowed
		/// when editing read-only text.</remarks>
		public bool AllowInReadOnlyMode {
			get { return this.allowInReadOnlyMode; }
		}
		
		/// <summary>
		/// Gets the key for this trigger.
		/// </summary>
		/// <value>The key for this trigger.</value>
		public string Key {
			get { return this.key; }
		}

	}
}
