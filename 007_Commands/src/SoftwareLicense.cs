/*
 * Parses and checks a product license key, and can rewrite parts of it. The constructor strips
 * separators, then Validate unpacks the 18 data characters into a 12-byte buffer through DecodeKey
 * and checks the embedded checksum. It then reads each field by its bit-position table with
 * ReadBits and throws LicenseException with a LicenseStatus code when a rule fails. Each Set
 * method decodes the current key again, changes one field with WriteBits, and has EncodeKey
 * rebuild the key with a fresh checksum, so LicenseKey then holds the updated text.
 */
using System;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Products;

internal class SoftwareLicense {
    /// <summary>
    /// Covers 18 data characters of 5 bits each, and DecodeKey stops after this many bits.
    /// </summary>
    private const byte MaxKeyBits = 90;
    private const byte BitsPerChar = 5;
    /// <summary>
    /// A stripped key must be one character shorter than this: 5 leading, 18 data and 1 trailing
    /// character, 24 in all.
    /// </summary>
    private const int KeyLength = 25;
    private const string KeyMarker = "D";
    private const byte MinLicenseType = 1;
    private const byte MaxLicenseType = 4;
    private const byte MinEdition = 1;
    private const byte MaxEdition = 6;
    private const byte MinPlatform = 1;
    private const byte MaxPlatform = 4;
    private const string KeyAlphabet = "6HC3QBW9K2FUL8XJ4P0TN5DEAZ1YR7VG";

    private const AssemblyLicenseType NamedLicenseType = (AssemblyLicenseType)4;

    private DateTime expirationDate;
    private byte buildFlags;
    private string licenseeName;
    private string licenseKey;
    private AssemblyLicenseType licenseType;
    private byte versionMajor;
    private byte versionMinor;
    private ushort daysRemaining;
    private AssemblyPlatform targetPlatform;
    private LicenseEdition edition;
    private byte productSeries;
    private LicenseTier tier;

    /// <summary>
    /// Each table lists, lowest bit of the value first, the positions in the 12-byte buffer that
    /// hold one field, and ReadBits and WriteBits go by them.
    /// </summary>
    private static byte[] editionBits;
    private static byte[] versionBits;
    private static byte[] licenseTypeBits;
    private static byte[] productSeriesBits;
    private static byte[] licenseeInitialBits;
    private static byte[] buildFlagsBits;
    private static byte[] platformBits;
    private static byte[] expirationBits;
    private static byte[] daysRemainingBits;
    private static byte[] checksumBits;
    private static byte[] tierBits;
    private static byte[] reservedBits;

    /// <summary>
    /// Construction throws LicenseException from NormalizeKey or Validate when a rule fails, so an
    /// object that gets built holds a key that passed every check.
    /// </summary>
    internal SoftwareLicense(string licensee, string key) {
        licenseeName = licensee;
        licenseKey = NormalizeKey(key);
        Validate();
    }

    /// <summary>
    /// Drops every space and hyphen, so the FormattedKey text reads back as the same key. A null
    /// key counts as a wrong length.
    /// </summary>
    private string NormalizeKey(string key) {
        if (key == null) {
            Throw(LicenseStatus.InvalidLength);
        }
        string result = string.Empty;
        for (int index = 0; index < key.Length; index++) {
            char character = key[index];
            if (character == ' ' || character == '-') {
                continue;
            }
            result = result + character;
        }
        // For example, 24 characters plus four hyphens pass, while 23 or 25 remaining characters
        // throw InvalidLength.
        if (result.Length + 1 != KeyLength) {
            Throw(LicenseStatus.InvalidLength);
        }
        if (!result.EndsWith(Module.DecodeString(string.Empty, 14))) {
            Throw(LicenseStatus.InvalidPrefix);
        }
        return result;
    }

    /// <summary>
    /// Adler-32 update: low sums the bytes and high sums the running lows, both modulo 65521, and
    /// they are packed as high &lt;&lt; 16 | low. A null buffer yields 1.
    /// </summary>
    private uint UpdateAdler32(uint adler, byte[] buffer, uint length) {
        uint low = adler & 0xFFFF;
        uint high = (adler >> 16) & 0xFFFF;
        uint index = 0;
        if (buffer == null) {
            return 1;
        }
        while (length > 0) {
            // Up to 5552 bytes are summed before the modulo, so the 32-bit sums cannot overflow.
            uint count = (length < 5552) ? length : 5552;
            length -= count;
            while (count >= 16) {
                for (int step = 0; step < 16; step++) {
                    low += buffer[index];
                    high += low;
                    index++;
                }
                count -= 16;
            }
            while (count != 0) {
                low += buffer[index];
                index++;
                high += low;
                count--;
            }
            low %= 65521;
            high %= 65521;
        }
        return (high << 16) | low;
    }

