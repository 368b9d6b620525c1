using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using System.Windows.Forms;

using DorreVik.Workflow.Common;
using DorreVik.WinForms.BarcodeXpress5;

namespace DorreVik.Workflow.BarcodeXpress5
{
	/// <summary>
	/// generic reader activity for only reading 1D symbologies.
	/// </summary>
	[ToolboxItemFilter("System.Workflow.ComponentModel.Design.ActivitySet", ToolboxItemFilterType.Allow)]
	[Designer(typeof(PegasusActivityDesigner), typeof(IDesigner))]
	[ToolboxBitmap(typeof(Reader1DBarcode), "barcode_5_32bit_16.ico")]
	[ActivityValidator(typeof(ReaderActivityValidator))]
	public class Reader1DBarcode : ReaderActivity
	{
		#region "Constructor."
		/// <summary>
		/// initializes a new instance of the <see cref="Reader1DBarcode"/> class.
		///</summary>
		public Reader1DBarcode()
		{
			//component initializiing.
			this.InitializeComponent();

			//initializing defaults.
			this.EnableIndustry2Of5Barcodes = true;
			// Every flag is set here to match its DefaultValue(true). The getters' unboxing casts
			// therefore always find a stored bool, and a new reader accepts all 21 1D types.
			this.EnableInterleaved2Of5Barcodes = true;
			this.EnableIATA2Of5Barcodes = true;
			this.EnableDataLogic2Of5Barcodes = true;
			this.EnableInverted2Of5Barcodes = true;
			this.EnableBCDMatrixBarcodes = true;
			this.EnableMatrix2Of5Barcodes = true;
			this.EnableCode32Barcodes = true;
			this.EnableCode39Barcodes = true;
			this.EnableCodabarBarcodes = true;
			this.EnableCode39ExtendedBarcodes = true;
			this.EnableCode93Barcodes = true;
			this.EnableCode93ExtendedBarcodes = true;
			this.EnableCode128Barcodes = true;
			this.EnableEAN13Barcodes = true;
			this.EnableEAN8Barcodes = true;
			this.EnableEAN128Barcodes = true;			
			this.EnableUPCABarcodes = true;
			this.EnableUPCEBarcodes = true;
			this.EnableAdd2Barcodes = true;
			this.EnableAdd5Barcodes = true;
		}
		#endregion

