using System;
using System.Globalization;

namespace DorreVik.WinForms.ImagXpress8
{
	// Licensing Property Classes
	//
	// DOCUMENTS UNLOCK() CALLS FOR VARIOUS LICENSES

	// Function Ctor
	
	// Function UnlockControl
	// Function UnlockWeb
	// Function UnlockRuntime
	// Function AddOnLicense

	/// <summary>
	/// Provides methods of acquiring, managing and choosing licenses for the ImagXPress control
	/// </summary>
	public class Licensing
	{
		/// <summary>
		/// These fields are static, so every Licensing instance shares the last error, message and
		/// AddOn behavior.
		/// </summary>
		private static Result _error = Result.Ok;
		private static string _errmsg;
		private static AddOnBehaviorType _behavior = AddOnBehaviorType.ShowEvaluationDialog;

        public Licensing()
        {
        }
        /// <summary>
        /// Calls unlock for a standalone runtime distribution.
        /// </summary>
        /// <param name="code1">First code from license.lic</param>
        /// <param name="code2">Second code from license.lic</param>
        /// <param name="code3">Third code from license.lic</param>
        /// <param name="code4">Fourth code from license.lic</param>
        public static void UnlockControl(
            int code1, 
            int code2, 
            int code3, 
            int code4) 
        {
            // The worker library is loaded before the first native unlock call.
            WorkerImports.LoadWorkerDllFromResource();
			int result = (int)WorkerImports.UnlockControl(
				code1,
				code2,
				code3,
				code4);

			_error = (Result)result;

			// Any nonzero result is reported as ErrorInvalidLicense, and HandleError always throws
			// here. The real native code is kept only in _error.
			if (0 != result) 
			{
                _errmsg = string.Format(CultureInfo.CurrentUICulture, "Invalid License: {0}, {1}, {2}, {3},",
					code1, code2, code3, code4);
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInvalidLicense, _errmsg);
			}
		}
        /// <summary>
        /// Unlocks the licensed ImagXpress COM object when it is placed on your development machine
        /// </summary>
        /// <param name="unlockString">This is included in the Image Web Integration Kit's license.lic file. 
        /// Example: Designer 7.0.00.0321 (UNLOCK-CODE)</param>
		public void UnlockWeb(string unlockString) 
		{
			// A failed unlock throws; the native result stays in the shared _error.
			_error = WorkerImports.IX_WrkrUnlockWeb(unlockString);

			if (Result.Ok != _error) 
			{
                _errmsg = string.Format(CultureInfo.CurrentUICulture,"Invalid License: {0}", unlockString);
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInvalidLicense, _errmsg);
			}
		}
        /// <summary>
        /// Unlocks the runtime or designer distribution of a web development install.
        /// </summary>
        /// <param name="code1">First code from license.lic</param>
        /// <param name="code2">Second code from license.lic</param>
        /// <param name="code3">Third code from license.lic</param>
        /// <param name="code4">Fourth code from license.lic</param>
		public void UnlockRuntime(
			int code1,
			int code2,
			int code3,
			int code4) 
		{
			_error = WorkerImports.IX_WrkrIntegratorKey(
				code1,
				code2,
				code3,
				code4);

			if (Result.Ok != _error) 
			{
                _errmsg = string.Format(CultureInfo.CurrentUICulture,
					"Invalid License: {0}, {1}, {2}, {3},",
					code1, code2, code3, code4);
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInvalidLicense, _errmsg);
			}
		}

		/// <summary>
		/// Specifies the ImagXpress evaluation mode
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.EvaluationMode">
        /// EvaluationMode</seealso>
		/// </summary>
		public EvaluationMode EvaluationMode
		{
			get 
			{
				// Evaluation mode is read from the native side on every access, with no cache.
				return WorkerImports.IX_WrkrGetEvalMode();
			}

			set 
			{
				WorkerImports.IX_WrkrSetEvalMode(value);
			}
		}
        /// <summary>
        /// Specifies the edition of the ImagXpress product being used, 
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.LicenseEditionType">
        /// LicenseEditionType</seealso>
        /// </summary>
        public LicenseEditionType LicenseEditionChoice
        {
            get
            {
                InternalLicenseEditionType internalEdition = WorkerImports.IX_WrkrGetLicenseEdition();
                LicenseEditionType edition = ConvertFromInternalEdition(internalEdition);

                return edition;
            }

            set
            {
                InternalLicenseEditionType internalEdition = ConvertToInternalEdition(value);

                WorkerImports.IX_WrkrSetLicenseEdition(internalEdition);
            }
        }

        /// <summary>
        /// MedXpress and unrecognized native values all map to ImagXpressDocument. Reading
        /// MedXpress and writing it back therefore sets Document.
        /// </summary>
        private LicenseEditionType ConvertFromInternalEdition(InternalLicenseEditionType internalEdition)
        {
            LicenseEditionType edition;

            switch (internalEdition)
            {
                case InternalLicenseEditionType.ImagXpressStandard:
                    edition = LicenseEditionType.ImagXpressStandard;
                    break;

                case InternalLicenseEditionType.ImagXpressView:
                    edition = LicenseEditionType.ImagXpressView;
                    break;

                case InternalLicenseEditionType.ImagXpressPhoto:
                    edition = LicenseEditionType.ImagXpressPhoto;
                    break;

                case InternalLicenseEditionType.MedXpress:
                case InternalLicenseEditionType.ImagXpressDocument:
                default:
                    edition = LicenseEditionType.ImagXpressDocument;
                    break;
            }

            return edition;
        }

        /// <summary>
        /// Unrecognized values are written as ImagXpressDocument.
        /// </summary>
        private InternalLicenseEditionType ConvertToInternalEdition(LicenseEditionType edition)
        {
            InternalLicenseEditionType internalEdition;

            switch (edition)
            {
                case LicenseEditionType.ImagXpressStandard:
                    internalEdition = InternalLicenseEditionType.ImagXpressStandard;
                    break;

                case LicenseEditionType.ImagXpressView:
                    internalEdition = InternalLicenseEditionType.ImagXpressView;
                    break;

                case LicenseEditionType.ImagXpressPhoto:
                    internalEdition = InternalLicenseEditionType.ImagXpressPhoto;
                    break;

                default:
                    internalEdition = InternalLicenseEditionType.ImagXpressDocument;
                    break;
            }

            return internalEdition;
        }

		/// <summary>
		/// Specifies whether or not ImagXpress will bypass the license key and display the AddOn evaluation dialog
        /// Default is ShowEvaluationDialog
        /// <seealso cref="DorreVik.WinForms.ImagXpress8.AddOnBehaviorType">
        /// AddOnBehaviorType</seealso>
		/// </summary>
		public AddOnBehaviorType AddOnBehavior
		{
			get 
			{
				return _behavior;
			}

			// The getter returns the cached field, never the native value. The field is updated
			// before the native call, so it reflects the last assignment even if that call fails.
			set 
			{
				_behavior = value;
				WorkerImports.IX_WrkrSetAddOnBehavior(_behavior);
			}
		}
        /// <summary>
        /// Calls unlock for an AddOn
        /// </summary>
        /// <param name="UnlockAddOn">AddOn String from License.lic file</param>
		public void AddOnLicense(string UnlockAddOn) 
		{
			_error = WorkerImports.IX_WrkrAddOnLicense(UnlockAddOn);

			if (Result.Ok != _error) 
			{
                _errmsg = string.Format(CultureInfo.CurrentUICulture,
					"Invalid License: {0}", UnlockAddOn);
				ErrorHandler.HandleError(typeof(ImagXpress), Result.ErrorInvalidLicense, _errmsg);
			}
		}
	}
}