    /// <summary>
    /// Order matters here: the fields are reset, the key is unpacked, and the checksum is checked
    /// before any field is read. Each range check after that throws its own status.
    /// </summary>
    private void Validate() {
        ResetFields();
        DateTime baseDate = new DateTime(2002, 1, 1);
        byte[] bits = new byte[12];
        DecodeKey(licenseKey, bits);
        // The checksum was computed with its own bits at zero, as in EncodeKey, so those bits are
        // cleared before it is recomputed.
        uint value = ReadBits(bits, checksumBits);
        WriteBits(bits, checksumBits, 0);
        if (value != ComputeChecksum(this.LicenseKey, bits)) {
            Throw(LicenseStatus.InvalidKey);
        }

        edition = (LicenseEdition)ReadBits(bits, editionBits);
        value = ReadBits(bits, versionBits);
        // The version is stored as two decimal digits, so 43 gives major 4 and minor 3. Values of
        // 100 or more fail the check below.
        versionMajor = (byte)(value / 10);
        versionMinor = (byte)(value % 10);
        licenseType = (AssemblyLicenseType)ReadBits(bits, licenseTypeBits);
        productSeries = (byte)ReadBits(bits, productSeriesBits);
        char licenseeInitial = (char)ReadBits(bits, licenseeInitialBits);
        buildFlags = (byte)ReadBits(bits, buildFlagsBits);
        targetPlatform = (AssemblyPlatform)ReadBits(bits, platformBits);
        daysRemaining = (ushort)ReadBits(bits, daysRemainingBits);
        // The stored number is a count of days added to baseDate.
        expirationDate = baseDate.AddDays(ReadBits(bits, expirationBits));
        tier = (LicenseTier)ReadBits(bits, tierBits);

        if ((byte)edition < MinEdition || (byte)edition > MaxEdition) {
            Throw(LicenseStatus.InvalidChecksum);
        }
        if (versionMajor > 9 || versionMinor > 9) {
            Throw(LicenseStatus.InvalidBuild);
        }
        if ((byte)licenseType < MinLicenseType || (byte)licenseType > MaxLicenseType) {
            Throw(LicenseStatus.InvalidEdition);
        }
        if ((byte)targetPlatform < MinPlatform || (byte)targetPlatform > MaxPlatform) {
            Throw(LicenseStatus.InvalidPlatform);
        }
        // Ties the decoded edition to the key text, because the key must begin with that edition's
        // prefix.
        if (!licenseKey.StartsWith(GetEditionPrefix(edition))) {
            Throw(LicenseStatus.ExpiringSoon);
        }
        // Characters 3 and 4 of the key must spell the version digits, for example "43" for major
        // 4, minor 3.
        if (licenseKey.Substring(3, 2) != versionMajor.ToString() + versionMinor.ToString()) {
            Throw(LicenseStatus.InvalidSignature);
        }
        // Only the named license type ties the key to a licensee.
        if (licenseType != NamedLicenseType) {
            return;
        }
        // The licensee name must start with the character stored in the key, and a null or empty
        // name always fails.
        if (licenseeName == null || licenseeName.Length == 0 || !licenseeName.StartsWith(licenseeInitial.ToString())) {
            Throw(LicenseStatus.InvalidDate);
        }
    }

    /// <summary>
    /// Positions count from the high bit of bits[0]: position p is bit 7 - p % 8 of byte p / 8, and
    /// the i-th listed position becomes bit i of the result. For example, positions {0, 9} read bit
    /// 7 of byte 0 into bit 0 and bit 6 of byte 1 into bit 1.
    /// </summary>
    private uint ReadBits(byte[] bits, byte[] positions) {
        uint value = 0;
        for (int index = 0; index < positions.Length; index++) {
            byte position = positions[index];
            byte mask = (byte)(1 << (7 - position % 8));
            if ((bits[position / 8] & mask) != 0) {
                value |= 1u << index;
            }
        }
        return value;
    }

    /// <summary>
    /// Mirrors ReadBits. It throws UnknownError if the value needs more bits than there are
    /// positions (for example 8 into 3 positions) or if a position lies past the buffer.
    /// </summary>
    private void WriteBits(byte[] bits, byte[] positions, uint value) {
        int count = positions.Length;
        if ((long)value >= (1 << count)) {
            Throw(LicenseStatus.UnknownError);
        }
        byte maxPosition = 0;
        for (int index = 0; index < count; index++) {
            if (positions[index] > maxPosition) {
                maxPosition = positions[index];
            }
        }
        if (bits.Length * 8 <= maxPosition) {
            Throw(LicenseStatus.UnknownError);
        }
        for (int index = 0; index < count; index++) {
            bool isSet = (value & (1 << index)) != 0;
            byte position = positions[index];
            byte mask = (byte)(1 << (7 - position % 8));
            if (isSet) {
                bits[position / 8] = (byte)(bits[position / 8] | mask);
            }
            else {
                bits[position / 8] = (byte)(bits[position / 8] & (byte)~mask);
            }
        }
    }

