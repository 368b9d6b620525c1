/*
 * Defines a workflow activity that reads Australian Post 4-state barcodes. It narrows the base
 * reader's search to that one symbology. It passes its custom-decode setting to the WinForms
 * reader before the base class applies the shared reader parameters. A result collection type is
 * declared alongside it.
 */
using System;
using System.Collections.ObjectModel;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;

namespace DorreVik.Workflow.BarcodeXpress5
{
	using WinForms = DorreVik.WinForms.BarcodeXpress5;

	#region AustralianPost Barcode

	[Designer(typeof(Common.PegasusActivityDesigner), typeof(IDesigner))]
	[ActivityValidator(typeof(ReaderAustralianPostBarcodeValidator))]
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[ToolboxBitmap(typeof(ReaderAustralianPostBarcode), "barcode_5_32bit_16.ico")]
	public class ReaderAustralianPostBarcode : ReaderActivity
	{
		public ReaderAustralianPostBarcode()
		{
			InitializeComponent();
			// Sets the property to the same value as its DefaultValue attribute, so the designer
			// treats a new activity as unchanged and does not serialize this property.
			this.CustomDecode = (WinForms.AustralianPostCustomDecodeType)0;
		}

		/// <summary>
		/// CustomDecode (AustralianPostCustomDecodeType)
		/// </summary>
		public static readonly DependencyProperty CustomDecodeProperty = DependencyProperty.Register(
			"CustomDecode", typeof(WinForms.AustralianPostCustomDecodeType), typeof(ReaderAustralianPostBarcode));

		[DefaultValue((WinForms.AustralianPostCustomDecodeType)0)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Decode method for custom section in both the Customer Barcode 2 and Customer Barcode 3 formats. ")]
		[Category("Options")]
		public WinForms.AustralianPostCustomDecodeType CustomDecode
		{
			get { return (WinForms.AustralianPostCustomDecodeType)this.GetValue(CustomDecodeProperty); }
			set { this.SetValue(CustomDecodeProperty, value); }
		}

		internal override WinForms.BarcodeType[] ExecutionSetBarcodeTypes()
		{
			// A one-element array, so the only barcode type this activity supplies is the
			// Australian Post 4-state type.
			return new DorreVik.WinForms.BarcodeXpress5.BarcodeType[] { WinForms.BarcodeType.AustralianPost4StateBarcode };
		}

		internal override void ExecutionOverrideParameters(DorreVik.WinForms.BarcodeXpress5.BarcodeXpress barcode)
		{
			// A failure from the reader's setter is rethrown through the shared helper and tagged
			// with "CustomDecode". This activity's own setting is applied first, and the base call
			// then applies the common reader parameters.
			try { barcode.reader.AustralianPostCustomDecodeMode = this.CustomDecode; }
			catch (Exception ex) { throw BarcodeBaseActivity.RethrowBarcodeWinformsException(ex, "CustomDecode"); }
			base.ExecutionOverrideParameters(barcode);
		}

		[System.Diagnostics.DebuggerNonUserCode]
		private void InitializeComponent()
		{
			this.Name = "ReaderAustralianPostBarcode";
			this.Description = "Read Australian Post 4 state barcodes";
		}
	}

	#endregion //AustralianPost Barcode

	#region ResultsCollection
	/// <summary>
	/// Adds no members to Collection&lt;Result&gt;; it only gives a list of reader results a named
	/// type.
	/// </summary>
	public class ResultCollection : Collection<WinForms.Result> 
	{ }
	#endregion
}
