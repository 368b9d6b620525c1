namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Freehand element. The fields below serve as a cache while NotateId is 0 and are mirrored to
	/// the native element once it is attached.
	/// </summary>
	public class FreeHandTool : Element
	{
		// local members to cache the values so that they can be used to set attributes on a new object
		int lclPenWidth = 2;
		System.Drawing.Color lclPenColor;
		/// <summary>
		/// Starts empty rather than null, so SetSpecificElement can loop over it when no points
		/// were supplied.
		/// </summary>
		System.Drawing.Point[] lclPoints = new System.Drawing.Point[0];
		PenStyle lclPenStyle = PenStyle.Solid;
		PenFillStyle lclPenFillStyle = PenFillStyle.Opaque;


		public FreeHandTool()
		{
			// Default pen colour; as a Win32 value this is 0x00FF00FF.
			lclPenColor = System.Drawing.Color.FromArgb(255,0,255);
		}

		
		// SET LOCAL MEMBERS ON NEW OBJECT
		internal protected override void SetSpecificElement(int InternalNotateID)
		{
			// this private member is accessed when a new FreeHandTool object is created
			// as some of the values need to be set when the element is created
			// the underlying dll requires setting a certain amount of attributes when the element is created 
			
			// the attributes must be set before attempting to use the points attribute 
			int xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, lclPenWidth);	
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32(lclPenColor));	
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			
			// add points if any are sent
			for (int i=0; i < lclPoints.Length; i++)
			{
				// Points are appended with AddPoint only here, at creation; an empty array adds
				// none. Later changes go through SetPoints, which overwrites points by index.
				xx = WorkerImports.WrkrElementAddPoint(InternalNotateID, this.ElementId, lclPoints[i].X, lclPoints[i].Y);
				if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			}

			// the following attributes need to be set in this order
			// setting them out of order or setting only one of them produces inconsistant results
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, (int)lclPenStyle);	
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, (int)lclPenFillStyle);	
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}

		}


		public int PenWidth
		{
			get
			{
				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out lclPenWidth);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				
				return lclPenWidth;
			}
			set
			{
				
				lclPenWidth = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public System.Drawing.Color PenColor
		{
			get
			{
				if (NotateId != 0)
				{
					int color;
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color);
					lclPenColor = System.Drawing.ColorTranslator.FromOle(color);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclPenColor;
			}
			set
			{
				lclPenColor = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32(lclPenColor));
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public PenStyle PenStyle
		{
			get
			{
				// can't cast directly from lclPenStyle to an int so got this work around without creating a new variable...
				int xx = (int)lclPenStyle;

				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					xx = (int)lclPenStyle;
					int yy = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, out xx);
					if(yy != 0) {ErrorHandler.HandleNotateError(yy);}

					lclPenStyle = (PenStyle)xx;
				}

				return lclPenStyle;
			}
			set
			{
				lclPenStyle = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_STYLE, (int)value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public PenFillStyle PenFillStyle
		{
			get
			{
				// can't cast directly from lclPenFillStyle to an int so got this work around without creating a new variable...
				int xx = (int)lclPenFillStyle;

				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					xx = (int)lclPenFillStyle;
					int yy = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, out xx);
					if(yy != 0) {ErrorHandler.HandleNotateError(yy);}

					lclPenFillStyle = (PenFillStyle)xx;
				}

				return lclPenFillStyle;
			}
			set
			{
				lclPenFillStyle = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_FILLSTYLE, (int)value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}
		

		// POINTS has only accessor methods GetPoints and SetPoints
		public System.Drawing.Point[] GetPoints()
		{

			if (NotateId != 0)
			{
				System.Drawing.Point[] centerPoints;
				// Point is a struct, so SetValue stores a copy, and reusing ap for every index
				// does not alias earlier entries.
				System.Drawing.Point ap=new System.Drawing.Point(0);

				// get the number of points first
				int numberPoints;

				int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_POINTNUM, out numberPoints);
				if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				
				// The array is sized from the native point count read just before, so a count of 0
				// gives an empty array.
				centerPoints = new System.Drawing.Point[numberPoints];
				for (int i=0; i < numberPoints; i++) 
				{
					int pointX, pointY;
					xx = WorkerImports.WrkrPrgGetItemPoint(NotateId, LayerId, ElementId, i, out pointX, out pointY);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}					
					ap.X=pointX;
					ap.Y=pointY;
					centerPoints.SetValue(ap,i);
				}
				// The returned array is the cached one. A caller who changes it also changes what
				// a detached GetPoints or a later SetSpecificElement uses.
				lclPoints = centerPoints;
			}
				
			return lclPoints;
		}

		
		public void SetPoints(System.Drawing.Point[] points)
		{
			// The caller's array is kept by reference, not copied. It must not be null, because
			// its Length is read here when attached and in SetSpecificElement otherwise.
			lclPoints = points;			
			
			if (NotateId != 0)
			{
				// Only indices 0 to Length-1 are overwritten. Nothing here adds or removes native
				// points, so the element keeps the point count it already has.
				for (int i=0; i < lclPoints.Length; i++)
				{
					int xx = WorkerImports.WrkrPrgSetItemPoint(NotateId, LayerId, ElementId, i, lclPoints[i].X, lclPoints[i].Y);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}
	}
}
