using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.Products.Shared;
using QuaneniaSoftware.Drawing;

internal class BackgroundFillDialog : System.Windows.Forms.Form
{	
	// Instance variables
	private BackgroundFill fBackgroundFill;
	private IComponentChangeService fComponentChangeService;
	private ITypeDescriptorContext fContext;
	private BackgroundFill fResetBackgroundFill;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Label lblType;
	private System.Windows.Forms.Label lblTypeValue;
	private System.Windows.Forms.Label lblPropertyName;
	private System.Windows.Forms.Label lblPropertyValue;
	private System.Windows.Forms.PropertyGrid pgrdProperties;
	private System.Windows.Forms.Label lblPreview;
	private System.Windows.Forms.Label lblDescription;
	private System.Windows.Forms.Label lblDescriptionValue;
	private System.Windows.Forms.Label lblPropertyDescription;
	private System.Windows.Forms.TabControl tabControl;
	private System.Windows.Forms.TabPage tpagProperties;
	private System.Windows.Forms.Button btnReset;
	private System.Windows.Forms.PictureBox picPreview;

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.Container components = null;

	/// <summary>
	/// Initializes a new BackgroundFillDialog.
	/// </summary>
	public BackgroundFillDialog(ITypeDescriptorContext context, IComponentChangeService componentChangeService, BackgroundFill backgroundFill)
	{
		#region Constructor Logic
		
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		
		// Assign parameters
		this.fContext = context;
		this.fComponentChangeService = componentChangeService;
		this.fBackgroundFill = backgroundFill;
		// Repaints the preview whenever a property of the fill is edited in the grid. A null fill
		// is not subscribed.
		if (backgroundFill != null) backgroundFill.PropertyChanged += new EventHandler(this.OnBackgroundFillPropertyChanged);
		
		// Must run after the fields are assigned, because it clones fBackgroundFill and reads
		// fContext.
		this.updateUI();
		
		#endregion
	}
	