		#region "Dependency Properties."
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableIndustry2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableIndustry2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableIndustry2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Industry 2 of 5 Barcodes.
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Industry 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]					
		public bool EnableIndustry2Of5Barcodes
		{
			get
			{
				// Flags are stored per activity in dependency properties, unlike the license
				// values, so two readers in one workflow can accept different symbologies. This
				// flag selects BarcodeType.INDUSTRIAL_2_5.
				return (bool)GetValue(Reader1DBarcode.EnableIndustry2Of5BarcodesProperty);
			}
			set
			{
				// Flags are read only when ExecutionSetBarcodeTypes runs. A change here affects
				// the next list built, not an array already returned.
				SetValue(Reader1DBarcode.EnableIndustry2Of5BarcodesProperty, value);
			}
		}


		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableInterleaved2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableInterleaved2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableInterleaved2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Interleaved 2 of 5 Barcodes/
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Interleaved 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableInterleaved2Of5Barcodes
		{			
			get
			{
				// Selects BarcodeType.INTERLEAVED_2_5 when true.
				return (bool)GetValue(Reader1DBarcode.EnableInterleaved2Of5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableInterleaved2Of5BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableIATA2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableIATA2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableIATA2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of IATA 2 of 5 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of IATA 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]
		public bool EnableIATA2Of5Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableIATA2Of5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableIATA2Of5BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableDataLogic2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableDataLogic2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableDataLogic2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Data Logic 2 of 5 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Data Logic 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableDataLogic2Of5Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableDataLogic2Of5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableDataLogic2Of5BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableInverted2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableInverted2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableInverted2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Inverted 2 of 5 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Inverted 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableInverted2Of5Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableInverted2Of5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableInverted2Of5BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableBCDMatrixBarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableBCDMatrixBarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableBCDMatrixBarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of BCD Matrix Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of BCD Matrix Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableBCDMatrixBarcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableBCDMatrixBarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableBCDMatrixBarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableMatrix2Of5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableMatrix2Of5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableMatrix2Of5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Matrix 2 of 5 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Matrix 2 of 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableMatrix2Of5Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableMatrix2Of5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableMatrix2Of5BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode32Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode32BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode32Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 32 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 32 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode32Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableCode32BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode32BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode39Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode39BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode39Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 39 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 39 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode39Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableCode39BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode39BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode39ExtendedBarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode39ExtendedBarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode39ExtendedBarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 39 Extened Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 39 Extened Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode39ExtendedBarcodes
		{
			get
			{
				// Selects CODE_39_EXTENDED on its own. It is independent of EnableCode39Barcodes,
				// so either can be on without the other.
				return (bool)GetValue(Reader1DBarcode.EnableCode39ExtendedBarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode39ExtendedBarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode93Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode93BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode93Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 93 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 93 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode93Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableCode93BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode93BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode93ExtendedBarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode93ExtendedBarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode93ExtendedBarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 93 Extened Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 93 Extened Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode93ExtendedBarcodes
		{
			get
			{
				// Selects CODE_93_EXTENDED on its own, independent of EnableCode93Barcodes.
				return (bool)GetValue(Reader1DBarcode.EnableCode93ExtendedBarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode93ExtendedBarcodesProperty, value);
			}
		}


		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCodabarBarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCodabarBarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCodabarBarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Codabar Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Codabar Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCodabarBarcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableCodabarBarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCodabarBarcodesProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableCode128Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableCode128BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableCode128Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Code 128 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Code 128 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableCode128Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableCode128BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableCode128BarcodesProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableEAN13Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableEAN13BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableEAN13Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of EAN 13 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of EAN 13 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableEAN13Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableEAN13BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableEAN13BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableEAN8Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableEAN8BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableEAN8Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of EAN 8 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of EAN 8 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableEAN8Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableEAN8BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableEAN8BarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableEAN128Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableEAN128BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableEAN128Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of EAN 128 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of EAN 128 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableEAN128Barcodes
		{
			get
			{
				// Selects EAN_128, independent of EnableCode128Barcodes.
				return (bool)GetValue(Reader1DBarcode.EnableEAN128BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableEAN128BarcodesProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableUPCABarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableUPCABarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableUPCABarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of UPC-A Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of UPC-A Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableUPCABarcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableUPCABarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableUPCABarcodesProperty, value);
			}
		}

		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableUPCEBarcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableUPCEBarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableUPCEBarcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of UPC-E Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of UPC-E Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableUPCEBarcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableUPCEBarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableUPCEBarcodesProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableAdd2Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableAdd2BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableAdd2Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Add 2 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Add 2 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableAdd2Barcodes
		{
			get
			{
				// Selects ADD_ON_2. No other flag turns it on or off.
				return (bool)GetValue(Reader1DBarcode.EnableAdd2BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableAdd2BarcodesProperty, value);
			}
		}
		/// <summary>
		/// Identifies the <see cref="Reader1DBarcode.EnableAdd5Barcodes"/> dependency 
		/// property.
		/// </summary>
		/// <value>System.Workflow.ComponentModel.DependencyProperty</value>
		public static readonly DependencyProperty EnableAdd5BarcodesProperty = 
			System.Workflow.ComponentModel.DependencyProperty.Register("EnableAdd5Barcodes", 
			typeof(System.Boolean), typeof(Reader1DBarcode));
	
		/// <summary>
		/// Enable reading of Add 5 Barcodes
		/// </summary>
		/// <value>true or false</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[Description("Enable reading of Add 5 Barcodes")]
		[Category("Barcode Types")]
		[Browsable(true)]
		[DefaultValue(true)]		
		public bool EnableAdd5Barcodes
		{
			get
			{
				return (bool)GetValue(Reader1DBarcode.EnableAdd5BarcodesProperty);
			}
			set
			{
				SetValue(Reader1DBarcode.EnableAdd5BarcodesProperty, value);
			}
		}

		#endregion

		/// <summary>
		/// called to setup the barcode type definitions for the execution of the activity.
		/// </summary>
		internal override BarcodeType[] ExecutionSetBarcodeTypes()
		{
			// Builds the symbology list with one entry per enabled flag, in the order of the
			// checks below rather than the property or constructor order. With all defaults the
			// result has 21 entries, INDUSTRIAL_2_5 first and ADD_ON_5 last. With only Code 39 and
			// EAN 13 enabled it is {CODE_39, EAN_13}.
			List<BarcodeType> types = new List<BarcodeType>();

			if (this.EnableIndustry2Of5Barcodes)
			{
				types.Add(BarcodeType.INDUSTRIAL_2_5);
			}

			if (this.EnableInterleaved2Of5Barcodes)
			{
				types.Add(BarcodeType.INTERLEAVED_2_5);
			}

			if (this.EnableIATA2Of5Barcodes)
			{
				types.Add(BarcodeType.IATA_2_5);
			}

			if (this.EnableDataLogic2Of5Barcodes)
			{
				types.Add(BarcodeType.DATA_LOGIC_2_5);
			}

			if (this.EnableInverted2Of5Barcodes)
			{
				types.Add(BarcodeType.INVERTED_2_5);
			}

			if (this.EnableBCDMatrixBarcodes)
			{
				types.Add(BarcodeType.BCD_MATRIX);
			}

			if (this.EnableMatrix2Of5Barcodes)
			{
				types.Add(BarcodeType.MATRIX_2_5);
			}

			// Codabar is checked before Code 32 here, unlike the constructor and property order,
			// so CODABAR precedes CODE_32 in the result.
			if (this.EnableCodabarBarcodes)
			{
				types.Add(BarcodeType.CODABAR);
			}
			if (this.EnableCode32Barcodes)
			{
				types.Add(BarcodeType.CODE_32);
			}

			if (this.EnableCode39Barcodes)
			{
				types.Add(BarcodeType.CODE_39);
			}

			// Extended Code 39 is a separate entry, so clearing EnableCode39Barcodes alone still
			// leaves CODE_39_EXTENDED requested.
			if (this.EnableCode39ExtendedBarcodes)
			{
				types.Add(BarcodeType.CODE_39_EXTENDED);
			}
			if (this.EnableCode93Barcodes)
			{
				types.Add(BarcodeType.CODE_93);
			}

			// Likewise, CODE_93_EXTENDED is added whenever its own flag is set, regardless of
			// EnableCode93Barcodes.
			if (this.EnableCode93ExtendedBarcodes)
			{
				types.Add(BarcodeType.CODE_93_EXTENDED);
			}

			if (this.EnableCode128Barcodes)
			{
				types.Add(BarcodeType.CODE_128);
			}

			if (this.EnableEAN13Barcodes)
			{
				types.Add(BarcodeType.EAN_13);
			}

			if (this.EnableEAN8Barcodes)
			{
				types.Add(BarcodeType.EAN_8);
			}

			// EAN_128 is added independently of CODE_128; each has its own flag.
			if (this.EnableEAN128Barcodes)
			{
				types.Add(BarcodeType.EAN_128);
			}

			if (this.EnableUPCABarcodes)
			{
				types.Add(BarcodeType.UPC_A);
			}

			if (this.EnableUPCEBarcodes)
			{
				types.Add(BarcodeType.UPC_E);
			}

			// The add-on entries do not depend on the EAN or UPC flags. With those flags cleared,
			// ADD_ON_2 and ADD_ON_5 are still requested if their own flags are set.
			if (this.EnableAdd2Barcodes)
			{
				types.Add(BarcodeType.ADD_ON_2);
			}

			if (this.EnableAdd5Barcodes)
			{
				types.Add(BarcodeType.ADD_ON_5);
			}

			// turn into an array.
			BarcodeType[] bTypes = new BarcodeType[types.Count];            
			// The copy keeps list order. With every flag false, types.Count is 0, the loop never
			// runs, and a zero-length array, not null, is returned.
			for (int x = 0; x < bTypes.Length; x++) 
			{
				bTypes[x] = types[x];
			}

			// The array is built fresh on each call, so a caller altering it does not affect the
			// flags or later calls.
			return bTypes;
		}

		#region "Component Designer generated code."
		/// <summary>
		/// DebuggerNonUserCode makes the debugger step over this designer-maintained method.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		private void InitializeComponent()
		{
			this.Name = "reader1DBarcode";
			this.Description = "read 1D barcodes";
		}
		#endregion
	}
}
