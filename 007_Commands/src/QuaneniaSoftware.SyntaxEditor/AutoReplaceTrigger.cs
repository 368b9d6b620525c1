using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a trigger which is activated when automatic replacing is suggested.
	/// </summary>
	public class AutoReplaceTrigger : Trigger {
		private bool allowGlobalLookup = true;
		private CharClass characters;
		private LexicalStateCollection validLexicalStates;
		private StringListHolder xmlLoadInfo;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceTrigger"/> class.
		/// </summary>
		/// <param name="key">The key for this trigger.</param>
		/// <param name="characters">The <see cref="CharClass"/> of triggering characters.</param>
		public AutoReplaceTrigger(string key, CharClass characters) : base(key, false) {
			this.characters = characters;
			this.validLexicalStates = new LexicalStateCollection(this);
		}
		
		/// <summary>
		/// Gets or sets whether this trigger will trigger auto-replaceable text outside a <see cref="LexicalState"/>.
		/// </summary>
		/// <value>True if auto-replaceable text will be triggered outside <see cref="LexicalState"/>s; otherwise, false.</value>
		public bool AllowGlobalLookup {
			get { return this.allowGlobalLookup; }
			set { this.allowGlobalLookup = value; }
		}

		/// <summary>
		/// Gets the <see cref="CharClass"/> of triggering characters.
		/// </summary>
		/// <value>The <see cref="CharClass"/> of triggering characters.</value>
		public CharClass Characters {
			get { return this.characters; }
		}
		
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string.</returns>
		public override string ToString() {
			return "[" + string.Format("Key={0},Characters={1}", this.Key, characters) + "]";
		}
		
		/// <summary>
		/// Gets the <see cref="LexicalStateCollection"/> of <see cref="LexicalState"/>s for which this trigger
		/// is able to scan for auto-completion text.
		/// </summary>
		/// <value>The <see cref="LexicalStateCollection"/> of <see cref="LexicalState"/>s for which this trigger is able to scan for auto-completion text.</value>
		public LexicalStateCollection ValidLexicalStates {
			get { return this.validLexicalStates; }
		}
		
		/// <summary>
		/// Gets or sets the XML load information.
		/// </summary>
		/// <value>The XML load information.</value>
		internal StringListHolder XmlLoadInfo {
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}
	}
}
