using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
#if TOOLBAR_TOOLID_ENUMS // another generation's ids, left out of the build: AnnotationEnumerations.cs holds the ids the code sends
    ///<summary>
    ///The <B>E_JUSTIFICATION</B> enum defined the modes for drawing text in an Annotation.
    ///</summary>
    ///<seealso cref="NXTextToolbarDefaults.TextJustification">TextJustification Property</seealso>
    public enum TextJustification : int
    {
        ///<summary>
        ///<B>E_JUST_NONE</B> - No justification Mode.
        ///</summary>
        None = 0,
        ///<summary>
        ///<B>E_JUST_LEFT</B> - Left justification Mode.
        ///</summary>
        Left = 1,
        ///<summary>
        ///<B>E_JUST_CENTER</B> - Center justification Mode.
        ///</summary>
        Center = 2,
        ///<summary>
        ///<B>E_JUST_RIGHT</B> - Right justification Mode.
        ///</summary>
        Right = 3,
    }

	/// <summary>
	/// <b>E_TOOLID</b>
	/// <para>The ID of the Tools that can be selected on the toolbar and drawn with.</para>
	/// </summary>
	///<seealso cref="NotateXpress.Toolbar.Selected">Select Property</seealso>
	///<seealso cref="NotateXpress.Toolbar.SelectedChanged">SelectedChanged Event</seealso>
	public enum AnnotationTool : int
	{
		/// <summary>
		/// <b>E_TOOLID_NONE</b> - No tool.
		/// </summary>
		NoTool = 0,
		/// <summary>
		/// <b>E_TOOLID_RUBBERSTAMP</b> - A large text with rotation Tool that is really only useful for RubberStamps.
		/// </summary>
		RubberStamp = 1,
		/// <summary>
		/// <b>E_TOOLID_TEXT</b> - The simple text Tool.
		/// </summary>
		Text = 4097,
		/// <summary>
		/// <b>E_TOOLID_BUTTON</b> - Button tool.
		/// </summary>                                  
		Button = 36868,
		/// <summary>
		/// <b>E_TOOLID_IMAGE</b> - Image tool.
		/// </summary>                                  
		Image = 36869,
		/// <summary>
		/// <b>E_TOOLID_LINE</b> - The simple line Tool.
		/// </summary>
		Line = 8193,
		/// <summary>
		/// <b>E_TOOLID_FREEHAND</b> - The freehand draw tool allows you to draw Freestyle Lines by
		/// holding down the mouse button and moving the mouse around.
		/// </summary>
		Freehand = 8194,
		/// <summary>
		/// <b>E_TOOLID_POLYLINE</b> - The PolyLine tool allows you to draw a line then add bends left clicking the mouse.
		/// </summary>
		PolyLine = 8195,
		/// <summary>
		/// <b>E_TOOLID_POLYGON</b> - The Polygon tool allows you to draw a closed shape.  The tool draws 
		/// a line then adds bends with left clicks and closes the shape when the user double 
		/// clicks the left button.
		/// </summary>
		Polygon = 8196,
		/// <summary>
		/// <b>E_TOOLID_RECTANGLE</b> - Draws a rectangle from a starting point where the user clicks the 
		/// mouse to the ending point where the user releases the mouse button.  
		/// </summary>
		Rectangle = 12289,
		/// <summary>
		/// <b>E_TOOLID_ELLIPSE</b> - Draws an ellipse from a starting point where the user clicks the 
		/// mouse to the ending point where the user releases the mouse button.  
		/// </summary>
		Ellipse = 12290,
		/// <summary>
		/// <b>E_TOOLID_ARROW</b> - Arrow style line Tool.
		/// </summary>
		Arrow = 16385,
		/// <summary>
		/// <b>E_TOOLID_ARROWFREEHAND</b> - An arrow style 'freehand' line Tool.  Unlike other 
		/// arrow tools, this tool allows the user to click and drag to create the 
		/// freehand line. All other arrow tools function in a click and release manner.
		/// </summary>
		ArrowFreehand = 16386,
		/// <summary>
		/// <b>E_TOOLID_ARROWTWOPOINT</b> - Arrow two point tool.
		/// </summary>
		ArrowTwoPoint = 16387,
		/// <summary>
		/// <b>E_TOOLID_ARROWPOLYLINE</b> - An arrow style 'polyline' line Tool.
		/// </summary>
		ArrowPolyline = 16388,
		/// <summary>
		/// <b>E_TOOLID_ARROWPOLYGON</b> - An arrow style 'Polygon' line Tool.
		/// </summary>
		ArrowPolygon = 16389,
		/// <summary>
		/// <b>E_TOOLID_ARROWRECTANGLE</b> - An arrow style 'Rectangle' line Tool.
		/// </summary>
		ArrowRectangle = 16391,
		/// <summary>
		/// <b>E_TOOLID_ARROWELLIPSE</b> - An arrow style 'Ellipse' line Tool.
		/// </summary>
		ArrowEllipse = 16392,
		/// <summary>
		/// <b>E_TOOLID_REDACTLINE</b> - The redaction line Tool.
		/// </summary>
		RedactLine = 25601,
		/// <summary>
		/// <b>E_TOOLID_REDACTFREEHAND</b> - The redaction freehand draw tool allows you to draw 
		/// redaction freestyle pen strokes by holding down the mouse button and moving the mouse around.
		/// </summary>
		RedactFreehand = 25602,
		/// <summary>
		/// <b>E_TOOLID_REDACTPOLYLINE</b> - The redaction PolyLine tool allows you to draw a line then 
		/// add bends left clicking the mouse.
		/// </summary>
		RedactPolyLine = 25603,
		/// <summary>
		/// <b>E_TOOLID_REDACTPOLYGON</b> - The redaction Polygon tool allows you to draw a closed shape.  
		/// The tool draws a line then adds bends with left clicks and closes the shape 
		/// when the user double clicks the left button.
		/// </summary>
		RedactPolygon = 25604,
		/// <summary>
		/// <b>E_TOOLID_REDACTRECTANGLE</b> - Draws a redaction rectangle from a starting point where the 
		/// user clicks the mouse to the ending point where the user releases the mouse button.  
		/// </summary>
		RedactRectangle = 25606,
		/// <summary>
		/// <b>E_TOOLID_REDACTELLIPSE</b> - Draws a redaction ellipse from a starting point where the 
		/// user clicks the mouse to the ending point where the user releases the mouse button. 
		/// </summary>   
		RedactEllipse = 25607,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTLINE</b> - The highlight line Tool.
		/// </summary>                                         
		HighlightLine = 29697,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTFREEHAND</b> - The highlight freehand draw tool allows you to draw 
		/// transparent freestyle pen yellow strokes by holding down the mouse button and moving the mouse around.
		/// </summary>
		HighlightFreehand = 29698,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTPOLYLINE</b> - The highlight PolyLine tool allows you to draw transparent yellow  
		/// line then add bends left clicking the mouse.
		/// </summary>
		HighlightPolyLine = 29699,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTPOLYGON</b> - The highlight Polygon tool allows you to draw a closed transparent yellow 
		/// shape.  The tool draws a line then adds bends with left clicks and closes the shape 
		/// when the user double clicks the left button.
		/// </summary>
		HighlightPolygon = 29700,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTRECTANGLE</b> - Draws a transparent yellow highlight rectangle from a starting point 
		/// where the user clicks the mouse to the ending point where the user releases the mouse button.  
		/// </summary>
		HighlightRectangle = 29702,
		/// <summary>
		/// <b>E_TOOLID_HIGHLIGHTELLIPSE</b> - Draws a transparent yellow highlight ellipse from a starting point 
		/// where the user clicks the mouse to the ending point where the user releases the mouse button. 
		/// </summary>
		HighlightEllipse = 29703,
		/// <summary>
		/// <b>E_TOOLID_RULER</b> - The ruler tool to use for measuring in an image.
		/// </summary>
		Ruler = 32769,
	}

	/// <summary>
	/// <b>E_ORIENTATION_TYPE</b>
	/// <para>The orientation in which the text is drawn.</para>
	/// </summary>
	///<seealso cref="TextToolbarDefaults.TextOrientation">TextOrientation Property</seealso>
	///<seealso cref="Toolbar.Selected">Select Property</seealso>
	///<seealso cref="NotateXpress8.DataDisplay.TextOrientation">TextOrientation Property</seealso>
	///<note type="note">Degree0 is increasing in x and y orientation, Degree90 is increasing in x and decreasing in y, Degree180 is 
	///decreasing in x and y, Degree270 is decreasing in x and increasing in y as specified in the docs.</note>
	public enum TextOrientation : int
	{
		/// <summary>
		/// <b>E_TEXT_ORIENTATION_0</b> - Text is drawn at 0 degrees rotated from it's normal orientation
		/// </summary>
		Degree0 = 0,
		/// <summary>
		/// <b>E_TEXT_ORIENTATION_90</b> - Text is drawn at 90 degrees rotated from it's normal orientation
		/// </summary>
		Degree90 = 1,
		/// <summary>
		/// <b>E_TEXT_ORIENTATION_180</b> - Text is drawn at 180 degrees rotated from it's normal orientation
		/// </summary>
		Degree180	= 2,
		/// <summary>
		/// <b>E_TEXT_ORIENTATION_270</b> - Text is drawn at 270 degrees rotated from it's normal orientation
		/// </summary>
		Degree270 = 3,
	}

	/// <summary>
	/// <b>E_AUTOSIZE</b>
	/// <para>The Autosize that indicates whether the controls will resize either their height and width to fit their text or not.</para>
	/// </summary>
	///<seealso cref="TextToolbarDefaults.AutoSize">AutoSize Property</seealso>
	public enum AutoSize : int
	{
		/// <summary>
		/// <b>E_AUTOSIZEX</b> - The control will not autosize and will not resize to the width of the text.
		/// </summary>
		None = 0,
		/// <summary>
		/// <b>E_AUTOSIZEY</b> - The control will autosize only the height.
		/// </summary>
		Height = 1,
		/// <summary>
		/// <b>E_AUTOSIZEX</b> - The control will autosize only the width.
		/// </summary>
		Width = 2,
		/// <summary>
		/// <b>E_AUTOSIZEX and E_AUTOSIZEY</b> - The control will resize both the width and height to fit text.
		/// </summary>
		Both = 3
	}
	

	/// <summary>
	/// <B>E_BACK_STYLE</B>
	/// <para>The enumerated type used to specify the Back style.</para>
	/// </summary>
	///<seealso cref="TextToolbarDefaults.BackStyle">BackStyle Property</seealso>
	public enum BackStyle : int
	{
		///<summary>
		///<B>E_BS_TRANSPARENT</B> - For transparent back.
		///</summary>
		Transparent = 0,
		///<summary>
		///<B>E_BS_OPAQUE</B> - For opaque back.
		///</summary>
		Opaque = 1,
	}

	/// <summary>
	/// <B>E_HATCH_STYLE</B>
	/// <para>The enumeration used to specify the hatch style in drawing the toolbars and annotation objects</para>
	/// </summary>
	///<seealso cref="TextToolbarDefaults.HatchStyle">HatchStyle Property</seealso>
	public enum HatchStyle : int
	{
		///<summary>
		///<B>E_HS_HORIZONTAL</B> - Horizontal hatch.
		///</summary>
		Horizontal = 0,
		///<summary>
		///<B>E_HS_VERTICAL</B> - Vertical hatch.
		///</summary>
		Vertical = 1,
		///<summary>
		///<B>E_HS_UPWARDDIAGONAL</B> - Upward diagonal hatch.
		///</summary>
		UpwardDiagonal = 2,
		///<summary>
		///<B>E_HS_DOWNWARDDIAGONAL</B> - Downward diagonal hatch.
		///</summary>
		DownwardDiagonal = 3,
		///<summary>
		///<B>E_HS_CROSS</B> - Cross hatch pattern.
		///</summary>
		Cross = 4,
		///<summary>
		///<B>E_HS_DIAGONALCROSS</B> - Diagonal cross hatch pattern.
		///</summary>
		DiagonalCross = 5
	}

	/// <summary>
	///	<B>E_WANGTYPE</B> 
	///	<para>Enum used to specify the type of annotation for Wang to create.  Use via the TextToolbarDefaults.WangType Property.
	/// </para>
	/// </summary>
	///<seealso cref="TextToolbarDefaults.WangType">WangType Property</seealso>
	public enum WangType : int
	{
		///<summary>
		///<B>E_WANGTYPE_NONE</B> - Will cause the currently passed in annotation to be deleted.
		///</summary>
		None = 0,
		///<summary>
		///<B>E_WANGTYPE_RTF</B> - Rich text.
		///</summary>
		RTF = 1,
		///<summary>
		///<B>E_WANGTYPE_MEMO</B> - Memo.
		///</summary>
		Memo	= 2,
		///<summary>
		///<B>E_WANGTYPE_STICKYNOTE</B> - Sticky notes.
		///</summary>
		StickyNote = 3,
		///<summary>
		///<B>E_WANGTYPE_COMMENT</B> - Comments.
		///</summary>
		Comment	= 4,
		///<summary>
		///<B>E_WANGTYPE_UNDELETE</B> - Undelete.
		///</summary>
		Undelete = 5,
		///<summary>
		///<B>E_WANGTYPE_DELETE</B> - Deletes the annotation object permanently.  Use with caution.
		///</summary>
		Delete = 6,
		///<summary>
		///<B>E_WANGTYPE_MAXIMIZE</B> - Maximizes the text annotation.
		///</summary>
		Maximize = 7,
		///<summary>
		///<B>E_WANGTYPE_MINIMIZE</B> - Minimizes the text annotation.
		///</summary>
		Minimize = 8,
		///<summary>
		///<B>E_WANGTYPE_MINIMIZE_BIG</B> - Minimizes the big text annotation.
		///</summary>
		MinimizeBig = 9,
		///<summary>
		///<B>E_WANGTYPE_EXPAND</B> - Expands the annotation.
		///</summary>
		Expand = 10,
		///<summary>
		///<B>E_WANGTYPE_BUTTON_DEL</B> - Sends an OnAnnotationDelete message.
		///</summary>
		ButtonDel = 11,
		///<summary>
		///<B>E_WANGTYPE_BUTTON_OLE</B> - USED FOR INTERNAL PURPOSES ONLY.
		///</summary>
		ButtonOle = 12,
		///<summary>
		///<B>E_WANGTYPE_BUTTON_HTML</B> - Indicates this is an HTML drop down touchmark </summary>
		ButtonHTML = 13
	}
