using System;
using System.Collections;
using System.Drawing;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The annotations (elements) of a layer, in drawing order: the last one is nearest to the viewer
	/// </summary>
	public class ElementCollection : IEnumerable
	{
		private Layer lclParent;
		private ArrayList lclElements = new ArrayList();

		internal ElementCollection(Layer parent)
		{
			lclParent = parent;
		}

		internal Layer Parent
		{
			get { return lclParent; }
		}

		internal void ClearInternal()
		{
			lclElements.Clear();
		}

		internal void AddInternal(Element element)
		{
			lclElements.Add(element);
		}

		internal void RemoveInternal(Element element)
		{
			lclElements.Remove(element);
		}

		internal Element FindElementID(int elementId)
		{
			return Find(lclElements, elementId);
		}

		private static Element Find(ArrayList elements, int elementId)
		{
			foreach (Element element in elements)
			{
				if (element.ElementId == elementId)
				{
					return element;
				}
			}

			return null;
		}

		/// <summary>
		/// Brings the collection in line with the worker's elements of the layer: the elements it holds keep their
		/// objects, the others get one of their type
		/// </summary>
		internal void Reload(Layer layer)
		{
			ArrayList previous = lclElements;
			lclElements = new ArrayList();

			int elementId;
			int nRet = WorkerImports.WrkrPrgGetFirstItem(layer.NotateId, layer.LayerId, out elementId);
			while (0 == nRet && 0 != elementId)
			{
				Element element = Find(previous, elementId);
				if (null != element)
				{
					lclElements.Add(element);
				}
				else
				{
					int toolType;
					nRet = WorkerImports.WrkrGetObjectAttributeLong(layer.NotateId, layer.LayerId, elementId, (int)NotateTrait.ToolType, out toolType);
					if (0 != nRet)
					{
						break;
					}

					layer.Parent.Parent.CreateAnElement(toolType, layer, elementId);
				}

				nRet = WorkerImports.WrkrPrgGetNextItem(layer.NotateId, layer.LayerId, out elementId);
			}

			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Gets the number of elements
		/// </summary>
		public int Count
		{
			get { return lclElements.Count; }
		}

		/// <summary>
		/// Gets the element at an index
		/// </summary>
		public Element this[int index]
		{
			get { return (Element)lclElements[index]; }
		}

		/// <summary>
		/// Gets the index of an element, -1 when it is not in the collection
		/// </summary>
		public int IndexOf(Element element)
		{
			return lclElements.IndexOf(element);
		}

		public IEnumerator GetEnumerator()
		{
			return lclElements.GetEnumerator();
		}

		/// <summary>
		/// Adds an annotation to the layer with the settings made on the element so far
		/// </summary>
		public void Add(Element element)
		{
			int notateId = lclParent.NotateId;
			int layerId = lclParent.LayerId;
			int handle;

			int nRet = WorkerImports.WrkrElementCreate(notateId, out handle);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			// the element's own settings, read while it is not connected yet
			Rectangle rect = element.BoundingRectangle;
			element.SetElementID(handle);
			SetAttribute(notateId, handle, NotateTrait.ToolType, (int)ToolOf(element));
			SetAttribute(notateId, handle, NotateTrait.UserLong, element.UserLong);
			SetAttribute(notateId, handle, NotateTrait.Locked, HelperNX.Bool2Int32(element.Locked));
			SetAttribute(notateId, handle, NotateTrait.Visible, HelperNX.Bool2Int32(element.Visible));
			SetAttribute(notateId, handle, NotateTrait.ShowHandles, HelperNX.Bool2Int32(element.ShowHandles));
			SetAttribute(notateId, handle, NotateTrait.Moveable, HelperNX.Bool2Int32(element.Moveable));
			SetAttribute(notateId, handle, NotateTrait.Selected, HelperNX.Bool2Int32(element.Selected));
			SetAttribute(notateId, handle, NotateTrait.Sizeable, HelperNX.Bool2Int32(element.Sizeable));
			SetAttribute(notateId, handle, NotateTrait.Fixed, HelperNX.Bool2Int32(element.Fixed));
			nRet = WorkerImports.WrkrPrgSetElementAttributeString(notateId, handle, (int)NotateTrait.UserString, element.UserString);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			nRet = WorkerImports.WrkrElementSetBoundingRect(notateId, handle, rect.Left, rect.Top, rect.Right, rect.Bottom);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			element.SetSpecificElement(notateId);

			element.SetNotateID(notateId);
			element.SetLayerID(layerId);
			element.SetParent(this);
			AddInternal(element);

			int sequenceNumber;
			nRet = WorkerImports.WrkrElementLayerAppend(notateId, layerId, handle, out sequenceNumber);
			if (0 != nRet)
			{
				RemoveInternal(element);
				element.ClearNotateID();
				element.ClearLayerID();
				ErrorHandler.HandleNotateError(nRet);
			}

			// the element takes the place of one made for its sequence number when the worker announced it
			Element announced = FindElementID(sequenceNumber);
			if (null != announced && element != announced)
			{
				RemoveInternal(announced);
			}

			element.SetElementID(sequenceNumber);
		}

		/// <summary>
		/// Deletes an annotation from the layer
		/// </summary>
		public void Remove(Element element)
		{
			int nRet = WorkerImports.WrkrPrgDeleteItem(lclParent.NotateId, lclParent.LayerId, element.ElementId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			RemoveInternal(element);
			element.ClearNotateID();
			element.ClearLayerID();
		}

		/// <summary>
		/// Selects (true) or deselects (false) all elements of the layer
		/// </summary>
		public void SelectAll(bool selected)
		{
			Check(WorkerImports.WrkrPrgSelectAll(lclParent.NotateId, lclParent.LayerId, selected));
		}

		/// <summary>
		/// Deletes the selected elements
		/// </summary>
		public void DeleteSelected()
		{
			Check(WorkerImports.WrkrDeleteElementSelected(lclParent.NotateId, lclParent.LayerId));
			Reload(lclParent);
		}

		/// <summary>
		/// Copies the selected elements, for Paste, and deletes them
		/// </summary>
		public void Cut()
		{
			Check(WorkerImports.WrkrCutElement(lclParent.NotateId, lclParent.LayerId));
			Reload(lclParent);
		}

		/// <summary>
		/// Copies the selected elements, for Paste
		/// </summary>
		public void Copy()
		{
			Check(WorkerImports.WrkrCopyElement(lclParent.NotateId, lclParent.LayerId));
		}

		/// <summary>
		/// Adds the elements last cut or copied to the layer; they become its selection
		/// </summary>
		public void Paste()
		{
			Check(WorkerImports.WrkrPasteElement(lclParent.NotateId, lclParent.LayerId));
			Reload(lclParent);
		}

		/// <summary>
		/// Gets whether elements were cut or copied that Paste can add
		/// </summary>
		public bool IsPasteAvailable
		{
			get
			{
				bool bAvailable;
				Check(WorkerImports.WrkrIsElementPasteAvailable(lclParent.NotateId, out bAvailable));
				return bAvailable;
			}
		}

		/// <summary>
		/// Moves the selected elements nearest to the viewer
		/// </summary>
		public void BringToFront()
		{
			Check(WorkerImports.WrkrBringToFrontElement(lclParent.NotateId, lclParent.LayerId));
			Reload(lclParent);
		}

		/// <summary>
		/// Moves the selected elements furthest from the viewer
		/// </summary>
		public void SendToBack()
		{
			Check(WorkerImports.WrkrSendToBackElement(lclParent.NotateId, lclParent.LayerId));
			Reload(lclParent);
		}

		private static void Check(int nRet)
		{
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		private static void SetAttribute(int notateId, int handle, NotateTrait attribute, int value)
		{
			Check(WorkerImports.WrkrPrgSetElementAttributeLong(notateId, handle, (int)attribute, value));
		}

		private static AnnotationTool ToolOf(Element element)
		{
			if (element is TextTool) return AnnotationTool.TextTool;
			if (element is RectangleTool) return AnnotationTool.RectangleTool;
			if (element is EllipseTool) return AnnotationTool.EllipseTool;
			if (element is PolygonTool) return AnnotationTool.PolygonTool;
			if (element is PolyLineTool) return AnnotationTool.PolyLineTool;
			if (element is LineTool) return AnnotationTool.LineTool;
			if (element is FreeHandTool) return AnnotationTool.FreehandTool;
			if (element is StampTool) return AnnotationTool.StampTool;
			if (element is ImageTool) return AnnotationTool.ImageTool;
			if (element is ButtonTool) return AnnotationTool.ButtonTool;
			if (element is RulerTool) return AnnotationTool.RulerTool;
			return AnnotationTool.NoTool;
		}
	}
}
