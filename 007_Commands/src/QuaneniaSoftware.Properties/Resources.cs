namespace QuaneniaSoftware.Properties {
	/// <summary>
	/// Provides the strings of the parser generator.
	/// </summary>
	internal sealed class Resources {

		private Resources() {
		}

		/// <summary>
		/// Gets the message of an unknown statement in a grammar rule; {0} is the rule name.
		/// </summary>
		internal static string ParserGenerator_UnknownStatement {
			// {0} is filled by String.Format, so keep the placeholder when changing the text.
			get { return "The rule '{0}' contains an unknown statement."; }
		}
	}
}
