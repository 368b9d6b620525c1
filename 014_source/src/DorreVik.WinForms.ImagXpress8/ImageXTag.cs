namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Collections;

	/// <summary>
	/// One TIFF or EXIF tag of an image: its number, type and values. The values are held as the bytes of the
	/// tag (little-endian); rationals count as two elements each (numerator, denominator).
	/// </summary>
	public class ImageXTag
	{
		private int _number;
		private TagTypes _type;
		private int _count;
		private byte[] _data;

		/// <summary>
		/// Creates an empty tag of type Undefined.
		/// </summary>
		public ImageXTag()
		{
			_type = TagTypes.Undefined;
			_data = new byte[0];
		}

		/// <summary>
		/// Creates a tag from the bytes of its values; a count of 0 is worked out from the bytes.
		/// </summary>
		public ImageXTag(int number, int count, byte[] data, TagTypes type)
		{
			_number = number;
			_type = type;
			// The array is cloned, so later changes to the caller's array do not alter the tag. A
			// null array throws here.
			_data = (byte[])data.Clone();
			// A count of 0 means the count is worked out from the bytes. For example, 12 bytes of
			// Short give 6 values, and 16 bytes of Rational give 4, which is two fractions,
			// because numerator and denominator count separately.
			_count = count > 0 ? count : _data.Length / ElementSize(type);
		}

		/// <summary>The tag number.</summary>
		public int TagNumber
		{
			get { return _number; }
			set { _number = value; }
		}

		/// <summary>The type of the tag's values.</summary>
		public TagTypes TagType
		{
			get { return _type; }
			set { _type = value; }
		}

		/// <summary>The number of values.</summary>
		public int TagElementsCount
		{
			get { return _count; }
		}

		internal byte[] Data
		{
			get { return _data; }
		}

		/// <summary>
		/// Stored bytes per element. Rational and Srational are 4 because each half counts as its
		/// own element. Byte, Ascii, Undefined and any other type count as 1.
		/// </summary>
		internal static int ElementSize(TagTypes type)
		{
			switch (type)
			{
				case TagTypes.Short:
				case TagTypes.Sshort:
					return 2;
				case TagTypes.Long:
				case TagTypes.Slong:
				case TagTypes.Rational:
				case TagTypes.Srational:
				case TagTypes.Float:
					return 4;
				case TagTypes.Double:
					return 8;
				default:
					return 1;
			}
		}

		/// <summary>
		/// The count becomes values.Length, and the old data is replaced, not appended to. Each
		/// value takes exactly size bytes.
		/// </summary>
		private void SetValues(Array values, int size)
		{
			_count = values.Length;
			_data = new byte[_count * size];
			for (int i = 0; i < _count; i++)
			{
				byte[] bytes;
				object value = values.GetValue(i);
				if (value is float)
					bytes = BitConverter.GetBytes((float)value);
				else if (value is double)
					bytes = BitConverter.GetBytes((double)value);
				else
					bytes = BitConverter.GetBytes(Convert.ToInt64(value));
				// Only the first size bytes of each BitConverter result are kept. On a
				// little-endian machine, 70000 (0x11170) written as a 2-byte value keeps 0x1170
				// and reads back as 4464.
				Array.Copy(bytes, 0, _data, i * size, size);
			}
		}

		/// <summary>
		/// index counts elements, not bytes. Size 1 reads _data[index], size 2 reads at index*2,
		/// and any other size reads 4 bytes at index*4. signed chooses sign extension: the byte
		/// 0xFF reads as 255 unsigned and as -1 signed.
		/// </summary>
		private long GetValue(int index, int size, bool signed)
		{
			switch (size)
			{
				case 1:
					return signed ? (long)(sbyte)_data[index] : _data[index];
				case 2:
					return signed ? (long)BitConverter.ToInt16(_data, index * 2) : BitConverter.ToUInt16(_data, index * 2);
				default:
					return signed ? (long)BitConverter.ToInt32(_data, index * 4) : BitConverter.ToUInt32(_data, index * 4);
			}
		}

		/// <summary>Sets BYTE, ASCII or UNDEFINED values.</summary>
		public void SetTagBytes(byte[] values) { _data = (byte[])values.Clone(); _count = values.Length; }

		/// <summary>Sets SHORT values.</summary>
		public void SetTagUInt16(int[] values) { SetValues(values, 2); }

		/// <summary>Sets LONG values.</summary>
		public void SetTagUInt32(long[] values) { SetValues(values, 4); }

		/// <summary>Sets RATIONAL values: numerator, denominator, numerator...</summary>
		public void SetTagRational(long[] values) { SetValues(values, 4); }

		/// <summary>Sets SBYTE values.</summary>
		public void SetTagSBytes(short[] values) { SetValues(values, 1); }

		/// <summary>Sets SSHORT values.</summary>
		public void SetTagInt16(short[] values) { SetValues(values, 2); }

		/// <summary>Sets SLONG values.</summary>
		public void SetTagInt32(int[] values) { SetValues(values, 4); }

		/// <summary>Sets SRATIONAL values: numerator, denominator, numerator...</summary>
		public void SetTagSRational(int[] values) { SetValues(values, 4); }

		/// <summary>Sets FLOAT values.</summary>
		public void SetTagFloat(float[] values) { SetValues(values, 4); }

		/// <summary>Sets DOUBLE values.</summary>
		public void SetTagDouble(double[] values) { SetValues(values, 8); }

		/// <summary>Gets BYTE, ASCII or UNDEFINED values.</summary>
		public byte[] GetTagBytes() { return (byte[])_data.Clone(); }

		/// <summary>Gets SHORT values.</summary>
		public int[] GetTagUInt16()
		{
			// Returned as int rather than ushort because the assembly is marked CLS compliant. The
			// loop runs to _count, not to _data.Length, so a count larger than the data makes
			// BitConverter throw.
			int[] values = new int[_count];
			for (int i = 0; i < _count; i++)
				values[i] = (int)GetValue(i, 2, false);
			return values;
		}

		/// <summary>Gets LONG values.</summary>
		public long[] GetTagUInt32()
		{
			long[] values = new long[_count];
			for (int i = 0; i < _count; i++)
				values[i] = GetValue(i, 4, false);
			return values;
		}

		/// <summary>Gets RATIONAL values: numerator, denominator, numerator...</summary>
		public long[] GetTagRational() { return GetTagUInt32(); }

		/// <summary>Gets SBYTE values.</summary>
		public short[] GetTagSBytes()
		{
			// SBYTE values come back as short, because sbyte is not CLS compliant. Each value in
			// -128..127 fits.
			short[] values = new short[_count];
			for (int i = 0; i < _count; i++)
				values[i] = (short)GetValue(i, 1, true);
			return values;
		}

		/// <summary>Gets SSHORT values.</summary>
		public short[] GetTagInt16()
		{
			short[] values = new short[_count];
			for (int i = 0; i < _count; i++)
				values[i] = (short)GetValue(i, 2, true);
			return values;
		}

		/// <summary>Gets SLONG values.</summary>
		public int[] GetTagInt32()
		{
			int[] values = new int[_count];
			for (int i = 0; i < _count; i++)
				values[i] = (int)GetValue(i, 4, true);
			return values;
		}

		/// <summary>Gets SRATIONAL values: numerator, denominator, numerator...</summary>
		public int[] GetTagSRational() { return GetTagInt32(); }

		/// <summary>Gets FLOAT values.</summary>
		public float[] GetTagFloat()
		{
			// Float values are 4 bytes apart; the bytes are reinterpreted, not converted from
			// integers.
			float[] values = new float[_count];
			for (int i = 0; i < _count; i++)
				values[i] = BitConverter.ToSingle(_data, i * 4);
			return values;
		}

		/// <summary>Gets DOUBLE values.</summary>
		public double[] GetTagDouble()
		{
			// Double values are 8 bytes apart.
			double[] values = new double[_count];
			for (int i = 0; i < _count; i++)
				values[i] = BitConverter.ToDouble(_data, i * 8);
			return values;
		}
	}

	/// <summary>
	/// The tags of an image.
	/// </summary>
	public class ImageXTagCollection : CollectionBase
	{
		/// <summary>Adds a tag.</summary>
		public int Add(ImageXTag tag) { return List.Add(tag); }
	}
}
