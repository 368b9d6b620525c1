/*
 * Runs a modal dialog that collects three values for a new form template: a name, a folder to
 * store it in, and a 1-bit-per-pixel image file. Each text box change calls EnableOK, which turns
 * OK on only while the name is non-empty, the folder exists and the image file exists. The two
 * browse handlers start their dialogs from paths kept in the shared user settings and write the
 * chosen paths back. The image handler loads the file into the imaging control, accepts it only at
 * one bit per pixel, and fills in the property labels. After the dialog closes, the caller reads
 * the three public properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

///////////////////////////////////////////////////////////
// Imaging
using DorreVik.WinForms.ImagXpress7;

namespace DorreVik.Applications.FormsEditor
{
	/// <summary>
	/// Summary description for FormNewFormTemplate.
	/// </summary>
	public class FormNewFormTemplate : System.Windows.Forms.Form
	{
		#region class data members
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.GroupBox groupBoxTemplate;
		private System.Windows.Forms.Button buttonBrowseTemplateLoc;
		private System.Windows.Forms.TextBox textBoxLocation;
		private System.Windows.Forms.TextBox textBoxName;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private DorreVik.WinForms.ImagXpress7.PICImagXpress picImagXpress;
		private System.Windows.Forms.Label labelPreview;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.Button buttonImageSelect;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.TextBox textBoxImageFile;
		private System.Windows.Forms.GroupBox groupBoxTemplateImage;
		private System.Windows.Forms.Label labelImageType;
		private System.Windows.Forms.Label labelDimensions;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label labelImageTypeValue;
		private System.Windows.Forms.Label labelDimensionsValue;
		private System.Windows.Forms.Label labelBitsPerPixelValue;
		private System.Windows.Forms.Label labelFileSizeValue;
		private System.Windows.Forms.Label labelFileSize;

		/// <summary>
		/// Settings object passed in by the caller and changed in place: NewFdtPath and ImagePath
		/// are read and written, so the next dialog opens where this one left off. Both browse
		/// handlers use it without a null check.
		/// </summary>
		private UserAppSettings userAppSettings = null;

		private System.ComponentModel.Container components = null;
		#endregion
		
		#region Class initialization
		/// <summary>
		/// InitializeComponent runs first so that every control exists before the styling call and
		/// the handlers use it.
		/// </summary>
		public FormNewFormTemplate(UserAppSettings userAppSettings)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
			//
			// Set flat system style
			//
			UIThemesSupport.SetFlatStyleSystem(this);

			//
			// Pointer to user settings
			//
			this.userAppSettings = userAppSettings;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed children are released only on an explicit Dispose, not from a finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}

				// InitializeComponent never puts anything into components, so the imaging control
				// is disposed directly here.
				if(picImagXpress != null)
				{
					picImagXpress.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.groupBoxTemplate = new System.Windows.Forms.GroupBox();
			this.buttonBrowseTemplateLoc = new System.Windows.Forms.Button();
			this.textBoxLocation = new System.Windows.Forms.TextBox();
			this.textBoxName = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBoxTemplateImage = new System.Windows.Forms.GroupBox();
			this.labelFileSizeValue = new System.Windows.Forms.Label();
			this.labelBitsPerPixelValue = new System.Windows.Forms.Label();
			this.labelDimensionsValue = new System.Windows.Forms.Label();
			this.labelImageTypeValue = new System.Windows.Forms.Label();
			this.labelFileSize = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.labelDimensions = new System.Windows.Forms.Label();
			this.labelImageType = new System.Windows.Forms.Label();
			this.buttonImageSelect = new System.Windows.Forms.Button();
			this.textBoxImageFile = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.labelPreview = new System.Windows.Forms.Label();
			this.picImagXpress = new DorreVik.WinForms.ImagXpress7.PICImagXpress();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.groupBoxTemplate.SuspendLayout();
			this.groupBoxTemplateImage.SuspendLayout();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Enabled = false;
			this.buttonOK.Location = new System.Drawing.Point(312, 360);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(96, 24);
			this.buttonOK.TabIndex = 0;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.buttonCancel.Location = new System.Drawing.Point(416, 360);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new System.Drawing.Size(96, 24);
			this.buttonCancel.TabIndex = 1;
			this.buttonCancel.Text = "Cancel";
			// 
			// groupBoxTemplate
			// 
			this.groupBoxTemplate.Controls.Add(this.buttonBrowseTemplateLoc);
			this.groupBoxTemplate.Controls.Add(this.textBoxLocation);
			this.groupBoxTemplate.Controls.Add(this.textBoxName);
			this.groupBoxTemplate.Controls.Add(this.label2);
			this.groupBoxTemplate.Controls.Add(this.label1);
			this.groupBoxTemplate.Location = new System.Drawing.Point(8, 16);
			this.groupBoxTemplate.Name = "groupBoxTemplate";
			this.groupBoxTemplate.Size = new System.Drawing.Size(504, 88);
			this.groupBoxTemplate.TabIndex = 8;
			this.groupBoxTemplate.TabStop = false;
			this.groupBoxTemplate.Text = "Template File Properties";
			// 
			// buttonBrowseTemplateLoc
			// 
			this.buttonBrowseTemplateLoc.Location = new System.Drawing.Point(400, 56);
			this.buttonBrowseTemplateLoc.Name = "buttonBrowseTemplateLoc";
			this.buttonBrowseTemplateLoc.Size = new System.Drawing.Size(96, 24);
			this.buttonBrowseTemplateLoc.TabIndex = 12;
			this.buttonBrowseTemplateLoc.Text = "Browse";
			this.buttonBrowseTemplateLoc.Click += new System.EventHandler(this.buttonBrowseTemplateLoc_Click);
			// 
			// textBoxLocation
			// 
			this.textBoxLocation.Location = new System.Drawing.Point(72, 56);
			this.textBoxLocation.Name = "textBoxLocation";
			this.textBoxLocation.Size = new System.Drawing.Size(320, 20);
			this.textBoxLocation.TabIndex = 11;
			this.textBoxLocation.Text = "";
			this.textBoxLocation.TextChanged += new System.EventHandler(this.textBoxLocation_TextChanged);
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new System.Drawing.Point(72, 24);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new System.Drawing.Size(424, 20);
			this.textBoxName.TabIndex = 10;
			this.textBoxName.Text = "";
			this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 14);
			this.label2.TabIndex = 9;
			this.label2.Text = "Location:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 14);
			this.label1.TabIndex = 8;
			this.label1.Text = "Name:";
			// 
			// groupBoxTemplateImage
			// 
			this.groupBoxTemplateImage.Controls.Add(this.labelFileSizeValue);
			this.groupBoxTemplateImage.Controls.Add(this.labelBitsPerPixelValue);
			this.groupBoxTemplateImage.Controls.Add(this.labelDimensionsValue);
			this.groupBoxTemplateImage.Controls.Add(this.labelImageTypeValue);
			this.groupBoxTemplateImage.Controls.Add(this.labelFileSize);
			this.groupBoxTemplateImage.Controls.Add(this.label6);
			this.groupBoxTemplateImage.Controls.Add(this.labelDimensions);
			this.groupBoxTemplateImage.Controls.Add(this.labelImageType);
			this.groupBoxTemplateImage.Controls.Add(this.buttonImageSelect);
			this.groupBoxTemplateImage.Controls.Add(this.textBoxImageFile);
			this.groupBoxTemplateImage.Controls.Add(this.label4);
			this.groupBoxTemplateImage.Controls.Add(this.labelPreview);
			this.groupBoxTemplateImage.Controls.Add(this.picImagXpress);
			this.groupBoxTemplateImage.Location = new System.Drawing.Point(8, 112);
			this.groupBoxTemplateImage.Name = "groupBoxTemplateImage";
			this.groupBoxTemplateImage.Size = new System.Drawing.Size(504, 240);
			this.groupBoxTemplateImage.TabIndex = 9;
			this.groupBoxTemplateImage.TabStop = false;
			this.groupBoxTemplateImage.Text = "Template Image Properties";
			// 
			// labelFileSizeValue
			// 
			this.labelFileSizeValue.Location = new System.Drawing.Point(256, 168);
			this.labelFileSizeValue.Name = "labelFileSizeValue";
			this.labelFileSizeValue.Size = new System.Drawing.Size(240, 16);
			this.labelFileSizeValue.TabIndex = 24;
			// 
			// labelBitsPerPixelValue
			// 
			this.labelBitsPerPixelValue.Location = new System.Drawing.Point(256, 136);
			this.labelBitsPerPixelValue.Name = "labelBitsPerPixelValue";
			this.labelBitsPerPixelValue.Size = new System.Drawing.Size(240, 16);
			this.labelBitsPerPixelValue.TabIndex = 23;
			// 
			// labelDimensionsValue
			// 
			this.labelDimensionsValue.Location = new System.Drawing.Point(256, 104);
			this.labelDimensionsValue.Name = "labelDimensionsValue";
			this.labelDimensionsValue.Size = new System.Drawing.Size(240, 16);
			this.labelDimensionsValue.TabIndex = 22;
			// 
			// labelImageTypeValue
			// 
			this.labelImageTypeValue.Location = new System.Drawing.Point(256, 72);
			this.labelImageTypeValue.Name = "labelImageTypeValue";
			this.labelImageTypeValue.Size = new System.Drawing.Size(240, 16);
			this.labelImageTypeValue.TabIndex = 21;
			// 
			// labelFileSize
			// 
			this.labelFileSize.Location = new System.Drawing.Point(176, 169);
			this.labelFileSize.Name = "labelFileSize";
			this.labelFileSize.Size = new System.Drawing.Size(64, 14);
			this.labelFileSize.TabIndex = 20;
			this.labelFileSize.Text = "File Size:";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(176, 137);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 14);
			this.label6.TabIndex = 19;
			this.label6.Text = "Bits Per Pixel:";
			// 
			// labelDimensions
			// 
			this.labelDimensions.Location = new System.Drawing.Point(176, 105);
			this.labelDimensions.Name = "labelDimensions";
			this.labelDimensions.Size = new System.Drawing.Size(72, 14);
			this.labelDimensions.TabIndex = 18;
			this.labelDimensions.Text = "Dimensions:";
			// 
			// labelImageType
			// 
			this.labelImageType.Location = new System.Drawing.Point(176, 73);
			this.labelImageType.Name = "labelImageType";
			this.labelImageType.Size = new System.Drawing.Size(72, 14);
			this.labelImageType.TabIndex = 17;
			this.labelImageType.Text = "Image Type:";
			// 
			// buttonImageSelect
			// 
			this.buttonImageSelect.Location = new System.Drawing.Point(472, 24);
			this.buttonImageSelect.Name = "buttonImageSelect";
			this.buttonImageSelect.Size = new System.Drawing.Size(24, 20);
			this.buttonImageSelect.TabIndex = 16;
			this.buttonImageSelect.Text = "..";
			this.buttonImageSelect.Click += new System.EventHandler(this.buttonImageSelect_Click);
			// 
			// textBoxImageFile
			// 
			this.textBoxImageFile.Location = new System.Drawing.Point(72, 24);
			this.textBoxImageFile.Name = "textBoxImageFile";
			this.textBoxImageFile.Size = new System.Drawing.Size(400, 20);
			this.textBoxImageFile.TabIndex = 15;
			this.textBoxImageFile.Text = "";
			this.textBoxImageFile.TextChanged += new System.EventHandler(this.textBoxImageFile_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(12, 24);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 14);
			this.label4.TabIndex = 13;
			this.label4.Text = "Name:";
			// 
			// labelPreview
			// 
			this.labelPreview.Location = new System.Drawing.Point(8, 56);
			this.labelPreview.Name = "labelPreview";
			this.labelPreview.Size = new System.Drawing.Size(104, 14);
			this.labelPreview.TabIndex = 1;
			this.labelPreview.Text = "Image Preview:";
			// 
			// picImagXpress
			// 
			this.picImagXpress.AddOnBehavior = DorreVik.WinForms.ImagXpress7.enumAddOnBehavior.CodeWizard;
			this.picImagXpress.AlignH = DorreVik.WinForms.ImagXpress7.enumAlignH.Center;
			this.picImagXpress.AlignV = DorreVik.WinForms.ImagXpress7.enumAlignV.Center;
			this.picImagXpress.AspectX = 1;
			this.picImagXpress.AspectY = 1;
			this.picImagXpress.Async = false;
			this.picImagXpress.AsyncCancelOnClose = false;
			this.picImagXpress.AsyncMaxThreads = 4;
			this.picImagXpress.AsyncPriority = DorreVik.WinForms.ImagXpress7.enumAsyncPriority.Normal;
			this.picImagXpress.AutoClose = true;
			this.picImagXpress.AutoInvalidate = true;
			this.picImagXpress.AutoSize = DorreVik.WinForms.ImagXpress7.enumAutoSize.ScaleFit;
			this.picImagXpress.BorderType = DorreVik.WinForms.ImagXpress7.enumBorderType.SingleLine;
			this.picImagXpress.CancelLoad = false;
			this.picImagXpress.CancelMode = DorreVik.WinForms.ImagXpress7.enumCancelMode.Disabled;
			this.picImagXpress.CancelRemove = false;
			this.picImagXpress.CompressInMemory = DorreVik.WinForms.ImagXpress7.enumCompressInMemory.Disabled;
			this.picImagXpress.CropX = 0;
			this.picImagXpress.CropY = 0;
			this.picImagXpress.DIBXPos = -1;
			this.picImagXpress.DIBYPos = -1;
			this.picImagXpress.DisplayError = false;
			this.picImagXpress.DisplayMode = DorreVik.WinForms.ImagXpress7.enumPicDisplayMode.ImagePanning;
			this.picImagXpress.DrawFillColor = System.Drawing.Color.Black;
			this.picImagXpress.DrawFillStyle = DorreVik.WinForms.ImagXpress7.enumFillStyle.Transparent;
			this.picImagXpress.DrawMode = DorreVik.WinForms.ImagXpress7.enumDrawMode.CopyPen;
			this.picImagXpress.DrawStyle = DorreVik.WinForms.ImagXpress7.enumBorderStyle.Solid;
			this.picImagXpress.DrawWidth = 1;
			this.picImagXpress.Edition = DorreVik.WinForms.ImagXpress7.enumEdition.ProEdition;
			this.picImagXpress.EvalMode = DorreVik.WinForms.ImagXpress7.enumEvaluationMode.Watermarks;
			this.picImagXpress.FileName = "";
			this.picImagXpress.FileOffsetUse = DorreVik.WinForms.ImagXpress7.enumFileOffsetUse.Tiff;
			this.picImagXpress.FileTimeout = 10000;
			this.picImagXpress.FTPMode = DorreVik.WinForms.ImagXpress7.enumFTPMode.Active;
			this.picImagXpress.FTPPassword = "";
			this.picImagXpress.FTPUserName = "";
			this.picImagXpress.IResUnits = DorreVik.WinForms.ImagXpress7.enumIRes.Centimeters;
			this.picImagXpress.IResX = ((double)(0));
			this.picImagXpress.IResY = ((double)(0));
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
			this.picImagXpress.LoadRotated = DorreVik.WinForms.ImagXpress7.enumLoadRotated.EXIFAutoRotate;
			this.picImagXpress.LoadThumbnail = DorreVik.WinForms.ImagXpress7.enumLoadThumbnail.Disabled;
			this.picImagXpress.Location = new System.Drawing.Point(8, 72);
			this.picImagXpress.LZWPassword = "";
			this.picImagXpress.ManagePalette = true;
			this.picImagXpress.MaxHeight = 0;
			this.picImagXpress.MaxWidth = 0;
			this.picImagXpress.MinHeight = 1;
			this.picImagXpress.MinWidth = 1;
			this.picImagXpress.MousePointer = DorreVik.WinForms.ImagXpress7.enumMousePointer.Default;
			this.picImagXpress.Multitask = false;
			this.picImagXpress.Name = "picImagXpress";
			this.picImagXpress.Notify = false;
			this.picImagXpress.NotifyDelay = 0;
			this.picImagXpress.OLEDropMode = DorreVik.WinForms.ImagXpress7.enumOLEDropMode.None;
			this.picImagXpress.OwnDIB = true;
			this.picImagXpress.PageNbr = 0;
			this.picImagXpress.Pages = ((Int32)(0));
			this.picImagXpress.Palette = DorreVik.WinForms.ImagXpress7.enumPalette.LoadPalette;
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
			this.picImagXpress.SaveEXIFThumbnailSize = ((System.Int16)(0));
			this.picImagXpress.SaveFileName = "";
			this.picImagXpress.SaveFileType = DorreVik.WinForms.ImagXpress7.enumSaveFileType.Automatic;
			this.picImagXpress.SaveGIFInterlaced = false;
			this.picImagXpress.SaveGIFType = DorreVik.WinForms.ImagXpress7.enumGIFType.Gif87;
			this.picImagXpress.SaveJLSInterLeave = 0;
			this.picImagXpress.SaveJLSMaxValue = 0;
			this.picImagXpress.SaveJLSNear = 0;
			this.picImagXpress.SaveJLSPoint = 0;
			this.picImagXpress.SaveJP2Order = DorreVik.WinForms.ImagXpress7.enumProgressionOrder.LRCP;
			this.picImagXpress.SaveJP2Type = DorreVik.WinForms.ImagXpress7.enumJP2Type.None;
			this.picImagXpress.SaveJPEGChromFactor = ((System.Int16)(10));
			this.picImagXpress.SaveJPEGCosited = false;
			this.picImagXpress.SaveJPEGGrayscale = false;
			this.picImagXpress.SaveJPEGLumFactor = ((System.Int16)(10));
			this.picImagXpress.SaveJPEGProgressive = false;
			this.picImagXpress.SaveJPEGSubSampling = DorreVik.WinForms.ImagXpress7.enumSaveJPEGSubSampling.Sub41;
			this.picImagXpress.SaveLJPCompMethod = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompMethod.USER;
			this.picImagXpress.SaveLJPCompType = DorreVik.WinForms.ImagXpress7.enumSaveLJPCompType.LOSSLESS;
			this.picImagXpress.SaveLJPPrediction = ((System.Int16)(1));
			this.picImagXpress.SaveMultiPage = false;
			this.picImagXpress.SavePBMType = DorreVik.WinForms.ImagXpress7.enumPortableType.RawPBM;
			this.picImagXpress.SavePDFCompression = DorreVik.WinForms.ImagXpress7.enumSavePDFCompression.None;
			this.picImagXpress.SavePDFSwapBlackandWhite = false;
			this.picImagXpress.SavePGMType = DorreVik.WinForms.ImagXpress7.enumPortableType.RawPGM;
			this.picImagXpress.SavePNGInterlaced = false;
			this.picImagXpress.SavePPMType = DorreVik.WinForms.ImagXpress7.enumPortableType.RawPPM;
			this.picImagXpress.SaveTIFFByteOrder = DorreVik.WinForms.ImagXpress7.enumSaveTIFFByteOrder.IntelByteOrder;
			this.picImagXpress.SaveTIFFCompression = DorreVik.WinForms.ImagXpress7.enumSaveTIFFCompression.None;
			this.picImagXpress.SaveTIFFRowsPerStrip = 0;
			this.picImagXpress.SaveTileHeight = 0;
			this.picImagXpress.SaveTileWidth = 0;
			this.picImagXpress.SaveToBuffer = false;
			this.picImagXpress.SaveTransparencyColor = System.Drawing.Color.Black;
			this.picImagXpress.SaveTransparent = DorreVik.WinForms.ImagXpress7.enumTransparencyMatch.NotTransparent;
			this.picImagXpress.SaveWSQBlack = ((System.Int16)(0));
			this.picImagXpress.SaveWSQQuant = ((double)(1));
			this.picImagXpress.SaveWSQWhite = ((System.Int16)(255));
			this.picImagXpress.ScaleResizeToGray = false;
			this.picImagXpress.ScrollBarLargeChangeH = 10;
			this.picImagXpress.ScrollBarLargeChangeV = 10;
			this.picImagXpress.ScrollBars = DorreVik.WinForms.ImagXpress7.enumScrollBars.None;
			this.picImagXpress.ScrollBarSmallChangeH = 1;
			this.picImagXpress.ScrollBarSmallChangeV = 1;
			this.picImagXpress.ShowHourglass = false;
			this.picImagXpress.Size = new System.Drawing.Size(160, 160);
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
			this.picImagXpress.ViewBrightness = ((System.Int16)(0));
			this.picImagXpress.ViewContrast = ((System.Int16)(0));
			this.picImagXpress.ViewDithered = true;
			this.picImagXpress.ViewGrayMode = DorreVik.WinForms.ImagXpress7.enumGrayMode.Grayscale;
			this.picImagXpress.ViewProgressive = false;
			this.picImagXpress.ViewSmoothing = true;
			this.picImagXpress.ViewUpdate = true;
			this.picImagXpress.WMFConvert = false;
			// 
			// folderBrowserDialog
			// 
			this.folderBrowserDialog.Description = "Select a folder for the template file to be stored in.";
			this.folderBrowserDialog.SelectedPath = "C:\\Documents and Settings\\Sample User\\My Documents";
			// 
			// FormNewFormTemplate
			// 
			this.AcceptButton = this.buttonOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new System.Drawing.Size(520, 392);
			this.Controls.Add(this.groupBoxTemplateImage);
			this.Controls.Add(this.groupBoxTemplate);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormNewFormTemplate";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Create New Form Template";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormNewFormTemplate_Closing);
			this.groupBoxTemplate.ResumeLayout(false);
			this.groupBoxTemplateImage.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region Event handlers
		/// <summary>
		/// Opens the folder picker at the last folder used. Cancel changes nothing; on OK the
		/// setting and the text box are both updated.
		/// </summary>
		private void buttonBrowseTemplateLoc_Click(object sender, System.EventArgs e)
		{
			///////////////////////////////////////////////////////////
			// Set SelectedPath property
			this.folderBrowserDialog.SelectedPath = this.userAppSettings.NewFdtPath;

			DialogResult result = this.folderBrowserDialog.ShowDialog(this);
			switch(result)
			{
				case DialogResult.OK:
				{
					///////////////////////////////////////////////////////////
					// Save new path in user settings for next time
					this.userAppSettings.NewFdtPath = this.folderBrowserDialog.SelectedPath;

					///////////////////////////////////////////////////////////
					// Update textbox
					this.textBoxLocation.Text = this.folderBrowserDialog.SelectedPath;

					break;
				}
			}
		}
		private void buttonImageSelect_Click(object sender, System.EventArgs e)
		{
			///////////////////////////////////////////////////////////
			// Set filter for file extension and default file extension 
			this.openFileDialog.Filter = "1-Bpp Black and White Images (*.bmp, *.tif)|*.bmp;*.tif|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Select 1-Bpp Black and White Form Image";
			// Starts in the folder of the last image picked, as stored in the settings.
			this.openFileDialog.InitialDirectory = this.userAppSettings.ImagePath;

			DialogResult result = this.openFileDialog.ShowDialog(this);
			switch(result)
			{
				case DialogResult.OK:
				{
					///////////////////////////////////////////////////////////
					// Save new path in user settings for next time
					this.userAppSettings.ImagePath = Path.GetDirectoryName(this.openFileDialog.FileName);

					// Display updates are switched off while the file loads, so a rejected image
					// is not shown before the check below.
					this.picImagXpress.ViewUpdate = false;
					this.picImagXpress.FileName = this.openFileDialog.FileName;

					// The image's bits per pixel decide the branch: a 1-bit bitmap is accepted,
					// while an 8-bit greyscale or 24-bit colour file goes to the else branch.
					if (this.picImagXpress.IBPP == 1)
					{
						this.picImagXpress.ViewUpdate = true;
						// Setting the path here triggers EnableOK through TextChanged.
						this.textBoxImageFile.Text = this.openFileDialog.FileName;

						// GetImageTypeString reads the format of the image just loaded, so it must
						// run after FileName is set.
						this.labelImageTypeValue.Text = GetImageTypeString();
						this.labelDimensionsValue.Text = String.Format("{0} x {1}",this.picImagXpress.IWidth,this.picImagXpress.IHeight);
						this.labelBitsPerPixelValue.Text = this.picImagXpress.IBPP.ToString();
						// IFileSize is shown as a plain byte count, for example "5120 bytes".
						this.labelFileSizeValue.Text = this.picImagXpress.IFileSize.ToString() + " bytes";
					}
					else
					{
						// Clearing FileName unloads the rejected image. Clearing the text box then
						// turns OK off through EnableOK, even if an earlier valid file had turned
						// it on.
						this.picImagXpress.FileName = "";
						this.picImagXpress.ViewUpdate = true;
						this.textBoxImageFile.Text = "";
						
						this.labelImageTypeValue.Text = "";
						this.labelDimensionsValue.Text = "";
						this.labelBitsPerPixelValue.Text = "";
						this.labelFileSizeValue.Text = "";

						String message = "The file selected was not a 1-Bpp Black and White image file.";
						MessageBox.Show(this,message,Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Information,MessageBoxDefaultButton.Button1);
						// return and the break below end the handler the same way; the message box
						// shows only on rejection.
						return;
					}

					break;
				}
			}
		}

		private void textBoxName_TextChanged(object sender, System.EventArgs e)
		{
			EnableOK();	
		}

		private void textBoxLocation_TextChanged(object sender, System.EventArgs e)
		{
			EnableOK();
		}
		private void textBoxImageFile_TextChanged(object sender, System.EventArgs e)
		{
			EnableOK();	
		}
		/// <summary>
		/// Checks the disk at each keystroke rather than remembering what a browse returned, so a
		/// typed path counts as well. Directory.Exists and File.Exists return false for an empty
		/// string, so a blank box keeps OK off. The name test checks only for non-empty text, so a
		/// single space passes.
		/// </summary>
		private void EnableOK()
		{
			///////////////////////////////////////////////////////////
			// used to enable/disable ok button based on entries
			if(this.textBoxName.Text != "" && Directory.Exists(this.textBoxLocation.Text) && File.Exists(this.textBoxImageFile.Text))
				this.buttonOK.Enabled = true;
			else
				this.buttonOK.Enabled = false;
		}
		#endregion

		#region Private functions
		/// <summary>
		/// Maps the numeric IFormat of the loaded image to display text. Each listed value is cast
		/// to int to match IFormat, and any value not listed falls to default and shows "Unknown
		/// Format", the same text as UnknownFormat itself.
		/// </summary>
		private string GetImageTypeString()
		{
			///////////////////////////////////////////////////////////
			// Determine string to return based on image format
			String sFormat = "";

			switch( this.picImagXpress.IFormat )
			{
				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.UnknownFormat:
					sFormat = "Unknown Format";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TGA:
					sFormat =  "TGA: Truevision Targa";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PCX:
					sFormat = "PCX: ZSoft";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.GIF:
					sFormat =  "GIF: Compuserve";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFUncompressed:
					sFormat = "TIFF: Tagged Image File Format (Uncompressed)";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.BMP:
					sFormat = "BMP\\DIB: OS/2 or Windows Bitmap";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.WMF:
					sFormat = "WMF: Windows Metafile";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.JPEG:
					sFormat = "JPG\\JIF: Compliant JPEG";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PIC:
					sFormat = "PIC: Pegasus PIC";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PNG:
					sFormat = "PNG: Portable Network Graphics";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.ProgressiveJPEG:
					sFormat = "JPG: Progressive JPEG";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.RLE:
					sFormat = "RLE: Run Length Encoded";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFRLE:
					sFormat = "TIFF: CCITT Run Length Encoded";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFG3OneD:
					sFormat = "TIFF: CCITT Group 3 Fax (1 Dimensional)";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFG4:
					sFormat = "TIFF: CCITT Group 4 Fax";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFLZW:
					sFormat = "TIFF: LZW Compressed";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFPackBits:
					sFormat = "TIFF: Pack Bits Compressed";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFJPEG:
					sFormat = "TIFF: JPEG Compressed";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFDEFLATE:
					sFormat = "TIFF: Deflate Compressed";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.ICO:
					sFormat = "ICO: Windows Icon";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PPM:
					sFormat = "PPM: Portable Pixmap";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PGM:
					sFormat = "PGM: Portable Graymap";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PBM:
					sFormat = "PBM: Portable Bitmap";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.DCX:
					sFormat = "DCX: ZSoft Multiple Page";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.EPIC:
					sFormat = "EPIC: Pegasus Enhanced PIC";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.TIFFG32D:
					sFormat = "TIFF: CCITT Group 3 Fax (2 Dimensional)";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.EXIF:
					sFormat = "EXIF: JPEG EXIF";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.ExifProgressive:
					sFormat = "EXIF: JPEG EXIF Progressive";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.LJP:
					sFormat = "LJP: Lossless JPEG";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.MOD_CA:
					sFormat = "MOD:CA";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.CALS:
					sFormat = "CALS";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.EPS:
					sFormat = "EPS: Encapsulated Image";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.JP2:
					sFormat = "JP2: JPEG 2000";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.WSQ:
					sFormat = "WSQ: WSQ Fingerprint File";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.JLS:
					sFormat = "JLS: JLS File";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.J2KCodeStreamLib:
					sFormat = "JPEG 2000 Without Header";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.PDF:
					sFormat = "PDF: PDF File with an Embedded TIFF";
					break;

				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.WBNP:
					sFormat = "WBNP: Wireless Bitmap";
					break;
				case (int)DorreVik.WinForms.ImagXpress7.enumImageTypes.DIB:
					sFormat = "DIB Format";
					break;

				default:
					sFormat = "Unknown Format";
					break;
			}
			return sFormat;
		}
		#endregion

		#region Closing
		/// <summary>
		/// Runs on both OK and Cancel. Clearing FileName releases the image file, while the text
		/// boxes keep their values, so the properties below still work after the dialog returns.
		/// </summary>
		private void FormNewFormTemplate_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			///////////////////////////////////////////////////////////
			// remove file name so it does not lock the imported image
			picImagXpress.FileName = "";
		}
		#endregion
		
		#region Public properties
		/// <summary>
		/// Returns the raw text box text with no trimming. It is only checked by EnableOK, so it is
		/// meaningful only when the dialog returned OK.
		/// </summary>
		public string FormName
		{
			get { return this.textBoxName.Text; }
		}

		/// <summary>
		/// A folder that existed at the last edit; it is not checked again when read.
		/// </summary>
		public string FormLocation
		{
			get { return this.textBoxLocation.Text; }
		}

		/// <summary>
		/// The path the image was loaded from. Only the browse handler tests its bit depth.
		/// </summary>
		public string ImageFile
		{
			get { return this.textBoxImageFile.Text; }
		}
		#endregion
	}
}
