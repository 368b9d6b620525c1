/*
 * Keeps ImagXpress licensing settings in static fields and applies them to each ImagXpress
 * instance passed to EnableImagXpressLicense. Callers set the four unlock codes, evaluation mode,
 * edition and add-on strings first. The first call with all four codes nonzero unlocks the control
 * once for the process. After that, every call applies the runtime unlock, add-ons and edition to
 * that instance's License. Library exceptions are rethrown wrapped, with the original kept as
 * InnerException.
 */
using System;
using System.ComponentModel;
using System.Security;
using System.Collections.Generic;
using DorreVik.WinForms.ImagXpress8;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary>
    /// All members are static and the constructor is private, so every caller in the process shares
    /// one set of settings.
    /// </summary>
    public sealed class ImagXpressLicenseSingleton
    {
        /// <summary>
        /// Starts at DistributionWarning and is copied onto each instance's License.EvaluationMode
        /// on every call, so a change only affects instances licensed afterwards.
        /// </summary>
        private static EvaluationMode evalMode = DorreVik.WinForms.ImagXpress8.EvaluationMode.DistributionWarning;
        /// <summary>
        /// Values build up here without de-duplication and are never removed, and each one is
        /// passed to every instance licensed later.
        /// </summary>
        private static List<string> AddOnLicenses = new List<string>();

        private ImagXpressLicenseSingleton()
        {
        }

        /// <summary>
        /// Zero means unset: if any of the four codes is zero, neither the control unlock nor the
        /// runtime unlock is attempted.
        /// </summary>
        private static int unlockCode1 = 0;
        public static int UnlockCode1
        {
            get { return unlockCode1; }
            set { unlockCode1 = value; }
        }

        private static int unlockCode2 = 0;
        public static int UnlockCode2
        {
            get { return unlockCode2; }
            set { unlockCode2 = value; }
        }

        private static int unlockCode3 = 0;
        public static int UnlockCode3
        { 
            get { return unlockCode3; }
            set { unlockCode3 = value; }
        }

        private static int unlockCode4 = 0;
        public static int UnlockCode4
        {
            get { return unlockCode4; }
            set { unlockCode4 = value; }
        }

        public static EvaluationMode EvaluationMode
        {
            get { return evalMode; }
            set { evalMode = value; }
        }
        
        /// <summary>
        /// With Default, the instance keeps its own edition; after the first licensing call this
        /// field is overwritten with the edition the instance reports.
        /// </summary>
        private static LicenseChoice licEdition = LicenseChoice.Default;
        public static LicenseChoice LicenseEdition
        {
            get { return licEdition; }
            set { licEdition = value; }
        }

        /// <summary>
        /// Only affects instances licensed after this call; adding the same value twice stores it
        /// twice.
        /// </summary>
        public static void AddOnLicense(string addOnLicenseValue)
        {
            AddOnLicenses.Add(addOnLicenseValue);
        }

        /// <summary>
        /// Set only after Licensing.UnlockControl returns without throwing, so a failed unlock or a
        /// missing code leaves it false and the next licensing call tries again.
        /// </summary>
        private static Boolean controlEnabled = false;
        private static void EnableImagXpressControl()
        {
            if (controlEnabled == false)
            {
                if ((unlockCode1 != 0) && (unlockCode2 != 0) && (unlockCode3 != 0) && (unlockCode4 != 0))
                { 
                    try
                    {
                        Licensing.UnlockControl(unlockCode1, unlockCode2, unlockCode3, unlockCode4);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.IcmException icm)
                    {
                        throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icm);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.ImageXException ix)
                    {
                        throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ix);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.ImageXViewException ixv)
                    {
                        throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixv);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.InternetException ie)
                    {
                        throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ie);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.ProcessorException pie)
                    {
                        throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", pie);
                    }
                    catch (DorreVik.WinForms.ImagXpress8.ImagXpressException imx)
                    {
                        throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", imx);
                    }
                    controlEnabled = true;
                }
            }
        }

        /// <summary>
        /// Applies the shared settings in a fixed order: one-time control unlock, evaluation mode,
        /// runtime unlock, owner add-on behavior, add-on licenses, edition, and finally reads the
        /// edition back into licEdition.
        /// </summary>
        internal static void EnableImagXpressLicense(ImagXpress ix)
        {
            try
            {
                if (controlEnabled == false)
                    EnableImagXpressControl();

                ix.License.EvaluationMode = evalMode;

                // The all-nonzero check is repeated because the control unlock may have been
                // skipped; the runtime unlock is per instance and runs on every call.
                if ((unlockCode1 != 0) && (unlockCode2 != 0) && (unlockCode3 != 0) && (unlockCode4 != 0))
                    ix.License.UnlockRuntime(unlockCode1, unlockCode2, unlockCode3, unlockCode4);

                ix.License.AddOnBehavior = AddOnBehaviorType.OwnerBehavior;

                if (AddOnLicenses.Count > 0)
                {
                    foreach (string av in AddOnLicenses)
                    {
                        ix.License.AddOnLicense(av);
                    }
                }

                // Maps the wrapper's choice onto the library's edition type; any value outside the
                // four named choices, such as (LicenseChoice)7, falls through to Standard.
                if (licEdition != LicenseChoice.Default)
                {
                    switch (licEdition)
                    {
                        case LicenseChoice.ImagXpressView:
                            ix.License.LicenseEditionChoice = LicenseEditionType.View;
                            break;
                        case LicenseChoice.ImagXpressDocument:
                            ix.License.LicenseEditionChoice = LicenseEditionType.Document;
                            break;
                        case LicenseChoice.ImagXpressPhoto:
                            ix.License.LicenseEditionChoice = LicenseEditionType.Photo;
                            break;
                        case LicenseChoice.ImagXpressStandard:
                        default:
                            ix.License.LicenseEditionChoice = LicenseEditionType.Standard;
                            break;
                    }
                }

                // Reads back the edition the instance ended up with. For example, with licEdition
                // at Default and the instance reporting View, licEdition becomes ImagXpressView
                // and later calls set View explicitly. An edition outside these four cases leaves
                // licEdition unchanged.
                switch (ix.License.LicenseEditionChoice)
                {
                    case LicenseEditionType.Standard:
                        licEdition = LicenseChoice.ImagXpressStandard;
                        break;
                    case LicenseEditionType.View:
                        licEdition = LicenseChoice.ImagXpressView;
                        break;
                    case LicenseEditionType.Document:
                        licEdition = LicenseChoice.ImagXpressDocument;
                        break;
                    case LicenseEditionType.Photo:
                        licEdition = LicenseChoice.ImagXpressPhoto;
                        break;
                }
            }
            catch (DorreVik.WinForms.ImagXpress8.IcmException icm)
            {
                // The original exception is kept as InnerException; the message does not say which
                // step failed.
                throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icm);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImageXException ix2)
            {
                throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ix2);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImageXViewException ixv)
            {
                throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixv);
            }
            catch (DorreVik.WinForms.ImagXpress8.InternetException ie)
            {
                throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ie);
            }
            catch (DorreVik.WinForms.ImagXpress8.ProcessorException pie)
            {
                throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", pie);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImagXpressException imx)
            {
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", imx);
            }
        }
    }
}
