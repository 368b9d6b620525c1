/*
 * Element is the base class for annotation elements. It identifies one element on a control by
 * three ids (NotateId, LayerId, ElementId) and mirrors its common attributes in local fields.
 * While NotateId is zero, properties work only on those fields. Once connected, each getter
 * reloads its field through WorkerImports and each setter writes both field and control, reporting
 * nonzero return codes to ErrorHandler. Subclasses override SetSpecificElement to push their own
 * cached attributes. The group queries read the element's group id, and GroupMember then finds
 * that group through the parent collection chain.
 */
using System;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Base Element class, others inherit from this class
	/// </summary>
	public class Element 
	{
		/// <summary>
		/// A zero NotateId puts the element in cache-only mode. Plain properties then neither
		/// report errors nor call the worker.
		/// </summary>
		internal int NotateId;
		internal int LayerId;		
		internal int ElementId;
		/// <summary>
		/// Refreshed by every read of IsGroupMember or GroupMember. A zero value means no group.
		/// </summary>
		internal int eGroupId;
		/// <summary>
		/// Set through SetParent. GroupMember reaches the Groups list through Parent.Parent, so
		/// that chain must be set before GroupMember is read.
		/// </summary>
		internal ElementCollection lclParent;
		
		//cache
		Rectangle lclRect;
		/// <summary>
		/// Holds the default DateTime until CreateTime is read while connected.
		/// </summary>
		DateTime lclDateTime;
		int lclNumberPoints = 0;
		int lclUserLong = 0;
		bool lclLocked = false;
		bool lclShowHandles = true;
		bool lclSelected = false;
		bool lclSizeable = true;
		bool lclVisible = true;
		bool lclMoveable = true;
		string lclUserString = "";
		bool lclFixed = false;

		/// <summary>
		/// Attribute codes the element classes set
		/// </summary>
		internal enum SetElementAttributeTags
		{
			/// <summary>
			/// These are attribute codes used when writing pen color, width, style, fill style and
			/// line endpoint.
			/// </summary>
			ELEMENT_OBJECT_PEN_COLOR = 0x0001,
			ELEMENT_OBJECT_PEN_WIDTH = 0x0005,
			ELEMENT_OBJECT_LINE_ENDPOINT = 0x000E,
			ELEMENT_OBJECT_PEN_STYLE = 0x001A,
			ELEMENT_OBJECT_PEN_FILL_STYLE = 0x001B
		}

		/// <summary>
		/// Attribute codes the element classes get
		/// </summary>
		internal enum GetElementAttributeTags
		{
			ELEMENT_OBJECT_PEN_COLOR = 0x0001,
			ELEMENT_OBJECT_PEN_WIDTH = 0x0005,
			/// <summary>
			/// 0x000C is 12, the literal that NumberPoints passes. There is no matching set tag,
			/// and NumberPoints has no setter.
			/// </summary>
			ELEMENT_OBJECT_ELEMENT_NUM_ITEMS = 0x000C,
			ELEMENT_OBJECT_LINE_ENDPOINT = 0x000E,
			ELEMENT_OBJECT_PEN_STYLE = 0x001A,
			ELEMENT_OBJECT_PEN_FILL_STYLE = 0x001B
		}
		

		internal void SetParent(ElementCollection parent)
		{
			lclParent = parent; 
		}
		

		internal void SetNotateID(int NXID)
		{
			NotateId = NXID;
		}

		internal void ClearNotateID()
		{
			NotateId = 0;
		}

		internal void SetLayerID(int LID)
		{
			LayerId = LID;
		}

		internal void ClearLayerID()
		{
			LayerId = 0;
		}

		internal void SetElementID(int EID)
		{
			ElementId = EID;
		}

		internal void ClearElementID()
		{
			ElementId = 0;
		}

		internal ElementCollection Parent
		{
			get
			{return this.lclParent;}
		}		

		/// <summary>
		/// Element-specific settings are set with this function. Derived classes can
		/// override this function to set their specific elements
		/// </summary>
		/// <param name="internalNotateId">NotateXpress internal Id</param>
		protected internal virtual void SetSpecificElement(int internalNotateId)
		{
			
		}
		
		/// <summary>
		/// Gets/Sets the bounds of the element
		/// </summary>
		public Rectangle BoundingRectangle
		{
			get 
			{
				
					int left;
					int right;
					int top;
					int bottom;
				if(NotateId!=0)
				{	
					// The control returns edges, which are turned into location and size. For
					// example, left 10, top 20, right 110, bottom 70 gives a 100 by 50 rectangle
					// at (10,20). The cache is updated before ret is checked.
					int ret = WorkerImports.WrkrPrgGetItemRect(NotateId, LayerId,  ElementId, out left, out top, out right, out bottom);
					this.lclRect.Height = bottom - top;
					this.lclRect.Width = right - left;
					this.lclRect.Location = new Point(left, top);

					if(ret != 0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					
				}

				return this.lclRect; 
			}

			set 
			{
				this.lclRect = value; 	
				
				if(NotateId!=0)
				{	

					// Rectangle.Right and Bottom are X+Width and Y+Height, so a rectangle at
					// (10,20) sized 100 by 50 is sent as 10, 20, 110, 70.
					int ret = WorkerImports.WrkrPrgSetItemRect(NotateId, LayerId, ElementId, value.Left, value.Top, value.Right, value.Bottom);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets the number of points in the element
		/// </summary>
		public int NumberPoints
		{
			get
			{
				if(NotateId!=0)
				{
						
					// Attribute code 12 is
					// GetElementAttributeTags.ELEMENT_OBJECT_ELEMENT_NUM_ITEMS. Disconnected, the
					// count stays at its cached value, 0 at first.
					int ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId, ElementId,12, out this.lclNumberPoints);
					if(ret !=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
				}

				return this.lclNumberPoints;
			}
		}

		/// <summary>
		/// Gets/sets the user long param for the element
		/// </summary>
		public int UserLong
		{
			get
			{
				// This is the pattern for every cached property below. When connected, it reads
				// into the field through an out argument and reports a nonzero code. In both cases
				// it returns the field.
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_USERLONG,out this.lclUserLong);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclUserLong; 
			}

			set 
			{
				// The field is written first, so a value set before connection is kept and
				// returned by later disconnected reads.
				this.lclUserLong = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeLong(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_USERLONG,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}	
							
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
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeString(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_USERSTRING,out this.lclUserString);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclUserString; 
			}

			set 
			{
				this.lclUserString = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeString(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_USERSTRING,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/sets whether the element can be locked
		/// </summary>
		public bool Locked
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					// This reads NX_PROPERTY_LOCKED straight into lclLocked. The defaults of the
					// other bool fields (handles, sizeable, visible, moveable true; selected,
					// fixed false) are what disconnected reads return.
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_LOCKED,out this.lclLocked);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclLocked; 
			}

			set 
			{
				this.lclLocked = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_LOCKED,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/sets whether the element is visible on the control
		/// </summary>
		public bool Visible
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_VISIBLE,out this.lclVisible);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclVisible; 
			}

			set 
			{
				this.lclVisible = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_VISIBLE,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/sets whether the boundary handles of the element are drawn
		/// </summary>
		public bool ShowHandles
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SHOWHANDLES,out this.lclShowHandles);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclShowHandles; 
			}

			set 
			{
				this.lclShowHandles = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SHOWHANDLES,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}
		
		/// <summary>
		/// Gets/sets whether the element is moveable
		/// </summary>
		public bool Moveable
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_MOVEABLE,out this.lclMoveable);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclMoveable; 
			}

			set 
			{
				this.lclMoveable = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_MOVEABLE,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets/sets whether the element is selected
		/// </summary>
		public bool Selected
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SELECTED,out this.lclSelected);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclSelected; 
			}

			set 
			{
				this.lclSelected = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SELECTED,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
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
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SIZEABLE,out this.lclSizeable);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclSizeable; 
			}

			set 
			{
				this.lclSizeable = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_SIZEABLE,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}
		
		
		/// <summary>
		/// Gets/sets whether the element is a fixed size (button-only)
		/// </summary>
		public bool Fixed
		{
			get
			{
				if(NotateId!=0)
				{	

					int ret;
					// This reads NX_PROPERTY_FIXEDSIZE into lclFixed. The setter below writes the
					// same code.
					ret = WorkerImports.WrkrGetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_FIXEDSIZE,out this.lclFixed);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclFixed; 
			}

			set 
			{
				this.lclFixed = value; 
					
				if(NotateId!=0)
				{	

					int ret;
					ret = WorkerImports.WrkrSetObjectAttributeBool(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_FIXEDSIZE,value);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
			}
		}

		/// <summary>
		/// Gets the creation time of the element
		/// </summary>
		public DateTime CreateTime
		{
			get
			{
				if(NotateId!=0)
				{	
					int ret;
					// The creation time comes back through the variant call straight into the
					// cached DateTime. There is no setter.
					ret = WorkerImports.WrkrGetObjectAttributeVariant(NotateId,LayerId,ElementId,
						(int)ElementProperties.NX_PROPERTY_CREATETIME,out this.lclDateTime);
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
							
				}
					
				
				return this.lclDateTime; 
			}
		}

		/// <summary>
		/// Gets whether the element belongs to a group
		/// </summary>
		public bool IsGroupMember
		{
			get
			{
				// Unlike the plain properties, this reports NX_ERROR_NOTATE_NOT_OPEN when
				// disconnected, and then returns false.
				bool result = false;

				int groupId=0;
				if(NotateId!=0)
				{	

					int ret = WorkerImports.WrkrPrgGetItemGroupID(NotateId, LayerId, ElementId, out groupId );
							
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					this.eGroupId = groupId;
					
					// Any nonzero group id counts as membership.
					if(groupId != 0)
					{
						result = true;
					}
							
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
				}
					
				
				return result;
			}
		}

		/// <summary>
		/// Determines the group the object belongs to.
		/// </summary>
		public Group GroupMember
		{
			get
			{
				int groupId=0;

				if(NotateId!=0)
				{	

					int ret = WorkerImports.WrkrPrgGetItemGroupID(NotateId, LayerId, ElementId, out groupId );
							
					if(ret!=0)
					{
						ErrorHandler.HandleNotateError(ret);
					}
					this.eGroupId = groupId;
					
					if(groupId != 0)
					{
						//find the group in the groups collection
						for(int i=0;i<this.Parent.Parent.Groups.Count;i++)
						{
							if(this.Parent.Parent.Groups[i].GroupId == this.eGroupId)
							{
								return this.Parent.Parent.Groups[i];
							}
						}
					}
					else
					{
						//not a group member
						return null;
					}
							
				}
				else
				{
					ErrorHandler.HandleNotateError((int)NotateError.NX_ERROR_NOTATE_NOT_OPEN);
					return null;
				}
					
				
				// This is reached when the id is nonzero but no group in the collection has it.
				// The caller then gets null, as for a non-member.
				return null;
			}
		}

		/// <summary>
		/// Sets the element position closer to the viewer.
		/// </summary>
		public void NudgeUp()
		{
			if(NotateId!=0)
			{
				// This calls WrkrNudgeUp for this element. It has no effect here besides reporting
				// a nonzero return code, and it needs a connection like the group queries.
				int ret = WorkerImports.WrkrNudgeUp(NotateId, LayerId, ElementId);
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

		/// <summary>
		/// Sets the element position deeper into the image.
		/// </summary>
		public void NudgeDown()
		{
			if(NotateId != 0)
			{
				// This mirrors NudgeUp using WrkrNudgeDn, with the same not-open reporting when
				// NotateId is zero.
				int ret = WorkerImports.WrkrNudgeDn(NotateId, LayerId, ElementId);
				if(ret != 0)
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
}