	/// <summary>
	/// Releases unmanaged and - optionally - managed resources
	/// </summary>
	/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
	protected override void Dispose(bool disposing)
	{
		if(disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.lblType = new System.Windows.Forms.Label();
		this.lblTypeValue = new System.Windows.Forms.Label();
		this.lblPropertyValue = new System.Windows.Forms.Label();
		this.lblPropertyName = new System.Windows.Forms.Label();
		this.lblDescription = new System.Windows.Forms.Label();
		this.lblDescriptionValue = new System.Windows.Forms.Label();
		this.lblPropertyDescription = new System.Windows.Forms.Label();
		this.btnReset = new System.Windows.Forms.Button();
		this.pgrdProperties = new System.Windows.Forms.PropertyGrid();
		this.lblPreview = new System.Windows.Forms.Label();
		this.tabControl = new System.Windows.Forms.TabControl();
		this.tpagProperties = new System.Windows.Forms.TabPage();
		this.picPreview = new System.Windows.Forms.PictureBox();
		this.tabControl.SuspendLayout();
		this.tpagProperties.SuspendLayout();
		this.SuspendLayout();
		// 
		// btnOK
		// 
		this.btnOK.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.Location = new System.Drawing.Point(458, 448);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(80, 23);
		this.btnOK.TabIndex = 3;
		this.btnOK.Text = "&OK";
		this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(545, 448);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(80, 23);
		this.btnCancel.TabIndex = 4;
		this.btnCancel.Text = "&Cancel";
		this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
		// 
		// lblType
		// 
		this.lblType.Location = new System.Drawing.Point(8, 26);
		this.lblType.Name = "lblType";
		this.lblType.Size = new System.Drawing.Size(72, 14);
		this.lblType.TabIndex = 5;
		this.lblType.Text = "Type:";
		this.lblType.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// lblTypeValue
		// 
		this.lblTypeValue.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.lblTypeValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblTypeValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.lblTypeValue.Location = new System.Drawing.Point(80, 26);
		this.lblTypeValue.Name = "lblTypeValue";
		this.lblTypeValue.Size = new System.Drawing.Size(544, 17);
		this.lblTypeValue.TabIndex = 6;
		this.lblTypeValue.Text = "Type:";
		// 
		// lblPropertyValue
		// 
		this.lblPropertyValue.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.lblPropertyValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblPropertyValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.lblPropertyValue.Location = new System.Drawing.Point(80, 8);
		this.lblPropertyValue.Name = "lblPropertyValue";
		this.lblPropertyValue.Size = new System.Drawing.Size(544, 17);
		this.lblPropertyValue.TabIndex = 8;
		this.lblPropertyValue.Text = "Name:";
		// 
		// lblPropertyName
		// 
		this.lblPropertyName.Location = new System.Drawing.Point(8, 8);
		this.lblPropertyName.Name = "lblPropertyName";
		this.lblPropertyName.Size = new System.Drawing.Size(72, 14);
		this.lblPropertyName.TabIndex = 7;
		this.lblPropertyName.Text = "Property:";
		this.lblPropertyName.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// pgrdProperties
		// 
		this.pgrdProperties.CommandsVisibleIfAvailable = true;
		this.pgrdProperties.Dock = System.Windows.Forms.DockStyle.Fill;
		this.pgrdProperties.LargeButtons = false;
		this.pgrdProperties.LineColor = System.Drawing.SystemColors.ScrollBar;
		this.pgrdProperties.Location = new System.Drawing.Point(5, 5);
		this.pgrdProperties.Name = "pgrdProperties";
		this.pgrdProperties.Size = new System.Drawing.Size(286, 316);
		this.pgrdProperties.TabIndex = 2;
		this.pgrdProperties.Text = "propertyGrid1";
		this.pgrdProperties.ViewBackColor = System.Drawing.SystemColors.Window;
		this.pgrdProperties.ViewForeColor = System.Drawing.SystemColors.WindowText;
		// 
		// lblPreview
		// 
		this.lblPreview.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.lblPreview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblPreview.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.lblPreview.Location = new System.Drawing.Point(80, 44);
		this.lblPreview.Name = "lblPreview";
		this.lblPreview.Size = new System.Drawing.Size(544, 17);
		this.lblPreview.TabIndex = 10;
		this.lblPreview.Text = "(Preview)";
		// 
		// lblDescription
		// 
		this.lblDescription.Location = new System.Drawing.Point(8, 44);
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Size = new System.Drawing.Size(72, 14);
		this.lblDescription.TabIndex = 9;
		this.lblDescription.Text = "Preview:";
		this.lblDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// lblDescriptionValue
		// 
		this.lblDescriptionValue.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.lblDescriptionValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
		this.lblDescriptionValue.ForeColor = System.Drawing.SystemColors.ControlDarkDark;
		this.lblDescriptionValue.Location = new System.Drawing.Point(80, 62);
		this.lblDescriptionValue.Name = "lblDescriptionValue";
		this.lblDescriptionValue.Size = new System.Drawing.Size(544, 27);
		this.lblDescriptionValue.TabIndex = 12;
		this.lblDescriptionValue.Text = "(Description)";
		// 
		// lblPropertyDescription
		// 
		this.lblPropertyDescription.Location = new System.Drawing.Point(8, 62);
		this.lblPropertyDescription.Name = "lblPropertyDescription";
		this.lblPropertyDescription.Size = new System.Drawing.Size(72, 14);
		this.lblPropertyDescription.TabIndex = 11;
		this.lblPropertyDescription.Text = "Description:";
		this.lblPropertyDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
		// 
		// btnReset
		// 
		this.btnReset.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
		this.btnReset.Location = new System.Drawing.Point(8, 448);
		this.btnReset.Name = "btnReset";
		this.btnReset.Size = new System.Drawing.Size(144, 23);
		this.btnReset.TabIndex = 0;
		this.btnReset.Text = "Reset to Default";
		this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
		// 
		// tabControl
		// 
		this.tabControl.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
		this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																				 this.tpagProperties});
		this.tabControl.Location = new System.Drawing.Point(320, 88);
		this.tabControl.Name = "tabControl";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(304, 352);
		this.tabControl.TabIndex = 13;
		// 
		// tpagProperties
		// 
		this.tpagProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.pgrdProperties});
		this.tpagProperties.DockPadding.All = 5;
		this.tpagProperties.Location = new System.Drawing.Point(4, 22);
		this.tpagProperties.Name = "tpagProperties";
		this.tpagProperties.Size = new System.Drawing.Size(296, 326);
		this.tpagProperties.TabIndex = 0;
		this.tpagProperties.Text = "Properties";
		// 
		// picPreview
		// 
		this.picPreview.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
		this.picPreview.BackColor = System.Drawing.SystemColors.Window;
		this.picPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
		this.picPreview.Location = new System.Drawing.Point(8, 88);
		this.picPreview.Name = "picPreview";
		this.picPreview.Size = new System.Drawing.Size(304, 352);
		this.picPreview.TabIndex = 14;
		this.picPreview.TabStop = false;
		this.picPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.picPreview_Paint);
		// 
		// BackgroundFillDialog
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(632, 478);
		this.Controls.AddRange(new System.Windows.Forms.Control[] {
																	  this.picPreview,
																	  this.tabControl,
																	  this.lblDescriptionValue,
																	  this.lblPropertyDescription,
																	  this.lblDescription,
																	  this.lblPropertyName,
																	  this.lblType,
																	  this.lblPropertyValue,
																	  this.lblTypeValue,
																	  this.lblPreview,
																	  this.btnCancel,
																	  this.btnOK,
																	  this.btnReset});
		this.MinimizeBox = false;
		this.MinimumSize = new System.Drawing.Size(626, 421);
		this.Name = "BackgroundFillDialog";
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Background Fill";
		this.tabControl.ResumeLayout(false);
		this.tpagProperties.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	
	/// <summary>
	/// Updates the UI.
	/// </summary>
	private void updateUI()
	{
		// Get the resources manager for the current assembly
		QuaneniaSoftware.Products.Resources resources = AssemblyInfo.Instance.Resources;
		
		// Translate captions
		this.btnCancel.Text = resources.GetString("Dialog.Button.Cancel");
		this.btnReset.Text = resources.GetString("BackgroundFillModelBrowserDialog.Button.Reset");
		this.lblPropertyDescription.Text = resources.GetString("BackgroundFillModelBrowserDialog.Label.Description");
		this.lblDescription.Text = resources.GetString("BackgroundFillModelBrowserDialog.Label.Preview");
		this.btnOK.Text = resources.GetString("Dialog.Button.OK");
		this.lblPropertyName.Text = resources.GetString("BackgroundFillModelBrowserDialog.Label.PropertyName");
		this.Text = resources.GetString("BackgroundFillModelBrowserDialog.Caption");
		this.lblType.Text = resources.GetString("BackgroundFillModelBrowserDialog.Label.Type");
		
		// Save a reset value (in case the user chooses Cancel)
		this.fResetBackgroundFill = null;
		// The clone is taken before anything changes so that Cancel can restore the fill as it was
		// on opening. A null fill stays null, and Cancel then clears the property.
		if (this.fBackgroundFill != null) this.fResetBackgroundFill = this.fBackgroundFill.Clone();
		
		// Update UI
		this.updateBackgroundFillUI(false, null);
		
		// Other info
		this.lblPropertyValue.Text = this.fContext.Instance.GetType().FullName;
		// fContext, its Instance and its PropertyDescriptor must be non-null. They are
		// dereferenced without checks here and in updateBackgroundFillUI.
		this.lblPreview.Text = this.fContext.PropertyDescriptor.Name;
		this.lblDescriptionValue.Text = this.fContext.PropertyDescriptor.Description;
	}

	/// <summary>
	/// Gets the background fill that results from the dialog.
	/// </summary>
	/// <returns>The resulting <see cref="BackgroundFill"/>.</returns>
	public BackgroundFill GetResultFill()
	{
		return this.fBackgroundFill;
	}

	/// <summary>
	/// Restores the background fill that was set when the dialog was opened.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void btnCancel_Click(object sender, System.EventArgs e)
	{
		// Because the saved clone is passed, the overload's reference comparison with
		// fResetBackgroundFill skips the carry-over step, so the clone is restored exactly as
		// saved. The button's DialogResult then closes the form.
		this.updateBackgroundFillUI(this.fResetBackgroundFill);
	}

	/// <summary>
	/// Applies the current background fill.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void btnOK_Click(object sender, System.EventArgs e)
	{
		// Passing the current fill writes it to the component again. The carried-over colors and
		// angle were read from this same fill, so its values do not change.
		this.updateBackgroundFillUI(this.fBackgroundFill);
	}
	
	/// <summary>
	/// Shows a menu of the available background fill types.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void btnReset_Click(object sender, EventArgs e)
	{
		QuaneniaSoftware.Products.Resources resources = AssemblyInfo.Instance.Resources;
		OwnerDrawContextMenu mnuFillType = new OwnerDrawContextMenu();

		Type[] fillTypes;
		fillTypes = new Type[] { typeof(SolidColorBackgroundFill),
								 typeof(TwoColorLinearGradient),
								 typeof(MultiColorLinearGradient),
								 typeof(EllipseGradient),
								 typeof(HatchedBackgroundFill),
								 typeof(ImageBackgroundFill)};
		
		// Load the menu
		foreach (Type fillType in fillTypes)
		{
			OwnerDrawMenuItem menuFillItem = new OwnerDrawMenuItem(string.Format(resources.GetString("QuaneniaMenuManager.CreateCollectionUsingMenuFormat"), fillType.FullName), new EventHandler(this.menuFillItem_Click));
			// menuFillItem_Click reads this Type back from Tag to create the fill.
			menuFillItem.Tag = fillType;
			mnuFillType.MenuItems.Add(menuFillItem);
		}
		// fillTypes is never empty here, so this separator is always added.
		if (mnuFillType.MenuItems.Count > 0) mnuFillType.MenuItems.Add(new OwnerDrawMenuItem("-"));
		mnuFillType.MenuItems.Add(new OwnerDrawMenuItem(resources.GetString("QuaneniaMenuManager.ResetMenu"), new EventHandler(this.resetMenuFillItem_Click)));
		mnuFillType.MenuItems.Add(new OwnerDrawMenuItem("-"));
		// This item has no handler, so choosing it only closes the menu.
		mnuFillType.MenuItems.Add(new OwnerDrawMenuItem(resources.GetString("QuaneniaMenuManager.CancelMenu")));
		
		// Show the menu
		mnuFillType.Show(this, new System.Drawing.Point(btnReset.Bounds.Right, btnReset.Bounds.Top));
	}

	/// <summary>
	/// Handles the PropertyChanged event for the fBackgroundFill member.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void OnBackgroundFillPropertyChanged(object sender, System.EventArgs e)
	{
		this.picPreview.Invalidate();
	}

	/// <summary>
	/// Clears the background fill.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void resetMenuFillItem_Click(object sender, System.EventArgs e)
	{
		// Passing null clears the fill. If the component throws ArgumentNullException, the
		// previous fill is kept and a message is shown.
		this.updateBackgroundFillUI(true, null);
	}

	/// <summary>
	/// Creates a background fill of the type of the specified menu item.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void menuFillItem_Click(object sender, System.EventArgs e)
	{
		// Each listed type needs a public parameterless constructor, or CreateInstance throws. A
		// Tag type that is not a BackgroundFill would yield null, which clears the property.
		BackgroundFill fillType = Activator.CreateInstance(((OwnerDrawMenuItem)sender).Tag as Type) as BackgroundFill;   
		this.updateBackgroundFillUI(true, fillType);
	}
	
	/// <summary>
	/// Paints the specified graphics object with the specified clipping rectangle.
	/// </summary>
	/// <param name="sender">The source of the event.</param>
	/// <param name="e">An EventArgs that contains the event data.</param>
	private void picPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
	{
		if (this.fBackgroundFill == null)
		{
			// The hatch shows that no fill is defined.
			e.Graphics.FillRectangle(new HatchBrush(HatchStyle.WideUpwardDiagonal, SystemColors.ControlDark, SystemColors.Control), this.picPreview.ClientRectangle);
		}
		else
		{
			this.fBackgroundFill.Draw(e.Graphics, this.picPreview.ClientRectangle);
		}
	}
	
	/// <summary>
	/// Updates the background fill UI in the dialog with the specified BackgroundFill.
	/// </summary>
	/// <param name="isBackgroundFillDefined">Indicates if the specified BackgroundFill should be assigned before updating the UI.</param>
	/// <param name="fillType">A BackgroundFill derivative that determines the type of BackgroundFill to create.</param>
	private void updateBackgroundFillUI(bool isBackgroundFillDefined, BackgroundFill fillType)
	{
		// Get the resources manager for the current assembly
		QuaneniaSoftware.Products.Resources resources = AssemblyInfo.Instance.Resources;
		
		// Configure the preview type
		if (isBackgroundFillDefined)
			this.updateBackgroundFillUI(fillType);

		// Runs even when isBackgroundFillDefined is false, so the label and the grid always
		// reflect fBackgroundFill.
		if (this.fBackgroundFill == null)
			this.lblTypeValue.Text = resources.GetString("BackgroundFillModelBrowserDialog.Label.Undefined");
		else
			this.lblTypeValue.Text = this.fBackgroundFill.GetType().FullName;
		
		// Synchronize the property grid
		this.pgrdProperties.SelectedObject = this.fBackgroundFill;
	}
	
	/// <summary>
	/// Updates the UI in the dialog with the specified BackgroundFill.
	/// </summary>
	/// <param name="backgroundFill">A <see cref="BackgroundFill"/> the UI will be updated with.</param>
	private void updateBackgroundFillUI(BackgroundFill backgroundFill)
	{
		
		// Get the resources manager for the current assembly
		QuaneniaSoftware.Products.Resources resources = AssemblyInfo.Instance.Resources;
		
		// Save the previous value
		BackgroundFill previousBackgroundFill = this.fBackgroundFill;
		
		// Detach from the previous background fill
		if (this.fBackgroundFill != null)
			this.fBackgroundFill.PropertyChanged -= new EventHandler(this.OnBackgroundFillPropertyChanged);
		
		// Save the current values so they can be carried over to the new background fill
		Color color1 = SystemColors.ControlLight;
		// Defaults for when the previous fill is null or of another type: the new fill gets
		// ControlLight, ControlDark and an angle of 0.
		Color color2 = SystemColors.ControlDark;
		float lineAngle = 0;
		if (this.fBackgroundFill is SolidColorBackgroundFill)
		{
			color1 = ((SolidColorBackgroundFill)this.fBackgroundFill).Color;
		}
		else if (this.fBackgroundFill is HatchedBackgroundFill)
		{
			color1 = ((HatchedBackgroundFill)this.fBackgroundFill).Color1;
		}
		else if (this.fBackgroundFill is LinearGradient)
		{
			// Any LinearGradient subtype keeps both colors and the angle.
			color1    = ((LinearGradient)this.fBackgroundFill).StartColor;
			color2    = ((LinearGradient)this.fBackgroundFill).EndColor;
			lineAngle = ((LinearGradient)this.fBackgroundFill).Angle;
		}
		else if (this.fBackgroundFill is EllipseGradient)
		{
			color1 = ((EllipseGradient)this.fBackgroundFill).CenterColor;
		}

		// If the component rejects the value, both the field and the property go back to the
		// previous fill. Only ArgumentNullException shows a message; any other exception is caught
		// without one.
		try
		{
			// Save the background fill and update the design component
			this.fBackgroundFill = backgroundFill;
			this.fContext.PropertyDescriptor.SetValue(this.fContext.Instance, this.fBackgroundFill);
			
		}
		catch (Exception ex)
		{
			// Revert the values
			this.fBackgroundFill = previousBackgroundFill;
			this.fContext.PropertyDescriptor.SetValue(this.fContext.Instance, this.fBackgroundFill);
			
			// Show an error message if this is an ArgumentNullException
			if (ex is ArgumentNullException) MessageBox.Show(this, resources.GetString("BackgroundFillModelBrowserDialog.Error.NullBackgroundFill"), resources.GetString("BackgroundFillModelBrowserDialog.Caption.NullBackgroundFill"));
		}
			
		// Attach to the current background fill
		if (this.fBackgroundFill != null)
			this.fBackgroundFill.PropertyChanged += new EventHandler(this.OnBackgroundFillPropertyChanged);

		// Carry over the saved values (the fill saved for Cancel is restored as it was)
		if (backgroundFill == this.fResetBackgroundFill)
		{
		}
		else if (this.fBackgroundFill is SolidColorBackgroundFill)
		{
			((SolidColorBackgroundFill)this.fBackgroundFill).Color = color1;
		}
		else if (this.fBackgroundFill is HatchedBackgroundFill)
		{
			((HatchedBackgroundFill)this.fBackgroundFill).Color1 = color1;
		}
		else if (this.fBackgroundFill is LinearGradient)
		{
			((LinearGradient)this.fBackgroundFill).StartColor = color1;
			((LinearGradient)this.fBackgroundFill).EndColor = color2;
			((LinearGradient)this.fBackgroundFill).Angle = lineAngle;
		}
		else if (this.fBackgroundFill is EllipseGradient)
		{
			((EllipseGradient)this.fBackgroundFill).CenterColor = color1;
		}
		
		// Update the image
		this.picPreview.Invalidate();
	}
}
