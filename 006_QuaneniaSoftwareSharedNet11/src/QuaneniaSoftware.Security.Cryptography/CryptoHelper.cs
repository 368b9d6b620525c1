using System;
using System.Text;

namespace QuaneniaSoftware.Security.Cryptography {

	/// <summary>
	/// Encrypts and decrypts strings with an integer key (licence keys saved in a licence context, encrypted language
	/// definitions).
	/// </summary>
	/// <remarks>
	/// The text is encoded as UTF-8, combined with a pseudo-random byte sequence that the key determines and written as
	/// Base64; decrypting with the same key restores it.  The scheme obscures text, it does not protect it.
	/// </remarks>
	public class CryptoHelper {

		/// <summary>
		/// Initializes a new instance of the <see cref="CryptoHelper"/> class.
		/// </summary>
		public CryptoHelper() {
		}

		/// <summary>
		/// Decrypts a string that <see cref="EncryptString"/> encrypted.
		/// </summary>
		/// <param name="value">The encrypted text.</param>
		/// <param name="key">The key that the text was encrypted with.</param>
		/// <returns>The decrypted text.</returns>
		/// <exception cref="FormatException">The text is not encrypted text.</exception>
		public string DecryptString(string value, int key) {
			// Whitespace around saved text is ignored; text that is not Base64 throws
			// FormatException.
			byte[] data = Convert.FromBase64String(value.Trim());
			CryptoHelper.Transform(data, key);
			// A wrong key does not throw; invalid UTF-8 decodes to replacement characters.
			return Encoding.UTF8.GetString(data);
		}

		/// <summary>
		/// Encrypts a string.
		/// </summary>
		/// <param name="value">The text to encrypt.</param>
		/// <param name="key">The key to encrypt with.</param>
		/// <returns>The encrypted text.</returns>
		public string EncryptString(string value, int key) {
			byte[] data = Encoding.UTF8.GetBytes(value);
			// XOR is its own inverse, so the same Transform both encrypts and decrypts, and the
			// length is unchanged.
			CryptoHelper.Transform(data, key);
			return Convert.ToBase64String(data);
		}

		/// <summary>
		/// Combines the data with the byte sequence of a key (a linear congruential generator seeded with the key).
		/// </summary>
		private static void Transform(byte[] data, int key) {
			uint state = (uint)key;
			for (int index = 0; index < data.Length; index++) {
				// unchecked keeps the wrap-around modulo 2^32 even in a checked build. With key 1
				// the state becomes 1103527590.
				state = unchecked(state * 1103515245 + 12345);
				// Uses bits 16 to 23 of the state: 1103527590 >> 16 is 16838, whose low byte is
				// 198.
				data[index] ^= (byte)(state >> 16);
			}
		}

	}

}
