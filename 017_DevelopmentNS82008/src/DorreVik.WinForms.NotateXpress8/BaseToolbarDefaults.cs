/*
 * Reads and writes the default attributes that a toolbar tool gives to new elements, passing every
 * request to the native WorkerImports functions and keeping no copy of the values. Two ids drive
 * every call. NotateId must be nonzero (Connected), or each property reports
 * NX_ERROR_NOTATE_NOT_OPEN and does nothing else. LayerId picks the call family: when it is
 * nonzero (LayerBased), the layer-scoped Wrkr*ToolAttribute* functions receive it, and otherwise
 * the control-wide Wrkr*ToolDefault* functions are used. BaseToolType turns the runtime subclass
 * into the Elements code that every one of these calls needs, so one set of properties serves all
 * tool kinds.
 */
using System;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// This is the base class for the elements that store elements
	/// Provides methods for accessing the individual parts of the toolbar
	/// permitting customization
	/// </summary>
	public class BaseToolbarDefaults
	{
		/// <summary>
		/// Zero means not attached to a control. SetNotateID must therefore run before any public
		/// property is read or written, or each access only reports NX_ERROR_NOTATE_NOT_OPEN.
		/// </summary>
		internal int NotateId = 0;
		/// <summary>
		/// Zero means the control-wide tool defaults. Any nonzero value sends every get and set to
		/// that layer's tool attributes instead.
		/// </summary>
		internal int LayerId = 0;
		
		/// <summary>
		/// A default constructor
		/// </summary>
		public BaseToolbarDefaults()
		{
			
		}
		
		
		internal void SetNotateID(int NXID)
		{
			NotateId = NXID;
		}

		/// <summary>
		/// After this, every property reports NX_ERROR_NOTATE_NOT_OPEN and no longer calls into the
		/// worker, until SetNotateID is called again.
		/// </summary>
		internal void ClearNotateID()
		{
			NotateId = 0;
		}
		

		internal void SetLayerID(int LID)
		{
			LayerId = LID;
		}

		/// <summary>
		/// Clearing the layer makes later reads and writes go to the control-wide defaults rather
		/// than to the layer's own settings.
		/// </summary>
		internal void ClearLayerID()
		{
			LayerId = 0;
		}

		internal bool LayerBased
		{
			get
			{return (LayerId!=0 ? true : false);}
		}		
		
		
		internal bool Connected
		{
			get
			{return (NotateId!=0 ? true : false);}
		}
		
		/// <summary>
		/// Determines which element the toolbar belongs to
		/// </summary>
		/// <returns>the Element Type</returns>
		int BaseToolType()
		{
			// The tests run in order and the first match wins. If one listed class derives from
			// another, an instance of the derived class gets the code of whichever test comes
			// first. The result is passed as the tool type to every worker call in this class.
			if(this is RectangleToolbarDefaults)
			{
				return (int)Elements.NX_RECTANGLE;
			}
			else if(this is FreehandToolbarDefaults)
			{
				return (int)Elements.NX_FREEHAND;
			}
			else if(this is LineToolbarDefaults)
			{
				return (int)Elements.NX_LINE;
			}
			else if(this is PolyLineToolbarDefaults)
			{
				return (int)Elements.NX_POLYLINE;
			}
			else if(this is PolygonToolbarDefaults)
			{
				return (int)Elements.NX_POLYGON;
			}
			else if(this is EllipseToolbarDefaults)
			{
				return (int)Elements.NX_ELLIPSE;
			}
			else if(this is StampToolbarDefaults)
			{
				return (int)Elements.NX_STAMP;
			}
			else if(this is TextToolbarDefaults)
			{
				return (int)Elements.NX_TEXT;
			}
			else if(this is ImageToolbarDefaults)
			{
				return (int)Elements.NX_IMAGE;
			}
			else if(this is ButtonToolbarDefaults)
			{
				return (int)Elements.NX_BUTTON;
			}
			else if(this is RulerToolbarDefaults)
			{
				return (int)Elements.NX_RULER;
			}
			else
			{
				// Any type not tested above, including a plain BaseToolbarDefaults, is sent to the
				// worker as NX_BUTTON.
				return (int)Elements.NX_BUTTON;
			}
		}

		/// <summary>
		/// Gets/Sets the users long as the object
		/// </summary>
		public int UserLong
		{
			get
			{
				// Every getter below follows this shape. It picks the layer or default call, sends
				// a nonzero return code to ErrorHandler, and then returns val. If the handler
				// returns, a failed read still yields whatever val holds.
				int val = 0;
				if(Connected)
				{
                    int ret;
                    // The same property code goes to both branches. Only the scope changes: the
                    // layer-scoped call also gets LayerId.
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrGetToolAttributeLong(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERLONG,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttribute(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERLONG,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					// When no control is attached, the error is reported and 0 is returned, so a
					// caller can't tell this apart from a stored value of 0 unless the handler
					// throws.
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return 0;
				}
			}

			set
			{
				// Nothing is cached here. A value set while disconnected is lost after the error
				// is reported, unlike Element, which keeps it locally.
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeLong(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERLONG,value);
                    }
                    else
                    {
                        // For the long property, the default-scope setter is
                        // WrkrSetToolDefaultAttribute, the name without a type suffix.
                        ret = WorkerImports.WrkrSetToolDefaultAttribute(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERLONG,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}

		/// <summary>
		/// Gets/sets the user string for the element
		/// </summary>
		public string UserString
		{
			get
			{
				// Here val is passed by ref, not out, so the starting empty string goes into the
				// native call. After an error, val is returned as the call left it.
				string val = "";
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrGetToolAttributeString(NotateId,LayerId,BaseToolType(),
                             (int)ElementProperties.NX_PROPERTY_USERSTRING,ref val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeString(NotateId,BaseToolType(),
                             (int)ElementProperties.NX_PROPERTY_USERSTRING,ref val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					// A disconnected read yields an empty string, the same as a stored empty user
					// string.
					return "";
				}
			}

			set
			{
				// The string is sent as given. This code does not check whether value is null.
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeString(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERSTRING,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeString(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_USERSTRING,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}
		
		/// <summary>
		/// Gets/sets whether the object can be locked
		/// </summary>
		public bool Locked
		{
			get
			{
				// Locked, like Selected and Fixed, starts as false, and the disconnected branch
				// also returns false.
				bool val = false;
				if(Connected)
				{				
                    int ret;
                    if (LayerBased)
                    {
                        // The bool getters use the Wrkr*Bool variants. Only the ElementProperties
                        // code differs between them.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_LOCKED,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_LOCKED,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return false;
				}
			}

			set
			{
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_LOCKED,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_LOCKED,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}
			
		/// <summary>
		/// Gets/sets whether the object is visible on the control
		/// </summary>
		public bool Visible
		{
			get
			{
				// The initial true does not decide the disconnected case, because that branch
				// returns false explicitly. The same holds for ShowHandles, Moveable and Sizeable.
				bool val = true;
				if(Connected)
				{
					
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_VISIBLE, out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_VISIBLE, out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					// A disconnected Visible read returns false, even though a connected element
					// would usually read true.
					return false;
				}
			}
			set
			{
				// All bool setters share this path. They check the connection, pick the scope,
				// write, and report a nonzero return code.
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_VISIBLE,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_VISIBLE,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the boundary handles for the object
		/// are displayed.
		/// </summary>
		public bool ShowHandles
		{
			get
			{
				bool val = true;
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        // This reads NX_PROPERTY_SHOWHANDLES, which decides whether boundary
                        // handles are drawn for elements created with this tool.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SHOWHANDLES,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SHOWHANDLES,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					// Disconnected, this returns false, not the true the local starts with.
					return false;
				}
			}

			set
			{
				if(Connected)
				{ 
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SHOWHANDLES,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SHOWHANDLES,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the object can be moved
		/// </summary>
		public bool Moveable
		{
			get
			{
				bool val = true;
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        // This reads NX_PROPERTY_MOVEABLE for the tool type from BaseToolType,
                        // scoped by LayerBased.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_MOVEABLE,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_MOVEABLE,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return false;
				}
			}

			set
			{
				if(Connected)
				{ 
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_MOVEABLE,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_MOVEABLE,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the object is selected
		/// </summary>
		public bool Selected
		{
			get
			{
				bool val = false;
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        // NX_PROPERTY_SELECTED is read at tool-default level, with the same
                        // layer-or-default choice as the other properties.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SELECTED,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SELECTED,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return false;
				}
			}

			set
			{
				if(Connected)
				{ 
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SELECTED,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SELECTED,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}

		/// <summary>
		/// Gets/sets whether the element can be resized
		/// </summary>
		public bool Sizeable
		{
			get
			{
				bool val = true;
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        // NX_PROPERTY_SIZEABLE follows the same path. A nonzero return code is
                        // reported, and val is still returned.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SIZEABLE,out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SIZEABLE,out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return false;
				}
			}

			set
			{
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SIZEABLE,value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_SIZEABLE,value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}
		/// <summary>
		/// Gets/sets whether the element is a fixed size. This is used primarily when
		/// it is a button to set its size depending on the contents of the text.
		/// </summary>
		public bool Fixed
		{
			get
			{
				bool val = false;
				if(Connected)
				{					
                    int ret;
                    if (LayerBased)
                    {
                        // Fixed maps to NX_PROPERTY_FIXEDSIZE, not to a property named Fixed.
                        ret = WorkerImports.WrkrGetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_FIXEDSIZE, out val);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrGetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_FIXEDSIZE, out val);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					return val;
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return false;
				}
			}

			set
			{
				if(Connected)
				{
                    int ret;
                    if (LayerBased)
                    {
                        // Writes NX_PROPERTY_FIXEDSIZE. A failure is reported and the setter
                        // returns early.
                        ret = WorkerImports.WrkrSetToolAttributeBool(NotateId,LayerId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_FIXEDSIZE, value);
                    }
                    else
                    {
                        ret = WorkerImports.WrkrSetToolDefaultAttributeBool(NotateId,BaseToolType(),
                            (int)ElementProperties.NX_PROPERTY_FIXEDSIZE, value);
                    }
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
						return;
					}
				}
				else
				{
					// Disconnected, the value is dropped after the not-open error is reported.
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
			}
		}
	}
}
