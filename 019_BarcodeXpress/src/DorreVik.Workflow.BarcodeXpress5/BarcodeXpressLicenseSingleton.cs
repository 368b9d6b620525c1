using System;

using DorreVik.WinForms.BarcodeXpress5;

namespace DorreVik.Workflow.BarcodeXpress5
{
	/// <summary>
	/// Holds the Barcode Xpress licensing values that the <see cref="BarcodeXpressLicense"/> activity sets,
	/// shared by all barcode activities.
	/// </summary>
	public sealed class BarcodeXpressLicenseSingleton
	{
		/// <summary>
		/// Never instantiated. All state is static, so every barcode activity in the application
		/// domain reads and writes the same values.
		/// </summary>
		private BarcodeXpressLicenseSingleton()
		{
		}

		/// <summary>
		/// Zero means not set. A zero in any of the four codes skips unlocking.
		/// </summary>
		private static int unlockCode1;

		/// <summary>
		/// Gets or sets Barcode Xpress unlock code #1.
		/// </summary>
		public static int UnlockCode1
		{
			get { return unlockCode1; }
			set { unlockCode1 = value; }
		}

		private static int unlockCode2;

		/// <summary>
		/// Gets or sets Barcode Xpress unlock code #2.
		/// </summary>
		public static int UnlockCode2
		{
			get { return unlockCode2; }
			set { unlockCode2 = value; }
		}

		private static int unlockCode3;

		/// <summary>
		/// Gets or sets Barcode Xpress unlock code #3.
		/// </summary>
		public static int UnlockCode3
		{
			get { return unlockCode3; }
			set { unlockCode3 = value; }
		}

		private static int unlockCode4;

		/// <summary>
		/// Gets or sets Barcode Xpress unlock code #4.
		/// </summary>
		public static int UnlockCode4
		{
			get { return unlockCode4; }
			set { unlockCode4 = value; }
		}

		private static EvaluationChoice evaluationMode = EvaluationChoice.Watermark;

		/// <summary>
		/// Gets or sets the way in which the component is limited in evaluation mode.
		/// </summary>
		public static EvaluationChoice EvaluationMode
		{
			get { return evaluationMode; }
			set { evaluationMode = value; }
		}

		/// <summary>
		/// Default leaves the component's own edition in place.
		/// </summary>
		private static LicenseChoice licEdition = LicenseChoice.Default;

		/// <summary>
		/// Gets or sets the licence edition of the component.
		/// </summary>
		public static LicenseChoice LicenseEdition
		{
			get { return licEdition; }
			set { licEdition = value; }
		}

		/// <summary>
		/// Passes the licensing values to a barcode component: its evaluation mode, the unlock codes when all four
		/// are set, and the licence edition, which is read back.
		/// </summary>
		/// <param name="barcode">The barcode component an activity is about to use.</param>
		internal static void EnableLicense(BarcodeXpress barcode)
		{
			try
			{
				// Set before unlocking, so the component has an evaluation mode even when
				// unlocking is skipped.
				barcode.Licensing.EvaluationMode = evaluationMode;

				// All four codes must be non-zero. If one is missing, UnlockRuntime is never
				// called, not even with the other three.
				if ((unlockCode1 != 0) && (unlockCode2 != 0) && (unlockCode3 != 0) && (unlockCode4 != 0))
				{
					barcode.Licensing.UnlockRuntime(unlockCode1, unlockCode2, unlockCode3, unlockCode4);
				}

				if (licEdition != LicenseChoice.Default)
				{
					barcode.Licensing.LicenseEdition = licEdition;
				}
				// The edition the component reports is read back into the shared field. After the
				// first call, a non-Default edition is then pushed to every later component.
				licEdition = barcode.Licensing.LicenseEdition;
			}
			catch (Exception ex)
			{
				// A component failure during licensing names no single property, so no parameter
				// name is passed.
				throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null);
			}
		}
	}
}
