namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Ellipse element whose attributes live in the fields below while NotateId is 0. Once NotateId
	/// is nonzero, every get reads the native value and refreshes the field, and every set writes
	/// to both.
	/// </summary>
	public class EllipseTool : Element
	{
		// local members to cache the values so that they can be used to set attributes on a new object
		int lclPenWidth = 1;
		System.Drawing.Color lclPenColor;
		System.Drawing.Color lclFillColor;
		System.Drawing.Color lclHatchColor;
		BackStyle lclBackStyle = BackStyle.Opaque;
		HatchStyle lclHatchStyle = HatchStyle.None;


		public EllipseTool()
		{
			// Default colours for a new ellipse. Win32 colours are laid out 0x00BBGGRR, so
			// Color.Blue becomes 0x00FF0000 after ToWin32.
			lclPenColor = System.Drawing.Color.Blue;
			// With red 0, green 255 and blue 255, this is 0x00FFFF00 as a Win32 colour.
			lclFillColor = System.Drawing.Color.FromArgb(0,255,255);
			lclHatchColor = System.Drawing.Color.Black;
		}

		
		// SET LOCAL MEMBERS ON NEW OBJECT
		internal protected override void SetSpecificElement(int InternalNotateID)
		{
			// elements use a different method to set the attributes so the set accessors are not called
			int xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, lclPenWidth);
			// Every cached attribute is pushed to the new element here, keyed only by
			// InternalNotateID and ElementId. A nonzero status goes to the error handler, and if
			// that returns, the remaining attributes are still written.
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32(this.lclPenColor));
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, System.Drawing.ColorTranslator.ToWin32(this.lclFillColor));
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32(this.lclHatchColor));
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, (int)this.lclBackStyle);
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
			xx = WorkerImports.WrkrPrgSetElementAttributeLong(InternalNotateID, this.ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, (int)this.lclHatchStyle);
			if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
		}


		public int PenWidth
		{
			get
			{
				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					// Reading while attached overwrites lclPenWidth through the out argument, so
					// the field holds the last value seen.
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_WIDTH, out lclPenWidth);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				
				return lclPenWidth;
			}
			set
			{
				
				// The cache is written first, so a value set before attachment is the one
				// SetSpecificElement later pushes.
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
				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					int color;
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_PEN_COLOR, out color);
					// FromOle reverses the ToWin32 used on write, since both use the 0x00BBGGRR
					// layout. For example, 0x000000FF reads back as red.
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


		public System.Drawing.Color FillColor
		{
			get
			{
				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					int color;
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, out color);
					lclFillColor = System.Drawing.ColorTranslator.FromOle(color);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclFillColor;
			}
			set
			{
				lclFillColor = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_FILL_COLOR, System.Drawing.ColorTranslator.ToWin32(lclFillColor));
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public System.Drawing.Color HatchColor
		{
			get
			{
				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					int color;
					int xx = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, out color);
					lclHatchColor = System.Drawing.ColorTranslator.FromOle(color);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclHatchColor;
			}
			set
			{
				lclHatchColor = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32(lclHatchColor));
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public BackStyle BackStyle
		{
			get
			{
				// can't cast directly from lclBackStyle to an int so got this work around without creating a new variable...
				int xx = (int)lclBackStyle;

				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					xx = (int)lclBackStyle;
					int yy = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, out xx);
					if(yy != 0) {ErrorHandler.HandleNotateError(yy);}
				}

				// When detached, xx still holds the cached value, so this cast returns it
				// unchanged. When attached, it holds whatever the native call wrote, which the
				// cast does not check against the named members.
				lclBackStyle = (BackStyle)xx;

				return lclBackStyle;
			}
			set
			{
				lclBackStyle = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_BACKSTYLE, (int)value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public HatchStyle HatchStyle
		{
			get
			{
				// can't cast directly from lclHatchStyle to an int so got this work around without creating a new variable...
				int xx = (int)lclHatchStyle;

				// if this object does not exist, return all cached values
				if (NotateId != 0)
				{
					xx = (int)lclHatchStyle;
					int yy = WorkerImports.WrkrGetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, out xx);
					if(yy != 0) {ErrorHandler.HandleNotateError(yy);}
				}

				lclHatchStyle = (HatchStyle)xx;

				return lclHatchStyle;
			}
			set
			{
				lclHatchStyle = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrSetObjectAttributeLong(NotateId, LayerId, ElementId, (int)ELEMENT_ATTRIBUTES.LNXA_PIC_HATCHSTYLE, (int)value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}
	}
}
