using System;
using System.Resources;

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Provides the localizable strings of the shared library.
	/// </summary>
	public class Resources {

		private ResourceManager resourceManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="Resources"/> class over the string table of the shared library.
		/// </summary>
		public Resources() {
			// The base name must match the manifest name of the embedded string table; if it does
			// not, GetString throws MissingManifestResourceException.
			this.resourceManager = new ResourceManager("QuaneniaSoftware.Products.Resources", typeof(Resources).Assembly);
		}

		/// <summary>
		/// Returns the string with the specified key.
		/// </summary>
		/// <param name="key">The key of the string.</param>
		/// <returns>The string for the current UI culture, or a null reference when the key is unknown.</returns>
		public string GetString(string key) {
			// Falls back through parent cultures to the neutral strings.
			return this.resourceManager.GetString(key);
		}

	}

}
