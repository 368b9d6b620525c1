/*
 * Defines a workflow activity that renders a DataMatrix barcode. It copies the activity's content
 * and layout settings onto a WinForms DataMatrix writer, asks the writer for a bitmap, and copies
 * the image and the measured sizes back into activity properties. Each input assignment is wrapped
 * so that a library exception is rethrown with the name of the property that caused it. Failures
 * while creating or reading results carry no name. The writer exists only inside the write call
 * and is disposed when it ends, so every result must be read before then.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;

namespace DorreVik.Workflow.BarcodeXpress5
{
	using WinForms = DorreVik.WinForms.BarcodeXpress5;

	#region WriterDataMatrixBarcode

	[Designer(typeof(Common.PegasusActivityDesigner), typeof(IDesigner))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ActivityValidator(typeof(WriterDataMatrixBarcodeValidator))]
	[ToolboxBitmap(typeof(WriterDataMatrixBarcode), "barcode_5_32bit_16.ico")]
	public class WriterDataMatrixBarcode : WriterActivity, ICompensatableActivity
	{
		public WriterDataMatrixBarcode()
		{
			InitializeComponent();
			// Matches the DefaultValue attribute on RowsAndColumns, so the designer sees a fresh
			// activity as unchanged and does not serialize the property.
			this.RowsAndColumns = (WinForms.DataMatrixSizes)(-1);
		}

		#region properties

		/// <summary>
		/// RowsAndColumns -- type WinForms.DataMatrixSizes
		/// size of the DataMatrix barcode
		/// </summary>
		public static readonly DependencyProperty RowsAndColumnsProperty = DependencyProperty.Register(
			"RowsAndColumns", typeof(WinForms.DataMatrixSizes), typeof(WriterDataMatrixBarcode));

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Size of the DataMatrix barcode")]
		[DefaultValue((WinForms.DataMatrixSizes)(-1))]
		[Category("Options")]
		[Browsable(true)]
		public WinForms.DataMatrixSizes RowsAndColumns
		{
			get { return (DorreVik.WinForms.BarcodeXpress5.DataMatrixSizes)this.GetValue(RowsAndColumnsProperty); }
			set { this.SetValue(RowsAndColumnsProperty, value); }
		}

		/// <summary>
		/// RowsAndColumnsCreated -- type WinForms.DataMatrixSizes
		/// size of the created DataMatrix barcode
		/// </summary>
		public static readonly DependencyProperty RowsAndColumnsCreatedProperty =
			DependencyProperty.Register(
				"RowsAndColumnsCreated", typeof(WinForms.DataMatrixSizes), typeof(WriterDataMatrixBarcode));

		/// <summary>
		/// Filled in by DoBarcodeWriter from the writer's reported size after the bitmap is
		/// created, so any value set beforehand is replaced on each run.
		/// </summary>
		[DefaultValue((WinForms.DataMatrixSizes)(-1))]
		[Description("The size of the created Data Matrix barcode")]
		[Category("Options")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public WinForms.DataMatrixSizes RowsAndColumnsCreated
		{
			get { return (DorreVik.WinForms.BarcodeXpress5.DataMatrixSizes)this.GetValue(RowsAndColumnsCreatedProperty); }
			set { this.SetValue(RowsAndColumnsCreatedProperty, value); }
		}

		#endregion //properties

		/// <summary>
		/// inherited. derived classes create their own barcode writer and write to the in/out image
		/// </summary>
		/// <param name="barcode">The initialized barcode object to be written</param>
		internal override void DoBarcodeWriter(DorreVik.WinForms.BarcodeXpress5.BarcodeXpress barcode)
		{
			// Built on the caller's initialized BarcodeXpress object. All inputs are set before
			// CreateBitmap, and the output sizes are read only after it.
			using (WinForms.WriterDataMatrix writer = new WinForms.WriterDataMatrix(barcode))
			{
				try { writer.AdjustBarWidth = this.AdjustBarWidth; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "AdjustBarWidth"); }
				try { writer.AutoSize = this.AutoSize; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "AutoSize"); }
				// Only one content source reaches the writer: BarcodeValue when UseBarcodeData is
				// false, BarcodeData when it is true. The other property is ignored for this run.
				if (this.UseBarcodeData != true)
				{
					try { writer.BarcodeValue = this.BarcodeValue; }
					catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "BarcodeValue"); }
				}
				else
				{
					try { writer.BarcodeData = this.BarcodeData; }
					catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "BarcodeData"); }
				}
				try { writer.Height = this.Height; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "Height"); }
				try { writer.HorizontalWhiteSpace = this.HorizontalWhiteSpace; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "HorizontalWhiteSpace"); }
				// Both writer assignments share one try block, so a failure in either is reported
				// under the name MinimumBarWidth.
				try 
				{ 
					writer.MinimumBarHeight = this.MinimumBarWidth;
					writer.MinimumBarWidth = this.MinimumBarWidth;
				}
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "MinimumBarWidth"); }
				try { writer.RowsAndColumns = this.RowsAndColumns; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "RowsAndColumns"); }
				try { writer.VerticalWhiteSpace = this.VerticalWhiteSpace; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "VerticalWhiteSpace"); }
				try { writer.Width = this.Width; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "Width"); }

				// Creation and the result reads pass null as the property name, so these errors
				// are not attributed to any single input setting.
				try { this.OutputImage = writer.CreateBitmap(); }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null); }
				try { this.BarWidth = writer.BarWidth; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null); }
				try { this.RequiredHeight = writer.RequiredHeight; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null); }
				try { this.RequiredWidth = writer.RequiredWidth; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null); }
				// Read last, still inside the using block, because the writer is disposed as soon
				// as the block exits.
				try { this.RowsAndColumnsCreated = writer.RowsAndColumnsCreated; }
				catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, null); }
			}
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "writerDataMatrixBarcode";
			this.Description = "Create a DataMatrix barcode";
		}
	}

	#endregion //WriterDataMatrixBarcode
}
