/*
 * Workflow activity base class that turns an ImageX produced by a derived class into a
 * System.Drawing image, stored in the OutputImage dependency property, and copies the ImageX tags
 * onto that image as GDI+ property items. Execute enables the license on a fresh ImagXpress
 * object, calls the virtual CreateImageX for the image, converts it with ToBitmap, and then calls
 * TransferMetadataFromImageX on the stored result. The metadata therefore lands on the same object
 * that OutputImage now holds. The tag transfer borrows a PropertyItem from a TIFF embedded in the
 * assembly, fills in each tag's id, type code, length and value bytes, and sets it on the target
 * image. Library exceptions are wrapped with a common message, and compensation only reports
 * Closed.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Design;
using DorreVik.WinForms.ImagXpress8;
using System.Drawing.Imaging;
using System.Workflow.ComponentModel;
using System.ComponentModel.Design;

namespace DorreVik.Workflow.ImagXpress8
{
	/// <summary>
	/// Base class for any ImagXpress 8 activity that produces an output (single image)
	/// </summary>
    [Description("Base class for ImagXpress activity that produces image")]
	[ToolboxBitmap(typeof(ImagXpressOutActivity), "ImagXpress.ico")]
    [ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Prevent)]
	[Designer(typeof(ImagXpressActivityDesigner), typeof(IDesigner))]
    public class ImagXpressOutActivity : Activity, ICompensatableActivity
    {
        /// <summary>
        /// The ImagXpress 8 Image output property
        /// </summary>
	    public static readonly DependencyProperty OutputImageProperty = DependencyProperty.Register("OutputImage", typeof(System.Drawing.Image), typeof(ImagXpressOutActivity));

        /// <summary>
        /// The null default marks an unset image as the normal state for the designer and
        /// serializer; the value itself lives in OutputImageProperty, not in a field.
        /// </summary>
        [DefaultValue((string)null)]
        [Description("Image object resulting from ImagXpress 8 operation")]
        [Category("Images")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Image OutputImage
        {
            get 
            { 
                // Reads through the dependency property system, so a value bound or set at design
                // time is returned here; the cast yields null when nothing has been set.
                return ((Image)base.GetValue(OutputImageProperty)); 
            }
            set 
            { 
                // Storing via SetValue keeps the image visible to workflow bindings; Execute
                // relies on the getter handing back this same object right after assignment.
                base.SetValue(OutputImageProperty, value); 
            }
        }

        /// <summary>
        /// ImagXpressOutActivity constructor.
        /// </summary>
        public ImagXpressOutActivity()
        {
            // Gives the activity the default Name set in InitializeComponent below.
            this.InitializeComponent();
        }
        /// <summary>
        /// Executes code that needs to be executed in all ImagXpressOut activities such as unlocking the DorreVik.WinForms.ImagXpress8.ImagXpress object, creating the DorreVik.WinForms.ImagXpress8.ImageX object
        /// result and tranferring metadata and setting it to the OutputImage property
        /// </summary>
        /// <param name="executionContext"></param>
        /// <returns></returns>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext executionContext)
        {
            try
            {
		        // Licensing happens on a fresh ImagXpress object before CreateImageX is called;
		        // keep that order when changing this method.
		        ImagXpress IX = new ImagXpress();
		        ImagXpressLicenseSingleton.EnableImagXpressLicense(IX);
                // CreateImageX is virtual, so the derived activity decides which image is
                // produced; the using block disposes that ImageX once its bitmap and tags have
                // been copied out, so no reference to ix may outlive the block.
                using (ImageX ix = CreateImageX())
                {
                    // ToBitmap(true) produces the System.Drawing image that becomes the output; it
                    // must be assigned before the metadata call because that call reads
                    // OutputImage back and writes tags into it.
                    OutputImage = ix.ToBitmap(true);

                    /*****************//*MetaData Here*****************//**************/
                    TransferMetadataFromImageX(ix, OutputImage);
                }
            }
            catch (DorreVik.WinForms.ImagXpress8.IcmException icmException)
            {
                // Each ImagXpress exception is rethrown as a new exception of the same name with a
                // shared message, keeping the caught one as InnerException so the library's
                // details and stack survive.
                throw new IcmException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", icmException);  
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXException ixImageXException)
            {
                throw new ImageXException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixImageXException);
            }
            catch (DorreVik.WinForms.ImagXpress8.ImageXViewException imgXViewException)
            {
                throw new ImageXViewException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", imgXViewException);
            }
            catch (DorreVik.WinForms.ImagXpress8.InternetException internetException)
            {
                throw new InternetException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", internetException); 
            }
            catch (DorreVik.WinForms.ImagXpress8.ProcessorException processorException)
            {
                throw new ProcessorException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", processorException);  
            }
            catch(DorreVik.WinForms.ImagXpress8.ImagXpressException ixException)
            {
                // This catch comes last; exceptions outside these six types propagate unchanged.
                throw new ImagXpressException("An error occurred in DorreVik.Workflow.ImagXpress8 - See InnerException for additional information.", ixException);
            }
            // All work is done synchronously, so the activity reports Closed at once rather than
            // Executing.
            return ActivityExecutionStatus.Closed; 
        }

        /// <summary>
        /// A convenience method to aquire an embedded file from the assembly and passes back a stream object
        /// </summary>
        /// <param name="Name">The full name of the embedded resource ie DorreVik.Workflow.ImagXpress8.Base_Classes.page1.tif</param>
        /// <returns>A generic stream</returns>
        private static Stream GetEmbeddedFile(string Name)
        {
            try
            {
                // Resources are looked up in the assembly that contains this class, so Name must
                // match the manifest resource name exactly; if no resource matches, the returned
                // stream is null and Image.FromStream in the caller fails.
                Assembly asy                    = Assembly.GetExecutingAssembly();
                Stream strm                     = asy.GetManifestResourceStream(Name);
                return strm;                   
            }
            catch (Exception )
            {
                throw; 
            }
        }

        /// <summary>
        /// A static initialization method that's been created to abstract this logic because it is common to alot of workflow activities.  This is NOT the default implementation ie this
        /// will not transfer metadata unless you call it you in your custom workflow activity's execute override
        /// </summary>
        /// <param name="ix"> An ImageX object whose source image is the image we have processed to create the output image for this activity</param>
        /// <param name="image">The image object we want to populate with meta data</param>
        protected internal static void TransferMetadataFromImageX(ImageX ix, System.Drawing.Image image)
        {
            try
            {
                // With no tags there is nothing to copy, so the target image is left untouched.
                if(ix.Tags == null)
                {
                    return;
                }
            }
            catch(DorreVik.WinForms.ImagXpress8.ImageXException)
            {
                // An ImageXException while reading Tags is treated the same as having no tags: the
                // method returns silently and the image keeps only the properties it already had.
                return;
            }
    
            //we can only feel confident modifying with a .Net Image object decoded from a tiff so we're creating one here to act as
            //a "prototype" to populate with tags
            Image prototypeTifImage = Image.FromStream(GetEmbeddedFile("DorreVik.Workflow.ImagXpress8.Base_Classes.page1.tif"));
            // The prototype TIFF decoded just above supplies PropertyItem objects, which have no
            // public constructor. Every tag is visited in order, and a later tag with the same
            // number replaces an earlier one because SetPropertyItem overwrites an existing id.
            foreach (ImageXTag tag in ix.Tags)
            {
                //tags that are not written out
                if(tag.TagNumber == 34665)
                    continue;
                // The five number checks starting just above drop those tags entirely; to exclude
                // another tag, add a similar check before the PropertyItem is fetched.
                if(tag.TagNumber == 34853)
                    continue;
                if(tag.TagNumber == 40965)
                    continue;
                if(tag.TagNumber == 50030)
                    continue;
                if(tag.TagNumber == 50031)
                    continue;
                

                // Fetches the prototype's first property item and reuses it as a blank, with Id
                // overwritten here and Type, Len and Value overwritten in the switch; this throws
                // if the embedded TIFF carries no properties at all.
                PropertyItem tagItem = prototypeTifImage.GetPropertyItem(prototypeTifImage.PropertyItems[0].Id);
                tagItem.Id = tag.TagNumber;
                // Maps the library tag type to a numeric PropertyItem.Type code and packs the
                // values into Value; a tag type not listed here keeps the prototype's Type, Len
                // and Value, with only the Id changed.
                switch (tag.TagType)
                {
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_BYTE:
                        tagItem.Type = 1;
                        // Byte data is already raw, so GetTagBytes is used directly and Len is the
                        // element count, e.g. 6 bytes give Len 6.
                        tagItem.Value = tag.GetTagBytes();
                        tagItem.Len = tag.TagElementsCount;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_ASCII:
                        tagItem.Type = 2;
                        tagItem.Value = tag.GetTagBytes();
                        tagItem.Len = tag.TagElementsCount;       
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_USHORT:
                        tagItem.Type = 3;
                        tagItem.Len = tag.TagElementsCount * 2;
                        // GetTagUInt16 returns ints, so each value is narrowed by keeping the
                        // first two bytes from BitConverter; on a little-endian machine those are
                        // the low-order bytes, e.g. 513 gives 01 02.
                        int[] ushortArray = tag.GetTagUInt16();

                        byte[] ushortByteArray = new byte[(tag.TagElementsCount) * 2];
                        int ushortIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(ushortArray[i]);
                            ushortByteArray[ushortIndex] = valueByte[0];
                            ushortByteArray[ushortIndex + 1] = valueByte[1];
                            ushortIndex = ushortIndex + 2;
                        }

                        tagItem.Value = ushortByteArray;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_ULONG:
                        tagItem.Type = 4;
                        tagItem.Len = tag.TagElementsCount * 4;
                        // Same packing with four bytes per value, taken from each long; for
                        // example 70000 (0x11170) becomes 70 11 01 00 on a little-endian machine.
                        long[] ulongArray = tag.GetTagUInt32();

                        byte[] ulongByteArray = new byte[(tag.TagElementsCount) * 4];
                        int ulongIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(ulongArray[i]);
                            ulongByteArray[ulongIndex] = valueByte[0];
                            ulongByteArray[ulongIndex + 1] = valueByte[1];
                            ulongByteArray[ulongIndex + 2] = valueByte[2];
                            ulongByteArray[ulongIndex + 3] = valueByte[3];
                            ulongIndex = ulongIndex + 4;
                        }

                        tagItem.Value = ulongByteArray;
                        break;

                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_URATIONAL:
                        tagItem.Type = 5;
                        // Len and the buffer allow four bytes per element of the array
                        // GetTagRational returns, and each element contributes the first four
                        // bytes of its long.
                        tagItem.Len = tag.TagElementsCount * 4;
                        long[] ulongRArray = tag.GetTagRational();

                        byte[] ulongRByteArray = new byte[(tag.TagElementsCount) * 4];
                        int ulongRIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(ulongRArray[i]);
                            ulongRByteArray[ulongRIndex] = valueByte[0];
                            ulongRByteArray[ulongRIndex + 1] = valueByte[1];
                            ulongRByteArray[ulongRIndex + 2] = valueByte[2];
                            ulongRByteArray[ulongRIndex + 3] = valueByte[3];
                            ulongRIndex = ulongRIndex + 4;
                        }

                        tagItem.Value = ulongRByteArray;
                        break;

                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_SBYTE:
                        tagItem.Type = 6;
                        tagItem.Len = tag.TagElementsCount;                        
                        // Signed bytes arrive as shorts and only the first byte of each is kept,
                        // so -1 (FF FF) becomes FF and Len stays equal to the element count.
                        short[] sbyteArray = tag.GetTagSBytes();

                        byte[] sbyteByteArray = new byte[(tag.TagElementsCount)];
                        int sbyteIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(sbyteArray[i]);
                            sbyteByteArray[sbyteIndex] = valueByte[0];
                            sbyteIndex = sbyteIndex + 1;
                        }

                        tagItem.Value = sbyteByteArray;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_UNDEFINED:
                        tagItem.Type = 7;
                        tagItem.Value = tag.GetTagBytes();
                        tagItem.Len = tag.TagElementsCount;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_SSHORT:
                        tagItem.Type = 8;
                        tagItem.Len = tag.TagElementsCount * 2;
                        // Two bytes per signed short are copied in BitConverter order, so -2
                        // becomes FE FF on a little-endian machine.
                        short[] sshortArray = tag.GetTagInt16();

                        byte[] sshortByteArray = new byte[(tag.TagElementsCount) * 2];
                        int sshortIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(sshortArray[i]);
                            sshortByteArray[sshortIndex] = valueByte[0];
                            sshortByteArray[sshortIndex + 1] = valueByte[1];
                            sshortIndex = sshortIndex + 2;
                        }

                        tagItem.Value = sshortByteArray;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_SLONG:
                        tagItem.Type = 9;
                        tagItem.Len = tag.TagElementsCount * 4;
                        // Signed 32-bit values already fit in four bytes, so BitConverter's whole
                        // output is copied for each element.
                        int[] slongArray = tag.GetTagInt32();

                        byte[] slongByteArray = new byte[(tag.TagElementsCount) * 4];
                        int slongIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(slongArray[i]);
                            slongByteArray[slongIndex] = valueByte[0];
                            slongByteArray[slongIndex + 1] = valueByte[1];
                            slongByteArray[slongIndex + 2] = valueByte[2];
                            slongByteArray[slongIndex + 3] = valueByte[3];
                            slongIndex = slongIndex + 4;
                        }

                        tagItem.Value = slongByteArray;
                        break;


                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_SRATIONAL:
                        tagItem.Type = 10;
                        tagItem.Len = tag.TagElementsCount * 4;
                        // As with unsigned rationals, four bytes are written per element of the
                        // array GetTagSRational returns.
                        int[] slongRArray = tag.GetTagSRational();

                        byte[] slongRByteArray = new byte[(tag.TagElementsCount) * 4];
                        int slongRIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(slongRArray[i]);
                            slongRByteArray[slongRIndex] = valueByte[0];
                            slongRByteArray[slongRIndex + 1] = valueByte[1];
                            slongRByteArray[slongRIndex + 2] = valueByte[2];
                            slongRByteArray[slongRIndex + 3] = valueByte[3];
                            slongRIndex = slongRIndex + 4;
                        }

                        tagItem.Value = slongRByteArray;
                        break;


                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_FLOAT:
                        tagItem.Type = 11; 
                        // Floats and doubles use an inner loop over their byte size and copy
                        // BitConverter's complete output, e.g. two floats give an 8-byte Value and
                        // Len 8.
                        int floatSize = 4;
                        tagItem.Len = tag.TagElementsCount * floatSize;
                        float[] floatArray = tag.GetTagFloat();

                        byte[] floatByteArray = new byte[(tag.TagElementsCount) * floatSize];
                        int floatIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(floatArray[i]);
                            for (int j = 0; j < floatSize; j++)
                            {
                                floatByteArray[floatIndex + j] = valueByte[j];
                            }
                            
                            floatIndex = floatIndex + floatSize;
                        }

                        tagItem.Value = floatByteArray;
                        break;
                    case DorreVik.WinForms.ImagXpress8.TagTypes.TAG_DOUBLE:
                        tagItem.Type = 12;
                        // Eight bytes per double, so three values produce a 24-byte Value and Len
                        // 24.
                        int doubleSize = 8;
                        tagItem.Len = tag.TagElementsCount * doubleSize;
                        double[] doubleArray = tag.GetTagDouble();

                        byte[] doubleByteArray = new byte[(tag.TagElementsCount) * doubleSize];
                        int doubleIndex = 0;
                        for (int i = 0; i < tag.TagElementsCount; i++)
                        {
                            byte[] valueByte = BitConverter.GetBytes(doubleArray[i]);
                            for (int j = 0; j < doubleSize; j++)
                            {
                                doubleByteArray[doubleIndex + j] = valueByte[j];
                            }
                            
                            doubleIndex = doubleIndex + doubleSize;
                        }

                        tagItem.Value = doubleByteArray;
                        break;
                }

                // Applied after the switch, this forces tag 50003 to type code 2 whatever type the
                // library reported, while its Len and Value stay as packed above.
                if (tagItem.Id == 50003)
                    tagItem.Type = 2;
                // Stores the item on the target image, replacing any existing property with the
                // same id.
                image.SetPropertyItem(tagItem);
           }
        }

        /// <summary>
        /// Overridable method available to developers for creating custom ImageX objects
        /// </summary>
        /// <returns></returns>
        protected internal virtual ImageX CreateImageX()
        {
            // Returns an empty ImageX; an override returns the image it produced instead, and
            // Execute owns the result and disposes it.
            return new ImageX();            
        }

        #region ICompensatableActivity Members

        /// <summary>
        /// Explicit interface implementation that delegates to the static Compensate, so
        /// compensating this activity undoes nothing and just reports Closed.
        /// </summary>
        ActivityExecutionStatus ICompensatableActivity.Compensate(ActivityExecutionContext context)
        {
            return Compensate();
        }

        protected static ActivityExecutionStatus Compensate()
        {
            return ActivityExecutionStatus.Closed;
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// InitializeComponent is required for Visual Designer support.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private void InitializeComponent()
        {            
            this.Name = "ImagXpressOutActivity";          
        }

        #endregion
    }
}
