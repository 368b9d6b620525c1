/// <summary>
/// Holds what the obfuscator of the original assembly left behind: the string decoder, whose encoded texts are lost, and
/// a few shared strings.
/// </summary>
internal sealed class Module {

	/// <summary>
	/// The line break that the parser generator writes into its output.
	/// </summary>
	internal const string NewLine = "\n";

	/// <summary>
	/// The marker at the start of a generated line that joins it to the line before.
	/// </summary>
	internal const string lfSubstitute = "\\";

	/// <summary>
	/// The message of the exception thrown when a collection changes while it is enumerated.
	/// </summary>
	internal const string CollectionChangedExceptionMessage = "The collection was modified after the enumerator was created.";

	private Module() {
	}

	/// <summary>
	/// Returns a string of the original string table. The table was not preserved, so the encoded text is returned as it is;
	/// callers whose job needs a text name it in place.
	/// </summary>
	/// <param name="encodedText">The encoded text.</param>
	/// <param name="key">The key of the string.</param>
	/// <returns>The text.</returns>
	internal static string DecodeString(string encodedText, int key) {
		return encodedText;
	}
}
