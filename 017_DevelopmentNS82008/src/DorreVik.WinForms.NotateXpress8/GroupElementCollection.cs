using System;
using System.Collections;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The elements of a group, and what is done to them together: moving, sizing, selecting
	/// </summary>
	public class GroupElementCollection : IEnumerable
	{
		internal int NotateId = 0;
		internal int LayerId = 0;
		internal int GroupId = 0;
		private ElementCollection lclElements;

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

		internal void SetGroupID(int GID)
		{
			GroupId = GID;
		}

		internal void ClearGroupID()
		{
			GroupId = 0;
		}

		internal void SetElements(ElementCollection elements)
		{
			lclElements = elements;
		}

		private static void Check(int nRet)
		{
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		private ArrayList Members()
		{
			ArrayList members = new ArrayList();
			int elementId;
			Check(WorkerImports.WrkrGrpGetFirstItem(NotateId, LayerId, GroupId, out elementId));
			while (0 != elementId)
			{
				Element element = null != lclElements ? lclElements.FindElementID(elementId) : null;
				if (null != element)
				{
					members.Add(element);
				}
				Check(WorkerImports.WrkrGrpGetNextItem(NotateId, LayerId, GroupId, out elementId));
			}

			return members;
		}

		/// <summary>
		/// Gets the number of elements in the group
		/// </summary>
		public int Count
		{
			get { return Members().Count; }
		}

		/// <summary>
		/// Gets the element of the group at an index
		/// </summary>
		public Element this[int index]
		{
			get { return (Element)Members()[index]; }
		}

		public IEnumerator GetEnumerator()
		{
			return Members().GetEnumerator();
		}

		/// <summary>
		/// Puts an element of the layer into the group (out of any other group)
		/// </summary>
		public void Add(Element element)
		{
			Check(WorkerImports.WrkrGrpAddItem(NotateId, LayerId, GroupId, element.ElementId));
		}

		/// <summary>
		/// Takes an element out of the group; it stays on the layer
		/// </summary>
		public void Remove(Element element)
		{
			Check(WorkerImports.WrkrGrpRemoveItem(NotateId, LayerId, GroupId, element.ElementId));
		}

		/// <summary>
		/// Gets/sets the rectangle around the elements of the group; setting it moves and sizes them all
		/// </summary>
		public Rectangle BoundingRectangle
		{
			get
			{
				int left, top, right, bottom;
				Check(WorkerImports.WrkrGrpGetRect(NotateId, LayerId, GroupId, out left, out top, out right, out bottom));
				return Rectangle.FromLTRB(left, top, right, bottom);
			}
			set
			{
				Check(WorkerImports.WrkrGrpSetRect(NotateId, LayerId, GroupId, value.Left, value.Top, value.Right, value.Bottom));
			}
		}

		/// <summary>
		/// Gets/sets whether the elements of the group are selected
		/// </summary>
		public bool Selected
		{
			get
			{
				bool bSelected;
				Check(WorkerImports.WrkrGrpGetSelected(NotateId, LayerId, GroupId, out bSelected));
				return bSelected;
			}
			set
			{
				Check(WorkerImports.WrkrGrpSetSelected(NotateId, LayerId, GroupId, value));
			}
		}
	}
}
