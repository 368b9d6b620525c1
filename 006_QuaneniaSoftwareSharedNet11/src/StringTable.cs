/// <summary>
/// Provides the strings of the shared library to its designers and editors.
/// </summary>
internal sealed class StringTable {

	/// <summary>
	/// Only static members are exposed, so no instance is ever created.
	/// </summary>
	private StringTable() {
	}

	/// <summary>
	/// Returns the string with the specified key from the string table of the shared library.
	/// </summary>
	/// <param name="key">The key of the string.</param>
	/// <returns>The string, or a null reference when the key is unknown.</returns>
	internal static string GetString(string key) {
		return QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources.GetString(key);
	}

}