    /// <summary>
    /// Groups the 24-character key as 5-5-5-5-4 with hyphens, which NormalizeKey strips again.
    /// </summary>
    private string FormatKey(string key) {
        return string.Concat(new object[] {
            key.Substring(0, 5), '-',
            key.Substring(5, 5), '-',
            key.Substring(10, 5), '-',
            key.Substring(15, 5), '-',
            key.Substring(20) });
    }

    /// <summary>
    /// Returns the character's index in the decoded key alphabet, or 0xFFFF when it is absent,
    /// which DecodeKey rejects.
    /// </summary>
    private ushort GetCharValue(char character) {
        for (ushort index = 0; index < Module.DecodeString(string.Empty, 12).Length; index++) {
            if (Module.DecodeString(string.Empty, 12)[index] == character) {
                return index;
            }
        }
        return 0xFFFF;
    }

    /// <summary>
    /// Runs Adler-32, seeded with 0, over the first five key characters and then over the unpacked
    /// bits, and folds the sum to one byte by XORing halves. For example, 0x12345678 gives 0x1234 ^
    /// 0x5678 = 0x444C, then 0x44 ^ 0x4C = 0x08.
    /// </summary>
    private byte ComputeChecksum(string key, byte[] bits) {
        byte[] prefix = new byte[5];
        for (int index = 0; index < prefix.Length; index++) {
            prefix[index] = (byte)key[index];
        }
        uint sum = UpdateAdler32(0, prefix, 5);
        sum = UpdateAdler32(sum, bits, (uint)bits.Length);
        ushort folded = (ushort)(((sum & 0xFFFF0000u) >> 16) ^ (sum & 0xFFFFu));
        return (byte)(((folded & 0xFF00) >> 8) ^ (folded & 0xFF));
    }

    /// <summary>
    /// Validate compares the result with the start of the key.
    /// </summary>
    private string GetEditionPrefix(LicenseEdition value) {
        switch (value) {
            case LicenseEdition.Enterprise:
                return Module.DecodeString(string.Empty, 6);
            case LicenseEdition.Professional:
                return Module.DecodeString(string.Empty, 6);
            case LicenseEdition.Ultimate:
                return Module.DecodeString(string.Empty, 6);
            case LicenseEdition.Standard:
                return Module.DecodeString(string.Empty, 6);
        }
        return Module.DecodeString(string.Empty, 6);
    }

    /// <summary>
    /// Packs each 5-bit character value, high bit first, into consecutive bits by shifting it into
    /// a 16-bit window over bits[byteIndex] and the next byte. Shift 11 fills the top 5 bits of
    /// byte 0, and shift 6 fills the low 3 bits of byte 0 and the top 2 of byte 1. Reading stops
    /// after 90 bits, which is the 18 characters from index 5.
    /// </summary>
    private void DecodeKey(string key, byte[] bits) {
        ushort shift = 11;
        uint byteIndex = 0;
        uint bitCount = 0;
        int charIndex = 5;
        while (byteIndex < bits.Length) {
            if (bitCount >= MaxKeyBits) {
                return;
            }
            ushort value = GetCharValue(key[charIndex++]);
            if (value == 0xFFFF) {
                Throw(LicenseStatus.UnknownError);
            }
            value <<= shift;
            bits[byteIndex] = (byte)(bits[byteIndex] | (byte)((value & 0xFF00) >> 8));
            bits[byteIndex + 1] = (byte)(bits[byteIndex + 1] | (byte)(value & 0xFF));
            // A shift of 8 or more keeps the same window. Otherwise the window advances one byte
            // and the shift grows by 8 - 5 = 3.
            if (shift >= 8) {
                shift -= 5;
            }
            else {
                shift += 3;
                byteIndex++;
            }
            bitCount += BitsPerChar;
        }
    }

