/*
 * A fixed dialog that shows a recognized field's image beside a text box of result lines. The
 * constructor shows an embedded placeholder bitmap until the caller sets FieldImage to an
 * unmanaged DIB handle. The caller then appends text through WriteLine. Dispose frees that handle
 * with Marshal.FreeHGlobal, so the form owns it once it is set.
 */
using System.Runtime.Serialization.Formatters.Soap;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace DorreVik.Applications.FDLTest
{
	/// <summary>
	/// Shows the image and the detailed results of a recognized field.
	/// </summary>
	public class FormFieldDetail : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button buttonClose;
		private DorreVik.WinForms.ImagXpress7.PICImagXpress picImagXpress;

		private System.Windows.Forms.Label labelResultImage;
		private System.Windows.Forms.Label labelResults;
		private System.Windows.Forms.RichTextBox richTextBoxResults;
		/// <summary>
		/// Stored by FieldImage and freed in Dispose, so it must come from global-heap allocation.
		/// </summary>
		private IntPtr fieldImageHandle;
		private System.ComponentModel.Container components = null;

		public FormFieldDetail()
		{
			InitializeComponent();
			UIThemesSupport.SetFlatStyleSystem(this);

			Assembly assemblyInfo = System.Reflection.Assembly.GetExecutingAssembly();
			// The resource name is the assembly name plus ".Images.ImageNotAvail.bmp".
			this.picImagXpress.Picture = new System.Drawing.Bitmap(assemblyInfo.GetManifestResourceStream(assemblyInfo.GetName().Name + ".Images.ImageNotAvail.bmp"));
			// Lets the placeholder shrink to fit; FieldImage switches back to fixed-to-image
			// sizing.
			this.picImagXpress.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.ISZoomToFitDown;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
				Marshal.FreeHGlobal(this.fieldImageHandle);
			}

			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.picImagXpress = new DorreVik.WinForms.ImagXpress7.PICImagXpress();
			this.labelResultImage = new System.Windows.Forms.Label();
			this.buttonClose = new System.Windows.Forms.Button();
			this.richTextBoxResults = new System.Windows.Forms.RichTextBox();
			this.labelResults = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
            // picImagXpress
            // 
            this.picImagXpress.AddOnBehavior = DorreVik.WinForms.ImagXpress7.enumAddOnBehavior.IAOAll;
            this.picImagXpress.AlignH = DorreVik.WinForms.ImagXpress7.enumAlignH.IAHCenter;
            this.picImagXpress.AlignV = DorreVik.WinForms.ImagXpress7.enumAlignV.IAVCenter;
            this.picImagXpress.AspectX = 1;
            this.picImagXpress.AspectY = 1;
            this.picImagXpress.Async = false;
            this.picImagXpress.AsyncCancelOnClose = false;
            this.picImagXpress.AsyncMaxThreads = 4;
            this.picImagXpress.AsyncPriority = DorreVik.WinForms.ImagXpress7.enumAsyncPriority.IPRLow;
            this.picImagXpress.AutoClose = true;
            this.picImagXpress.AutoInvalidate = true;
            this.picImagXpress.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.ISFixedToImage;
            this.picImagXpress.BorderType = DorreVik.WinForms.ImagXpress7.enumBorderType.IBTFixedSingle;
            this.picImagXpress.CancelLoad = false;
            this.picImagXpress.CancelMode = DorreVik.WinForms.ImagXpress7.enumCancelMode.ICMDisabled;
            this.picImagXpress.CancelRemove = false;
            this.picImagXpress.CompressInMemory = DorreVik.WinForms.ImagXpress7.enumCompressInMemory.ipCompressNone;
            this.picImagXpress.CropX = 0;
            this.picImagXpress.CropY = 0;
            this.picImagXpress.DIBXPos = -1;
            this.picImagXpress.DIBYPos = -1;
            this.picImagXpress.DisplayError = false;
            this.picImagXpress.DisplayMode = DorreVik.WinForms.ImagXpress7.enumPicDisplayMode.IDMCustom;
            this.picImagXpress.DrawFillColor = System.Drawing.Color.Black;
            this.picImagXpress.DrawFillStyle = DorreVik.WinForms.ImagXpress7.enumFillStyle.IFSFilled;
            this.picImagXpress.DrawMode = DorreVik.WinForms.ImagXpress7.enumDrawMode.IDMCopyPen;
            this.picImagXpress.DrawStyle = DorreVik.WinForms.ImagXpress7.enumBorderStyle.IBStyleSolid;
            this.picImagXpress.DrawWidth = 1;
            this.picImagXpress.Edition = DorreVik.WinForms.ImagXpress7.enumEdition.IXPand;
            this.picImagXpress.EvalMode = DorreVik.WinForms.ImagXpress7.enumEvaluationMode.IEMWait;
            this.picImagXpress.FileName = "";
            this.picImagXpress.FileOffsetUse = DorreVik.WinForms.ImagXpress7.enumFileOffsetUse.IFOUUseExpand;
            this.picImagXpress.FileTimeout = 10000;
            this.picImagXpress.FTPMode = DorreVik.WinForms.ImagXpress7.enumFTPMode.IFTPActive;
            this.picImagXpress.FTPPassword = "";
            this.picImagXpress.FTPUserName = "";
            this.picImagXpress.IResUnits = DorreVik.WinForms.ImagXpress7.enumIRes.IRCopy;
            this.picImagXpress.IResX = 0;
            this.picImagXpress.IResY = 0;
            this.picImagXpress.JPEGCosited = false;
            this.picImagXpress.JPEGEnhDecomp = true;
            this.picImagXpress.LoadCropEnabled = false;
            this.picImagXpress.LoadCropHeight = 0;
            this.picImagXpress.LoadCropWidth = 0;
            this.picImagXpress.LoadCropX = 0;
            this.picImagXpress.LoadCropY = 0;
            this.picImagXpress.LoadResizeEnabled = false;
            this.picImagXpress.LoadResizeHeight = 0;
            this.picImagXpress.LoadResizeMaintainAspectRatio = true;
            this.picImagXpress.LoadResizeWidth = 0;
            this.picImagXpress.LoadRotated = DorreVik.WinForms.ImagXpress7.enumLoadRotated.ILRBase;
            this.picImagXpress.LoadThumbnail = DorreVik.WinForms.ImagXpress7.enumLoadThumbnail.ITLoadFull;
            this.picImagXpress.Location = new System.Drawing.Point(8, 24);
            this.picImagXpress.LZWPassword = "";
            this.picImagXpress.ManagePalette = true;
            this.picImagXpress.MaxHeight = 0;
            this.picImagXpress.MaxWidth = 0;
            this.picImagXpress.MinHeight = 1;
            this.picImagXpress.MinWidth = 1;
            this.picImagXpress.MousePointer = DorreVik.WinForms.ImagXpress7.enumMousePointer.IMPDefault;
            this.picImagXpress.Multitask = false;
            this.picImagXpress.Name = "picImagXpress";
            this.picImagXpress.Notify = false;
            this.picImagXpress.NotifyDelay = 0;
            this.picImagXpress.OLEDropMode = DorreVik.WinForms.ImagXpress7.enumOLEDropMode.IODMNone;
            this.picImagXpress.OwnDIB = true;
            this.picImagXpress.PageNbr = 0;
            this.picImagXpress.Pages = 0;
            this.picImagXpress.Palette = DorreVik.WinForms.ImagXpress7.enumPalette.IPDefault;
            this.picImagXpress.PDFSwapBlackandWhite = false;
            this.picImagXpress.Persistence = true;
            this.picImagXpress.PFileName = "";
            this.picImagXpress.PICPassword = "";
            this.picImagXpress.Picture = null;
            this.picImagXpress.PictureEnabled = true;
            this.picImagXpress.PrinterBanding = false;
            this.picImagXpress.ProgressEnabled = false;
            this.picImagXpress.ProgressPct = 10;
            this.picImagXpress.ProxyServer = "";
            this.picImagXpress.RaiseExceptions = false;
            this.picImagXpress.SaveCompressSize = 0;
            this.picImagXpress.SaveEXIFThumbnailSize = ((short)(0));
            this.picImagXpress.SaveFileName = "";
            this.picImagXpress.SaveFileType = DorreVik.WinForms.ImagXpress7.enumSaveFileType.ISFAuto;
            this.picImagXpress.SaveGIFInterlaced = false;
            this.picImagXpress.SaveGIFType = DorreVik.WinForms.ImagXpress7.enumGIFType.IGT87a;
            this.picImagXpress.SaveJLSInterLeave = 0;
            this.picImagXpress.SaveJLSMaxValue = 0;
            this.picImagXpress.SaveJLSNear = 0;
            this.picImagXpress.SaveJLSPoint = 0;
            this.picImagXpress.SaveJP2Order = DorreVik.WinForms.ImagXpress7.enumProgressionOrder.IPOLRCP;
            this.picImagXpress.SaveJP2Type = DorreVik.WinForms.ImagXpress7.enumJP2Type.IJTJP2;
            this.picImagXpress.SaveJPEGChromFactor = ((short)(10));
            this.picImagXpress.SaveJPEGCosited = false;
            this.picImagXpress.SaveJPEGGrayscale = false;
            this.picImagXpress.SaveJPEGLumFactor = ((short)(10));
            this.picImagXpress.SaveJPEGProgressive = false;
            this.picImagXpress.SaveJPEGSubSampling = DorreVik.WinForms.ImagXpress7.enumSaveJPEGSubSampling.ISS411;
            this.picImagXpress.SaveLJPCompMethod = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompMethod.ISM;
            this.picImagXpress.SaveLJPCompType = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompType.ISJPEGLS;
            this.picImagXpress.SaveLJPPrediction = ((short)(1));
            this.picImagXpress.SaveMultiPage = false;
            this.picImagXpress.SavePBMType = DorreVik.WinForms.ImagXpress7.enumPortableType.ipPORTABLE_ASCII;
            this.picImagXpress.SavePDFCompression = DorreVik.WinForms.ImagXpress7.enumSavePDFCompression.IPDFCompressCCITT;
            this.picImagXpress.SavePDFSwapBlackandWhite = false;
            this.picImagXpress.SavePGMType = DorreVik.WinForms.ImagXpress7.enumPortableType.ipPORTABLE_ASCII;
            this.picImagXpress.SavePNGInterlaced = false;
            this.picImagXpress.SavePPMType = DorreVik.WinForms.ImagXpress7.enumPortableType.ipPORTABLE_ASCII;
            this.picImagXpress.SaveTIFFByteOrder = DorreVik.WinForms.ImagXpress7.enumSaveTIFFByteOrder.ipByteOrderIntel;
            this.picImagXpress.SaveTIFFCompression = DorreVik.WinForms.ImagXpress7.enumSaveTIFFCompression.ipCompressionNone;
            this.picImagXpress.SaveTIFFRowsPerStrip = 0;
            this.picImagXpress.SaveTileHeight = 0;
            this.picImagXpress.SaveTileWidth = 0;
            this.picImagXpress.SaveToBuffer = false;
            this.picImagXpress.SaveTransparencyColor = System.Drawing.Color.Black;
            this.picImagXpress.SaveTransparent = DorreVik.WinForms.ImagXpress7.enumTransparencyMatch.IXTColorExact;
            this.picImagXpress.SaveWSQBlack = ((short)(0));
            this.picImagXpress.SaveWSQQuant = 1;
            this.picImagXpress.SaveWSQWhite = ((short)(255));
            this.picImagXpress.ScaleResizeToGray = false;
            this.picImagXpress.ScrollBarLargeChangeH = 10;
            this.picImagXpress.ScrollBarLargeChangeV = 10;
            this.picImagXpress.ScrollBars = DorreVik.WinForms.ImagXpress7.enumScrollBars.IBScrollBothAlways;
            this.picImagXpress.ScrollBarSmallChangeH = 1;
            this.picImagXpress.ScrollBarSmallChangeV = 1;
            this.picImagXpress.ShowHourglass = false;
            this.picImagXpress.Size = new System.Drawing.Size(344, 424);
            this.picImagXpress.SN = "YOUR-SERIAL-NUMBER";
            this.picImagXpress.SpecialTIFFHandling = false;
            this.picImagXpress.TabIndex = 0;
            this.picImagXpress.Text = "picImagXpress1";
            this.picImagXpress.TIFFIFDOffset = 0;
            this.picImagXpress.Timer = 0;
            this.picImagXpress.TWAINManufacturer = "";
            this.picImagXpress.TWAINProductFamily = "";
            this.picImagXpress.TWAINProductName = "";
            this.picImagXpress.TWAINVersionInfo = "";
            this.picImagXpress.UndoEnabled = false;
            this.picImagXpress.ViewAntialias = true;
            this.picImagXpress.ViewBrightness = ((short)(0));
            this.picImagXpress.ViewContrast = ((short)(0));
            this.picImagXpress.ViewDithered = true;
            this.picImagXpress.ViewGrayMode = DorreVik.WinForms.ImagXpress7.enumGrayMode.IGMColor;
            this.picImagXpress.ViewProgressive = false;
            this.picImagXpress.ViewSmoothing = true;
            this.picImagXpress.ViewUpdate = true;
            this.picImagXpress.WMFConvert = false;
			// 
			// labelResultImage
			// 
			this.labelResultImage.Location = new System.Drawing.Point(8, 8);
			this.labelResultImage.Name = "labelResultImage";
			this.labelResultImage.Size = new System.Drawing.Size(216, 16);
			this.labelResultImage.TabIndex = 1;
			this.labelResultImage.Text = "Field Result Image:";
			// 
			// buttonClose
			// 
			this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonClose.Location = new System.Drawing.Point(648, 456);
			this.buttonClose.Name = "buttonClose";
			this.buttonClose.Size = new System.Drawing.Size(86, 24);
			this.buttonClose.TabIndex = 2;
			this.buttonClose.Text = "Close";
			// 
			// richTextBoxResults
			// 
			this.richTextBoxResults.Location = new System.Drawing.Point(360, 24);
			this.richTextBoxResults.Name = "richTextBoxResults";
			this.richTextBoxResults.Size = new System.Drawing.Size(376, 424);
			this.richTextBoxResults.TabIndex = 3;
			this.richTextBoxResults.Text = "";
			// 
			// labelResults
			// 
			this.labelResults.Location = new System.Drawing.Point(360, 8);
			this.labelResults.Name = "labelResults";
			this.labelResults.Size = new System.Drawing.Size(152, 16);
			this.labelResults.TabIndex = 4;
			this.labelResults.Text = "Detailed Results:";
			// 
			// FormFieldDetail
			// 
			this.AcceptButton = this.buttonClose;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(744, 486);
			this.Controls.Add(this.labelResults);
			this.Controls.Add(this.richTextBoxResults);
			this.Controls.Add(this.buttonClose);
			this.Controls.Add(this.labelResultImage);
			this.Controls.Add(this.picImagXpress);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormFieldDetail";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Field Detail";
			this.ResumeLayout(false);

		}

		public IntPtr FieldImage
		{
			set
			{
				this.fieldImageHandle = value;
				// A zero handle is still stored but leaves the placeholder on screen.
				if(this.fieldImageHandle != IntPtr.Zero)
				{
					this.picImagXpress.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.ISFixedToImage;
					this.picImagXpress.hDIB = this.fieldImageHandle;
				}
			}
		}
		
		public void WriteLine(string text)
		{
			// Each call reassigns the whole Text, appending one line ending in a newline.
			this.richTextBoxResults.Text += text + "\n";
		}
	}
}
