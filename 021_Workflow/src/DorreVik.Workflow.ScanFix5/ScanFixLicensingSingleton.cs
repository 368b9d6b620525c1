using System.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using SFX = DorreVik.WinForms.ScanFix5;

namespace DorreVik.Workflow.ScanFix5
{
	/// <summary>
	/// Holds the ScanFix licensing values shared by all activities.
	/// </summary>
	public sealed class ScanFixLicensingSingleton
	{
		#region Constructors
		private ScanFixLicensingSingleton()
		{
		}
		#endregion

		#region Properties

		#region UnlockCode1 property
		private static int unlockCode1;

		/// <summary>
		/// Gets or sets the value that enables the installed edition of ScanFix for a SiteServer environment (set to 0 for Workstation environment).
		/// </summary>
		public static int UnlockCode1
		{
			get { return unlockCode1; }
			set { unlockCode1 = value; }
		}
		#endregion

		#region UnlockCode2 property
		private static int unlockCode2;

		/// <summary>
		/// Gets or sets the value that enables edition in distributed deployment.
		/// </summary>
		public static int UnlockCode2
		{
			get { return unlockCode2; }
			set { unlockCode2 = value; }
		}
		#endregion

		#region UnlockCode3 property
		private static int unlockCode3;

		/// <summary>
		/// Gets or sets the value that enables edition with imaging media kit.
		/// </summary>
		public static int UnlockCode3
		{
			get { return unlockCode3; }
			set { unlockCode3 = value; }
		}
		#endregion

		#region UnlockCode4 property
		private static int unlockCode4;

		/// <summary>
		/// Gets or sets the value that enables the installed edition of ScanFix for a web server environment (set to 0 for desktop environment).
		/// </summary>
		public static int UnlockCode4
		{
			get { return unlockCode4; }
			set { unlockCode4 = value; }
		}
		#endregion

		#region EvaluationMode property
		private static EvaluationChoice evaluationMode = EvaluationChoice.Watermark;

		/// <summary>
		/// Gets or sets the flag that sets ScanFix behavior in evaluation mode.
		/// </summary>
		public static EvaluationChoice EvaluationMode
		{
			get { return evaluationMode; }
			set { evaluationMode = value; }
		}
		#endregion

		#region LicenseEdition property
		private static LicenseChoice licEdition;

		/// <summary>
		/// Gets or sets the flag to indicate which version of ScanFix 5 to use for applications being developed. Development (default) allows changes while designing application; Runtime flag displays licensing dialog box.
		/// </summary>
		public static LicenseChoice LicenseEdition
		{
			get { return licEdition; }
			set { licEdition = value; }
		}
		#endregion

		#endregion
		/// <summary>
		/// Set only after UnlockControl returns, so a failed or skipped unlock is tried again on
		/// the next call. Being static, it holds once per AppDomain.
		/// </summary>
		private static bool controlEnabled;
		
		/// <summary>
		/// Unlocks the ScanFix control once, when all four unlock codes are set.
		/// </summary>
		/// <remarks>
		///   If applicable, ScanFix ErrorLevelException in method.
		/// </remarks>
		private static void EnableScanFixControl()
		{
			if (!controlEnabled)
			{
				// A code of 0 counts as not set. While any code is 0, neither UnlockControl nor
				// UnlockRuntime is called.
				if ((UnlockCode1 != 0) && (UnlockCode2 != 0) && (UnlockCode3 != 0) && (UnlockCode4 != 0))
				{
					try
					{
						SFX.License.UnlockControl(UnlockCode1,UnlockCode2,UnlockCode3,UnlockCode4);

					}
					catch (SFX.ScanFixUnsupportedImageException ex)
					{
						// The wrapped exceptions are this assembly's types, so the catch blocks of
						// EnableScanFixLicense let them through without wrapping them again.
						throw new ScanFixUnsupportedImageException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
					}
					catch (SFX.ScanFixException ex)
					{
						throw new ScanFixException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
					}

					controlEnabled = true;
				}
			}
		}
		

		/// <summary>
		/// Enable the ScanFix license for the control, set and obtain the retrieved values for unlock codes and licensing
		/// </summary>
		/// <param name="scanFix" type="DorreVik.WinForms.ScanFix5.ScanFix">
		///    <para>
		///       Instance of <see cref="DorreVik.WinForms.ScanFix5.ScanFix" />. 
		///    </para>
		/// </param>
		/// <remarks>
		///   If applicable, ScanFix ErrorLevelException in method.
		/// </remarks>
		public static void EnableScanFixLicense(SFX.ScanFix scanFix)
		{
			try
			{
				if (!controlEnabled)
				{
					EnableScanFixControl();
				}

				
				// The enum casts convert by numeric value, so the members of both EvaluationChoice
				// types, and of both LicenseChoice types, must keep the same numbers.
				scanFix.License.EvaluationMode = (SFX.EvaluationChoice)evaluationMode;

				if ((UnlockCode1 != 0) && (UnlockCode2 != 0) && (UnlockCode3 != 0) && (UnlockCode4 != 0))
				{
					// Unlike UnlockControl, this runs on every instance each time a license is
					// enabled.
					scanFix.License.UnlockRuntime(UnlockCode1, UnlockCode2, UnlockCode3, UnlockCode4);
				}

				// An edition of 0 leaves the instance's own edition in place. The edition is then
				// read back, so after the first call the field holds the component's edition and
				// is set on later instances when it is non-zero.
				if (licEdition != 0)
				{
					scanFix.License.LicenseEdition = (SFX.LicenseChoice)licEdition;
				}
				licEdition = (LicenseChoice)scanFix.License.LicenseEdition;
			}
			catch (SFX.ScanFixUnsupportedImageException ex)
			{
				throw new ScanFixUnsupportedImageException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}
			catch (SFX.ScanFixException ex)
			{
				throw new ScanFixException("An error occurred in DorreVik.Workflow.ScanFix5 - See InnerException for additional information.", ex);
			}
		}
	}
}
