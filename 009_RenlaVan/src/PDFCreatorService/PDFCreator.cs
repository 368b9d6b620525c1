/*
 * Runs as a Windows service that polls C:\PDF_REQUESTS every second for .pcr request files and
 * turns the images they list into PDF files. Each request names a target PDF and then its image
 * files. TIFF and PDF inputs with several pages are split page by page through picImagXpress2 into
 * temporary files, which picImagXpress1 then saves into the target. OnStart and OnStop switch the
 * timer on and off, and the Elapsed handler shares the stopped flag with OnStop under a lock on
 * timer1.
 */
using System;
using System.ServiceProcess;
using System.ComponentModel;
using System.Configuration.Install;
using System.Management;
using System.IO;
using System.Diagnostics;

namespace PDFCreatorService
{
	public class PDFCreator : System.ServiceProcess.ServiceBase
	{
		private DorreVik.WinForms.ImagXpress7.PICImagXpress picImagXpress1;
		private DorreVik.WinForms.ImagXpress7.PICImagXpress picImagXpress2;
		private System.Timers.Timer timer1;
		/// <summary>
		/// Set by OnStop so the Elapsed handler does not switch the timer back on after the service
		/// has stopped.
		/// </summary>
		private bool stopped;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PDFCreator()
		{
			// Runs before InitializeComponent creates the imaging controls.
			UnlockPICImagXpress.PS_Unlock(0, 0, 0, 0);

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		// The main entry point for the process
		static void Main()
		{
			System.ServiceProcess.ServiceBase[] ServicesToRun;
	
			// More than one user Service may run within the same process. To add
			// another service to this process, change the following line to
			// create a second service object.
			ServicesToRun = new System.ServiceProcess.ServiceBase[] { new PDFCreator() };

			System.ServiceProcess.ServiceBase.Run(ServicesToRun);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.picImagXpress1 = new DorreVik.WinForms.ImagXpress7.PICImagXpress();
			this.timer1 = new System.Timers.Timer();
			this.picImagXpress2 = new DorreVik.WinForms.ImagXpress7.PICImagXpress();
			((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
			// 
			// picImagXpress1
			// 
			this.picImagXpress1.AddOnBehavior = DorreVik.WinForms.ImagXpress7.enumAddOnBehavior.displayAddOn;
			this.picImagXpress1.AlignH = DorreVik.WinForms.ImagXpress7.enumAlignH.alignHCenter;
			this.picImagXpress1.AlignV = DorreVik.WinForms.ImagXpress7.enumAlignV.alignVCenter;
			this.picImagXpress1.AspectX = 1;
			this.picImagXpress1.AspectY = 1;
			this.picImagXpress1.Async = false;
			this.picImagXpress1.AsyncCancelOnClose = false;
			this.picImagXpress1.AsyncMaxThreads = 4;
			this.picImagXpress1.AsyncPriority = DorreVik.WinForms.ImagXpress7.enumAsyncPriority.asyncPriorityNormal;
			this.picImagXpress1.AutoClose = true;
			this.picImagXpress1.AutoInvalidate = true;
			this.picImagXpress1.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.AutoSizePicture;
			this.picImagXpress1.BorderType = DorreVik.WinForms.ImagXpress7.enumBorderType.borderSingle;
			this.picImagXpress1.CancelLoad = false;
			this.picImagXpress1.CancelMode = DorreVik.WinForms.ImagXpress7.enumCancelMode.cancelModeFile;
			this.picImagXpress1.CancelRemove = false;
			this.picImagXpress1.CompressInMemory = DorreVik.WinForms.ImagXpress7.enumCompressInMemory.compressInMemoryAlways;
			this.picImagXpress1.CropX = 0;
			this.picImagXpress1.CropY = 0;
			this.picImagXpress1.DIBXPos = -1;
			this.picImagXpress1.DIBYPos = -1;
			this.picImagXpress1.DisplayError = false;
			this.picImagXpress1.DisplayMode = DorreVik.WinForms.ImagXpress7.enumPicDisplayMode.picDisplayModeCopy;
			this.picImagXpress1.DrawFillColor = System.Drawing.Color.Black;
			this.picImagXpress1.DrawFillStyle = DorreVik.WinForms.ImagXpress7.enumFillStyle.drawFillNull;
			this.picImagXpress1.DrawMode = DorreVik.WinForms.ImagXpress7.enumDrawMode.CopyPen;
			this.picImagXpress1.DrawStyle = DorreVik.WinForms.ImagXpress7.enumBorderStyle.drawSolid;
			this.picImagXpress1.DrawWidth = 1;
			this.picImagXpress1.Edition = DorreVik.WinForms.ImagXpress7.enumEdition.ProfessionalEdition;
			this.picImagXpress1.EvalMode = DorreVik.WinForms.ImagXpress7.enumEvaluationMode.EvaluationNoTimeOut;
			this.picImagXpress1.FileName = "";
			this.picImagXpress1.FileOffsetUse = DorreVik.WinForms.ImagXpress7.enumFileOffsetUse.useFileOffsetNo;
			this.picImagXpress1.FileTimeout = 10000;
			this.picImagXpress1.FTPMode = DorreVik.WinForms.ImagXpress7.enumFTPMode.FTPModeActive;
			this.picImagXpress1.FTPPassword = "";
			this.picImagXpress1.FTPUserName = "";
			this.picImagXpress1.IResUnits = DorreVik.WinForms.ImagXpress7.enumIRes.irInch;
			this.picImagXpress1.IResX = 0;
			this.picImagXpress1.IResY = 0;
			this.picImagXpress1.JPEGCosited = false;
			this.picImagXpress1.JPEGEnhDecomp = true;
			this.picImagXpress1.LoadCropEnabled = false;
			this.picImagXpress1.LoadCropHeight = 0;
			this.picImagXpress1.LoadCropWidth = 0;
			this.picImagXpress1.LoadCropX = 0;
			this.picImagXpress1.LoadCropY = 0;
			this.picImagXpress1.LoadResizeEnabled = false;
			this.picImagXpress1.LoadResizeHeight = 0;
			this.picImagXpress1.LoadResizeMaintainAspectRatio = true;
			this.picImagXpress1.LoadResizeWidth = 0;
			this.picImagXpress1.LoadRotated = DorreVik.WinForms.ImagXpress7.enumLoadRotated.loadRotatedNo;
			this.picImagXpress1.LoadThumbnail = DorreVik.WinForms.ImagXpress7.enumLoadThumbnail.thumbNone;
			this.picImagXpress1.Location = new System.Drawing.Point(376, 17);
			this.picImagXpress1.LZWPassword = "";
			this.picImagXpress1.ManagePalette = true;
			this.picImagXpress1.MaxHeight = 0;
			this.picImagXpress1.MaxWidth = 0;
			this.picImagXpress1.MinHeight = 1;
			this.picImagXpress1.MinWidth = 1;
			this.picImagXpress1.MousePointer = DorreVik.WinForms.ImagXpress7.enumMousePointer.mousePointerDefault;
			this.picImagXpress1.Multitask = false;
			this.picImagXpress1.Name = "picImagXpress1";
			this.picImagXpress1.Notify = false;
			this.picImagXpress1.NotifyDelay = 0;
			this.picImagXpress1.OLEDropMode = DorreVik.WinForms.ImagXpress7.enumOLEDropMode.OLEDropNone;
			this.picImagXpress1.OwnDIB = true;
			this.picImagXpress1.PageNbr = 0;
			this.picImagXpress1.Pages = 0;
			this.picImagXpress1.Palette = DorreVik.WinForms.ImagXpress7.enumPalette.palColorOptimized;
			this.picImagXpress1.PDFSwapBlackandWhite = false;
			this.picImagXpress1.Persistence = true;
			this.picImagXpress1.PFileName = "";
			this.picImagXpress1.PICPassword = "";
			this.picImagXpress1.Picture = null;
			this.picImagXpress1.PictureEnabled = true;
			this.picImagXpress1.PrinterBanding = false;
			this.picImagXpress1.ProgressEnabled = false;
			this.picImagXpress1.ProgressPct = 10;
			this.picImagXpress1.ProxyServer = "";
			this.picImagXpress1.RaiseExceptions = false;
			this.picImagXpress1.SaveCompressSize = 0;
			this.picImagXpress1.SaveEXIFThumbnailSize = ((short)(0));
			this.picImagXpress1.SaveFileName = "";
			this.picImagXpress1.SaveFileType = DorreVik.WinForms.ImagXpress7.enumSaveFileType.PDF;
			this.picImagXpress1.SaveGIFInterlaced = false;
			this.picImagXpress1.SaveGIFType = DorreVik.WinForms.ImagXpress7.enumGIFType.gifGIF87;
			this.picImagXpress1.SaveJLSInterLeave = 0;
			this.picImagXpress1.SaveJLSMaxValue = 0;
			this.picImagXpress1.SaveJLSNear = 0;
			this.picImagXpress1.SaveJLSPoint = 0;
			this.picImagXpress1.SaveJP2Order = DorreVik.WinForms.ImagXpress7.enumProgressionOrder.JP2_LRCP;
			this.picImagXpress1.SaveJP2Type = DorreVik.WinForms.ImagXpress7.enumJP2Type.JP2_JP2;
			this.picImagXpress1.SaveJPEGChromFactor = ((short)(10));
			this.picImagXpress1.SaveJPEGCosited = false;
			this.picImagXpress1.SaveJPEGGrayscale = false;
			this.picImagXpress1.SaveJPEGLumFactor = ((short)(10));
			this.picImagXpress1.SaveJPEGProgressive = false;
			this.picImagXpress1.SaveJPEGSubSampling = DorreVik.WinForms.ImagXpress7.enumSaveJPEGSubSampling.JPEG_SUBSAMP_411;
			this.picImagXpress1.SaveLJPCompMethod = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompMethod.LJP_LOSSLESS;
			this.picImagXpress1.SaveLJPCompType = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompType.LJP_LOSSY;
			this.picImagXpress1.SaveLJPPrediction = ((short)(1));
			this.picImagXpress1.SaveMultiPage = true;
			this.picImagXpress1.SavePBMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress1.SavePDFCompression = DorreVik.WinForms.ImagXpress7.enumSavePDFCompression.SavePDFCompressionG4;
			this.picImagXpress1.SavePDFSwapBlackandWhite = false;
			this.picImagXpress1.SavePGMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress1.SavePNGInterlaced = false;
			this.picImagXpress1.SavePPMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress1.SaveTIFFByteOrder = DorreVik.WinForms.ImagXpress7.enumSaveTIFFByteOrder.TIFF_INTEL;
			this.picImagXpress1.SaveTIFFCompression = DorreVik.WinForms.ImagXpress7.enumSaveTIFFCompression.compressTiffUncompressed;
			this.picImagXpress1.SaveTIFFRowsPerStrip = 0;
			this.picImagXpress1.SaveTileHeight = 0;
			this.picImagXpress1.SaveTileWidth = 0;
			this.picImagXpress1.SaveToBuffer = false;
			this.picImagXpress1.SaveTransparencyColor = System.Drawing.Color.Black;
			this.picImagXpress1.SaveTransparent = DorreVik.WinForms.ImagXpress7.enumTransparencyMatch.TransparencyMatchOff;
			this.picImagXpress1.SaveWSQBlack = ((short)(0));
			this.picImagXpress1.SaveWSQQuant = ((double)(1));
			this.picImagXpress1.SaveWSQWhite = ((short)(255));
			this.picImagXpress1.ScaleResizeToGray = false;
			this.picImagXpress1.ScrollBarLargeChangeH = 10;
			this.picImagXpress1.ScrollBarLargeChangeV = 10;
			this.picImagXpress1.ScrollBars = DorreVik.WinForms.ImagXpress7.enumScrollBars.ScrollbarsNone;
			this.picImagXpress1.ScrollBarSmallChangeH = 1;
			this.picImagXpress1.ScrollBarSmallChangeV = 1;
			this.picImagXpress1.ShowHourglass = false;
			this.picImagXpress1.SN = "YOUR-SERIAL-NUMBER";
			this.picImagXpress1.SpecialTIFFHandling = false;
			this.picImagXpress1.TabIndex = 0;
			this.picImagXpress1.Text = "picImagXpress1";
			this.picImagXpress1.TIFFIFDOffset = 0;
			this.picImagXpress1.Timer = 0;
			this.picImagXpress1.TWAINManufacturer = "";
			this.picImagXpress1.TWAINProductFamily = "";
			this.picImagXpress1.TWAINProductName = "";
			this.picImagXpress1.TWAINVersionInfo = "";
			this.picImagXpress1.UndoEnabled = false;
			this.picImagXpress1.ViewAntialias = true;
			this.picImagXpress1.ViewBrightness = ((short)(0));
			this.picImagXpress1.ViewContrast = ((short)(0));
			this.picImagXpress1.ViewDithered = true;
			this.picImagXpress1.ViewGrayMode = DorreVik.WinForms.ImagXpress7.enumGrayMode.GrayModeBlackWhite;
			this.picImagXpress1.ViewProgressive = false;
			this.picImagXpress1.ViewSmoothing = true;
			this.picImagXpress1.ViewUpdate = true;
			this.picImagXpress1.WMFConvert = false;
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
			// 
			// picImagXpress2
			// 
			this.picImagXpress2.AddOnBehavior = DorreVik.WinForms.ImagXpress7.enumAddOnBehavior.displayAddOn;
			this.picImagXpress2.AlignH = DorreVik.WinForms.ImagXpress7.enumAlignH.alignHCenter;
			this.picImagXpress2.AlignV = DorreVik.WinForms.ImagXpress7.enumAlignV.alignVCenter;
			this.picImagXpress2.AspectX = 1;
			this.picImagXpress2.AspectY = 1;
			this.picImagXpress2.Async = false;
			this.picImagXpress2.AsyncCancelOnClose = false;
			this.picImagXpress2.AsyncMaxThreads = 4;
			this.picImagXpress2.AsyncPriority = DorreVik.WinForms.ImagXpress7.enumAsyncPriority.asyncPriorityNormal;
			this.picImagXpress2.AutoClose = true;
			this.picImagXpress2.AutoInvalidate = true;
			this.picImagXpress2.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.AutoSizePicture;
			this.picImagXpress2.BorderType = DorreVik.WinForms.ImagXpress7.enumBorderType.borderSingle;
			this.picImagXpress2.CancelLoad = false;
			this.picImagXpress2.CancelMode = DorreVik.WinForms.ImagXpress7.enumCancelMode.cancelModeFile;
			this.picImagXpress2.CancelRemove = false;
			this.picImagXpress2.CompressInMemory = DorreVik.WinForms.ImagXpress7.enumCompressInMemory.compressInMemoryAlways;
			this.picImagXpress2.CropX = 0;
			this.picImagXpress2.CropY = 0;
			this.picImagXpress2.DIBXPos = -1;
			this.picImagXpress2.DIBYPos = -1;
			this.picImagXpress2.DisplayError = false;
			this.picImagXpress2.DisplayMode = DorreVik.WinForms.ImagXpress7.enumPicDisplayMode.picDisplayModeCopy;
			this.picImagXpress2.DrawFillColor = System.Drawing.Color.Black;
			this.picImagXpress2.DrawFillStyle = DorreVik.WinForms.ImagXpress7.enumFillStyle.drawFillNull;
			this.picImagXpress2.DrawMode = DorreVik.WinForms.ImagXpress7.enumDrawMode.CopyPen;
			this.picImagXpress2.DrawStyle = DorreVik.WinForms.ImagXpress7.enumBorderStyle.drawSolid;
			this.picImagXpress2.DrawWidth = 1;
			this.picImagXpress2.Edition = DorreVik.WinForms.ImagXpress7.enumEdition.ProfessionalEdition;
			this.picImagXpress2.EvalMode = DorreVik.WinForms.ImagXpress7.enumEvaluationMode.EvaluationNoTimeOut;
			this.picImagXpress2.FileName = "";
			this.picImagXpress2.FileOffsetUse = DorreVik.WinForms.ImagXpress7.enumFileOffsetUse.useFileOffsetNo;
			this.picImagXpress2.FileTimeout = 10000;
			this.picImagXpress2.FTPMode = DorreVik.WinForms.ImagXpress7.enumFTPMode.FTPModeActive;
			this.picImagXpress2.FTPPassword = "";
			this.picImagXpress2.FTPUserName = "";
			this.picImagXpress2.IResUnits = DorreVik.WinForms.ImagXpress7.enumIRes.irInch;
			this.picImagXpress2.IResX = 0;
			this.picImagXpress2.IResY = 0;
			this.picImagXpress2.JPEGCosited = false;
			this.picImagXpress2.JPEGEnhDecomp = true;
			this.picImagXpress2.LoadCropEnabled = false;
			this.picImagXpress2.LoadCropHeight = 0;
			this.picImagXpress2.LoadCropWidth = 0;
			this.picImagXpress2.LoadCropX = 0;
			this.picImagXpress2.LoadCropY = 0;
			this.picImagXpress2.LoadResizeEnabled = false;
			this.picImagXpress2.LoadResizeHeight = 0;
			this.picImagXpress2.LoadResizeMaintainAspectRatio = true;
			this.picImagXpress2.LoadResizeWidth = 0;
			this.picImagXpress2.LoadRotated = DorreVik.WinForms.ImagXpress7.enumLoadRotated.loadRotatedNo;
			this.picImagXpress2.LoadThumbnail = DorreVik.WinForms.ImagXpress7.enumLoadThumbnail.thumbNone;
			this.picImagXpress2.Location = new System.Drawing.Point(238, 17);
			this.picImagXpress2.LZWPassword = "";
			this.picImagXpress2.ManagePalette = true;
			this.picImagXpress2.MaxHeight = 0;
			this.picImagXpress2.MaxWidth = 0;
			this.picImagXpress2.MinHeight = 1;
			this.picImagXpress2.MinWidth = 1;
			this.picImagXpress2.MousePointer = DorreVik.WinForms.ImagXpress7.enumMousePointer.mousePointerDefault;
			this.picImagXpress2.Multitask = false;
			this.picImagXpress2.Name = "picImagXpress2";
			this.picImagXpress2.Notify = false;
			this.picImagXpress2.NotifyDelay = 0;
			this.picImagXpress2.OLEDropMode = DorreVik.WinForms.ImagXpress7.enumOLEDropMode.OLEDropNone;
			this.picImagXpress2.OwnDIB = true;
			this.picImagXpress2.PageNbr = 0;
			this.picImagXpress2.Pages = 0;
			this.picImagXpress2.Palette = DorreVik.WinForms.ImagXpress7.enumPalette.palColorOptimized;
			this.picImagXpress2.PDFSwapBlackandWhite = false;
			this.picImagXpress2.Persistence = true;
			this.picImagXpress2.PFileName = "";
			this.picImagXpress2.PICPassword = "";
			this.picImagXpress2.Picture = null;
			this.picImagXpress2.PictureEnabled = true;
			this.picImagXpress2.PrinterBanding = false;
			this.picImagXpress2.ProgressEnabled = false;
			this.picImagXpress2.ProgressPct = 10;
			this.picImagXpress2.ProxyServer = "";
			this.picImagXpress2.RaiseExceptions = false;
			this.picImagXpress2.SaveCompressSize = 0;
			this.picImagXpress2.SaveEXIFThumbnailSize = ((short)(0));
			this.picImagXpress2.SaveFileName = "";
			this.picImagXpress2.SaveFileType = DorreVik.WinForms.ImagXpress7.enumSaveFileType.TIFF;
			this.picImagXpress2.SaveGIFInterlaced = false;
			this.picImagXpress2.SaveGIFType = DorreVik.WinForms.ImagXpress7.enumGIFType.gifGIF87;
			this.picImagXpress2.SaveJLSInterLeave = 0;
			this.picImagXpress2.SaveJLSMaxValue = 0;
			this.picImagXpress2.SaveJLSNear = 0;
			this.picImagXpress2.SaveJLSPoint = 0;
			this.picImagXpress2.SaveJP2Order = DorreVik.WinForms.ImagXpress7.enumProgressionOrder.JP2_LRCP;
			this.picImagXpress2.SaveJP2Type = DorreVik.WinForms.ImagXpress7.enumJP2Type.JP2_JP2;
			this.picImagXpress2.SaveJPEGChromFactor = ((short)(10));
			this.picImagXpress2.SaveJPEGCosited = false;
			this.picImagXpress2.SaveJPEGGrayscale = false;
			this.picImagXpress2.SaveJPEGLumFactor = ((short)(10));
			this.picImagXpress2.SaveJPEGProgressive = false;
			this.picImagXpress2.SaveJPEGSubSampling = DorreVik.WinForms.ImagXpress7.enumSaveJPEGSubSampling.JPEG_SUBSAMP_411;
			this.picImagXpress2.SaveLJPCompMethod = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompMethod.LJP_LOSSLESS;
			this.picImagXpress2.SaveLJPCompType = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompType.LJP_LOSSY;
			this.picImagXpress2.SaveLJPPrediction = ((short)(1));
			this.picImagXpress2.SaveMultiPage = true;
			this.picImagXpress2.SavePBMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress2.SavePDFCompression = DorreVik.WinForms.ImagXpress7.enumSavePDFCompression.SavePDFCompressionG4;
			this.picImagXpress2.SavePDFSwapBlackandWhite = false;
			this.picImagXpress2.SavePGMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress2.SavePNGInterlaced = false;
			this.picImagXpress2.SavePPMType = DorreVik.WinForms.ImagXpress7.enumPortableType.PortableBinary;
			this.picImagXpress2.SaveTIFFByteOrder = DorreVik.WinForms.ImagXpress7.enumSaveTIFFByteOrder.TIFF_INTEL;
			this.picImagXpress2.SaveTIFFCompression = DorreVik.WinForms.ImagXpress7.enumSaveTIFFCompression.compressTiffG4Fax;
			this.picImagXpress2.SaveTIFFRowsPerStrip = 0;
			this.picImagXpress2.SaveTileHeight = 0;
			this.picImagXpress2.SaveTileWidth = 0;
			this.picImagXpress2.SaveToBuffer = false;
			this.picImagXpress2.SaveTransparencyColor = System.Drawing.Color.Black;
			this.picImagXpress2.SaveTransparent = DorreVik.WinForms.ImagXpress7.enumTransparencyMatch.TransparencyMatchOff;
			this.picImagXpress2.SaveWSQBlack = ((short)(0));
			this.picImagXpress2.SaveWSQQuant = ((double)(1));
			this.picImagXpress2.SaveWSQWhite = ((short)(255));
			this.picImagXpress2.ScaleResizeToGray = false;
			this.picImagXpress2.ScrollBarLargeChangeH = 10;
			this.picImagXpress2.ScrollBarLargeChangeV = 10;
			this.picImagXpress2.ScrollBars = DorreVik.WinForms.ImagXpress7.enumScrollBars.ScrollbarsNone;
			this.picImagXpress2.ScrollBarSmallChangeH = 1;
			this.picImagXpress2.ScrollBarSmallChangeV = 1;
			this.picImagXpress2.ShowHourglass = false;
			this.picImagXpress2.SN = "YOUR-SERIAL-NUMBER";
			this.picImagXpress2.SpecialTIFFHandling = false;
			this.picImagXpress2.TabIndex = 0;
			this.picImagXpress2.Text = "picImagXpress2";
			this.picImagXpress2.TIFFIFDOffset = 0;
			this.picImagXpress2.Timer = 0;
			this.picImagXpress2.TWAINManufacturer = "";
			this.picImagXpress2.TWAINProductFamily = "";
			this.picImagXpress2.TWAINProductName = "";
			this.picImagXpress2.TWAINVersionInfo = "";
			this.picImagXpress2.UndoEnabled = false;
			this.picImagXpress2.ViewAntialias = true;
			this.picImagXpress2.ViewBrightness = ((short)(0));
			this.picImagXpress2.ViewContrast = ((short)(0));
			this.picImagXpress2.ViewDithered = true;
			this.picImagXpress2.ViewGrayMode = DorreVik.WinForms.ImagXpress7.enumGrayMode.GrayModeBlackWhite;
			this.picImagXpress2.ViewProgressive = false;
			this.picImagXpress2.ViewSmoothing = true;
			this.picImagXpress2.ViewUpdate = true;
			this.picImagXpress2.WMFConvert = false;
			// 
			// PDFCreator
			// 
			this.CanPauseAndContinue = true;
			this.CanShutdown = true;
			this.ServiceName = "PDFCreator";
			((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected override void OnStart(string[] args)
		{
			this.stopped = false;
			this.timer1.Enabled = true;
		}

		protected override void OnStop()
		{
			lock (this.timer1)
			{
				this.stopped = true;
				this.timer1.Enabled = false;
			}
		}

		private void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			String filename = null;
			FileStream stream = null;
			try
			{
				// Stops further ticks while this batch runs; the finally block restarts the timer.
				this.timer1.Enabled = false;

				if(!System.IO.Directory.Exists("C:\\PDF_REQUESTS"))
				{
					System.IO.Directory.CreateDirectory("C:\\PDF_REQUESTS");
				}

				System.IO.DirectoryInfo dInfo = new DirectoryInfo("C:\\PDF_REQUESTS");
				System.IO.FileInfo[] files = dInfo.GetFiles("*.pcr");
				foreach(FileInfo file in files)
				{
					filename = file.FullName;
					stream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read);
					StreamReader reader = new StreamReader(stream);
					String line = null;
					String PDFNAME = null;
					// Each line is KEY|value. A PDFNAME line must come before the IMAGE lines
					// meant for it, because every IMAGE save targets the latest PDFNAME. Lines
					// with other keys are ignored, but a PDFNAME or IMAGE line without '|' throws
					// on splitty[1].
					while ((line = reader.ReadLine()) != null)
					{
						string[] splitty = line.Split('|');
						if (splitty[0] == "PDFNAME")
						{
							PDFNAME = splitty[1];
							if(System.IO.File.Exists(PDFNAME))
							{
								// An existing target is removed first, so the saves below start
								// from a fresh file.
								System.IO.File.Delete(PDFNAME);
							}
						}
						else if (splitty[0] == "IMAGE")
						{
							if(splitty[1].ToLower().EndsWith(".tif") || splitty[1].ToLower().EndsWith(".tiff"))
							{
								String tempTiffPath = null;
								if(!Directory.Exists("C:\\TIF"))
								{
									Directory.CreateDirectory("C:\\TIF");
								}
								
								this.picImagXpress2.FileName = splitty[1];
								int numPages = this.picImagXpress2.Pages;
								// Multi-page input is split into single pages. For a 3-page TIFF,
								// pages 1 to 3 are each saved to a new GUID-named file in C:\TIF,
								// that file is saved into PDFNAME by picImagXpress1, and then it
								// is deleted. Repeated saves to one PDFNAME rely on the
								// SaveMultiPage setting made in InitializeComponent.
								if (numPages > 1)
								{
									for (int i = 1; i <= numPages; i++)
									{
										tempTiffPath = Path.Combine("C:\\TIF", System.Guid.NewGuid().ToString() + ".tif");
										this.picImagXpress2.PageNbr = i;
										this.picImagXpress2.SaveFileName = tempTiffPath;
										this.picImagXpress2.FileName = splitty[1];
										this.picImagXpress2.SaveFile();
										this.picImagXpress1.SaveFileName = PDFNAME;
										this.picImagXpress1.FileName = tempTiffPath;
										this.picImagXpress1.SaveFile();
										if(System.IO.File.Exists(tempTiffPath))
										{
											System.IO.File.Delete(tempTiffPath);
										}
									}
								}
								else
								{
									this.picImagXpress1.SaveFileName = PDFNAME;
									this.picImagXpress1.FileName = splitty[1];
									this.picImagXpress1.SaveFile();
								}
							}
							else if(splitty[1].ToLower().EndsWith(".pdf"))
							{
								String tempPDFPath = null;
								if(!Directory.Exists("C:\\PDFX"))
								{
									Directory.CreateDirectory("C:\\PDFX");
								}
								
								
								
								this.picImagXpress2.FileName = splitty[1];
								int numPages = this.picImagXpress2.Pages;
								// Same page-by-page split as the TIFF branch, with its temporary
								// files in C:\PDFX.
								if (numPages > 1)
								{
									for (int i = 1; i <= numPages; i++)
									{
										tempPDFPath = Path.Combine("C:\\PDFX", System.Guid.NewGuid().ToString() + ".pdf");
										this.picImagXpress2.PageNbr = i;
										this.picImagXpress2.SaveFileName = tempPDFPath;
										this.picImagXpress2.FileName = splitty[1];
										this.picImagXpress2.SaveFile();
										this.picImagXpress1.SaveFileName = PDFNAME;
										this.picImagXpress1.FileName = tempPDFPath;
										this.picImagXpress1.SaveFile();
										if(System.IO.File.Exists(tempPDFPath))
										{
											System.IO.File.Delete(tempPDFPath);
										}
									}
								}
								else
								{
									this.picImagXpress1.SaveFileName = PDFNAME;
									this.picImagXpress1.FileName = splitty[1];
									this.picImagXpress1.SaveFile();
								}
							}
							else
							{
								// Any other extension is saved straight into PDFNAME.
								this.picImagXpress1.SaveFileName = PDFNAME;
								this.picImagXpress1.FileName = splitty[1];
								this.picImagXpress1.SaveFile();
							}
						}
					}

					// The request file is deleted only after all its lines are handled, and the
					// controls' file names are cleared before the next request.
					stream.Close();
					System.IO.File.Delete(file.FullName);
					this.picImagXpress1.SaveFileName = "";
					this.picImagXpress1.FileName = "";
					this.picImagXpress2.SaveFileName = "";
					this.picImagXpress2.FileName = "";
				}
			}
			catch(Exception exc)
			{
				// An exception ends the whole tick. The request named by filename is deleted when
				// a stream was opened this tick, and the remaining requests wait for the next
				// tick.
				EventLog.WriteEntry(exc.Message.ToString(), EventLogEntryType.Warning);
				// the request that failed is taken away, so that it does not stop the ones after it
				if (stream != null)
				{
					stream.Close();
					System.IO.File.Delete(filename);
				}
			}
			finally
			{
				lock (this.timer1)
				{
					// The lock pairs with OnStop, so a stop during processing leaves the timer
					// off.
					this.timer1.Enabled = !this.stopped;
				}
			}

		}
	}
}