#endif


	///<summary>
	///TextToolbarDefaults has information about the default drawing attributes for the text tool.
	///</summary>
	///<seealso cref="NotateXpress8.Toolbar.TextToolbarDefaults">TextToolbarDefaults Property</seealso>
	///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
	public class TextToolbarDefaults : BaseToolbarDefaults
	{
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public TextToolbarDefaults()
		{
		}

		/// <summary>
		/// <b>PenWidth</b>
		/// <para>Sets and Gets the default drawing width in pixels for the specified tool.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default drawing width in pixels for the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets w to the default drawing width in pixels of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public int PenWidth
		{
			get 
			{ 

				int errVal = 0;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_WIDTH, out errVal);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_WIDTH, out errVal);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return errVal;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return 0;
				}

			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_WIDTH, value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_WIDTH, value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>TextOrientation</b>
		/// <para>Sets and Gets the default TextOrientation for the drawing of text with the text tool.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default drawing orientation for the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets w to the default drawing orientation of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <seealso cref="NotateXpress8.TextOrientation">TextOrientation Enum</seealso>
		/// <seealso cref="NotateXpress8.Toolbar.TextToolbarDefaults.TextOrientation">TextOrientation Property</seealso>
		/// <seealso cref="NotateXpress8.NotateXpress8.DataDisplayTextOrientation">TextOrientation Property</seealso>
		/// <note type="note">Degree0 is increasing in x and y orientation, Degree90 is increasing in x and decreasing in y, Degree180 is 
		///decreasing in x and y, Degree270 is decreasing in x and increasing in y as specified in the docs.</note>
		public TextOrientation TextOrientation
		{
			get 
			{ 

				TextOrientation texorient =  DorreVik.WinForms.NotateXpress8.TextOrientation.Degree0;
				int orientation = 0;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_ORIENTATION, out orientation);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_ORIENTATION, out orientation);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					texorient = (DorreVik.WinForms.NotateXpress8.TextOrientation)orientation;
					return texorient;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return DorreVik.WinForms.NotateXpress8.TextOrientation.Degree0;
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_ORIENTATION, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_ORIENTATION, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>Text</b>
		/// <para>Sets and Gets the default Text that appears when the user double clicks with the Text 
		/// Tool to create a new Annotation.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default text of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default text of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public string Text
		{
			get 
			{ 

				string TextDefault = "";
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeString(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT, ref TextDefault);
					else
						result = WorkerImports.WrkrGetToolDefaultAttributeString(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT, ref TextDefault);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return TextDefault;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return "";
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeString(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT, (value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttributeString(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT, (value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>TextFont</b>
		/// <para>Sets and Gets the default Font of the text that goes into the text annotation.</para>
		/// </summary>
		/// <returns>Text Font of the selected NotateXpress tool.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
        public System.Drawing.Font TextFont
        {
			get
			{
				int result = 0;
				IntPtr textFontLocal;
				System.Drawing.Font localtextFont = new System.Drawing.Font("Courier New", 12);
								
				if(Connected)
				{						
					// Create the default font assciated with the toolbar.  If the layer is 
					//  selected, than the values are taken from the selected layer.
					if(LayerBased == true)
						result = WorkerImports.WrkrGetLayerFont(NotateId, LayerId, (int)AnnotationTool.Text, out textFontLocal);
					else
						result = WorkerImports.WrkrGetDefaultTextFont(NotateId, out textFontLocal);

		
					if(result != 0) 
					{				
						ErrorHandler.HandleNotateError(result);
					}
				
					// Attach the the C# font object to the gdi32 object created above
					// in WrkrGetDefaultTextFont(NotateId,out textFontLocal)
					localtextFont = System.Drawing.Font.FromHfont(textFontLocal);

					// return the font
					return localtextFont;						
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					// return the font
					return localtextFont;						
				}
				
			}
			set
			{
				if(Connected)
				{	
					int result;

					if(LayerBased == true)
					{					
						IntPtr localtextFont = value.ToHfont();
						result = WorkerImports.WrkrSetLayerFont(NotateId, LayerId, (int)AnnotationTool.Text, localtextFont);
						WorkerImports.DeleteObject(localtextFont);
					}						
					else
					{
						IntPtr localtextFont = value.ToHfont();
						result = WorkerImports.WrkrSetDefaultTextFont(NotateId , localtextFont);
						WorkerImports.DeleteObject(localtextFont);
					}					

					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}				
				}				
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}

		/// <summary>
		/// <b>HighlightBack</b>
		/// <para>Sets and Gets whether the text being drawn on the image by the text tool will have the Back 
		/// Color Highlighted or not.  Back is only visible when the BackStyle is not Transparent.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets whether the text being drawn on the image by the text tool will have the 
		/// Back Color Highlighted or not. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to whether the text is highlighted or not for the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public bool HighlightBack
		{
			get 
			{ 

				bool TextHighlightBack = false;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HIGHLIGHT_BACK, out TextHighlightBack);
					else
						result = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HIGHLIGHT_BACK, out TextHighlightBack);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return TextHighlightBack;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return false;
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HIGHLIGHT_BACK, (value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HIGHLIGHT_BACK, (value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>TMSNote</b>
		/// <para>Sets and Gets the default TMSNote property for all new Annotation objects.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets whether all new annotation objects are TMS Notes. 
		/// In set, if this call fails, an exception will be thrown 
		/// (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public bool TMSNote
		{
			get 
			{ 

				bool TMSDefaults = false;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_NOTE, out TMSDefaults);
					else
						result = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_NOTE, out TMSDefaults);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return TMSDefaults;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return false;
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_NOTE, (value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_NOTE, (value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>PenColor</b>
		/// <para>Sets and Gets the default text Pen Color for all new text annotations.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default pen color of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default pen color of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public  System.Drawing.Color PenColor
		{
			get 
			{ 

				System.Drawing.Color PenColor = new Color();
				int clrValue = 0;
				PenColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_COLOR, out clrValue);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_COLOR, out clrValue);
					PenColor = ColorTranslator.FromOle(clrValue);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return PenColor;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return PenColor;
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_PEN_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>TextColor</b>
		/// <para>Sets and Gets the default text Color for all new text annotations.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default text color of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default text color of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public  System.Drawing.Color TextColor
		{
			get 
			{ 

				System.Drawing.Color TextColor = new Color();
				int clrValue = 0;
				TextColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_COLOR, out clrValue);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_COLOR, out clrValue);
					TextColor = ColorTranslator.FromOle(clrValue);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return TextColor;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return TextColor;
				}
			}
			set 
			{
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>BackColor</b>
		/// <para>Sets and Gets the default Back color for all new text annotations.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default back color of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default back color of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public System.Drawing.Color BackColor
		{
			get 
			{ 

				System.Drawing.Color BackColor = new Color();
				int clrValue = 0;
				BackColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_COLOR, out clrValue);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_COLOR, out clrValue);
					BackColor = ColorTranslator.FromOle(clrValue);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return BackColor;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return BackColor;
				}

			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_COLOR, System.Drawing.ColorTranslator.ToWin32(value));

					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>HatchColor</b>
		/// <para>Sets and Gets the default Hatch color for all new text annotations.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default hatch color of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default hatch color of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public  System.Drawing.Color HatchColor
		{
			get 
			{ 

				System.Drawing.Color HatchColor = new Color();
				int clrValue = 0;
				HatchColor = System.Drawing.Color.Black;
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_COLOR, out clrValue);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_COLOR, out clrValue);
					HatchColor = ColorTranslator.FromOle(clrValue);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return HatchColor;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return HatchColor;
				}
			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_COLOR, System.Drawing.ColorTranslator.ToWin32(value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}
		}

		/// <summary>
		/// <b>BackStyle</b>
		/// <para>Sets and Gets the default text annotation Back Style.  The two values are Opaque 
		/// and Transparent.  If transparent, then the Back color will not be visible inside 
		/// the annotation and the Hatch color will not be visible as well.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default back style of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default back style of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <seealso cref="NotateXpress8.BackStyle">BackStyle Enum</seealso>
		public BackStyle BackStyle
		{
			get 
			{
				BackStyle TextBackStyle;							
				int TextBackStyleInt = 0;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_STYLE, out TextBackStyleInt);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_STYLE, out TextBackStyleInt);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					TextBackStyle = (DorreVik.WinForms.NotateXpress8.BackStyle)TextBackStyleInt;				
					return TextBackStyle;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return (BackStyle)0;
				}

			}

			set 
			{				
					
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_STYLE, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_BACK_STYLE, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}

		}

		/// <summary>
		/// <b>HatchStyle</b>
		/// <para>Sets and Gets the default text annotation Hatch Style.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default hatch style of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default hatch style of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <seealso cref="NotateXpress8.HatchStyle">HatchStyle Enum</seealso>
		public HatchStyle HatchStyle
		{
			get 
			{
				HatchStyle TextHatchStyle;						
				int TextHatchStyleInt = 0;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_STYLE, out TextHatchStyleInt);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_STYLE, out TextHatchStyleInt);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					TextHatchStyle = (DorreVik.WinForms.NotateXpress8.HatchStyle)TextHatchStyleInt;				
					return TextHatchStyle;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return (HatchStyle)0;
				}
			}

			set 
			{				

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_STYLE, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_HATCH_STYLE, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}

		/// <summary>
		/// <b>AutoSize</b>
		/// <para>Sets and Gets whether the text annotations should dynamically resize to accommodate 
		/// their text or not.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default autosize of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default autosize of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <seealso cref="NotateXpress8.AutoSize">ATuoSize Enum</seealso>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public AutoSize AutoSize
		{
			get 
			{
				AutoSize TextAutoSize;
				int TextAutoSizeInt = 0;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_AUTOSIZE, out TextAutoSizeInt);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_AUTOSIZE, out TextAutoSizeInt);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					TextAutoSize = (AutoSize)TextAutoSizeInt;
					return TextAutoSize;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return DorreVik.WinForms.NotateXpress8.AutoSize.None;
				}
			}

			set 
			{				
					
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_AUTOSIZE, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_AUTOSIZE, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			
			}

		}

		 /// <summary>
		 /// <b>TextJustification</b>
		 /// <para>Sets and Gets the text justification of text which inside a text annotation.</para>
		 /// </summary>
		 /// <returns>
		 /// Sets and Gets the default text justification of the specified tool. In set, if this call 
		 /// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		 /// Get sets errVal to the default text justification of the specified tool.
		 /// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		 /// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		 /// <seealso cref="NotateXpress8.TextJustification">TextJustification Enum</seealso>
		public TextJustification TextJustification
		{
			get 
			{ 

				TextJustification TextJust;
				int TextJustInt = 0;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_JUSTIFICATION, out TextJustInt);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_JUSTIFICATION, out TextJustInt);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					TextJust = (DorreVik.WinForms.NotateXpress8.TextJustification)TextJustInt;						
					return TextJust;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return (TextJustification)0;
				}
			}

			set 
			{								
					
				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_JUSTIFICATION, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_JUSTIFICATION, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
				
			}

		}

		/// <summary>
		/// <b>WangType</b>
		/// <para>Sets and Gets the text annotation type.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the default wang type of the specified tool. In set, if this call 
		/// fails, an exception will be thrown (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).  
		/// Get sets errVal to the default wang type of the specified tool.
		/// Call <see cref="NotateXpress8.NotateXpress.ErrorString">ErrorString</see> for information about why this call failed.</returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <seealso cref="NotateXpress8.WangType">WangType Enum</seealso>
		public WangType WangType
		{
			get 
			{
				WangType WangTypeInt;
				int WangTypeInt32 = 0;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_WANGTYPE, out WangTypeInt32);
					else
						result = WorkerImports.WrkrGetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_WANGTYPE, out WangTypeInt32);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					WangTypeInt = (DorreVik.WinForms.NotateXpress8.WangType)WangTypeInt32;				
					return WangTypeInt;
				}

				else
				{
					ErrorHandler.HandleNotateError(3100);
					return (WangType)0;
				}
			}

			set 
			{				

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeLong(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_WANGTYPE, (int)value);
					else
						result = WorkerImports.WrkrSetToolDefaultAttribute(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_WANGTYPE, (int)value);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}
			}
		}


		/// <summary>
		/// <b>TextLocked</b>
		/// <para>Sets and Gets whether the text annotation can be edited or not.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets whether the default text lock of the text tool is true or not. 
		/// In set, if this call fails, an exception will be thrown 
		/// (<see cref="NotateXpress8.NotateXpressException">NotateXpressException</see>).
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public bool TextLocked
		{
			get 
			{
				bool TextLock = false;

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrGetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_LOCKED, out TextLock);
					else
						result = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_LOCKED, out TextLock);
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
					}
					return TextLock;
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return false;
				}

			}
			set 
			{

				if(Connected)
				{
					int result;
					if(LayerBased == true)
						result = WorkerImports.WrkrSetToolAttributeBool(NotateId, LayerId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_LOCKED, (value));
					else
						result = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId, (int)AnnotationTool.Text, (int)E_ATTRIBUTE.E_ATTRIBUTE_TEXT_LOCKED, (value));
					if(result != 0) 
					{
						ErrorHandler.HandleNotateError(result);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError(3100);
					return;
				}

			}
		}
	}

	///<summary>Toolbar represents the toolbar which is showing to the user.</summary>
	public class Toolbar
	{
		private StampToolbarDefaults  lclStampToolbarDefaults;
		private TextToolbarDefaults  lclTextToolbarDefaults;
		private ButtonToolbarDefaults  lclButtonToolbarDefaults;
		private ImageToolbarDefaults  lclImageToolbarDefaults;
		private LineToolbarDefaults  lclLineToolbarDefaults;
		private FreehandToolbarDefaults  lclFreehandToolbarDefaults;
		private PolyLineToolbarDefaults  lclPolyLineToolbarDefaults;
		private PolygonToolbarDefaults  lclPolygonToolbarDefaults;
		private RectangleToolbarDefaults  lclRectangleToolbarDefaults;
		private EllipseToolbarDefaults  lclEllipseToolbarDefaults;
		private RulerToolbarDefaults  lclRulerToolbarDefaults;
		
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		internal int NotateId = 0;
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		internal int LayerId = 0;
		private bool lclVisible = false;
		private bool lclEnabled = true;

		private AnnotationTool lclSelected = AnnotationTool.NoTool;

		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		public Toolbar() 
			: base()
		{
			lclStampToolbarDefaults = new StampToolbarDefaults();
			lclTextToolbarDefaults = new TextToolbarDefaults();
			lclButtonToolbarDefaults = new ButtonToolbarDefaults();
			lclImageToolbarDefaults = new ImageToolbarDefaults();
			lclLineToolbarDefaults = new LineToolbarDefaults();
			lclFreehandToolbarDefaults = new FreehandToolbarDefaults();
			lclPolyLineToolbarDefaults = new PolyLineToolbarDefaults();
			lclPolygonToolbarDefaults = new PolygonToolbarDefaults();
			lclRectangleToolbarDefaults = new RectangleToolbarDefaults();
			lclEllipseToolbarDefaults = new EllipseToolbarDefaults();
			lclRulerToolbarDefaults = new RulerToolbarDefaults();
		}
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal void SetNotateID(int NXID)
		{
			NotateId = NXID;
			lclStampToolbarDefaults.SetNotateID(NXID);
			lclTextToolbarDefaults.SetNotateID(NXID);
			lclButtonToolbarDefaults.SetNotateID(NXID);
			lclImageToolbarDefaults.SetNotateID(NXID);
			lclLineToolbarDefaults.SetNotateID(NXID);
			lclFreehandToolbarDefaults.SetNotateID(NXID);
			lclPolyLineToolbarDefaults.SetNotateID(NXID);
			lclPolygonToolbarDefaults.SetNotateID(NXID);
			lclRectangleToolbarDefaults.SetNotateID(NXID);
			lclEllipseToolbarDefaults.SetNotateID(NXID);
			lclRulerToolbarDefaults.SetNotateID(NXID);
		}
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		internal void ClearNotateID()
		{
			NotateId = 0;
			lclStampToolbarDefaults.ClearNotateID();
			lclTextToolbarDefaults.ClearNotateID();
			lclButtonToolbarDefaults.ClearNotateID();
			lclImageToolbarDefaults.ClearNotateID();
			lclLineToolbarDefaults.ClearNotateID();
			lclFreehandToolbarDefaults.ClearNotateID();
			lclPolyLineToolbarDefaults.ClearNotateID();
			lclPolygonToolbarDefaults.ClearNotateID();
			lclRectangleToolbarDefaults.ClearNotateID();
			lclEllipseToolbarDefaults.ClearNotateID();
			lclRulerToolbarDefaults.ClearNotateID();
		}

		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal void SetLayerID(int LID)
		{
			LayerId = LID;
			lclStampToolbarDefaults.SetLayerID(LID);
			lclTextToolbarDefaults.SetLayerID(LID);
			lclButtonToolbarDefaults.SetLayerID(LID);
			lclImageToolbarDefaults.SetLayerID(LID);
			lclLineToolbarDefaults.SetLayerID(LID);
			lclFreehandToolbarDefaults.SetLayerID(LID);
			lclPolyLineToolbarDefaults.SetLayerID(LID);
			lclPolygonToolbarDefaults.SetLayerID(LID);
			lclRectangleToolbarDefaults.SetLayerID(LID);
			lclEllipseToolbarDefaults.SetLayerID(LID);
			lclRulerToolbarDefaults.SetLayerID(LID);
		}
		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		internal void ClearLayerID()
		{
			LayerId = 0;
			lclStampToolbarDefaults.ClearLayerID();
			lclTextToolbarDefaults.ClearLayerID();
			lclButtonToolbarDefaults.ClearLayerID();
			lclImageToolbarDefaults.ClearLayerID();
			lclLineToolbarDefaults.ClearLayerID();
			lclFreehandToolbarDefaults.ClearLayerID();
			lclPolyLineToolbarDefaults.ClearLayerID();
			lclPolygonToolbarDefaults.ClearLayerID();
			lclRectangleToolbarDefaults.ClearLayerID();
			lclEllipseToolbarDefaults.ClearLayerID();
			lclRulerToolbarDefaults.ClearLayerID();
		}

		///<exclude/>
		[EditorBrowsable(EditorBrowsableState.Advanced)] 
		internal void SetToolbar()
		{
			int iRet = WorkerImports.WrkrToolbarSetVisible(NotateId, LayerId, lclVisible);
			if (iRet!=0)
			{
				ErrorHandler.HandleNotateError( iRet);
			}
			iRet = WorkerImports.WrkrToolbarSetEnabled(NotateId, LayerId, lclEnabled);
			if (iRet!=0)
			{
				ErrorHandler.HandleNotateError( iRet);
			}
			iRet = WorkerImports.WrkrToolbarSetTool(NotateId, LayerId, (int)lclSelected);
			if (iRet!=0)
			{
				ErrorHandler.HandleNotateError( iRet);
			}
		}

		/// <summary>
		/// <b>Visible</b>
		/// <para>Sets or Gets the property for whether the Toolbar can be seen by the user or not.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets whether the toolbar is visible. If the set result is not 0, an exception will be thrown. 
		/// Get gets whether the toolbar is visible.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public bool Visible
		{
			get
			{
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarGetVisible(NotateId, LayerId, out lclVisible);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}

				}
				return lclVisible;
			}
			set
			{
				lclVisible = value;
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarSetVisible(NotateId, LayerId, value);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}

				}
			}
		}


		/// <summary>
		/// <b>Enabled</b>
		/// <para>Sets or Gets whether the user can use the Toolbar or not.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets whether the toolbar is enabled. If the set result is not 0, an exception will be thrown. 
		/// Get gets whether the toolbar is enabled.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		public bool Enabled
		{
			get
			{
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarGetEnabled(NotateId, LayerId, out lclEnabled);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}

				}
				return lclEnabled;
			}
			set
			{
				lclEnabled = value;
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarSetEnabled(NotateId, LayerId, value);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}

				}
			}
		}

		/// <summary>
		/// <b>Selected</b>
		/// <para>Sets or Gets the property for whether there is an Annotation Tool Selected.</para>
		/// </summary>
		/// <returns>
		/// Sets and Gets the currently selected annotation tool for the toolbar. If the set result is not 0, an exception will be thrown. 
		/// Get gets the currently selected annotation tool for the toolbar.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum</see>
		public AnnotationTool Selected
		{
			get
			{
				int Selected = (int)lclSelected;
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarGetTool(NotateId, LayerId, out Selected);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}
				}
				return (AnnotationTool)Selected;
			}
			set
			{
				lclSelected = value;
				if (NotateId != 0)
				{
					int iRet = WorkerImports.WrkrToolbarSetTool(NotateId, LayerId, (int)value);
					if (iRet!=0)
					{
						ErrorHandler.HandleNotateError( iRet);
					}
				}
			}
		}

		/// <summary>
		/// The ToolDelete method deletes an annotation tool from the toolbar.
		/// </summary>
		/// <param name="tool">The tool to delete.</param>
		/// <returns>
		/// No return value. If this call fails, an exception will be thrown.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum.</see>
		public void ToolDelete(AnnotationTool tool)
		{
			if (NotateId != 0)
			{
				int iRet = WorkerImports.WrkrToolbarDeleteTool(NotateId, LayerId, (int)tool);
				if (iRet!=0)
				{
					ErrorHandler.HandleNotateError( iRet);
					return;
				}
			}
			else
			{
				ErrorHandler.HandleNotateError( 3100);
				return;
			}
		}

		/// <summary>
		/// The SetToolEnabled method sets whether an annotation tool is enabled or not.
		/// </summary>
		/// <param name="tool">the tool to set enabled.</param>
		/// <param name="enabled">enabled true|false</param>
		/// <returns>
		/// No return value. If this call fails, an exception will be thrown.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum.</see>
		public void SetToolEnabled(AnnotationTool tool, bool enabled)
		{
			if (NotateId != 0)
			{
				int iRet = WorkerImports.WrkrToolbarSetToolEnabled(NotateId, LayerId, (int)tool, enabled);
				if (iRet!=0)
				{
					ErrorHandler.HandleNotateError( iRet);
					return;
				}
			}
			else
			{
				ErrorHandler.HandleNotateError( 3100);
				return;
			}
		}

		/// <summary>
		/// The GetToolEnabled method provides information about whether an annotation tool is enabled or not.
		/// </summary>
		/// <param name="tool">The tool we want to get enabled.</param>
		/// <returns>
		/// True if enabled, false if not.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum.</see>
		public bool GetToolEnabled(AnnotationTool tool)
		{
			int iRet;
			bool isEnabled = true;
			if (NotateId != 0)
			{
				iRet = WorkerImports.WrkrToolbarGetToolEnabled(NotateId, LayerId, (int)tool, out isEnabled);
				if (iRet!=0)
				{
					ErrorHandler.HandleNotateError( iRet);
				}
				return isEnabled;
			}
			else
			{
				ErrorHandler.HandleNotateError( 3100);
				return false;
			}

		}

		/// <summary>
		/// The SetToolVisible method sets whether an annotation tool is visible or not.
		/// </summary>
		/// <param name="tool">the tool to set visible.</param>
		/// <param name="visible">visible true|false</param>
		/// <returns>
		/// No return value. If the function fails, an exception will occur.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum.</see>
		public void SetToolVisible(AnnotationTool tool, bool visible)
		{
			if (NotateId != 0)
			{
				int iRet = WorkerImports.WrkrToolbarSetToolVisible(NotateId, LayerId, (int)tool, visible);
				if (iRet!=0)
				{
					ErrorHandler.HandleNotateError( iRet);
					return;
				}
			}
			else
			{
				ErrorHandler.HandleNotateError( 3100);
				return;
			}
		}

		/// <summary>
		/// The GetToolVisible method provides information about whether an
		/// annotation tool is visible or not.
		/// </summary>
		/// <param name="tool">The tool we want to get visibility.</param>
		/// <returns>
		/// True if visible, false if not.
		/// </returns>
		/// <exception cref="NotateXpress8.NotateXpressException">NotateXpressException</exception>
		/// <see cref="NotateXpress8.AnnotationTool">AnnotationTool Enum.</see>
		public bool GetToolVisible(AnnotationTool tool)
		{
			int iRet;
			bool isVisible = true;
			if (NotateId != 0)
			{
				iRet = WorkerImports.WrkrToolbarGetToolVisible(NotateId, LayerId, (int)tool, out isVisible);
				if (iRet!=0)
				{
					ErrorHandler.HandleNotateError( iRet);
				}
				return isVisible;
			}
			else
			{
				ErrorHandler.HandleNotateError( 3100);
				return false;
			}
		}

		///<summary>
		///StampToolbarDefaults has information about the default drawing attributes of the stamp tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.StampToolbarDefaults">StampToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public StampToolbarDefaults StampToolbarDefaults
		{
			get
			{
				return(lclStampToolbarDefaults);
			}
			set
			{
				lclStampToolbarDefaults = StampToolbarDefaults;
			}
		}

		///<summary>
		///TextToolbarDefaults has information about the default drawing attributes of the text tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.TextToolbarDefaults">TextToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public TextToolbarDefaults TextToolbarDefaults
		{
			get
			{
				return(lclTextToolbarDefaults);
			}
			set
			{
				lclTextToolbarDefaults = TextToolbarDefaults;
			}
		}

		///<summary>
		///ButtonToolbarDefaults has information about the default drawing attributes of the button tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.ButtonToolbarDefaults">ButtonToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public ButtonToolbarDefaults ButtonToolbarDefaults
		{
			get
			{
				return(lclButtonToolbarDefaults);
			}
			set
			{
				lclButtonToolbarDefaults = ButtonToolbarDefaults;
			}
		}

		///<summary>
		///ImageToolbarDefaults has information about the default drawing attributes of the image tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.ImageToolbarDefaults">ImageToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public ImageToolbarDefaults ImageToolbarDefaults
		{
			get
			{
				return(lclImageToolbarDefaults);
			}
			set
			{
				lclImageToolbarDefaults = ImageToolbarDefaults;
			}
		}

		///<summary>
		///LineToolbarDefaults has information about the default drawing attributes of the line tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.LineToolbarDefaults">LineToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public LineToolbarDefaults LineToolbarDefaults
		{
			get
			{
				return(lclLineToolbarDefaults);
			}
			set
			{
				lclLineToolbarDefaults = LineToolbarDefaults;
			}
		}

		///<summary>
		///FreehandToolbarDefaults has information about the default drawing attributes of the freehand tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.FreehandToolbarDefaults">FreehandToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public FreehandToolbarDefaults FreehandToolbarDefaults
		{
			get
			{
				return(lclFreehandToolbarDefaults);
			}
			set
			{
				lclFreehandToolbarDefaults = FreehandToolbarDefaults;
			}
		}

		///<summary>
		///PolyLineToolbarDefaults has information about the default drawing attributes of the polyline tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.PolyLineToolbarDefaults">PolyLineToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public PolyLineToolbarDefaults PolyLineToolbarDefaults
		{
			get
			{
				return(lclPolyLineToolbarDefaults);
			}
			set
			{
				lclPolyLineToolbarDefaults = PolyLineToolbarDefaults;
			}
		}

		///<summary>
		///PolygonToolbarDefaults has information about the default drawing attributes of the polygon tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.PolygonToolbarDefaults">PolygonToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public PolygonToolbarDefaults PolygonToolbarDefaults
		{
			get
			{
				return(lclPolygonToolbarDefaults);
			}
			set
			{
				lclPolygonToolbarDefaults = PolygonToolbarDefaults;
			}
		}

		///<summary>
		///RectangleToolbarDefaults has information about the default drawing attributes of the rectangle tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.RectangleToolbarDefaults">RectangleToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public RectangleToolbarDefaults RectangleToolbarDefaults
		{
			get
			{
				return(lclRectangleToolbarDefaults);
			}
			set
			{
				lclRectangleToolbarDefaults = RectangleToolbarDefaults;
			}
		}

		///<summary>
		///EllipseToolbarDefaults has information about the default drawing attributes of the ellipse tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.EllipseToolbarDefaults">EllipseToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public EllipseToolbarDefaults EllipseToolbarDefaults
		{
			get
			{
				return(lclEllipseToolbarDefaults);
			}
			set
			{
				lclEllipseToolbarDefaults = EllipseToolbarDefaults;
			}
		}

		///<summary>
		///RulerToolbarDefaults has information about the default drawing attributes of the ruler tool.
		///</summary>
		///<seealso cref="NotateXpress8.Toolbar.RulerToolbarDefaults">RulerToolbarDefaults Property</seealso>
		///<seealso cref="NotateXpress8.NotateXpress.AnnotationAdd(System.Int32,NotateXpress8.AnnotationTool)">Void AnnotationAdd Method</seealso>
		public RulerToolbarDefaults RulerToolbarDefaults
		{
			get
			{
				return(lclRulerToolbarDefaults);
			}
			set
			{
				lclRulerToolbarDefaults = RulerToolbarDefaults;
			}
		}
	}
}
