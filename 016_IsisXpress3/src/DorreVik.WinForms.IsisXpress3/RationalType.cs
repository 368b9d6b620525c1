/*
 * A mutable numerator and denominator pair stored as longs, with no reduction or validation.
 */
namespace DorreVik.WinForms.IsisXpress3
{
	public class RationalType
	{
		private long lclNumerator ;
		private long lclDenominator ;

		/// <summary>
		/// default constructor for Rational type
		/// </summary>
		public RationalType()
		{
			// Both parts start at zero, so Denominator reads 0 until it is set.
			lclNumerator = 0 ;
			lclDenominator = 0 ;
		}

		/// <summary>
		/// construct a rational type 
		/// </summary>
		public RationalType(long numerator, long denominator)
		{
			lclNumerator = numerator ;
			lclDenominator = denominator ;
		}

		public long Numerator
		{
			get
			{
				return lclNumerator ;
			}
			set
			{
				lclNumerator = value ;
			}
		}

		public long Denominator
		{
			get
			{
				return lclDenominator ;
			}
			set
			{
				lclDenominator = value ;
			}
		}

	}
}
