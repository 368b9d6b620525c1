using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using QuaneniaSoftware.Security.Cryptography;

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Provides the base class for the licence providers of the Quanenia Software products.
	/// </summary>
	/// <remarks>
	/// A product's provider finds the licensee and licence key (in the registry or in the licence context of an assembly),
	/// decodes the key and calls <see cref="CreateLicense(AssemblyInfo, string, string, QuaneniaLicenseSourceLocation, int)"/>.
	/// The returned <see cref="QuaneniaLicense"/> always carries the status that was computed; an invalid licence is
	/// returned, not thrown, and the licence form shows it.
	/// </remarks>
	public abstract class QuaneniaLicenseProvider : LicenseProvider {

		// Status codes of QuaneniaLicense.ExceptionType (as the licence form reads them)
		private const int InvalidStatus = 1;
		/// <summary>
		/// Both codes go into the licence unchanged, so the licence form must read the same values.
		/// </summary>
		private const int ExpiredStatus = 40;

		// Registry values and the separator of the key and licensee saved in a licence context
		private const string LicenseeValueName = "Licensee";
		private const string LicenseKeyValueName = "LicenseKey";
		/// <summary>
		/// Saved text is "key|licensee", split at the first separator: the licensee may contain "|"
		/// but the key may not. For example "ABCD-1234|Example" gives key "ABCD-1234" and licensee
		/// "Example".
		/// </summary>
		private const string SavedKeySeparator = "|";

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicenseProvider"/> class.
		/// </summary>
		protected QuaneniaLicenseProvider() {
		}

		/// <summary>
		/// Creates a licence that carries the status of a key that could not be decoded.
		/// </summary>
		/// <param name="assemblyInfo">The <see cref="AssemblyInfo"/> of the licensed assembly.</param>
		/// <param name="licensee">The licensee.</param>
		/// <param name="licenseKey">The licence key.</param>
		/// <param name="sourceLocation">Where the key was found.</param>
		/// <param name="exceptionType">The status code of the key (0 when it is valid).</param>
		/// <returns>The <see cref="QuaneniaLicense"/>.</returns>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int exceptionType) {
			// No platform, version or expiry check is made here; the status goes into the licence
			// as passed.
			return new QuaneniaLicense(assemblyInfo, licensee, licenseKey, sourceLocation, exceptionType);
		}

		/// <summary>
		/// Creates a licence from a decoded key; a key for another platform or version of the assembly is invalid, and an
		/// evaluation key whose time has run out is expired.
		/// </summary>
		/// <param name="assemblyInfo">The <see cref="AssemblyInfo"/> of the licensed assembly.</param>
		/// <param name="licensee">The licensee.</param>
		/// <param name="licenseKey">The licence key.</param>
		/// <param name="sourceLocation">Where the key was found.</param>
		/// <param name="exceptionType">The status code of the key (0 when it is valid).</param>
		/// <param name="edition">The edition encoded in the key.</param>
		/// <param name="versionMajor">The major version encoded in the key.</param>
		/// <param name="versionMinor">The minor version encoded in the key.</param>
		/// <param name="licenseType">The licence type encoded in the key.</param>
		/// <param name="buildFlags">The build flags encoded in the key.</param>
		/// <param name="platform">The platform encoded in the key.</param>
		/// <param name="daysRemaining">The days that remain of an evaluation.</param>
		/// <param name="expirationDate">The date on which an evaluation ends.</param>
		/// <param name="productSeries">The product series encoded in the key.</param>
		/// <returns>The <see cref="QuaneniaLicense"/>.</returns>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int exceptionType,
			byte edition, byte versionMajor, byte versionMinor, AssemblyLicenseType licenseType, byte buildFlags, AssemblyPlatform platform,
			int daysRemaining, DateTime expirationDate, byte productSeries) {

			// Only a key that decoded without error is checked further; a non-zero status is kept
			// as it came.
			if (exceptionType == 0) {
				Version version = assemblyInfo.Assembly.GetName().Version;
				// A wrong platform or version wins over expiry. An evaluation whose expiration
				// date is today is still valid; it expires from the next day, or as soon as no
				// days remain.
				if ((platform != assemblyInfo.Platform) || (versionMajor != version.Major) || (versionMinor != version.Minor))
					exceptionType = InvalidStatus;
				else if ((licenseType == AssemblyLicenseType.Evaluation) && ((daysRemaining <= 0) || (expirationDate < DateTime.Today)))
					exceptionType = ExpiredStatus;
			}
			// The licence type and platform of the key are passed on whether or not the key was
			// accepted.
			return new QuaneniaLicense(assemblyInfo, licensee, licenseKey, sourceLocation, exceptionType, licenseType, platform, 1, expirationDate);
		}

		/// <summary>
		/// Makes sure that an instance of a class derived from a licensed class is licensed too: the licence manager only
		/// looks for a <see cref="LicenseProviderAttribute"/> on the class of the instance itself.
		/// </summary>
		/// <param name="instance">The instance being constructed.</param>
		/// <param name="providerType">The type of the licence provider of the licensed class.</param>
		/// <exception cref="LicenseException">The provider returns no licence.</exception>
		public static void EnsureLicenseProvider(object instance, Type providerType) {
			// The runtime type, which is the derived class, not the class that calls this; a null
			// instance throws here.
			Type type = instance.GetType();
			// Inherited attributes are excluded on purpose: if the derived class declares its own
			// provider, the licence manager has already checked it.
			if (Attribute.GetCustomAttribute(type, typeof(LicenseProviderAttribute), false) != null)
				return;
			// Non-public constructors are allowed, so providers need not expose a public one.
			LicenseProvider provider = (LicenseProvider)Activator.CreateInstance(providerType, true);
			// Only whether a licence is granted matters, so it is disposed at once.
			License license = provider.GetLicense(LicenseManager.CurrentContext, type, instance, true);
			if (license == null)
				throw new LicenseException(type, instance);
			license.Dispose();
		}

		/// <summary>
		/// Returns the <see cref="AssemblyInfo"/> of the licensed assembly.
		/// </summary>
		/// <returns>The <see cref="AssemblyInfo"/>.</returns>
		protected abstract AssemblyInfo GetAssemblyInfo();

		/// <summary>
		/// Returns the licence of an instance or type.
		/// </summary>
		/// <param name="context">The <see cref="LicenseContext"/>; the value can be <see langword="null"/>.</param>
		/// <param name="type">The licensed <see cref="Type"/>.</param>
		/// <param name="instance">The licensed instance; the value can be <see langword="null"/>.</param>
		/// <returns>The <see cref="QuaneniaLicense"/>, which carries the computed status.</returns>
		protected abstract QuaneniaLicense GetLicense(LicenseContext context, Type type, object instance);

		/// <summary>
		/// Returns the licence of an instance or type.
		/// </summary>
		/// <param name="context">The <see cref="LicenseContext"/>.</param>
		/// <param name="type">The licensed <see cref="Type"/>.</param>
		/// <param name="instance">The licensed instance; the value can be <see langword="null"/>.</param>
		/// <param name="allowExceptions">Whether an exception may be thrown when no licence can be granted.</param>
		/// <returns>The <see cref="QuaneniaLicense"/>, which carries the computed status.</returns>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions) {
			// allowExceptions is not used: the licence always comes back carrying its status
			// instead of an exception.
			return this.GetLicense(context, type, instance);
		}

		/// <summary>
		/// Reads the licence key and licensee that were saved, encrypted, in the licence context of an assembly.
		/// </summary>
		/// <param name="context">The <see cref="LicenseContext"/>.</param>
		/// <param name="type">The licensed <see cref="Type"/>.</param>
		/// <param name="assembly">The <see cref="Assembly"/> whose saved keys are searched.</param>
		/// <param name="seed">The key with which the saved text was encrypted.</param>
		/// <param name="licensee">Returns the licensee, or <see langword="null"/>.</param>
		/// <param name="licenseKey">Returns the licence key, or <see langword="null"/> if none was saved.</param>
		/// <param name="sourceLocation">Returns <see cref="QuaneniaLicenseSourceLocation.AssemblySavedContext"/> if a key was found.</param>
		protected void GetLicenseInfoFromAssemblyContext(LicenseContext context, Type type, Assembly assembly, int seed, out string licensee, out string licenseKey, out QuaneniaLicenseSourceLocation sourceLocation) {
			// The outputs are set first so that every early return reports "nothing found".
			licensee = null;
			licenseKey = null;
			sourceLocation = QuaneniaLicenseSourceLocation.None;
			if ((context == null) || (assembly == null))
				return;
			try {
				string savedKey = context.GetSavedLicenseKey(type, assembly);
				if (savedKey == null)
					return;
				// A wrong seed gives garbled text, not an exception, and garbled text without a
				// separator counts as no key; text that is not Base64 throws and is caught below.
				string text = new CryptoHelper().DecryptString(savedKey, seed);
				int separatorIndex = text.IndexOf(SavedKeySeparator);
				if (separatorIndex == -1)
					return;
				licenseKey = text.Substring(0, separatorIndex);
				licensee = text.Substring(separatorIndex + SavedKeySeparator.Length);
				// Set only after both parts are extracted, so a failure leaves the source at None.
				sourceLocation = QuaneniaLicenseSourceLocation.AssemblySavedContext;
			}
			catch {
				// Any failure counts as no saved key; sourceLocation is still None here because it
				// is set last.
				licensee = null;
				licenseKey = null;
			}
		}

		/// <summary>
		/// Reads the licence key and licensee from a key of <c>HKEY_LOCAL_MACHINE</c>.
		/// </summary>
		/// <param name="registryPath">The path of the registry key.</param>
		/// <param name="licensee">Returns the licensee, or <see langword="null"/>.</param>
		/// <param name="licenseKey">Returns the licence key, or <see langword="null"/> if the registry holds none.</param>
		/// <param name="sourceLocation">Returns <see cref="QuaneniaLicenseSourceLocation.Registry"/> if a key was found.</param>
		protected void GetLicenseInfoFromRegistry(string registryPath, out string licensee, out string licenseKey, out QuaneniaLicenseSourceLocation sourceLocation) {
			licensee = null;
			licenseKey = null;
			sourceLocation = QuaneniaLicenseSourceLocation.None;
			try {
				// Opened read-only; a missing key gives null and means no licence in the registry.
				RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registryPath);
				if (registryKey == null)
					return;
				// Values of another registry type, such as a DWORD, count as missing.
				licenseKey = registryKey.GetValue(LicenseKeyValueName) as string;
				licensee = registryKey.GetValue(LicenseeValueName) as string;
				registryKey.Close();
				// A licensee without a key does not count as a find.
				if (licenseKey != null)
					sourceLocation = QuaneniaLicenseSourceLocation.Registry;
			}
			catch {
				// Errors such as denied registry access are treated as if no key were stored.
				licensee = null;
				licenseKey = null;
			}
		}

	}

}
