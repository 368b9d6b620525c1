/*
 * Finds a license key and licensee name, validates them through SoftwareLicense, and turns the
 * outcome into a license from the base provider. For assembly license types 1 and 2 the key comes
 * from built-in decoded strings. Otherwise it comes from the registry at design time, or at run
 * time from saved context keys of the entry assembly and then each loaded assembly, with the
 * registry as the last fallback. Time-limited registry keys have their remaining days updated and
 * written back. A valid license is stored in the license context, encrypted with a seed derived
 * from a decoded string.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Security.Cryptography;

internal class SyntaxEditorLicenseProvider : QuaneniaLicenseProvider {
    private const QuaneniaLicenseSourceLocation NoLocation = (QuaneniaLicenseSourceLocation)0;
    private const QuaneniaLicenseSourceLocation EmbeddedLocation = (QuaneniaLicenseSourceLocation)1;
    private const QuaneniaLicenseSourceLocation RegistryLocation = (QuaneniaLicenseSourceLocation)2;
    private const AssemblyLicenseType EmbeddedLicenseTypeFirst = (AssemblyLicenseType)1;
    private const AssemblyLicenseType EmbeddedLicenseTypeSecond = (AssemblyLicenseType)2;
    private const AssemblyLicenseType TimeLimitedLicenseType = (AssemblyLicenseType)3;

    private static string embeddedLicenseKey;
    private static string encryptionSeed;
    private static string evaluationKey;

    static SyntaxEditorLicenseProvider() {
        embeddedLicenseKey = Module.DecodeString(string.Empty, 4);
        encryptionSeed = Module.DecodeString(string.Empty, 4);
        evaluationKey = Module.DecodeString(string.Empty, 4);
    }

    public SyntaxEditorLicenseProvider() {
    }

    protected override QuaneniaLicense GetLicense(LicenseContext context, Type type, object instance) {
        string licensee = null;
        string key = null;
        QuaneniaLicenseSourceLocation location = NoLocation;

        // Builds the path from decoded strings, the assembly platform and the first three version
        // characters, so version 4.0.123 gives 4.0.
        string registryPath = string.Concat(new object[] {
            Module.DecodeString(string.Empty, 7),
            GetAssemblyInfo().Platform,
            Module.DecodeString(string.Empty, 7),
            GetAssemblyInfo().Version.Substring(0, 3) });

        // The seed is the sum of the decoded seed string's character codes, and the same seed
        // encrypts the key saved into the context below.
        int seed = 0;
        for (int index = 0; index < encryptionSeed.Length; index++) {
            seed += encryptionSeed[index];
        }

        AssemblyLicenseType assemblyLicenseType = GetAssemblyInfo().LicenseType;
        // These types use the built-in licensee and key and never read the registry.
        if (assemblyLicenseType == EmbeddedLicenseTypeFirst || assemblyLicenseType == EmbeddedLicenseTypeSecond) {
            licensee = Module.DecodeString(string.Empty, 7);
            key = embeddedLicenseKey;
            location = EmbeddedLocation;
        }
        else if (context != null && context.UsageMode == LicenseUsageMode.Designtime) {
            GetLicenseInfoFromRegistry(registryPath, out licensee, out key, out location);
            if (key == null) {
                // The fallback path replaces the first 8 characters of the path with another
                // decoded string.
                registryPath = string.Concat(Module.DecodeString(string.Empty, 7), registryPath.Substring(8));
                GetLicenseInfoFromRegistry(registryPath, out licensee, out key, out location);
            }
        }
        else {
            GetLicenseInfoFromAssemblyContext(context, type, Assembly.GetEntryAssembly(), seed, out licensee, out key, out location);
            if (key == null) {
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) {
                    GetLicenseInfoFromAssemblyContext(context, type, assembly, seed, out licensee, out key, out location);
                    if (key != null) {
                        break;
                    }
                }
            }
            if (key == null) {
                GetLicenseInfoFromRegistry(registryPath, out licensee, out key, out location);
                if (key == null) {
                    registryPath = string.Concat(Module.DecodeString(string.Empty, 7), registryPath.Substring(8));
                    GetLicenseInfoFromRegistry(registryPath, out licensee, out key, out location);
                }
            }
        }

        // Missing values become empty strings, so SoftwareLicense reports a status such as
        // InvalidLength instead of receiving null.
        if (licensee == null) {
            licensee = string.Empty;
        }
        if (key == null) {
            key = string.Empty;
        }

        SoftwareLicense license = null;
        SoftwareLicense.LicenseStatus status = SoftwareLicense.LicenseStatus.NoError;
        bool failed = false;
        QuaneniaLicense result = null;

        try {
            license = new SoftwareLicense(licensee, key);
            // Only time-limited keys read from the registry count down days.
            if (license.LicenseType == TimeLimitedLicenseType && location == RegistryLocation) {
                if (key == evaluationKey) {
                    // The evaluation key gets a new expiration 15 days from today each time it is
                    // found here.
                    license.SetExpirationDate(DateTime.Today.AddDays(15));
                }
                else {
                    ushort daysRemaining = license.DaysRemaining;
                    // Days left may only shrink. With a stored 10 and expiration 7 days away, 7 is
                    // stored; if the date gives more than the stored count, the license is marked
                    // Expired.
                    int days = Math.Max(0, license.ExpirationDate.Subtract(DateTime.Today).Days);
                    if (days <= daysRemaining) {
                        license.SetDaysRemaining((ushort)days);
                    }
                    else {
                        status = SoftwareLicense.LicenseStatus.Expired;
                    }
                }
                // The updated key is written back, and any failure, such as a missing subkey or no
                // write access, is ignored.
                try {
                    RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registryPath, true);
                    registryKey.SetValue(Module.DecodeString(string.Empty, 7), license.LicenseKey);
                    registryKey.Close();
                }
                catch {
                }
            }
            if (context != null && context.UsageMode == LicenseUsageMode.Designtime) {
                // A Locked tier at design time reports TrialExpired.
                if (license.Tier == SoftwareLicense.LicenseTier.Locked) {
                    status = SoftwareLicense.LicenseStatus.TrialExpired;
                }
            }
        }
        catch (SoftwareLicense.LicenseException ex) {
            // A failure keeps the licensee, key and status, but the license is built without the
            // decoded fields.
            status = (SoftwareLicense.LicenseStatus)ex.ErrorCode;
            failed = true;
        }
        catch {
            status = SoftwareLicense.LicenseStatus.UnknownError;
            failed = true;
        }

        if (!failed) {
            result = base.CreateLicense(GetAssemblyInfo(), licensee, key, location, (int)status,
                (byte)(int)license.Edition, license.VersionMajor, license.VersionMinor, license.LicenseType,
                license.BuildFlags, license.TargetPlatform, (int)license.DaysRemaining, license.ExpirationDate,
                license.ProductSeries);
        }
        else {
            result = base.CreateLicense(GetAssemblyInfo(), licensee, key, location, (int)status);
        }

        // Only a valid license is saved: its tier is set to Locked, then the key, a decoded
        // separator and the licensee name are encrypted with seed.
        if (context != null && license != null && result.IsValid) {
            license.SetTier(SoftwareLicense.LicenseTier.Locked);
            CryptoHelper cryptoHelper = new CryptoHelper();
            context.SetSavedLicenseKey(type,
                cryptoHelper.EncryptString(string.Concat(license.LicenseKey, Module.DecodeString(string.Empty, 7), license.LicenseeName), seed));
        }
        return result;
    }

    protected override QuaneniaSoftware.Products.AssemblyInfo GetAssemblyInfo() {
        return QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance;
    }
}
