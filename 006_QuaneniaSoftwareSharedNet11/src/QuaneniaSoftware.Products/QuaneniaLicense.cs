using System;
using System.ComponentModel;

namespace QuaneniaSoftware.Products {

	/// <summary>
	/// Represents the license of a Quanenia product as its license provider found and checked it.
	/// </summary>
	/// <remarks>The license carries the status the provider computed; it checks nothing itself.</remarks>
	public class QuaneniaLicense : License {

		/// <summary>
		/// The constructors set every field and nothing changes them afterwards. The license only
		/// carries the status the provider computed.
		/// </summary>
		private AssemblyInfo assemblyInfo;
		private int exceptionType;
		private DateTime expirationDate;
		private int licenseCount;
		private string licensee;
		private string licenseKey;
		private AssemblyLicenseType licenseType;
		private AssemblyPlatform platform;
		private QuaneniaLicenseSourceLocation sourceLocation;

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicense"/> class for a key that could not be read.
		/// </summary>
		/// <param name="assemblyInfo">The <see cref="AssemblyInfo"/> of the licensed product.</param>
		/// <param name="licensee">The name of the licensee.</param>
		/// <param name="licenseKey">The license key, or an empty string when there is none.</param>
		/// <param name="sourceLocation">Where the key was found.</param>
		/// <param name="exceptionType">The status of the check: 0 when valid, otherwise the error code.</param>
		public QuaneniaLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int exceptionType) :
			this(assemblyInfo, licensee, licenseKey, sourceLocation, exceptionType, AssemblyLicenseType.Invalid, AssemblyPlatform.Invalid, 1, DateTime.MinValue) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="QuaneniaLicense"/> class.
		/// </summary>
		/// <param name="assemblyInfo">The <see cref="AssemblyInfo"/> of the licensed product.</param>
		/// <param name="licensee">The name of the licensee.</param>
		/// <param name="licenseKey">The license key, or an empty string when there is none.</param>
		/// <param name="sourceLocation">Where the key was found.</param>
		/// <param name="exceptionType">The status of the check: 0 when valid, otherwise the error code.</param>
		/// <param name="licenseType">The type of license that the key grants.</param>
		/// <param name="platform">The platform that the key is for.</param>
		/// <param name="licenseCount">The number of licensed developers; 0 for a site license.</param>
		/// <param name="expirationDate">The date an evaluation license expires.</param>
		public QuaneniaLicense(AssemblyInfo assemblyInfo, string licensee, string licenseKey, QuaneniaLicenseSourceLocation sourceLocation, int exceptionType,
			AssemblyLicenseType licenseType, AssemblyPlatform platform, int licenseCount, DateTime expirationDate) {
			// No argument is checked, and each is stored as given. A license for an unreadable key
			// arrives with type and platform Invalid, a count of 1 and DateTime.MinValue.
			this.assemblyInfo = assemblyInfo;
			this.licensee = licensee;
			this.licenseKey = licenseKey;
			this.sourceLocation = sourceLocation;
			this.exceptionType = exceptionType;
			this.licenseType = licenseType;
			this.platform = platform;
			this.licenseCount = licenseCount;
			this.expirationDate = expirationDate;
		}

		/// <summary>
		/// Gets the <see cref="AssemblyInfo"/> of the licensed product.
		/// </summary>
		public AssemblyInfo AssemblyInfo {
			get {
				return this.assemblyInfo;
			}
		}

		/// <summary>
		/// Gets the status of the check: 0 when valid, otherwise the error code.
		/// </summary>
		public int ExceptionType {
			get {
				// Any nonzero value is a failure, and IsValid tests exactly for 0.
				return this.exceptionType;
			}
		}

		/// <summary>
		/// Gets the license key as it was entered.
		/// </summary>
		public string ExpandedLicenseKey {
			get {
				// This returns the same stored string as LicenseKey.
				return this.licenseKey;
			}
		}

		/// <summary>
		/// Gets the date an evaluation license expires.
		/// </summary>
		public DateTime ExpirationDate {
			get {
				// This is DateTime.MinValue when the key could not be read.
				return this.expirationDate;
			}
		}

		/// <summary>
		/// Gets whether the license is for a whole site.
		/// </summary>
		public bool IsSiteLicense {
			get {
				// Only a count of exactly 0 marks a site license. The count of 1 given to an
				// unreadable key keeps such a license from ever reading as a site license.
				return this.licenseCount == 0;
			}
		}

		/// <summary>
		/// Gets whether the license check succeeded.
		/// </summary>
		public bool IsValid {
			get {
				return this.exceptionType == 0;
			}
		}

		/// <summary>
		/// Gets the number of licensed developers.
		/// </summary>
		public int LicenseCount {
			get {
				return this.licenseCount;
			}
		}

		/// <summary>
		/// Gets the name of the licensee.
		/// </summary>
		public string Licensee {
			get {
				return this.licensee;
			}
		}

		/// <summary>
		/// Gets the license key.
		/// </summary>
		public override string LicenseKey {
			get {
				return this.licenseKey;
			}
		}

		/// <summary>
		/// Gets the type of license that the key grants.
		/// </summary>
		public AssemblyLicenseType LicenseType {
			get {
				return this.licenseType;
			}
		}

		/// <summary>
		/// Gets the organization that the license belongs to; empty when the key names none.
		/// </summary>
		public string OrganizationID {
			get {
				// This is always empty, whatever key was given.
				return string.Empty;
			}
		}

		/// <summary>
		/// Gets the platform that the key is for.
		/// </summary>
		public AssemblyPlatform Platform {
			get {
				return this.platform;
			}
		}

		/// <summary>
		/// Gets where the key was found.
		/// </summary>
		public QuaneniaLicenseSourceLocation SourceLocation {
			get {
				return this.sourceLocation;
			}
		}

		/// <summary>
		/// Releases the resources used by the license.
		/// </summary>
		public override void Dispose() {
		}

	}

}
