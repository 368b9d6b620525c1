namespace QuaneniaSoftware.SyntaxEditor {
	#region KeyPressTrigger

	/// <summary>
	/// Represents a trigger that uses a key press to change lexical states.
	/// </summary>
	public class KeyPressTrigger : Trigger {
		
		private char character;
		private LexicalStateCollection validLexicalStates;
		private KeyPressTriggerXmlInfo xmlLoadInfo;
	
		/// <summary>
		/// Initializes a new instance of <c>KeyPressTrigger</c>.
		/// </summary>
		/// <param name="key">A unique string that identifies the object.</param>
		/// <param name="allowInReadOnlyMode">A value indicating whether the trigger should work when the editor is in read-only mode.</param>
		/// <param name="character">The character that the trigger reacts to.</param>
		public KeyPressTrigger(string key, bool allowInReadOnlyMode, char character) :
			base(key, allowInReadOnlyMode) {

			this.character = character;
			validLexicalStates = new LexicalStateCollection(this);
		}

		/// <summary>
		/// Gets or sets the <see cref="KeyPressTriggerXmlInfo"/> that identifies where this object was loaded from and its original line number.
		/// </summary>
		internal KeyPressTriggerXmlInfo XmlLoadInfo {
			get { return xmlLoadInfo; }
			set { xmlLoadInfo = value; }
		}
		
		/// <summary>
		/// Gets the character that the trigger reacts to.
		/// </summary>
		public char Character {
			get { return character; }
		}

		/// <summary>
		/// Returns a string representation of the <c>KeyPressTrigger</c>.
		/// </summary>
		/// <returns>A string that represents the <c>KeyPressTrigger</c>.</returns>
		public override string ToString() {
			return KeyStrings.KeyPressTrigger + '{' + string.Format(KeyStrings.KeyPressTrigger, (string)Key, character) + '}';
		}

		/// <summary>
		/// Returns the valid <see cref="ILexicalState"/> objects in which the rule is valid.
		/// </summary>
		public LexicalStateCollection ValidLexicalStates {
			get { return validLexicalStates; }
		}
	}
	
	#endregion

}
