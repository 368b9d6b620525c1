/*
 * Shows a license and about dialog for one product, filled entirely from the license object passed
 * to the constructor. The constructor builds the controls and then fills them with localized
 * strings from the shared assembly's resource catalog, along with the licensee, the key, the
 * component and redistributable lists, and a status line picked by the license's exception code.
 * Values under the product's versioned registry key can replace the product link and switch an
 * evaluation to the purchased texts. Most links and buttons end in one of two helpers that open a
 * URL in the browser. The upgrade link instead queries a web service and compares versions. A
 * timer started for beta, pre-release and unpurchased trial cases makes the trial link's color
 * blink.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using Microsoft.Win32;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WebServices;

/// <summary>
/// Close is the cancel button, and Enter triggers the upgrade button, which opens the product page
/// rather than running the web service check.
/// </summary>
internal class LicenseForm : Form {
	
	/// <summary>
	/// Created only in InitializeAppearance, not in the designer code; while started, its Tick
	/// flips the trial link's color.
	/// </summary>
	private Timer picStatusMessageTimer;
	/// <summary>
	/// Set once by the constructor; every handler reads the product, key and status from it
	/// afterwards.
	/// </summary>
	private QuaneniaLicense license;
	private PictureBox picProductIcon;
	private Label lblProductVersion;
	private Button btnCheckForUpgrade;
	private Label lblCopyright;
	private Label lblVersion;
	private LinkLabel linkPurchaseOnline;
	private Label lblEvaluationMessage;
	private LinkLabel lblBaseURLAbout;
	private ImageList imageListComponents;
	private Button btnOK;
	private LinkLabel linkRequestTrialLicense;
	private PictureBox picBuyNow;
	private TabControl tabControl;
	private TabPage tabPageAbout;
	private Label lblPurchaseWarning;
	private TabPage tabPageRedistributables;
	private Label lblRedistributableInfo;
	private Label lblRedistributableFiles;
	private ListView lvRedistributableFiles;
	private TabPage tabPageReadme;
	private LinkLabel linkDownload;
	private Label lblDownload;
	private Label lblReadmeWarning;
	private LinkLabel linkUpgradeAvaliable;
	/// <summary>
	/// A Label on the Purchase tab that holds the available-features text; the blink timer changes
	/// the trial link, not this label.
	/// </summary>
	private Label picStatusMessage;
	private GroupBox grpLicense;
	private Label lblLicensee;
	private TextBox tbLicensee;
	private Label lblStatusMessage;
	private TextBox tbLicenseSourceLocation;
	private TextBox tbExceptionType;
	private Button btnCopy;
	private Label lblExceptionType;
	private Label lblLicenseSource;
	private TabPage tabPagePurchase;
	private Label lblPurchaseInfo;
	private TabPage tabPageComponents;
	private ListView lvComponents;
	private Label lblAvailableComponents;
	private ColumnHeader colComponentName;
	private PictureBox picProductLogo;
	private Label lblLicenseKey;
	private TextBox tbLicenseKey;
	/// <summary>
	/// Owns the component image list, so Dispose releases it together with the form.
	/// </summary>
	private IContainer components;
	
	/// <summary>
	/// Initializes a new instance of the <c>LicenseForm</c> class.
	/// </summary>
	public LicenseForm(QuaneniaLicense license) {
		// The controls must exist before InitializeAppearance writes into them, and the license
		// must be stored before that call because InitializeAppearance reads it throughout.
		InitializeComponent();
		this.license = license;
		this.InitializeAppearance();
	}
	
	/// <summary>
	/// Releases the resources used by the <c>Form</c>.
	/// </summary>
	/// <param name="disposing"><b>true</b> if managed resources should be disposed; otherwise, <b>false</b>.</param>
	protected override void Dispose(bool disposing) {
		// Clean up any resources being used
		if (disposing) {
			// Managed components are released only on an explicit Dispose, never from a finalizer
			// pass.
			if (components != null)
				components.Dispose();
		}
		
		// Ensure the base class is allowed to dispose of remaining
		//   allocated resources
		base.Dispose(disposing);
	}
	
	#region Windows Form Designer generated code
	
	/// <summary>
	/// Creates and lays out the controls of the <c>Form</c>.
	/// </summary>
	private void InitializeComponent() {
		this.components = new Container();
		ComponentResourceManager resources = new ComponentResourceManager(typeof(LicenseForm));
		this.picProductIcon = new PictureBox();
		this.lblProductVersion = new Label();
		this.btnCheckForUpgrade = new Button();
		this.lblCopyright = new Label();
		this.lblVersion = new Label();
		this.tabControl = new TabControl();
		this.tabPageAbout = new TabPage();
		this.picProductLogo = new PictureBox();
		this.picBuyNow = new PictureBox();
		this.lblBaseURLAbout = new LinkLabel();
		this.lblEvaluationMessage = new Label();
		this.linkPurchaseOnline = new LinkLabel();
		this.tabPageComponents = new TabPage();
		this.lvComponents = new ListView();
		this.colComponentName = new ColumnHeader();
		this.imageListComponents = new ImageList(this.components);
		this.lblAvailableComponents = new Label();
		this.tabPageRedistributables = new TabPage();
		this.lvRedistributableFiles = new ListView();
		this.lblRedistributableInfo = new Label();
		this.lblRedistributableFiles = new Label();
		this.tabPageReadme = new TabPage();
		this.linkDownload = new LinkLabel();
		this.grpLicense = new GroupBox();
		this.btnCopy = new Button();
		this.lblExceptionType = new Label();
		this.tbExceptionType = new TextBox();
		this.lblLicenseSource = new Label();
		this.tbLicenseSourceLocation = new TextBox();
		this.lblLicenseKey = new Label();
		this.lblLicensee = new Label();
		this.tbLicenseKey = new TextBox();
		this.tbLicensee = new TextBox();
		this.lblDownload = new Label();
		this.lblReadmeWarning = new Label();
		this.tabPagePurchase = new TabPage();
		this.lblPurchaseWarning = new Label();
		this.lblPurchaseInfo = new Label();
		this.linkUpgradeAvaliable = new LinkLabel();
		this.picStatusMessage = new Label();
		this.btnOK = new Button();
		this.linkRequestTrialLicense = new LinkLabel();
		this.lblStatusMessage = new Label();
		this.tabControl.SuspendLayout();
		this.tabPageAbout.SuspendLayout();
		this.tabPageComponents.SuspendLayout();
		this.tabPageRedistributables.SuspendLayout();
		this.tabPageReadme.SuspendLayout();
		this.grpLicense.SuspendLayout();
		this.tabPagePurchase.SuspendLayout();
		this.SuspendLayout();
		// 
		// picProductIcon
		// 
		this.picProductIcon.BorderStyle = BorderStyle.Fixed3D;
		this.picProductIcon.Location = new Point(8, 8);
		this.picProductIcon.Name = "picProductIcon";
		this.picProductIcon.Size = new Size(496, 100);
		this.picProductIcon.TabIndex = 0;
		this.picProductIcon.TabStop = false;
		this.picProductIcon.Paint += new PaintEventHandler(this.picProductIcon_Paint);
		// 
		// lblProductVersion
		// 
		this.lblProductVersion.AutoSize = true;
		this.lblProductVersion.BackColor = Color.Transparent;
		this.lblProductVersion.Location = new Point(28, 114);
		this.lblProductVersion.Name = "lblProductVersion";
		this.lblProductVersion.Size = new Size(48, 13);
		this.lblProductVersion.TabIndex = 1;
		this.lblProductVersion.Text = "Version";
		// 
		// btnCheckForUpgrade
		// 
		this.btnCheckForUpgrade.FlatStyle = FlatStyle.System;
		this.btnCheckForUpgrade.Location = new Point(404, 440);
		this.btnCheckForUpgrade.Name = "btnCheckForUpgrade";
		this.btnCheckForUpgrade.Size = new Size(100, 23);
		this.btnCheckForUpgrade.TabIndex = 1;
		this.btnCheckForUpgrade.Text = "Check for Upgrade";
		this.btnCheckForUpgrade.Click += new EventHandler(this.btnCheckForUpgrade_Click);
		// 
		// lblCopyright
		// 
		this.lblCopyright.BackColor = Color.Transparent;
		this.lblCopyright.Location = new Point(16, 208);
		this.lblCopyright.Name = "lblCopyright";
		this.lblCopyright.Size = new Size(464, 13);
		this.lblCopyright.TabIndex = 8;
		this.lblCopyright.Text = "Copyright";
		this.lblCopyright.TextAlign = ContentAlignment.TopCenter;
		// 
		// lblVersion
		// 
		this.lblVersion.AutoSize = true;
		this.lblVersion.BackColor = Color.Transparent;
		this.lblVersion.Location = new Point(16, 112);
		this.lblVersion.Name = "lblVersion";
		this.lblVersion.Size = new Size(288, 13);
		this.lblVersion.TabIndex = 9;
		this.lblVersion.Text = "Version";
		// 
		// tabControl
		// 
		this.tabControl.Controls.Add(this.tabPageAbout);
		this.tabControl.Controls.Add(this.tabPageComponents);
		this.tabControl.Controls.Add(this.tabPageRedistributables);
		this.tabControl.Controls.Add(this.tabPageReadme);
		this.tabControl.Controls.Add(this.tabPagePurchase);
		this.tabControl.Location = new Point(8, 168);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new Size(496, 264);
		this.tabControl.TabIndex = 2;
		// 
		// tabPageAbout
		// 
		this.tabPageAbout.BackColor = SystemColors.Window;
		this.tabPageAbout.Controls.Add(this.picProductLogo);
		this.tabPageAbout.Controls.Add(this.lblCopyright);
		this.tabPageAbout.Controls.Add(this.picBuyNow);
		this.tabPageAbout.Controls.Add(this.lblBaseURLAbout);
		this.tabPageAbout.Controls.Add(this.lblEvaluationMessage);
		this.tabPageAbout.Controls.Add(this.linkPurchaseOnline);
		this.tabPageAbout.Controls.Add(this.lblVersion);
		this.tabPageAbout.Location = new Point(4, 22);
		this.tabPageAbout.Name = "tabPageAbout";
		this.tabPageAbout.Size = new Size(488, 238);
		this.tabPageAbout.TabIndex = 0;
		this.tabPageAbout.Text = "About";
		// 
		// picProductLogo
		// 
		this.picProductLogo.BorderStyle = BorderStyle.Fixed3D;
		this.picProductLogo.Location = new Point(16, 16);
		this.picProductLogo.Name = "picProductLogo";
		this.picProductLogo.Size = new Size(456, 80);
		this.picProductLogo.TabIndex = 14;
		this.picProductLogo.TabStop = false;
		// 
		// picBuyNow
		// 
		this.picBuyNow.BackColor = Color.White;
		this.picBuyNow.BorderStyle = BorderStyle.Fixed3D;
		this.picBuyNow.Cursor = Cursors.Hand;
		this.picBuyNow.Image = (Image)resources.GetObject("picBuyNow.Image");
		this.picBuyNow.Location = new Point(310, 112);
		this.picBuyNow.Name = "picBuyNow";
		this.picBuyNow.Size = new Size(162, 53);
		this.picBuyNow.SizeMode = PictureBoxSizeMode.CenterImage;
		this.picBuyNow.TabIndex = 13;
		this.picBuyNow.TabStop = false;
		this.picBuyNow.Click += new EventHandler(this.linkBuyNow_Click);
		// 
		// lblBaseURLAbout
		// 
		this.lblBaseURLAbout.BackColor = Color.Transparent;
		this.lblBaseURLAbout.Location = new Point(16, 176);
		this.lblBaseURLAbout.Name = "lblBaseURLAbout";
		this.lblBaseURLAbout.Size = new Size(328, 32);
		this.lblBaseURLAbout.TabIndex = 6;
		this.lblBaseURLAbout.TabStop = true;
		this.lblBaseURLAbout.Text = "http://www.quaneniasoftware.example/products/info.aspx";
		this.lblBaseURLAbout.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLearnMore_LinkClicked);
		// 
		// lblEvaluationMessage
		// 
		this.lblEvaluationMessage.AutoSize = true;
		this.lblEvaluationMessage.BackColor = Color.Transparent;
		this.lblEvaluationMessage.Location = new Point(16, 160);
		this.lblEvaluationMessage.Name = "lblEvaluationMessage";
		this.lblEvaluationMessage.Size = new Size(143, 13);
		this.lblEvaluationMessage.TabIndex = 12;
		this.lblEvaluationMessage.Text = "Evaluation";
		// 
		// linkPurchaseOnline
		// 
		this.linkPurchaseOnline.AutoSize = true;
		this.linkPurchaseOnline.BackColor = Color.Transparent;
		this.linkPurchaseOnline.Location = new Point(16, 128);
		this.linkPurchaseOnline.Name = "linkPurchaseOnline";
		this.linkPurchaseOnline.Size = new Size(254, 13);
		this.linkPurchaseOnline.TabIndex = 5;
		this.linkPurchaseOnline.TabStop = true;
		this.linkPurchaseOnline.Text = "http://www.quaneniasoftware.example";
		this.linkPurchaseOnline.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkNewPurchaseOnline_LinkClicked);
		// 
		// tabPageComponents
		// 
		this.tabPageComponents.BackColor = SystemColors.Window;
		this.tabPageComponents.Controls.Add(this.lvComponents);
		this.tabPageComponents.Controls.Add(this.lblAvailableComponents);
		this.tabPageComponents.Location = new Point(4, 22);
		this.tabPageComponents.Name = "tabPageComponents";
		this.tabPageComponents.Size = new Size(488, 238);
		this.tabPageComponents.TabIndex = 4;
		this.tabPageComponents.Text = "Components";
		// 
		// lvComponents
		// 
		this.lvComponents.Columns.AddRange(new ColumnHeader[] { this.colComponentName });
		this.lvComponents.HeaderStyle = ColumnHeaderStyle.None;
		this.lvComponents.Location = new Point(16, 32);
		this.lvComponents.Name = "lvComponents";
		this.lvComponents.Size = new Size(456, 192);
		this.lvComponents.SmallImageList = this.imageListComponents;
		this.lvComponents.TabIndex = 5;
		this.lvComponents.View = View.Details;
		// 
		// colComponentName
		// 
		this.colComponentName.Width = 430;
		// 
		// imageListComponents
		// 
		this.imageListComponents.ImageStream = (ImageListStreamer)resources.GetObject("imageListComponents.ImageStream");
		this.imageListComponents.TransparentColor = Color.Transparent;
		// 
		// lblAvailableComponents
		// 
		this.lblAvailableComponents.AutoSize = true;
		this.lblAvailableComponents.BackColor = Color.Transparent;
		this.lblAvailableComponents.Location = new Point(16, 16);
		this.lblAvailableComponents.Name = "lblAvailableComponents";
		this.lblAvailableComponents.Size = new Size(234, 13);
		this.lblAvailableComponents.TabIndex = 9;
		this.lblAvailableComponents.Text = "Available components:";
		// 
		// tabPageRedistributables
		// 
		this.tabPageRedistributables.BackColor = SystemColors.Window;
		this.tabPageRedistributables.Controls.Add(this.lvRedistributableFiles);
		this.tabPageRedistributables.Controls.Add(this.lblRedistributableInfo);
		this.tabPageRedistributables.Controls.Add(this.lblRedistributableFiles);
		this.tabPageRedistributables.Location = new Point(4, 22);
		this.tabPageRedistributables.Name = "tabPageRedistributables";
		this.tabPageRedistributables.Size = new Size(488, 238);
		this.tabPageRedistributables.TabIndex = 2;
		this.tabPageRedistributables.Text = "Redistributables";
		// 
		// lvRedistributableFiles
		// 
		this.lvRedistributableFiles.HeaderStyle = ColumnHeaderStyle.None;
		this.lvRedistributableFiles.Location = new Point(16, 88);
		this.lvRedistributableFiles.Name = "lvRedistributableFiles";
		this.lvRedistributableFiles.Size = new Size(456, 136);
		this.lvRedistributableFiles.TabIndex = 9;
		this.lvRedistributableFiles.View = View.List;
		// 
		// lblRedistributableInfo
		// 
		this.lblRedistributableInfo.BackColor = Color.Transparent;
		this.lblRedistributableInfo.Location = new Point(16, 16);
		this.lblRedistributableInfo.Name = "lblRedistributableInfo";
		this.lblRedistributableInfo.Size = new Size(456, 48);
		this.lblRedistributableInfo.TabIndex = 8;
		this.lblRedistributableInfo.Text = resources.GetString("lblRedistributableInfo.Text");
		// 
		// lblRedistributableFiles
		// 
		this.lblRedistributableFiles.AutoSize = true;
		this.lblRedistributableFiles.Location = new Point(16, 72);
		this.lblRedistributableFiles.Name = "lblRedistributableFiles";
		this.lblRedistributableFiles.Size = new Size(85, 13);
		this.lblRedistributableFiles.TabIndex = 10;
		this.lblRedistributableFiles.Text = "Redistributable files:";
		this.lblRedistributableFiles.TextAlign = ContentAlignment.TopRight;
		// 
		// tabPageReadme
		// 
		this.tabPageReadme.BackColor = SystemColors.Window;
		this.tabPageReadme.Controls.Add(this.linkDownload);
		this.tabPageReadme.Controls.Add(this.grpLicense);
		this.tabPageReadme.Controls.Add(this.lblDownload);
		this.tabPageReadme.Controls.Add(this.lblReadmeWarning);
		this.tabPageReadme.Location = new Point(4, 22);
		this.tabPageReadme.Name = "tabPageReadme";
		this.tabPageReadme.Size = new Size(488, 238);
		this.tabPageReadme.TabIndex = 3;
		this.tabPageReadme.Text = "License";
		// 
		// linkDownload
		// 
		this.linkDownload.BackColor = Color.Transparent;
		this.linkDownload.Location = new Point(16, 72);
		this.linkDownload.Name = "linkDownload";
		this.linkDownload.Size = new Size(456, 24);
		this.linkDownload.TabIndex = 13;
		this.linkDownload.TabStop = true;
		this.linkDownload.Text = "http://www.quaneniasoftware.example/products/info.aspx";
		this.linkDownload.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkDownload_LinkClicked);
		// 
		// grpLicense
		// 
		this.grpLicense.Controls.Add(this.btnCopy);
		this.grpLicense.Controls.Add(this.lblExceptionType);
		this.grpLicense.Controls.Add(this.tbExceptionType);
		this.grpLicense.Controls.Add(this.lblLicenseSource);
		this.grpLicense.Controls.Add(this.tbLicenseSourceLocation);
		this.grpLicense.Controls.Add(this.lblLicenseKey);
		this.grpLicense.Controls.Add(this.lblLicensee);
		this.grpLicense.Controls.Add(this.tbLicenseKey);
		this.grpLicense.Controls.Add(this.tbLicensee);
		this.grpLicense.FlatStyle = FlatStyle.System;
		this.grpLicense.Location = new Point(20, 96);
		this.grpLicense.Name = "grpLicense";
		this.grpLicense.Size = new Size(448, 122);
		this.grpLicense.TabIndex = 25;
		this.grpLicense.TabStop = false;
		// 
		// btnCopy
		// 
		this.btnCopy.FlatStyle = FlatStyle.System;
		this.btnCopy.Location = new Point(88, 88);
		this.btnCopy.Name = "btnCopy";
		this.btnCopy.Size = new Size(136, 24);
		this.btnCopy.TabIndex = 33;
		this.btnCopy.Text = "Copy to Clipboard";
		this.btnCopy.Click += new EventHandler(this.btnCopy_Click);
		// 
		// lblExceptionType
		// 
		this.lblExceptionType.AutoSize = true;
		this.lblExceptionType.BackColor = Color.Transparent;
		this.lblExceptionType.Location = new Point(240, 67);
		this.lblExceptionType.Name = "lblExceptionType";
		this.lblExceptionType.Size = new Size(57, 13);
		this.lblExceptionType.TabIndex = 39;
		this.lblExceptionType.Text = "Exceptions:";
		this.lblExceptionType.TextAlign = ContentAlignment.TopRight;
		// 
		// tbExceptionType
		// 
		this.tbExceptionType.Location = new Point(304, 64);
		this.tbExceptionType.Name = "tbExceptionType";
		this.tbExceptionType.ReadOnly = true;
		this.tbExceptionType.Size = new Size(64, 20);
		this.tbExceptionType.TabIndex = 32;
		// 
		// lblLicenseSource
		// 
		this.lblLicenseSource.AutoSize = true;
		this.lblLicenseSource.BackColor = Color.Transparent;
		this.lblLicenseSource.Location = new Point(45, 67);
		this.lblLicenseSource.Name = "lblLicenseSource";
		this.lblLicenseSource.Size = new Size(41, 13);
		this.lblLicenseSource.TabIndex = 37;
		this.lblLicenseSource.Text = "Source:";
		this.lblLicenseSource.TextAlign = ContentAlignment.TopRight;
		// 
		// tbLicenseSourceLocation
		// 
		this.tbLicenseSourceLocation.Location = new Point(88, 64);
		this.tbLicenseSourceLocation.Name = "tbLicenseSourceLocation";
		this.tbLicenseSourceLocation.ReadOnly = true;
		this.tbLicenseSourceLocation.Size = new Size(136, 20);
		this.tbLicenseSourceLocation.TabIndex = 31;
		// 
		// lblLicenseKey
		// 
		this.lblLicenseKey.AutoSize = true;
		this.lblLicenseKey.BackColor = Color.Transparent;
		this.lblLicenseKey.Location = new Point(17, 43);
		this.lblLicenseKey.Name = "lblLicenseKey";
		this.lblLicenseKey.Size = new Size(65, 13);
		this.lblLicenseKey.TabIndex = 34;
		this.lblLicenseKey.Text = "License Key:";
		this.lblLicenseKey.TextAlign = ContentAlignment.TopRight;
		// 
		// lblLicensee
		// 
		this.lblLicensee.AutoSize = true;
		this.lblLicensee.BackColor = Color.Transparent;
		this.lblLicensee.Location = new Point(35, 19);
		this.lblLicensee.Name = "lblLicensee";
		this.lblLicensee.Size = new Size(50, 13);
		this.lblLicensee.TabIndex = 33;
		this.lblLicensee.Text = "Licensee:";
		this.lblLicensee.TextAlign = ContentAlignment.TopRight;
		// 
		// tbLicenseKey
		// 
		this.tbLicenseKey.Location = new Point(88, 40);
		this.tbLicenseKey.MaxLength = 5;
		this.tbLicenseKey.Name = "tbLicenseKey";
		this.tbLicenseKey.ReadOnly = true;
		this.tbLicenseKey.Size = new Size(344, 20);
		this.tbLicenseKey.TabIndex = 26;
		// 
		// tbLicensee
		// 
		this.tbLicensee.Location = new Point(88, 16);
		this.tbLicensee.Name = "tbLicensee";
		this.tbLicensee.ReadOnly = true;
		this.tbLicensee.Size = new Size(344, 20);
		this.tbLicensee.TabIndex = 25;
		// 
		// lblDownload
		// 
		this.lblDownload.AutoSize = true;
		this.lblDownload.BackColor = Color.Transparent;
		this.lblDownload.Location = new Point(16, 56);
		this.lblDownload.Name = "lblDownload";
		this.lblDownload.Size = new Size(143, 13);
		this.lblDownload.TabIndex = 14;
		this.lblDownload.Text = "Download the latest version:";
		// 
		// lblReadmeWarning
		// 
		this.lblReadmeWarning.BackColor = Color.Transparent;
		this.lblReadmeWarning.ForeColor = Color.Maroon;
		this.lblReadmeWarning.Location = new Point(16, 16);
		this.lblReadmeWarning.Name = "lblReadmeWarning";
		this.lblReadmeWarning.Size = new Size(464, 40);
		this.lblReadmeWarning.TabIndex = 8;
		this.lblReadmeWarning.Text = "Keep this license information in a safe place.";
		// 
		// tabPagePurchase
		// 
		this.tabPagePurchase.BackColor = SystemColors.Window;
		this.tabPagePurchase.Controls.Add(this.lblPurchaseWarning);
		this.tabPagePurchase.Controls.Add(this.lblPurchaseInfo);
		this.tabPagePurchase.Controls.Add(this.linkUpgradeAvaliable);
		this.tabPagePurchase.Controls.Add(this.picStatusMessage);
		this.tabPagePurchase.Location = new Point(4, 22);
		this.tabPagePurchase.Name = "tabPagePurchase";
		this.tabPagePurchase.Size = new Size(488, 238);
		this.tabPagePurchase.TabIndex = 1;
		this.tabPagePurchase.Text = "Purchase";
		// 
		// lblPurchaseWarning
		// 
		this.lblPurchaseWarning.BackColor = Color.Transparent;
		this.lblPurchaseWarning.ForeColor = Color.Maroon;
		this.lblPurchaseWarning.Location = new Point(16, 16);
		this.lblPurchaseWarning.Name = "lblPurchaseWarning";
		this.lblPurchaseWarning.Size = new Size(464, 40);
		this.lblPurchaseWarning.TabIndex = 7;
		this.lblPurchaseWarning.Text = "Purchase a license to remove this notice.";
		// 
		// lblPurchaseInfo
		// 
		this.lblPurchaseInfo.BackColor = Color.Transparent;
		this.lblPurchaseInfo.Location = new Point(16, 64);
		this.lblPurchaseInfo.Name = "lblPurchaseInfo";
		this.lblPurchaseInfo.Size = new Size(464, 72);
		this.lblPurchaseInfo.TabIndex = 6;
		this.lblPurchaseInfo.Text = "Purchase information";
		// 
		// linkUpgradeAvaliable
		// 
		this.linkUpgradeAvaliable.AutoSize = true;
		this.linkUpgradeAvaliable.BackColor = Color.Transparent;
		this.linkUpgradeAvaliable.Location = new Point(16, 208);
		this.linkUpgradeAvaliable.Name = "linkUpgradeAvaliable";
		this.linkUpgradeAvaliable.Size = new Size(89, 13);
		this.linkUpgradeAvaliable.TabIndex = 4;
		this.linkUpgradeAvaliable.TabStop = true;
		this.linkUpgradeAvaliable.Text = "Check for upgrades";
		this.linkUpgradeAvaliable.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkRenewMaintenance_LinkClicked);
		// 
		// picStatusMessage
		// 
		this.picStatusMessage.BackColor = Color.Transparent;
		this.picStatusMessage.Location = new Point(16, 166);
		this.picStatusMessage.Name = "picStatusMessage";
		this.picStatusMessage.Size = new Size(464, 56);
		this.picStatusMessage.TabIndex = 5;
		this.picStatusMessage.Text = "Status";
		// 
		// btnOK
		// 
		this.btnOK.DialogResult = DialogResult.Cancel;
		this.btnOK.FlatStyle = FlatStyle.System;
		this.btnOK.Location = new Point(296, 440);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new Size(100, 23);
		this.btnOK.TabIndex = 0;
		this.btnOK.Text = "Close";
		// 
		// linkRequestTrialLicense
		// 
		this.linkRequestTrialLicense.BackColor = Color.Transparent;
		this.linkRequestTrialLicense.Location = new Point(211, 114);
		this.linkRequestTrialLicense.Name = "linkRequestTrialLicense";
		this.linkRequestTrialLicense.Size = new Size(264, 16);
		this.linkRequestTrialLicense.TabIndex = 13;
		this.linkRequestTrialLicense.TabStop = true;
		this.linkRequestTrialLicense.Text = "Request a trial license";
		this.linkRequestTrialLicense.TextAlign = ContentAlignment.TopLeft;
		this.linkRequestTrialLicense.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkRequestTrialLicense_LinkClicked);
		// 
		// lblStatusMessage
		// 
		this.lblStatusMessage.BackColor = Color.Transparent;
		this.lblStatusMessage.ForeColor = Color.Maroon;
		this.lblStatusMessage.Location = new Point(8, 134);
		this.lblStatusMessage.Name = "lblStatusMessage";
		this.lblStatusMessage.Size = new Size(496, 32);
		this.lblStatusMessage.TabIndex = 14;
		this.lblStatusMessage.Text = "Status";
		this.lblStatusMessage.TextAlign = ContentAlignment.MiddleCenter;
		// 
		// LicenseForm
		// 
		this.AcceptButton = this.btnCheckForUpgrade;
		this.AutoScaleBaseSize = new Size(5, 13);
		this.CancelButton = this.btnOK;
		this.ClientSize = new Size(512, 470);
		this.Controls.Add(this.lblStatusMessage);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.lblProductVersion);
		this.Controls.Add(this.tabControl);
		this.Controls.Add(this.btnCheckForUpgrade);
		this.Controls.Add(this.picProductIcon);
		this.Controls.Add(this.linkRequestTrialLicense);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "LicenseForm";
		this.StartPosition = FormStartPosition.CenterParent;
		this.Text = "License";
		this.tabControl.ResumeLayout(false);
		this.tabPageAbout.ResumeLayout(false);
		this.tabPageAbout.PerformLayout();
		this.tabPageComponents.ResumeLayout(false);
		this.tabPageComponents.PerformLayout();
		this.tabPageRedistributables.ResumeLayout(false);
		this.tabPageRedistributables.PerformLayout();
		this.tabPageReadme.ResumeLayout(false);
		this.tabPageReadme.PerformLayout();
		this.grpLicense.ResumeLayout(false);
		this.grpLicense.PerformLayout();
		this.tabPagePurchase.ResumeLayout(false);
		this.tabPagePurchase.PerformLayout();
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	
	#endregion
	
	/// <summary>
	/// Initializes the appearance of the <c>Form</c>.
	/// </summary>
	private void InitializeAppearance() {
		// Get the resource catalog
		Resources resources = QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources;
		
		// Localize form strings
		this.picStatusMessage.Text = resources.GetString("StatusMessageAvailableFeatures");
		this.linkUpgradeAvaliable.Text = resources.GetString("LicenseUpgradeMessage");
		this.btnOK.Text = resources.GetString("LicenseCloseButtonText");
		this.btnCopy.Text = resources.GetString("LicenseCopyToClipboardButtonText");
		this.lblCopyright.Text = this.license.AssemblyInfo.Copyright;
		
		this.lblPurchaseWarning.Text = resources.GetString("LicensePurchaseWarningText");
		this.lblLicensee.Text = resources.GetString("LicenseNameText");
		this.lblExceptionType.Text = resources.GetString("LicenseExceptionTypeText");
		// Shows the raw exception value as text; the status switch at the end interprets the same
		// value.
		this.tbExceptionType.Text = this.license.ExceptionType.ToString();
		this.tbLicensee.Text = this.license.Licensee;
		this.lblLicenseKey.Text = resources.GetString("LicenseKeyText");
		
		// Keys of 20 characters or fewer leave the key box empty. A longer key is shown whole only
		// for a full license read from the registry. Otherwise the box shows the first 17
		// characters of the expanded key with an H appended, so ExpandedLicenseKey must hold at
		// least 17 characters.
		if (this.license.LicenseKey.Length > 20) {
			if ((this.license.SourceLocation == QuaneniaLicenseSourceLocation.Registry) && (this.license.LicenseType == AssemblyLicenseType.Full)) {
				// Copy the license key
				this.tbLicenseKey.Text = this.license.ExpandedLicenseKey;
			}
			else {
				// Copy the start of the license key
				this.tbLicenseKey.Text = this.license.ExpandedLicenseKey.Substring(0,17) + "H";
			}
		}
		
		this.tabPageReadme.Text = resources.GetString("LicenseLicenseTabText");
		this.tabPageAbout.Text = resources.GetString("LicenseAboutTabText");
		this.picProductLogo.Image = license.AssemblyInfo.LicenseFormProductLogo;
		this.lblVersion.Text = resources.GetString("LicenseVersionText");
		this.lblEvaluationMessage.Text = resources.GetString("EvaluationLicenseMessageText");
		this.btnCheckForUpgrade.Text = resources.GetString("CheckUpgradeButtonText");
		this.tabPageComponents.Text = resources.GetString("LicenseComponentsTabText");
		this.lblAvailableComponents.Text = resources.GetString("LicenseAvailableComponentsText");
		this.lblRedistributableInfo.Text = resources.GetString("LicenseRedistributableInfoText");
		this.tabPageRedistributables.Text = resources.GetString("LicenseRedistributablesTabText");
		this.lblRedistributableFiles.Text = resources.GetString("LicenseRedistributableFilesText");
		this.tabPagePurchase.Text = resources.GetString("LicensePurchaseTabText");
		this.lblLicenseSource.Text = resources.GetString("LicenseSourceText");
		// Shows the enum member name of the source, for example Registry.
		this.tbLicenseSourceLocation.Text = (license.SourceLocation).ToString();
		this.Text = license.AssemblyInfo.Title;
		// The format resource receives the product's own version as argument 0.
		this.lblProductVersion.Text = String.Format(resources.GetString("LicenseFormVersion"), license.AssemblyInfo.Version);
		
		// For any title other than the placeholder title, the shared assembly's version is
		// formatted with the same resource and appended, so the label carries two versions.
		if (license.AssemblyInfo.Title != "Product") {
			// Append the version of the shared assembly
			this.lblProductVersion.Text += String.Format(resources.GetString("LicenseFormVersion"), QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Version);
		}
		
		// Remove the readme tab page
		this.tabControl.TabPages.Remove(tabPageReadme);
		
		// Select the tab page by default
		this.tabControl.SelectedIndex = 0;
		
		// Create the stupid timer needed to blink the 'request trial license' message
		this.picStatusMessageTimer = new Timer();
		// The interval is in milliseconds, so the color changes every 0.4 s and a full blue-red
		// cycle takes 0.8 s.
		this.picStatusMessageTimer.Interval = 400;
		this.picStatusMessageTimer.Tick += new EventHandler(picStatusMessageBlink);
		
		// Check the license type
		switch (license.AssemblyInfo.LicenseType) {
			// Beta and pre-release are chosen by the assembly's build type, not by the license's
			// type, and both always blink.
			case AssemblyLicenseType.Beta:
				this.linkRequestTrialLicense.Text = resources.GetString("LicenseBetaLinkText");
				this.lblPurchaseInfo.Text = resources.GetString("LicenseBetaPurchaseText");
				this.picStatusMessageTimer.Start();
				break;
			case AssemblyLicenseType.PreRelease:
				this.linkRequestTrialLicense.Text = resources.GetString("LicensePreReleaseLinkText");
				this.lblPurchaseInfo.Text = resources.GetString("LicensePreReleasePurchaseText");
				this.picStatusMessageTimer.Start();
				break;
			default:
				// Full licenses get the ready-for-use text and no blinking.
				if (license.LicenseType == AssemblyLicenseType.Full) {
					// Initialize the default message reading
					this.linkRequestTrialLicense.Text = resources.GetString("LicenseFullLinkText");
					this.lblPurchaseInfo.Text = resources.GetString("LicenseAvailableAndReadyForUseMessageText");
				}
				else {
					// Find the activation status
					string activationStatus = null;
					try {
						RegistryKey rkProductStatusKey = Registry.LocalMachine.OpenSubKey(REGISTRY_ACTIVATIION_KEY + license.AssemblyInfo.Product + REGISTRY_ACTIVATIION_SUBKEY + license.AssemblyInfo.Version.Substring(0, 3));
						
						if (rkProductStatusKey != null) {
							// Any registry failure, including a version shorter than three
							// characters, leaves the status null, which falls through to the trial
							// branch.
							activationStatus = rkProductStatusKey.GetValue(REGISTRY_ACTIVATIION_STATUS_VALUE) as string;
							rkProductStatusKey.Close();
						}
					}
					catch { }
					
					// Only the exact, case-sensitive value Purchased selects the purchased texts;
					// a missing key or value keeps the link blinking.
					if (activationStatus == REGISTRY_ACTIVATIION_STATUS_PURCHASED) {
						this.linkRequestTrialLicense.Text = resources.GetString("LicensePurchasedLinkText");
						this.lblPurchaseInfo.Text = resources.GetString("LicensePurchasedPurchaseText");
					}
					else {
						this.linkRequestTrialLicense.Text = resources.GetString("LicenseTrialLinkText");
						this.lblPurchaseInfo.Text = resources.GetString("LicenseTrialPurchaseText");
						
						// Blink a link to request a trial license until the user enters a valid license
						this.picStatusMessageTimer.Start();
					}
				}
				break;
		}
		
		// Once the form is scaled, make the link as wide as its text, its right edge kept (Mono's LinkLabel draws text not aligned left off a wider box)
		this.Load += delegate { this.linkRequestTrialLicense.SetBounds(this.linkRequestTrialLicense.Right - this.linkRequestTrialLicense.PreferredWidth, 0, this.linkRequestTrialLicense.PreferredWidth, 0, BoundsSpecified.X | BoundsSpecified.Width); };
		
		// Find upgrade
		try {
			// This is the same versioned key as the activation lookup above.
			RegistryKey rkProductActivationKey = Registry.LocalMachine.OpenSubKey(REGISTRY_ACTIVATIION_KEY + license.AssemblyInfo.Product + REGISTRY_ACTIVATIION_SUBKEY + license.AssemblyInfo.Version.Substring(0, 3));
			
			if (rkProductActivationKey != null) {
				string sUpgradeURL = rkProductActivationKey.GetValue(REGISTRY_ACTIVATIION_VALUE) as string;
				rkProductActivationKey.Close();
				
				if (sUpgradeURL != null) {
					// An UpgradeURL string replaces both the About link and the download link; the
					// learn-more helper then uses the About text as its base URL.
					this.lblBaseURLAbout.Text = sUpgradeURL;
					this.linkDownload.Text = sUpgradeURL;
				}
			}
		}
		catch { }
		
		// List the licensed components
		foreach (Type componentType in license.AssemblyInfo.Components) {
			// Types without a toolbox bitmap keep index 0 and so reuse the first image of the
			// strip loaded from resources.
			int imageIndex = 0;
			// Passing true includes inherited attributes, so a subclass shows its base class's
			// bitmap.
			ToolboxBitmapAttribute[] bitmapAttributes = componentType.GetCustomAttributes(typeof(ToolboxBitmapAttribute), true) as ToolboxBitmapAttribute[];
			if ((bitmapAttributes != null) && (bitmapAttributes.Length > 0)) {
				this.imageListComponents.Images.Add(bitmapAttributes[0].GetImage(componentType, false));
				imageIndex = this.imageListComponents.Images.Count - 1;
			}
			// Each item shows the type's full name in the single 430-pixel column.
			this.lvComponents.Items.Add(componentType.FullName, imageIndex);
		}
		
		// List the redistributable files
		foreach (string fileName in license.AssemblyInfo.RedistributableFiles)
			this.lvRedistributableFiles.Items.Add(fileName);
		
		// Display the license status
		switch ((LicenseExceptionCode)this.license.ExceptionType) {
			case LicenseExceptionCode.Valid:
				// A valid full license shows the site-license text in place of a count. A valid
				// evaluation shows the days left: expiring on the 15th and viewed on the 10th
				// gives 5.
				if (this.license.LicenseType == AssemblyLicenseType.Full) {
					string licenseCount = (this.license.IsSiteLicense ? resources.GetString("LicenseSiteLicenseText") : this.license.LicenseCount.ToString());
					// Argument 0 is the lowercased text of the trial link chosen earlier, so the
					// license-type switch must run before this one.
					this.lblStatusMessage.Text = String.Format(resources.GetString("LicenseRegisteredMessage"), this.linkRequestTrialLicense.Text.ToLower(), this.license.Licensee, licenseCount);
				}
				else
					this.lblStatusMessage.Text = String.Format(resources.GetString("LicenseEvaluationDaysMessage"), this.linkRequestTrialLicense.Text.ToLower(), this.license.ExpirationDate.Subtract(DateTime.Today).Days, this.license.ExpirationDate);
				break;
			case LicenseExceptionCode.Invalid:
				// Format is called with no arguments, so the resource text must contain no format
				// items or it throws FormatException.
				this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseInvalidMessage"));
				break;
			case LicenseExceptionCode.Expired:
				this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseExpiredMessage"));
				break;
			case LicenseExceptionCode.Revoked:
				this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseRevokedMessage"));
				break;
			case LicenseExceptionCode.Tampered:
				this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseTamperedMessage"));
				break;
			case LicenseExceptionCode.Unsupported:
				// Unsupported is split by the build type: beta and pre-release get a
				// non-distribution message, anything else an expired-evaluation message, and both
				// include the expiration date.
				switch (license.AssemblyInfo.LicenseType) {
					case AssemblyLicenseType.Beta:
					case AssemblyLicenseType.PreRelease:
						this.lblStatusMessage.Text = String.Format(resources.GetString("AssemblyLicenseIndefiniteNonDistributionMessage"), this.linkRequestTrialLicense.Text.ToLower(), this.license.ExpirationDate);
						break;
					default:
						this.lblStatusMessage.Text = String.Format(resources.GetString("LicenseEvaluationExpiredMessage"), this.linkRequestTrialLicense.Text.ToLower(), this.license.ExpirationDate);
						break;
				}
				break;
			// The remaining codes (Failure, Timeout, Offline, Mismatch or any unlisted value) only
			// distinguish between having no key and having one.
			default:
				if ((this.license.LicenseKey == null) || (this.license.LicenseKey.Length <= 0))
					this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseEvaluationMessage"));
				else
					this.lblStatusMessage.Text = string.Format(resources.GetString("LicenseKeyInvalidMessage"));
				break;
		}
	}
	
	/// <summary>
	/// Blinks the status message to make it glitzier than it needs to be
	/// </summary>
	private void picStatusMessageBlink(object sender, EventArgs ee) {
		// Toggles between blue and red on each tick; any other current color goes to blue.
		if (this.linkRequestTrialLicense.LinkColor == Color.Blue)
			this.linkRequestTrialLicense.LinkColor = Color.Red;
		else
			this.linkRequestTrialLicense.LinkColor = Color.Blue;
	}
	
	/// <summary>
	/// Checks for an available license upgrade
	/// </summary>
	private void linkRenewMaintenance_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ee) {
		// Get the resource catalog
		Resources resources = QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources;
		
		// The service call and all version parsing sit inside the try, so any failure restores the
		// cursor and shows the message, source and stack trace.
		try {
			// Get the current version
			Version currentVersion = license.AssemblyInfo.Assembly.GetName().Version;
			string currentVersionString = String.Format(UPGRADE_VERIFY_VERSION_FORMAT, currentVersion.Major, currentVersion.Minor, currentVersion.Build);
			
			// Open cursor
			this.Cursor = Cursors.WaitCursor;
			
			// Create the version information document
			XmlDocument xli = new XmlDocument();
			// With no resolver, external DTDs and entities referenced by the service's response
			// are not fetched.
			xli.XmlResolver = null;
			
			// Create the license web service interface
			UpgradeCheck upgradeCheckService = new UpgradeCheck();
			
			// Get the latest version information
			xli.InnerXml = upgradeCheckService.GetLatestVersionInfo(license.AssemblyInfo.ProductCode).InnerXml;
			
			// Get the version element
			XmlNode xmlLicenseResult = xli.SelectSingleNode(UPGRADE_VERIFY_XMLPATH);
			
			// Close cursor
			this.Cursor = Cursors.Default;
			
			// Check for version information
			if (xmlLicenseResult != null) {
				// Retrieve the latest version
				Version latestVersion = new Version(xmlLicenseResult.SelectSingleNode("Value").InnerText);
				// Both sides are cut to three parts, so builds that differ only in revision count
				// as up to date.
				string latestVersionString = String.Format(UPGRADE_VERIFY_VERSION_FORMAT, latestVersion.Major, latestVersion.Minor, latestVersion.Build);
				
				// Equal strings mean up to date. A local build newer than the published one gets
				// the updates-available message. Otherwise the user is offered the purchase page.
				if (currentVersionString == latestVersionString)
					MessageBox.Show(
						String.Format(resources.GetString("LicenseUpToDateMessage"), currentVersionString, DateTime.Parse(xmlLicenseResult.SelectSingleNode("Date").InnerText).ToShortDateString()),
						resources.GetString("LicenseUpgradeVerificationText"));
				
				else if (new Version(currentVersionString).CompareTo(new Version(latestVersionString)) > 0)
					MessageBox.Show(
						resources.GetString("LicenseUpdatesAreAvailableOnThisComputerMessage"),resources.GetString("LicenseUpgradeVerificationText"));
				
				else {
					// Only a Yes answer opens the purchase page; a Date child that fails to parse
					// lands in the catch.
					if ( MessageBox.Show(
							String.Format(resources.GetString("LicenseNewerVersionMessage"), currentVersionString, latestVersionString, DateTime.Parse(xmlLicenseResult.SelectSingleNode("Date").InnerText).ToShortDateString()),
							resources.GetString("LicenseUpgradeVerificationText"), MessageBoxButtons.YesNo) == DialogResult.Yes
						)
						Process.Start("http://www.quaneniasoftware.example/products/purchase/info.aspx");
				}
			}
			
			// Display error for missed license
			else
				MessageBox.Show(resources.GetString("LicenseUpgradeVerificationErrorMessage"), resources.GetString("LicenseUpgradeVerificationText"));
		}
		catch (Exception e) {
			// Close cursor
			this.Cursor = Cursors.Default;
			
			// Display error for missed license
			MessageBox.Show(
				String.Format(resources.GetString("LicenseUpgradeErrorDetailsMessage"), e.Message, e.Source, e.StackTrace),
				resources.GetString("LicenseUpgradeVerificationText"));
		}
	}
	
	/// <summary>
	/// Copies the licensing information to the clipboard
	/// </summary>
	private void btnCopy_Click(object sender, System.EventArgs e) {
		// Build the string
		string licenseData = 
			LICENSE_COPY_PRODUCT_NAME + license.AssemblyInfo.Product + 
			LICENSE_COPY_PRODUCT_VERSION + license.AssemblyInfo.Version +
			LICENSE_COPY_PRODUCT_TYPE + license.AssemblyInfo.LicenseType +
			LICENSE_COPY_SEPARATOR +
			Environment.NewLine +
			Environment.NewLine + 
			LICENSE_COPY_LICENSE_NAME + tbLicensee.Text +
			Environment.NewLine + 
			LICENSE_COPY_LICENSE_KEY + tbLicenseKey.Text +
			Environment.NewLine + 
			LICENSE_COPY_LICENSE_SOURCE + tbLicenseSourceLocation.Text +
			Environment.NewLine +
			LICENSE_COPY_LICENSE_PLATFORM + license.Platform + 
			Environment.NewLine + 
			LICENSE_COPY_ORGANIZATION + license.OrganizationID +
			Environment.NewLine +
			LICENSE_COPY_EXCEPTION + license.ExceptionType +
			Environment.NewLine +
			lblStatusMessage.Text;
		
		// Copy the data
		Clipboard.SetDataObject(licenseData, true);
		// The confirmation is fixed English text, not a resource; passing true to SetDataObject
		// keeps the text on the clipboard after the application exits.
		MessageBox.Show(LICENSE_ALERT_DATA_COPIED);
	}
	
	/// <summary>
	/// Paints the product icon
	/// </summary>
	private void picProductIcon_Paint(object sender, PaintEventArgs ee) {
		// Paint background
		LinearGradientBrush fade = new LinearGradientBrush(picProductIcon.ClientRectangle, Color.FromArgb(192, 224, 242), Color.FromKnownColor(KnownColor.CornflowerBlue), 45);
		// A bell shape with focus 0.5 puts the darker end color in the middle and fades to the
		// light color at both edges.
		fade.SetSigmaBellShape(0.5f, 1);
		ee.Graphics.FillRectangle(fade, picProductIcon.ClientRectangle);
		// The gradient brush holds GDI resources, so it is released as soon as the fill is done.
		fade.Dispose();
		
		// Determine product name font
		Font productNameFont;
		try {
			// Bold italic at 36 points in the named font; if creating it throws, the catch falls
			// back to the form's own font family.
			productNameFont = new Font(FONT_PRODUCTNAME, 36, FontStyle.Bold | FontStyle.Italic);
		}
		catch {
			productNameFont = new Font(Font.FontFamily, 36, FontStyle.Bold | FontStyle.Italic);
		}
		
		// Configure format
		StringFormat textFormat = new StringFormat(StringFormat.GenericTypographic);
		// Both the name and the description are centered horizontally within the box.
		textFormat.Alignment = StringAlignment.Center;
		
		// Configure allowed rectangle
		Rectangle imageBounds = picProductIcon.ClientRectangle;
		// Shrinks the box by 5 on each side, then shifts it 2 right and down for the shadow. A
		// 492x96 client area gives a 482x86 box at (7,7) for the shadow and (5,5) for the text.
		imageBounds.Inflate(-5, -5);
		imageBounds.Offset(2, 2);
		
		// Paint product name shadow
		ee.Graphics.DrawString(license.AssemblyInfo.Product + LICENSE_PRODUCT_NAME_SUFFIX, productNameFont, new SolidBrush(Color.FromArgb(128, Color.Gray)), imageBounds, textFormat);
		
		// Paint product name
		imageBounds.Offset(-2, -2);
		// Drawn after the shadow, so the black text sits 2 pixels up and left of it.
		ee.Graphics.DrawString(license.AssemblyInfo.Product + LICENSE_PRODUCT_NAME_SUFFIX, productNameFont, new SolidBrush(Color.Black), imageBounds, textFormat);
		
		// Increment rectangle
		imageBounds.Offset(1, productNameFont.Height + 1);
		
		// Paint product description
		ee.Graphics.DrawString(license.AssemblyInfo.Description, Font, new SolidBrush(Color.FromArgb(128, Color.Gray)), imageBounds, textFormat);
		
		// Paint product description
		imageBounds.Offset(-1, -1);
		// The description pair uses a 1-pixel shadow offset and starts one font height plus a
		// pixel below the name.
		ee.Graphics.DrawString(license.AssemblyInfo.Description, Font, new SolidBrush(Color.Black), imageBounds, textFormat);
	}
	
	/// <summary>
	/// Shows the readme file
	/// </summary>
	private void linkRequestTrialLicense_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ee) {
		// Only exactly Ctrl+Shift reveals the hidden License tab, adding it once even on repeated
		// clicks. Otherwise a click switches to the Purchase tab, and a click while that tab is
		// showing opens the product page.
		if ((Control.ModifierKeys == (Keys.Control | Keys.Shift))) {
			if (!this.tabControl.TabPages.Contains(tabPageReadme)) {
				// Add debug tab
				this.tabControl.TabPages.Add(tabPageReadme);
			}
			
			// Display it
			this.tabControl.SelectedTab = tabPageReadme;
		}
		else 
					
		// Toggle licensing tab
		if (this.tabControl.SelectedTab != tabPagePurchase)
			this.tabControl.SelectedTab = tabPagePurchase;
		else
			this.linkLearnMore_Clicked();
	}
	
	/// <summary>
	/// Processed the button clicked event
	/// </summary>
	private void linkBuyNow_Click(object sender, EventArgs e) {
		// The buy-now image and the purchase link both open whatever URL the purchase link
		// displays.
		this.linkPurchaseOnline_Clicked();
	}
	
	/// <summary>
	/// Processed the link clicked event
	/// </summary>
	private void linkNewPurchaseOnline_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
		this.linkPurchaseOnline_Clicked();
	}
	
	/// <summary>
	/// Processed the button clicked event
	/// </summary>
	private void btnCheckForUpgrade_Click(object sender, EventArgs e) {
		// The upgrade button, the About link and the download link all open the same product page
		// through the learn-more helper.
		this.linkLearnMore_Clicked();
	}
	
	/// <summary>
	/// Processes the link clicked event
	/// </summary>
	private void linkLearnMore_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
		this.linkLearnMore_Clicked();
	}
	
	/// <summary>
	/// Processes the link clicked event
	/// </summary>
	private void linkDownload_LinkClicked(object sender, LinkLabelLinkClickedEventArgs ee) {
		this.linkLearnMore_Clicked();
	}
	
	/// <summary>
	/// Processed the link clicked event
	/// </summary>
	private void linkPurchaseOnline_Clicked() {
		// Navigate browser to the online purchasing system (nothing happens where no browser is installed)
		try {
			// The target is the link's visible text, so changing that text changes where the
			// browser goes.
			Process.Start(this.linkPurchaseOnline.Text);
		}
		catch { }
	}
	
	/// <summary>
	/// Navigates to the product information page
	/// </summary>
	private void linkLearnMore_Clicked() {
		// Navigate browser to the product information page (nothing happens where no browser is installed)
		try {
			// The URL is the About link text plus "?ProductCode=" and the product code; code 42
			// appends "?ProductCode=42".
			Process.Start(this.lblBaseURLAbout.Text + LEARN_MORE_PRODUCT_PARAMETER + license.AssemblyInfo.ProductCode);
		}
		catch { }
	}
	
	#region Constants
	
	#region LICENSE_ALERT_...
	private const string LICENSE_ALERT_DATA_COPIED = "License data successfully copied to the clipboard.";
	#endregion
	
	#region LICENSE_COPY_...
	/// <summary>
	/// These labels head the clipboard text; product name, version and type run together on one
	/// line.
	/// </summary>
	private const string LICENSE_COPY_PRODUCT_NAME = "Product Name: ";
	private const string LICENSE_COPY_PRODUCT_VERSION = "Product Version: ";
	private const string LICENSE_COPY_PRODUCT_TYPE = "Product Type: ";
	/// <summary>
	/// Starts with CRLF so the dashes begin on a new line under the product line.
	/// </summary>
	private const string LICENSE_COPY_SEPARATOR = "\r\n----------------------------------------";
	private const string LICENSE_COPY_LICENSE_NAME = "Licensee: ";
	private const string LICENSE_COPY_LICENSE_KEY = "License Key: ";
	private const string LICENSE_COPY_LICENSE_SOURCE = "Source: ";
	private const string LICENSE_COPY_LICENSE_PLATFORM = "Platform: ";
	private const string LICENSE_COPY_ORGANIZATION = "Organization: ";
	private const string LICENSE_COPY_EXCEPTION = "Exceptions: ";
	#endregion
	
	#region LICENSE_PRODUCT_NAME_...
	/// <summary>
	/// Appended to the product name painted in the header.
	/// </summary>
	private const string LICENSE_PRODUCT_NAME_SUFFIX = " for .NET";
	#endregion
	
	#region REGISTRY_ACTIVATIION_...
	/// <summary>
	/// Relative to HKEY_LOCAL_MACHINE; the product, the " v" marker and a three-character version
	/// are appended to it.
	/// </summary>
	private const string REGISTRY_ACTIVATIION_KEY = "SOFTWARE\\Quanenia Software\\";
	private const string REGISTRY_ACTIVATIION_SUBKEY = " v";
	/// <summary>
	/// String value whose presence replaces the About and download links.
	/// </summary>
	private const string REGISTRY_ACTIVATIION_VALUE = "UpgradeURL";
	/// <summary>
	/// Value compared against the purchased marker below to pick the link and purchase texts.
	/// </summary>
	private const string REGISTRY_ACTIVATIION_STATUS_VALUE = "LicenseStatus";
	private const string REGISTRY_ACTIVATIION_STATUS_PURCHASED = "Purchased";
	#endregion
	
	#region UPGRADE_VERIFY_...
	/// <summary>
	/// Drops the revision part before versions are compared.
	/// </summary>
	private const string UPGRADE_VERIFY_VERSION_FORMAT = "{0}.{1}.{2}";
	/// <summary>
	/// Matches the first Version element anywhere in the document; its Value and Date children are
	/// then read.
	/// </summary>
	private const string UPGRADE_VERIFY_XMLPATH = "//Version";
	#endregion
	
	#region Misc. Constants
	private const string FONT_PRODUCTNAME = "Century Gothic";
	private const string LEARN_MORE_PRODUCT_PARAMETER = "?ProductCode=";
	#endregion
	
	#endregion
	
	/// <summary>
	/// Specifies the result codes of a license check.
	/// </summary>
	internal enum LicenseExceptionCode : int {
		/// <summary>
		/// Values are matched by casting the license's ExceptionType; only Valid through
		/// Unsupported get their own status text.
		/// </summary>
		Valid = 0,
		Invalid = 1,
		Expired = 40,
		Revoked = 41,
		Tampered = 42,
		Unsupported = 50,
		/// <summary>
		/// Failure, Timeout, Offline and Mismatch fall to the default branch, which only checks
		/// whether a key is present.
		/// </summary>
		Failure = 100,
		Timeout = 101,
		Offline = 102,
		Mismatch = 103,
	}
}