    /// <summary>
    /// Reverses DecodeKey: the checksum field is zeroed, computed and stored, then the 90 bits are
    /// read back 5 at a time, high bit first, as alphabet indexes.
    /// </summary>
    private void EncodeKey(byte[] bits) {
        WriteBits(bits, checksumBits, 0);
        WriteBits(bits, checksumBits, ComputeChecksum(licenseKey, bits));
        string encoded = string.Empty;
        for (int group = 0; group < 18; group++) {
            byte value = 0;
            for (byte bit = 0; bit < 5; bit++) {
                int position = group * 5 + bit;
                byte mask = (byte)(1 << (7 - position % 8));
                if ((bits[position / 8] & mask) != 0) {
                    value |= (byte)Math.Pow(2d, 4 - bit);
                }
            }
            encoded = encoded + Module.DecodeString(string.Empty, 18)[value];
        }
        // Keeps the first 5 characters and the last one, so the prefix used by the checksum and
        // the version check stays the same.
        licenseKey = licenseKey.Substring(0, 5) + encoded + licenseKey.Substring(licenseKey.Length - 1, 1);
    }

    private void ResetFields() {
        edition = LicenseEdition.Unspecified;
        versionMajor = 0;
        versionMinor = 0;
        licenseType = (AssemblyLicenseType)0;
        productSeries = 0;
        buildFlags = 0;
        targetPlatform = (AssemblyPlatform)0;
        daysRemaining = 0;
        // Holds this value only until Validate reads the stored date.
        expirationDate = DateTime.Now;
    }

    private void Throw(LicenseStatus status) {
        throw new LicenseException((int)status);
    }

    internal DateTime ExpirationDate {
        get { return expirationDate; }
    }

    /// <summary>
    /// Writes the new date into the key as days since baseDate. A date before baseDate, or one too
    /// far after it for the field, makes WriteBits throw.
    /// </summary>
    internal void SetExpirationDate(DateTime value) {
        expirationDate = value;
        DateTime baseDate = new DateTime(2002, 1, 1);
        byte[] bits = new byte[12];
        DecodeKey(licenseKey, bits);
        WriteBits(bits, expirationBits, (uint)(expirationDate - baseDate).Days);
        EncodeKey(bits);
    }

    internal string FormattedKey {
        get { return FormatKey(licenseKey); }
    }

    /// <summary>
    /// A build-flags byte of 255 counts as unlimited.
    /// </summary>
    internal bool IsUnlimited {
        get { return buildFlags == 255; }
    }

    internal byte BuildFlags {
        get { return buildFlags; }
    }

    internal string LicenseeName {
        get { return licenseeName; }
    }

    internal string LicenseKey {
        get { return licenseKey; }
    }

    internal AssemblyLicenseType LicenseType {
        get { return licenseType; }
    }

    internal byte VersionMajor {
        get { return versionMajor; }
    }

    internal byte VersionMinor {
        get { return versionMinor; }
    }

    internal ushort DaysRemaining {
        get { return daysRemaining; }
    }

    /// <summary>
    /// Re-encodes the key from its current text, so the other fields keep their values.
    /// </summary>
    internal void SetDaysRemaining(ushort value) {
        daysRemaining = value;
        byte[] bits = new byte[12];
        DecodeKey(licenseKey, bits);
        WriteBits(bits, daysRemainingBits, daysRemaining);
        EncodeKey(bits);
    }

    internal AssemblyPlatform TargetPlatform {
        get { return targetPlatform; }
    }

    internal LicenseEdition Edition {
        get { return edition; }
    }

    internal byte ProductSeries {
        get { return productSeries; }
    }

    internal LicenseTier Tier {
        get { return tier; }
    }

    /// <summary>
    /// The provider sets Locked before it saves a key into the license context.
    /// </summary>
    internal void SetTier(LicenseTier value) {
        tier = value;
        byte[] bits = new byte[12];
        DecodeKey(licenseKey, bits);
        WriteBits(bits, tierBits, (uint)(int)tier);
        EncodeKey(bits);
    }

    /// <summary>
    /// Carries a LicenseStatus as an int, which the provider casts back.
    /// </summary>
    internal class LicenseException : QuaneniaSoftware.ComponentModel.ExceptionBase {
        private int errorCode;

        internal LicenseException(int code) {
            errorCode = code;
        }

        internal int ErrorCode {
            get { return errorCode; }
        }
    }

    internal enum LicenseEdition : int {
        Unspecified = 0,
        Standard = 1,
        Professional = 2,
        Enterprise = 3,
        Ultimate = 4,
    }

    internal enum LicenseStatus : int {
        NoError = 0,
        UnknownError = 1,
        InvalidLength = 2,
        InvalidPrefix = 3,
        InvalidChecksum = 4,
        InvalidEdition = 5,
        InvalidDate = 6,
        InvalidPlatform = 7,
        InvalidBuild = 8,
        ExpiringSoon = 20,
        InvalidSignature = 21,
        InvalidKey = 30,
        TrialExpired = 40,
        Expired = 41,
        ExpiredGrace = 42,
    }

    internal enum LicenseTier : int {
        Unset = 0,
        Trial = 1,
        Full = 2,
        Locked = 3,
    }
}
