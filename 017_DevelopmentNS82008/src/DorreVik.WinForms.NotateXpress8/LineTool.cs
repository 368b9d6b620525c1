using System;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Summary description for Line.
	/// </summary>
	public class LineTool : Element
	{
		#region Constructors
		/// <summary>
		/// The public constructor that instantiates the line element with a blue pen
		/// </summary>
		public LineTool() : base()
		{
			// Blue is the default until the worker is asked; width 2, solid, opaque and plain ends
			// come from the field initialisers below.
			this.lclPenColor = Color.Blue;
		}
		#endregion

		#region Local Variables

		private int lclPenWidth = 2;
		private Color lclPenColor;
		/// <summary>
		/// Empty rather than null, so the point loops can read Length before any points are set.
		/// </summary>
		private Point[] lclPoints = new Point[0];
		private PenStyle				lclPenStyle = PenStyle.Solid;
		private PenFillStyle		lclPenFillStyle = PenFillStyle.Opaque;
		private EndPointStyle		lclEndPointStyle = EndPointStyle.Plain;
		#endregion

		/// <summary>
		/// Internal property medthods to set the line attributes to the 
		/// currently active notate document
		/// Used Internally only.
		/// </summary>
		/// <param name="internalNotateId"></param>
		protected internal override void SetSpecificElement(int internalNotateId)
		{
			
			// Pushes the cached attributes for ElementId in the order width, colour, points,
			// style, fill, endpoint; the first nonzero result throws and leaves the later
			// attributes unsent.
			int retVal;		
			
			// do pen width
			retVal =  
				WorkerImports.WrkrPrgSetElementAttributeLong(internalNotateId, 
				ElementId,
				(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH,
				lclPenWidth);
			
			
			
			if (retVal != 0)
			{
				ErrorHandler.HandleNotateError(retVal);
			}
			
			// do pen color
			retVal =  
				WorkerImports.WrkrPrgSetElementAttributeLong(internalNotateId, 
				ElementId,
				(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR,
				ColorTranslator.ToWin32(lclPenColor));
			
			if (retVal != 0)
			{
				ErrorHandler.HandleNotateError(retVal);
			}
			
			// Points are appended one at a time; an empty array sends none.
			for (int z=0; z<lclPoints.Length; z++)
			{
				// do points
				retVal =  
					WorkerImports.WrkrElementAddPoint(internalNotateId, 
					ElementId,
					lclPoints[z].X, 
					lclPoints[z].Y); 
				
				if (retVal != 0)
				{
					ErrorHandler.HandleNotateError(retVal);
				}
			}

			// do pen style
			retVal =  
				WorkerImports.WrkrPrgSetElementAttributeLong(internalNotateId, 
				ElementId,
				(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE,
				(int)lclPenStyle);
			
			if (retVal != 0)
			{
				ErrorHandler.HandleNotateError(retVal);
			}

			// do pen fill style
			retVal =  
				WorkerImports.WrkrPrgSetElementAttributeLong(internalNotateId, 
				ElementId,
				(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE,
				(int)lclPenFillStyle);
			
			if (retVal != 0)
			{
				ErrorHandler.HandleNotateError(retVal);
			}

			// do Endpoint Style
			retVal =  
				WorkerImports.WrkrPrgSetElementAttributeLong(internalNotateId, 
				ElementId,
				(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_LINE_ENDPOINT,
				(int)lclEndPointStyle);
			
			if (retVal != 0)
			{
				ErrorHandler.HandleNotateError(retVal);
			}
		}

		#region Line Properties

		/// <summary>
		/// The pen Width of this line.
		/// </summary>
		public int PenWidth
		{
			// When attached (NotateId nonzero) the worker's value replaces the cached field; when
			// detached the cached value is returned. Reads use GetElementAttributeTags, writes
			// SetElementAttributeTags.
			get
			{
				// read from the notate object
				if (NotateId != 0)
				{
					int retVal = 
						WorkerImports.WrkrGetObjectAttributeLong(NotateId,
						LayerId,
						ElementId,
						(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH,
						out lclPenWidth);

					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}

				return lclPenWidth;
			}
			// The cache is updated even when detached, so SetSpecificElement can send it later.
			set
			{
				//set to local variable
				lclPenWidth = value;

				// Write the new value to the Notate Object.
				if (this.NotateId != 0)
				{
					int retVal = 
						WorkerImports.WrkrSetObjectAttributeLong(NotateId, 
						LayerId,
						ElementId,
						(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_WIDTH,
						value);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}
			}
		}

		/// <summary>
		/// The pen Color of this line.
		/// </summary>
		public Color PenColor
		{
			get
			{
				// read from the notate object
				if (NotateId != 0)
				{
					int clr;
					
					int retVal = WorkerImports.WrkrGetObjectAttributeLong(NotateId,
						LayerId,
						ElementId,
						(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR,
						out clr);

					// ToWin32 packs the colour as 0x00BBGGRR and FromOle reads the same layout,
					// e.g. 0xFF0000 comes back as R 0, G 0, B 255.
					lclPenColor = ColorTranslator.FromOle(clr);

					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}		

				return lclPenColor;
			}
			set
			{
				//set to local variable
				lclPenColor = value;

				// Write the new value to the Notate Object.
				if (this.NotateId != 0)
				{
					int retval = 
						WorkerImports.WrkrSetObjectAttributeLong(NotateId, 
						LayerId,
						ElementId,
						(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_COLOR,
						ColorTranslator.ToWin32(lclPenColor));

					if (retval != 0)
					{
						ErrorHandler.HandleNotateError(retval);
					}
				}
			}
		}

		/// <summary>
		/// The pen Style of this line.
		/// </summary>
		public PenStyle PenStyle
		{
			get
			{
				PenStyle penStyle = this.lclPenStyle;

				// read from the notate object
				if (NotateId != 0)
				{
					int tmpVal = 0;
					
					tmpVal = (int)this.lclPenStyle;

					int retVal = WorkerImports.WrkrGetObjectAttributeLong(NotateId,
						LayerId,
						ElementId,
						(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE,
						out tmpVal);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}

					penStyle = (PenStyle)tmpVal;

					this.lclPenStyle = penStyle;
				}		

				return lclPenStyle;
			}
			set
			{
				//set to local variable
				lclPenStyle = value;

				// Write the new value to the Notate Object.
				if (this.NotateId != 0)
				{
					int retVal = 
						WorkerImports.WrkrSetObjectAttributeLong(NotateId, 
						LayerId,
						ElementId,
						(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_STYLE,
						(int)value);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}
			}
		}

		/// <summary>
		/// The pen fill style of this line.
		/// </summary>
		public PenFillStyle PenFillStyle
		{
			get
			{
				PenFillStyle penFillStyle = this.lclPenFillStyle;

				// read from the notate object
				if (NotateId != 0)
				{
					int tmpVal = 0;
					
					tmpVal = (int)this.lclPenFillStyle;

					int retVal = WorkerImports.WrkrGetObjectAttributeLong(NotateId,
										LayerId,
										ElementId,
										(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE,
										out tmpVal);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}

					penFillStyle = (PenFillStyle)tmpVal;

					this.lclPenFillStyle = penFillStyle;
				}		

				return lclPenFillStyle;
			}
			set
			{
				//set to local variable
				lclPenFillStyle = value;

				// Write the new value to the Notate Object.
				if (this.NotateId != 0)
				{
					int retVal = 
						WorkerImports.WrkrSetObjectAttributeLong(NotateId, 
						LayerId,
						ElementId,
						(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_PEN_FILL_STYLE,
						(int)value);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}
			}
		}

		/// <summary>
		/// The Endpoint style of this line
		/// </summary>
		public EndPointStyle EndPointStyle
		{
			get
			{
				// read from the notate object
				if (NotateId != 0)
				{
					int tmpVal = 0;

					int retVal = 
						WorkerImports.WrkrGetObjectAttributeLong(NotateId,
						LayerId,
						ElementId,
						(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_LINE_ENDPOINT,
						out tmpVal);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}

					this.lclEndPointStyle = (EndPointStyle)tmpVal;
				}
				return lclEndPointStyle;
			}
			set
			{
				//set to local variable
				lclEndPointStyle = value;

				// Write the new value to the Notate Object.
				if (this.NotateId != 0)
				{
					int retVal = 
						WorkerImports.WrkrSetObjectAttributeLong(NotateId, 
						LayerId,
						ElementId,
						(int)Element.SetElementAttributeTags.ELEMENT_OBJECT_LINE_ENDPOINT,
						(int)value);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}
			}
		}


		#endregion


		#region Public Methods for modification

		/// <summary>
		/// Retrieves all points in the line.
		/// </summary>
		/// <returns></returns>
		public Point[] GetPoints()
		{
				// read from the notate object
				if (NotateId != 0)
				{
					Point[] points;
					Point point = new Point(0);

					int pointCount;
					
					// The point count comes from the ELEMENT_OBJECT_ELEMENT_NUM_ITEMS attribute.
					int retVal = 
						WorkerImports.WrkrGetObjectAttributeLong(NotateId,
						LayerId,
						ElementId,
						(int)Element.GetElementAttributeTags.ELEMENT_OBJECT_ELEMENT_NUM_ITEMS,
						out pointCount);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
					
					// A negative count from the worker throws OverflowException here.
					points = new Point[checked((uint)pointCount)];

					int i;
					for (i=0; i<pointCount; i++)
					{
						
						int ptx;
						int pty;

						retVal = 
							WorkerImports.WrkrPrgGetItemPoint(NotateId,
							LayerId,
							ElementId,
							i,
							out ptx,
							out pty);
						
						if (retVal != 0)
						{
							ErrorHandler.HandleNotateError(retVal);
						}
						
						point.X = ptx;
						point.Y = pty;

						// Point is a struct, so SetValue stores a copy and reusing the one
						// variable does not alias earlier entries.
						points.SetValue(point, i);
					}

					// The fetched array replaces the cache, so after a detach the last points read
					// are returned.
					lclPoints = points;
				}

			return lclPoints;
		}

		/// <summary>
		/// Sets the points in the line.
		/// </summary>
		/// <param name="points"></param>
		public void SetPoints(Point[] points)
		{
			// Stores the caller's array itself, not a copy.
			this.lclPoints = points;

			// Write the new value to the Notate Object.
			if (this.NotateId != 0)
			{
				int retVal;
				
				// Points are written by index, 0 to Length - 1.
				for (int i=0; i<lclPoints.Length; i++)
				{
					retVal = 
						WorkerImports.WrkrPrgSetItemPoint(NotateId,
						LayerId,
						ElementId,
						i,
						lclPoints[i].X,
						lclPoints[i].Y);
					
					if (retVal != 0)
					{
						ErrorHandler.HandleNotateError(retVal);
					}
				}				
			}
		}

		#endregion
	}
}
