/*
 * Serves as the base activity for operations on one input image. Execute casts InputImage to a
 * Bitmap and wraps it in an ImageX, then enables the license on a new ImagXpress instance. Next it
 * copies every GDI+ property item of the image into ImageX tags and passes the ImageX to the
 * virtual DoImagXpressOperation, whose status becomes the activity's result. The base version of
 * that hook does nothing and returns Closed, so subclasses supply the actual work. Exceptions of
 * the listed ImagXpress types are rethrown as the same type with a common message and the original
 * as InnerException. Compensation does nothing and closes at once. A validator requires InputImage
 * to have a value or a binding.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using DorreVik.WinForms.ImagXpress8;
using Image = System.Drawing.Image;

namespace DorreVik.Workflow.ImagXpress8
{
    /// <summary> 
    /// Summary description for ImagXpressInActivity.
    /// </summary>
    [Description("Base class for ImagXpress activity that has InputImage propery")]
    [ToolboxBitmap(typeof(ImagXpressInActivity),"ImagXpress.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
    [ActivityValidator(typeof(ImagXpressInActivityValidator))]
    [Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))]
    public class ImagXpressInActivity : Activity, ICompensatableActivity
    {
        public ImagXpressInActivity()
        {
            InitializeComponent();
        }

        #region Dependency Properties
        /// <summary>
        /// Holds a System.Drawing.Image, whether set directly or through a binding. Execute later
        /// treats it as a Bitmap.
        /// </summary>
        public static readonly DependencyProperty InputImageProperty = DependencyProperty.Register("InputImage", typeof(Image), typeof(ImagXpressInActivity));

        [Description("The source image for the processing operation.")]
        [Category("Images")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue((string)null)]
        public Image InputImage
        {
            get
            {
                return (Image)GetValue(InputImageProperty);
            }
            set
            {
                SetValue(InputImageProperty, value);
            }
        }

        #endregion Dependency Properties

        #region Activity results

        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            // Used only if DoImagXpressOperation returns normally. Any caught exception leaves
            // Execute by rethrowing instead.
            ActivityExecutionStatus exStatus = ActivityExecutionStatus.Closed;
            try
            {
                // An InputImage that is not a Bitmap fails at this cast with InvalidCastException,
                // which none of the handlers below catch. The using block disposes ix as soon as
                // DoImagXpressOperation returns, so an override must finish with the ImageX inside
                // that call.
                using (ImageX ix = ImageX.FromBitmap((System.Drawing.Bitmap)InputImage))
                {
                    ImagXpress imagX = new ImagXpress();
                    // The license is enabled before any tag copying or subclass processing touches
                    // the ImageX.
                    ImagXpressLicenseSingleton.EnableImagXpressLicense(imagX);

                    //move provenance metadata from .NET image asset to ImageX tags
                    XferMetadataToImageX(ix, InputImage);
                    // The subclass result, Closed in the base, becomes the activity's execution
                    // status.
                    exStatus = DoImagXpressOperation(ix);
                }
            }
            catch(DorreVik.WinForms.ImagXpress8.IcmException icmex)
            {
                // Each handler creates a new exception of the same type as the one it caught and
                // keeps the original as InnerException. Callers can still catch by type, and the
                // library's own message and stack stay reachable.
                throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icmex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXException ixex)
            {
                throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXViewException vex)
            {
                throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", vex);
            }
            catch(DorreVik.WinForms.ImagXpress8.InternetException iex)
            {
                throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", iex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ProcessorException pex)
            {
                throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", pex);
            }
            catch(DorreVik.WinForms.ImagXpress8.ImagXpressException nex)
            {
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", nex);
            }
            return exStatus;
        }

        /// <summary>
        /// Rebuilds the ImageX tag set from the image's GDI+ property items. Each item keeps its
        /// numeric id, and its raw Value bytes are decoded into a typed array chosen by pi.Type.
        /// Multi-byte values are read low byte first. Types not in the switch are stored as
        /// undefined raw bytes.
        /// </summary>
        private static void XferMetadataToImageX(ImageX ix, Image img)
        {
            var itc = new ImageXTagCollection();
            // Assigning a fresh collection first drops any tags the ImageX already had, so
            // afterwards it carries only the image's property items.
            ix.Tags = itc;
            // An image without metadata gives an empty array, so the loop adds nothing and ix
            // keeps an empty tag collection.
            var pia = img.PropertyItems;
            foreach (var pi in pia)
            {
                // some types don't have constructors
                //
                var itPI = new ImageXTag();
                // Set on the default-built tag. The ASCII branch replaces the whole object and
                // passes pi.Id to the constructor instead.
                itPI.TagNumber = pi.Id;
                switch (pi.Type)
                {
                    case (int) TagTypes.Byte:
                        itPI.TagType = TagTypes.Byte;
                        itPI.SetTagBytes(pi.Value);
                        break;
                    case (int) TagTypes.ASCII:
                        // This branch builds a new tag through the constructor and drops the
                        // object created above, so TagNumber and TagType come from these
                        // arguments.
                        itPI = new ImageXTag(pi.Id, 0, pi.Value, TagTypes.ASCII);
                        break;
                    case (int) TagTypes.WChar:
                        itPI.TagType = TagTypes.WChar;
                        // Two bytes per value, so the array length is Len/2. For example, Len 4
                        // with bytes 34 12 78 56 gives 0x1234 and 0x5678.
                        int[] wc = new int[pi.Len/2];
                        int wcIndex = 0;
                        for (int j = 0; j < pi.Len; j += 2)
                        {
                            // The high byte sits at j+1 and is shifted left 8 bits before the low
                            // byte at j is added. This is little-endian order: 0x12 << 8 + 0x34 =
                            // 0x1234.
                            int n = (int) pi.Value[j + 1];
                            n = n << 8;
                            n = n + pi.Value[j];
                            wc[wcIndex] = n;
                            wcIndex++;
                        }
                        itPI.SetTagUInt16(wc);
                        break;
                    case (int) TagTypes.DWord:
                        itPI.TagType = TagTypes.DWord;
                        // Four bytes per value are combined in Int64, so values above int.MaxValue
                        // stay positive. The bytes 01 00 00 80 give 0x80000001 = 2147483649.
                        Int64[] dw = new Int64[pi.Len/4];
                        int dwIndex = 0;
                        for (int j = 0; j < pi.Len; j += 4)
                        {
                            Int64 n = (Int64) pi.Value[j + 3];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j + 2];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j + 1];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j];
                            dw[dwIndex] = n;
                            dwIndex++;
                        }
                        itPI.SetTagUInt32(dw);
                        break;
                    case (int) TagTypes.Rational:
                        itPI.TagType = TagTypes.Rational;
                        // A rational is a numerator followed by a denominator, each stored in 4
                        // bytes. An 8-byte item with bytes 48 00 00 00 01 00 00 00 decodes to the
                        // two entries 72 and 1.
                        Int64[] lng = new Int64[pi.Len/4];
                        int lngIndex = 0;
                        for (int j = 0; j < pi.Len; j += 4)
                        {
                            Int64 n = (Int64) pi.Value[j + 3];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j + 2];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j + 1];
                            n = n << 8;
                            n = n + (Int64) pi.Value[j];
                            lng[lngIndex] = n;
                            lngIndex++;
                        }
                        itPI.SetTagRational(lng);
                        break;
                    case (int) TagTypes.SByte:
                        itPI.TagType = TagTypes.SByte;
                        short[] sa = new short[pi.Len];
                        int ix1 = 0;
                        for (int j = 0; j < pi.Len; j++)
                        {
                            // Widening a byte to short keeps its unsigned value, so 0xFF becomes
                            // 255 here.
                            sa[ix1] = (short) pi.Value[j];
                            ix1++;
                        }
                        itPI.SetTagSBytes(sa);
                        break;
                    case (int) TagTypes.Undefined:
                        itPI.TagType = TagTypes.Undefined;
                        itPI.SetTagBytes(pi.Value);
                        break;
                    case (int) TagTypes.SWChar:
                        itPI.TagType = TagTypes.SWChar;
                        short[] si = new short[pi.Len/2];
                        int ix2 = 0;
                        for (int j = 0; j < pi.Len; j += 2)
                        {
                            // BitConverter reads in the machine's byte order. On little-endian
                            // hardware this matches the manual shift-and-add decoding used above.
                            si[ix2] = System.BitConverter.ToInt16(pi.Value, j);
                            ix2++;
                        }
                        itPI.SetTagInt16(si);
                        break;
                    case (int) TagTypes.SDWord:
                        itPI.TagType = TagTypes.SDWord;
                        int[] sdi = new int[pi.Len/4];
                        int ix3 = 0;
                        for (int j = 0; j < pi.Len; j += 4)
                        {
                            sdi[ix3] = System.BitConverter.ToInt32(pi.Value, j);
                            ix3++;
                        }
                        itPI.SetTagInt32(sdi);
                        break;
                    case (int) TagTypes.SRational:
                        itPI.TagType = TagTypes.SRational;
                        // A signed rational is decoded as consecutive 4-byte ints, so numerator
                        // and denominator are separate array entries, just as in the unsigned
                        // case.
                        int[] sr = new int[pi.Len/4];
                        int ix4 = 0;
                        for (int j = 0; j < pi.Len; j += 4)
                        {
                            sr[ix4] = System.BitConverter.ToInt32(pi.Value, j);
                            ix4++;
                        }
                        itPI.SetTagSRational(sr);
                        break;
                    case (int) TagTypes.Float:
                        itPI.TagType = TagTypes.Float;
                        float[] flo = new float[pi.Len/4];
                        int ix5 = 0;
                        for (int j = 0; j < pi.Len; j += 4)
                        {
                            flo[ix5] = System.BitConverter.ToSingle(pi.Value, j);
                            ix5++;
                        }
                        itPI.SetTagFloat(flo);
                        break;
                    case (int) TagTypes.Double:
                        itPI.TagType = TagTypes.Double;
                        // Eight bytes per double, so a 16-byte item yields two values.
                        double[] dbl = new double[pi.Len/8];
                        int ix6 = 0;
                        for (int j = 0; j < pi.Len; j += 8)
                        {
                            dbl[ix6] = System.BitConverter.ToDouble(pi.Value, j);
                            ix6++;
                        }
                        itPI.SetTagDouble(dbl);
                        break;
                    default:
                        // unknown type - convert to undefined
                        itPI.TagType = TagTypes.Undefined;
                        // Unknown types keep their raw bytes untouched, so no property item is
                        // skipped.
                        itPI.SetTagBytes(pi.Value);
                        break;
                } // end select
                // Every branch reaches this line, so exactly one tag is added per property item.
                ix.Tags.Add(itPI);
            } // end for each property item
        } // end XferMetadataToImageX

        /// <summary>Override for the ImageX manipulation activity</summary>
        protected internal virtual ActivityExecutionStatus DoImagXpressOperation(ImageX ix)
        {
            // The base changes nothing and lets the activity close. Overrides such as the save
            // base call it last to obtain this status.
            return ActivityExecutionStatus.Closed;
        }

        ActivityExecutionStatus ICompensatableActivity.Compensate(ActivityExecutionContext context)
        {
            // The explicit interface member forwards to the static helper, so compensation does no
            // undo work and reports Closed at once.
            return Compensate();
        }

        /// <summary>
        /// Static and touching no instance state, so derived classes can reuse the same
        /// immediate-close result.
        /// </summary>
        protected static ActivityExecutionStatus Compensate()
        {
            return ActivityExecutionStatus.Closed;
        }
        #endregion Activity results

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.Name = "ImagXpressInActivity";
        }
    } // end class ImagXpressInActivity

    // the validator for this activity
    internal class ImagXpressInActivityValidator : ActivityValidator
    {
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            // Errors from the base validator are kept, and the InputImage check adds to them.
            ValidationErrorCollection vec = base.Validate(manager, obj);

            ImagXpressInActivity alDetails = obj as ImagXpressInActivity;

            //we need to check that there is a parent object since in some scenarios
            // e.g. when viewing the file in the XOML view the parent would be null
            if (alDetails != null && alDetails.Parent != null)
            {
                // A bound InputImage passes even though its value is null at design time, because
                // the image arrives when the workflow runs.
                bool imageBindingSet = alDetails.IsBindingSet(ImagXpressInActivity.InputImageProperty);
                if (alDetails.InputImage == null && !imageBindingSet)
                {
                    vec.Add(ValidationError.GetNotSetValidationError("InputImage"));
                }
            }
            return vec;
        } // end Validate
    } // end class ImagXpressInActivityValidator
} // end namespace DorreVik.Workflow.ImagXpress8
