/*
 * Holds a numerator and denominator as two 64-bit values with no reduction or zero check. The
 * parameterless constructor sets both to zero.
 */
namespace DorreVik.WinForms.IsisXpress2
{
	public class RationalType
	{
		private long lclNumerator;
		private long lclDenominator;

		public RationalType()
		{
			lclNumerator = 0;
			lclDenominator = 0;
		}

		public RationalType(long numerator, long denominator)
		{
			lclNumerator = numerator;
			lclDenominator = denominator;
		}

		public long Numerator
		{
			get
			{
				return lclNumerator;
			}
			set
			{
				lclNumerator = value;
			}
		}

		public long Denominator
		{
			get
			{
				return lclDenominator;
			}
			set
			{
				lclDenominator = value;
			}
		}
	}
}
