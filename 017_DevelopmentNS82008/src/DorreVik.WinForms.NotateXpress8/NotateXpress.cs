/*
 * Wraps one instance from a native annotation worker library as a WinForms component. It keeps the
 * worker's layers, elements and groups in managed collections and turns the worker's callbacks
 * into .NET events. The constructor loads the worker, creates the instance, registers managed
 * delegates as callbacks and gives the instance ID to the layer and toolbar-default objects. Every
 * later property and method forwards that ID to a WorkerImports call and passes any nonzero status
 * to ErrorHandler.HandleNotateError. Callbacks both raise events and keep the managed collections
 * in step, so lookups inside handlers see the updated collections. Dispose unregisters the
 * callbacks, destroys the instance and leaves the ID at zero.
 */
using System;
using DorreVik.WinForms.Common;

namespace DorreVik.WinForms.NotateXpress8
{
	#region NotateXpress Class

	/// <summary>
	/// Component whose only link to the worker is the integer NotateId. Every member passes that
	/// ID, so each one acts on the instance created in the constructor until Dispose sets the ID
	/// back to zero.
	/// </summary>
	[global::System.Drawing.ToolboxBitmap(typeof(NotateXpress), "NotateXpress.ico")]
	public class NotateXpress : global::System.ComponentModel.Component
	{

		#region Private Members

		/// <summary>
		/// Passed as the trailing argument of every callback registration and returned from
		/// OnLayersCollection. The value 17 is used as it stands and is not otherwise read.
		/// </summary>
		private const int USELESS_PARAM = 17;

		/// <summary>
		/// Integer form of the worker instance handle. Zero means there is no instance, and Dispose
		/// tests this to skip the native teardown when it is called a second time.
		/// </summary>
		private int NotateId = 0;

		/// <summary>
		/// Managed copy of the instance's layers. OnLayersCollection rebuilds it wholesale, and
		/// OnRunMode patches it when a layer or annotation is added or an annotation is deleted.
		/// </summary>
		private LayerCollection lclLayers;
		/// <summary>
		/// Toolbar-default wrapper that carries the same instance ID. The ID is set in the
		/// constructor and cleared in Dispose.
		/// </summary>
		private ToolbarDefaults lclToolbarDefaults;

		/// <summary>
		/// Raw handle filled in by WrkrCreateANotate. It is kept only so NotateId can be derived
		/// from it.
		/// </summary>
		private IntPtr pNotateId;

		// Work Function Delegates
		internal WorkerImports.LayersCollectionProc ptrLayersCollectionProc;
		/// <summary>
		/// Each callback delegate is held in a field so the object stays reachable for as long as
		/// the worker has it registered. A delegate created only as a call argument could be
		/// garbage-collected while the worker still calls it.
		/// </summary>
		internal WorkerImports.RunmodeEventProc ptrRunmodeEventProc;
		internal WorkerImports.GetLayerPasswordEventProc ptrGetLayerPasswordEventProc;
		internal WorkerImports.UserDrawEventProc ptrUserDrawEventProc;
		internal WorkerImports.StampingEventProc ptrStampingEventProc;
		internal WorkerImports.CurrentLayerChangeEventProc ptrCurrentLayerChangeEventProc;
		internal WorkerImports.ItemChangedEventProc ptrItemChangedEventProc;
		internal WorkerImports.UserGroupCreatedEventProc ptrUserGroupCreatedEventProc;
		internal WorkerImports.UserGroupDestroyedEventProc ptrUserGroupDestroyedEventProc;
		internal WorkerImports.MenuEventProc ptrMenuEventProc;
		internal WorkerImports.ToolbarEventProc ptrToolbarEventProc;
		internal WorkerImports.AnnotationEventProc ptrAnnotationEventProc;
		internal WorkerImports.LayerRestoredEventProc ptrLayerRestoredEventProc;
        /// <summary>
        /// The design-mode query delegate is held for the same reason. It is registered separately
        /// from the event callbacks below and is not cleared in Dispose.
        /// </summary>
        internal WorkerImports.DesignRunProc ptrDesignRun;

		#endregion

		#region Event Handlers Declarations

		/// <summary>
		/// Public delegate types for the events declared below. Each takes this component as sender
		/// and an args object filled in from the callback's integer parameters. Stamping,
		/// AnnotationEndSelected and GroupDeselected use plain EventArgs and carry no data.
		/// </summary>
		public delegate void ClickEventHandler(object sender, ClickEventArgs e);
		public delegate void DoubleClickEventHandler(object sender, DoubleClickEventArgs e);
		public delegate void MouseDownEventHandler(object sender, MouseDownEventArgs e);
		public delegate void MouseMoveEventHandler(object sender, MouseMoveEventArgs e);
		public delegate void MouseUpEventHandler(object sender, MouseUpEventArgs e);
		public delegate void ContextMenuEventHandler(object sender, ContextMenuEventArgs e);
		public delegate void GetLayerPasswordEventHandler(object sender, GetLayerPasswordEventArgs e);
		public delegate void UserDrawEventHandler(object sender, UserDrawEventArgs e);
		public delegate void StampingEventHandler(object sender, global::System.EventArgs e);
		public delegate void CurrentLayerChangeEventHandler(object sender, CurrentLayerChangeEventArgs e);
		public delegate void ItemChangedEventHandler(object sender, ItemChangedEventArgs e);
		public delegate void UserGroupCreatedEventHandler(object sender, UserGroupCreatedEventArgs e);
		public delegate void UserGroupDestroyedEventHandler(object sender, UserGroupDestroyedEventArgs e);
		public delegate void MenuEventHandler(object sender, MenuEventArgs e);
		public delegate void ToolbarEventHandler(object sender, ToolbarEventArgs e);
		public delegate void LayerRestoredEventHandler(object sender, LayerRestoredEventArgs e);
		public delegate void AnnotationAddedEventHandler(object sender, AnnotationAddedEventArgs e);
		public delegate void AnnotationMovedEventHandler(object sender, AnnotationMovedEventArgs e);
		public delegate void AnnotationDeletedEventHandler(object sender, AnnotationDeletedEventArgs e);
		public delegate void AnnotationSelectedEventHandler(object sender, AnnotationSelectedEventArgs e);
		public delegate void AnnotationEndSelectedEventHandler(object sender, global::System.EventArgs e);
		public delegate void TextEditStartEventHandler(object sender, TextEditStartEventArgs e);
		public delegate void TextEditEndEventHandler(object sender, TextEditEndEventArgs e);
		public delegate void GroupSelectedEventHandler(object sender, GroupSelectedEventArgs e);
		public delegate void GroupDeselectedEventHandler(object sender, global::System.EventArgs e);


		#endregion

		#region Constructor and Destructors Overrides

		/// <summary>
		/// Order matters here. The worker library is loaded from resources before any Wrkr call,
		/// and the instance is created before any call that needs its ID. The design-mode and
		/// layer-collection callbacks are registered next, then the twelve event callbacks. Only
		/// after all of that are the toolbar defaults and layer collection given the ID.
		/// </summary>
		public NotateXpress()
		{
			WorkerImports workerImports = new WorkerImports();

			// Instantiate
			WorkerImports.LoadWorkerDllFromResource();

			// WrkrCreateANotate fills pNotateId. Its integer form is the value every later call
			// receives.
			WorkerImports.WrkrCreateANotate(out pNotateId);

			NotateId = pNotateId.ToInt32();

            // OnDesignRun answers the worker's design-mode query from Component.DesignMode. It is
            // registered ahead of WrkrSetupContextPtr.
            ptrDesignRun = new WorkerImports.DesignRunProc(this.OnDesignRun);
            WorkerImports.SetDesignRun(NotateId, ptrDesignRun, USELESS_PARAM);

			WorkerImports.WrkrSetupContextPtr(NotateId);

			// The worker calls OnLayersCollection whenever the managed layer list must be rebuilt
			// from the worker's own layers.
			ptrLayersCollectionProc = new WorkerImports.LayersCollectionProc(OnLayersCollection);
			WorkerImports.WrkrSetLayersCollectionProc(NotateId, ptrLayersCollectionProc, USELESS_PARAM);

			// All event delegates are created and stored in their fields first, and only then
			// handed to the worker.
			ptrRunmodeEventProc = new WorkerImports.RunmodeEventProc(OnRunMode);
			ptrGetLayerPasswordEventProc = new WorkerImports.GetLayerPasswordEventProc(OnGetLayerPassword);
			ptrUserDrawEventProc =	new WorkerImports.UserDrawEventProc(OnUserDraw);
			ptrStampingEventProc = new WorkerImports.StampingEventProc(OnStamping);
			ptrCurrentLayerChangeEventProc = new WorkerImports.CurrentLayerChangeEventProc(OnCurrentLayerChange);
			ptrItemChangedEventProc = new WorkerImports.ItemChangedEventProc(OnItemChanged);
			ptrUserGroupCreatedEventProc = new WorkerImports.UserGroupCreatedEventProc(OnUserGroupCreated);
			ptrUserGroupDestroyedEventProc = new WorkerImports.UserGroupDestroyedEventProc(OnUserGroupDestroyed);
			ptrMenuEventProc = new WorkerImports.MenuEventProc(OnMenuSelect);
			ptrToolbarEventProc = new WorkerImports.ToolbarEventProc(OnToolbarSelect);
			ptrAnnotationEventProc = new WorkerImports.AnnotationEventProc(OnAnnotationEvent);
			ptrLayerRestoredEventProc = new WorkerImports.LayerRestoredEventProc(OnLayerRestored);

			// Each registration pairs a small integer with its delegate. Dispose repeats the same
			// pairs (5, 3, 7, 4, 9, 8, 11, 12, 17, 18, 1, 19) with null delegates, so any event
			// added here needs a matching entry there.
			WorkerImports.WrkrSetRunmodeEvent(NotateId, 5, ptrRunmodeEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetGetLayerPasswordEvent(NotateId, 3, ptrGetLayerPasswordEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetUserDrawEvent(NotateId, 7, ptrUserDrawEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetStampingEvent(NotateId, 4, ptrStampingEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetCurrentLayerChangeEvent(NotateId, 9, ptrCurrentLayerChangeEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetItemChangedEvent(NotateId, 8, ptrItemChangedEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetUserGroupCreatedEvent(NotateId, 11, ptrUserGroupCreatedEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetUserGroupDestroyedEvent(NotateId, 12, ptrUserGroupDestroyedEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetMenuEvent(NotateId, 17, ptrMenuEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetToolbarEvent(NotateId, 18, ptrToolbarEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetAnnotationEvent(NotateId, 1, ptrAnnotationEventProc, USELESS_PARAM);
			WorkerImports.WrkrSetLayerRestoredEvent(NotateId, 19, ptrLayerRestoredEventProc, USELESS_PARAM);

			// The toolbar defaults and the layer collection get the instance ID only here. The
			// layer collection also receives this component as its parent, which Dispose clears
			// again.
			lclToolbarDefaults = new ToolbarDefaults();
			lclToolbarDefaults.SetNotateID(NotateId);

			lclLayers = new LayerCollection();
			Layers.SetNotateID(NotateId);
			Layers.SetParent(this);
		}

		/// <summary>
		/// The native teardown runs only while NotateId is nonzero, so a second call skips it. The
		/// ID, layer and parent links on the layer collection and toolbar defaults are still
		/// cleared on every call. Within the teardown, the callbacks are replaced first so the
		/// worker stops calling into this object. Then the client window is detached, the instance
		/// destroyed and the worker library unloaded.
		/// </summary>
		protected override void Dispose(Boolean bDisposing)
		{
			if (0 != NotateId)
			{
				// The fields are nulled and then passed to the same registration calls used by the
				// constructor. This replaces each of the twelve event callbacks with null.
				ptrRunmodeEventProc = null;
				ptrGetLayerPasswordEventProc = null;
				ptrUserDrawEventProc = null;
				ptrStampingEventProc = null;
				ptrCurrentLayerChangeEventProc = null;
				ptrItemChangedEventProc = null;
				ptrUserGroupCreatedEventProc = null;
				ptrUserGroupDestroyedEventProc = null;
				ptrMenuEventProc = null;
				ptrToolbarEventProc = null;
				ptrAnnotationEventProc = null;
				ptrLayerRestoredEventProc = null;

				WorkerImports.WrkrSetRunmodeEvent(NotateId, 5, ptrRunmodeEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetGetLayerPasswordEvent(NotateId, 3, ptrGetLayerPasswordEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetUserDrawEvent(NotateId, 7, ptrUserDrawEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetStampingEvent(NotateId, 4, ptrStampingEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetCurrentLayerChangeEvent(NotateId, 9, ptrCurrentLayerChangeEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetItemChangedEvent(NotateId, 8, ptrItemChangedEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetUserGroupCreatedEvent(NotateId, 11, ptrUserGroupCreatedEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetUserGroupDestroyedEvent(NotateId, 12, ptrUserGroupDestroyedEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetMenuEvent(NotateId, 17, ptrMenuEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetToolbarEvent(NotateId, 18, ptrToolbarEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetAnnotationEvent(NotateId, 1, ptrAnnotationEventProc, USELESS_PARAM);
				WorkerImports.WrkrSetLayerRestoredEvent(NotateId, 19, ptrLayerRestoredEventProc, USELESS_PARAM);

				// The client window is set to 0 before the instance is destroyed.
				WorkerImports.WrkrSetClientWindowRuntime(NotateId, 0);
		
				WorkerImports.WrkrDestroyNotate(NotateId);
				// After the library is unloaded, NotateId is zeroed so the guard above skips this
				// block on any later call.
				WorkerImports.UnloadWorkerDll();
				NotateId = 0;
			}

			// Runs whether or not the native block ran. It leaves the layer collection and the
			// toolbar defaults without an instance ID, and the layers without a parent.
			Layers.ClearNotateID();
			Layers.ClearLayerID();
			Layers.SetParent(null);
			lclToolbarDefaults.ClearNotateID();

			NotateId = 0;

			base.Dispose(bDisposing);
		}

		/// <summary>
		/// Rebuilds the managed layer list from the worker by walking WrkrGetFirstLayer and then
		/// WrkrGetNextLayer until a layer ID of zero comes back. For each ID, a Layer wrapper is
		/// created, added, and has its elements and groups reloaded from the worker. For example,
		/// if the worker yields 101, then 102, then 0, the list ends with two wrappers in that
		/// order. SpareVal is not read.
		/// </summary>
		int OnLayersCollection(int SpareVal)
		{
			// The collection may not yet hold the instance ID, so it is taken from this component
			// before the collection is cleared.
			if (0 == lclLayers.NotateId)
			{
				lclLayers.NotateId = NotateId;
			}

			lclLayers.ClearInternal();

			int nRet;
			int layerId;
			
			// A nonzero status goes to the error handler. If the handler returns, the loop still
			// tests layerId, so a zero out value leaves the list empty.
			nRet = WorkerImports.WrkrGetFirstLayer(NotateId, out layerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			while (0 != layerId)
			{
                // The IDs are set before AddInternal and before the element and group reloads,
                // which work from the IDs on the layer.
                Layer lyr = new Layer();
                lyr.SetNotateID(NotateId);
                lyr.SetLayerID(layerId);
				lclLayers.AddInternal(lyr);

				// Elements are cleared before Reload, so a layer never keeps entries from an
				// earlier pass.
				lyr.Elements.ClearInternal();
				lyr.Elements.Reload(lyr);
				lyr.Groups.Reload(lyr);

				// The next ID is fetched before SetParent runs on the current layer. A reported ID
				// of zero ends the loop.
				nRet = WorkerImports.WrkrGetNextLayer(NotateId, out layerId);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

                lyr.SetParent();
			}

			// The return value is the USELESS_PARAM constant.
			return USELESS_PARAM;
		}

		#endregion


		#region Events

		/// <summary>
		/// Events raised from worker callbacks. Each one fires only when at least one handler is
		/// attached. Click, the mouse events, ContextMenu, CurrentLayerChange, and the annotation,
		/// text-edit and group events are also withheld while the worker reports refused events.
		/// AnnotationDeleted and the remaining events do not check that flag.
		/// </summary>
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event ClickEventHandler Click;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event DoubleClickEventHandler DoubleClick;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event MouseDownEventHandler MouseDown;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event MouseMoveEventHandler MouseMove;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event MouseUpEventHandler MouseUp;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event ContextMenuEventHandler ContextMenu;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event GetLayerPasswordEventHandler RequestLayerPassword;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event UserDrawEventHandler UserDraw;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event StampingEventHandler Stamping;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event CurrentLayerChangeEventHandler CurrentLayerChange;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event ItemChangedEventHandler ItemChanged;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event UserGroupCreatedEventHandler UserGroupCreated;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event UserGroupDestroyedEventHandler UserGroupDestroyed;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event MenuEventHandler MenuSelect;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event ToolbarEventHandler ToolbarSelect;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event LayerRestoredEventHandler LayerRestored;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event AnnotationAddedEventHandler AnnotationAdded;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event AnnotationMovedEventHandler AnnotationMoved;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event AnnotationDeletedEventHandler AnnotationDeleted;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event AnnotationSelectedEventHandler AnnotationSelected;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event AnnotationEndSelectedEventHandler AnnotationEndSelected;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event TextEditStartEventHandler TextEditStart;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event TextEditEndEventHandler TextEditEnd;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event GroupSelectedEventHandler GroupSelected;
		[global::System.ComponentModel.CategoryAttribute("NotateXpress")]
		public event GroupDeselectedEventHandler GroupDeselected;


		#endregion

		#region Internal Functions

        /// <summary>
        /// Lets the worker ask whether the component is hosted in a designer by returning
        /// Component.DesignMode. dwID is not read.
        /// </summary>
        private bool OnDesignRun(int dwID)
        {
            if (this.DesignMode)
            {
                return true;
            }

            return false;
        }

		/// <summary>
		/// Dispatches a run-mode callback by Type, read as an EventType. Layer is a layer ID, and
		/// SequenceNumber is an element or group ID. The refuse-events flag is read once and
		/// governs both switches. The first switch raises click, mouse and context-menu events. The
		/// middle block updates the managed layers whenever a layer is selected, regardless of the
		/// flag. The second switch raises the annotation, text-edit and group events. Because the
		/// middle block comes between them, AnnotationAdded can find the element it has just
		/// created.
		/// </summary>
		void OnRunMode(int Instance, int Type, int Layer, int SequenceNumber, int Parm1, int Parm2, int Parm3, int Parm4)
		{
			// exit early on, refuse events
			bool bValue;
			EventType type = (EventType)Type;

			WorkerImports.WrkrGetIsRefuseEvents(NotateId, out bValue);

			if (true != bValue)
			{
				switch (type)
				{
					// Click, DoubleClick and ContextMenu carry only the layer and element found by
					// ID in the managed collections. The mouse events below also carry button,
					// shift state and position.
					case EventType.Click:
						if (null != Click)
						{
							ClickEventArgs e = new ClickEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							Click(this, e);
						}
						break;
					case EventType.DoubleClick:
						if (null != DoubleClick)
						{
							DoubleClickEventArgs e = new DoubleClickEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							DoubleClick(this, e);
						}
						break;
					case EventType.MouseDown:
						if (null != MouseDown)
						{
							MouseDownEventArgs e = new MouseDownEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							// Parm1 is read as a single button code: 1 is Left, 2 Right, 4 Middle.
							// Any other value, including a combination such as 3, gives None.
							// Parm2 is copied to Shift as an integer, and Parm3 and Parm4 become X
							// and Y.
							switch (Parm1)
							{
								case 1:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Left;
									break;
								case 2:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Right;
									break;
								case 4:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Middle;
									break;
                                default:
                                    e.MouseButtons = global::System.Windows.Forms.MouseButtons.None;
                                    break;
							}
							e.Shift = Parm2;
							e.X = Parm3;
							e.Y = Parm4;
							MouseDown(this, e);
						}
						break;
					case EventType.MouseUp:
						if (null != MouseUp)
						{
							MouseUpEventArgs e = new MouseUpEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							// MouseUp uses the same button mapping as MouseDown, with Parm2 to
							// Parm4 copied the same way.
							switch (Parm1)
							{
								case 1:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Left;
									break;
								case 2:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Right;
									break;
								case 4:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Middle;
									break;
                                default:
                                    e.MouseButtons = global::System.Windows.Forms.MouseButtons.None;
                                    break;
							}
							e.Shift = Parm2;
							e.X = Parm3;
							e.Y = Parm4;
							MouseUp(this, e);
						}
						break;
					case EventType.MouseMove:
						if (null != MouseMove)
						{
							MouseMoveEventArgs e = new MouseMoveEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							// MouseMove uses the same button mapping. A move with no button yields
							// None only if the worker sends a code other than 1, 2 or 4.
							switch (Parm1)
							{
								case 1:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Left;
									break;
								case 2:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Right;
									break;
								case 4:
									e.MouseButtons = global::System.Windows.Forms.MouseButtons.Middle;
									break;
                                default:
                                    e.MouseButtons = global::System.Windows.Forms.MouseButtons.None;
                                    break;
							}
							e.Shift = Parm2;
							e.X = Parm3;
							e.Y = Parm4;
							MouseMove(this, e);
						}
						break;
					// The worker's right-click type is raised as the ContextMenu event.
					case EventType.RightClick:
						if (null != ContextMenu)
						{
							ContextMenuEventArgs e = new ContextMenuEventArgs();
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							ContextMenu(this, e);
						}
						break;
				}
			}				

			// The bookkeeping below runs only while the layer collection reports a selected layer.
			// When Layers.Selected() returns null, no layer or annotation update is made for this
			// callback.
			Layer layer = Layers.Selected();

			if (null != layer)
			{
				// AnnotationDeleted fires before the element is removed, so handlers can still
				// reach it through e.Element and through the layer's collection. This event
				// ignores the refuse flag, which is why the second switch has an empty case for
				// it.
				if (Type == (int)EventType.AnnotationDelete)
				{
					AnnotationDeletedEventArgs e = new AnnotationDeletedEventArgs();

					e.Layer = null;
					e.Element = null;
					Element element = null;
					e.Layer = Layers.FindLayerID(Layer);
					e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
					element = e.Element;
					layer = e.Layer;

					if (null != AnnotationDeleted)
					{
						AnnotationDeleted(this, e);
					}

					// After the handler returns, the element's IDs are set again from this
					// instance, the layer and SequenceNumber. The element is then removed from the
					// managed collection, and the layer's groups are reloaded from the worker.
					if (null != element)
					{
						element.SetNotateID(NotateId);
						element.SetLayerID(layer.LayerID);
						element.SetElementID(SequenceNumber);
						layer.Elements.RemoveInternal(element);
						layer.Groups.Reload(layer);
					}
				}

				// A layer added in the worker gets a wrapper only if the collection has none with
				// that ID, so a repeated callback adds no duplicate.
				if (Type == (int)EventType.LayerAdd)
				{
					Layer l = Layers.FindLayerID(Layer);

					if (null == l)
					{
                        Layer ll = new Layer();
                        ll.SetNotateID(NotateId);
                        ll.SetLayerID(Layer);
                        Layers.AddInternal(ll);
					}
				}

				// An added annotation gets a typed wrapper only if the layer has no element with
				// SequenceNumber yet. The integer read from the worker's attribute 129 for that
				// element is what CreateAnElement matches against AnnotationTool.
				if (Type == (int)EventType.AnnotationAdd)
				{
					Element element = null;

					layer = Layers.FindLayerID(Layer);
					element = layer.Elements.FindElementID(SequenceNumber);

					if (null == element)
					{
						// do the run time stuff to create an
						// element based on the anntype
						int nRet;
						int AnnType;

						nRet = WorkerImports.WrkrGetObjectAttributeLong(NotateId, Layer, SequenceNumber, 129, out AnnType);
						if (0 != nRet)
						{
							ErrorHandler.HandleNotateError(nRet);
						}

						CreateAnElement(AnnType, layer, SequenceNumber);
					}
				}
			}				

			// The second dispatch uses the same bValue read on entry, so a change to the refuse
			// state made by a handler in the first switch does not affect it.
			if (true != bValue)
			{
				switch ((int)type)
				{
					// Deletion was already raised above, with or without the refuse flag.
					case (int)EventType.AnnotationDelete:
						break;
					// By this point, CreateAnElement has added any missing element, so the lookup
					// by SequenceNumber finds the wrapper it created.
					case (int)EventType.AnnotationAdd:
						if (null != AnnotationAdded)
						{
							AnnotationAddedEventArgs e = new AnnotationAddedEventArgs();

							e.Layer = null;
							e.Element = null;
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							AnnotationAdded(this, e);
						}
						break;
					case (int)EventType.AnnotationMove:
						if (null != AnnotationMoved)
						{
							AnnotationMovedEventArgs e = new AnnotationMovedEventArgs();

							e.Layer = null;
							e.Element = null;
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							AnnotationMoved(this, e);
						}
						break;
					case (int)EventType.AnnotationSelect:
						if (null != AnnotationSelected)
						{
							AnnotationSelectedEventArgs e = new AnnotationSelectedEventArgs();

							e.Layer = null;
							e.Element = null;
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							AnnotationSelected(this, e);
						}
						break;
					// AnnotationEndSelected carries no layer or element.
					case (int)EventType.AnnotationEndSelect:
						if (null != AnnotationEndSelected)
						{
							global::System.EventArgs e = new global::System.EventArgs();
							AnnotationEndSelected(this, e);
						}
						break;
					case (int)EventType.TextEditStart:
						if (null != TextEditStart)
						{
							TextEditStartEventArgs e = new TextEditStartEventArgs();
							e.Layer = null;
							e.Element = null;
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							TextEditStart(this, e);
						}
						break;
					case (int)EventType.TextEditEnd:
						if(null != TextEditEnd)
						{
							TextEditEndEventArgs e = new TextEditEndEventArgs();
							e.Layer = null;
							e.Element = null;
							e.Layer = Layers.FindLayerID(Layer);
							e.Element = e.Layer.Elements.FindElementID(SequenceNumber);
							TextEditEnd(this, e);
						}
						break;
					// Here SequenceNumber is a group ID, and zero means deselection. With a
					// nonzero ID and no GroupSelected handler, nothing is raised, because the else
					// branch acts only on zero.
					case (int)EventType.GroupSelected:
						if (null != GroupSelected && 0 != SequenceNumber)
						{
							GroupSelectedEventArgs e = new GroupSelectedEventArgs();
							e.Group = null;
							Layer layerGroup = Layers.FindLayerID(Layer);
							e.Group = layerGroup.Groups.FindGroupID(SequenceNumber);
							GroupSelected(this, e);
						}
						else
						{
							if (null != GroupDeselected && 0 == SequenceNumber)
							{
								global::System.EventArgs e = new global::System.EventArgs();
								GroupDeselected(this, e);
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Password starts empty and stays empty unless a RequestLayerPassword handler writes
		/// e.LayerPassword. Whatever the handler leaves there, including an empty string, goes back
		/// to the worker through the ref parameter.
		/// </summary>
		void OnGetLayerPassword(int Instance, string LayerName, ref string Password)
		{
			Password = "";
			if(RequestLayerPassword != null)
			{
				GetLayerPasswordEventArgs e = new GetLayerPasswordEventArgs();
				e.LayerName = LayerName;
				e.LayerPassword = "";
					
				RequestLayerPassword(this, e);

				Password = e.LayerPassword;
			}
		}

		/// <summary>
		/// Copies the device context handle, bounds and UserLong as integers. The layer and element
		/// are looked up by LayerHandle and SequenceNumber. Instance is not read.
		/// </summary>
		void OnUserDraw(int Instance, int hdc, int X, int Y, int Width, int Height, 
			int LayerHandle, int SequenceNumber, int UserLong)
		{
			if(UserDraw != null )
			{
				UserDrawEventArgs draw = new UserDrawEventArgs();
				draw.HandleDeviceContext = hdc;
				draw.X = X;
				draw.Y = Y;
				draw.Width = Width;
				draw.Height = Height;
				draw.Layer = Layers.FindLayerID(LayerHandle);
				draw.Element = draw.Layer.Elements.FindElementID(SequenceNumber);
				draw.UserLong = UserLong;

				UserDraw(this, draw);
			}
		}

		/// <summary>
		/// Raises Stamping with empty EventArgs, since the callback carries nothing but the
		/// instance.
		/// </summary>
		void OnStamping(int Instance)
		{
			if(Stamping != null)
			{
				global::System.EventArgs s = new global::System.EventArgs();
				Stamping(this, s);
			}
		}

		/// <summary>
		/// Raises CurrentLayerChange with the layer looked up by ID, unless the worker reports
		/// refused events. The managed collection is not changed here.
		/// </summary>
		internal void OnCurrentLayerChange(int Instance, int LayerHandle)
		{
			// exit early on, refuse events
			bool bValue;
			WorkerImports.WrkrGetIsRefuseEvents(NotateId, out bValue);

			if (true != bValue)
			{
				if (null != CurrentLayerChange)
				{
					CurrentLayerChangeEventArgs e = new CurrentLayerChangeEventArgs();
					e.Layer = Layers.FindLayerID(LayerHandle);
					CurrentLayerChange(this, e);
				}
			}
		}

		/// <summary>
		/// Attribute is cast straight to NotateTrait, so an integer with no named member arrives as
		/// an unnamed enum value.
		/// </summary>
		void OnItemChanged(int Instance, int LayerHandle, int SequenceNumber, int Attribute)
		{
			if (ItemChanged != null)
			{
				ItemChangedEventArgs e = new ItemChangedEventArgs();
				e.Layer = Layers.FindLayerID(LayerHandle);				
				e.Element = e.Layer.Elements.FindElementID(SequenceNumber);				
				e.Attribute = (NotateTrait)Attribute;			
				ItemChanged(this, e);
			}
		}

		/// <summary>
		/// If the group is not yet in the managed collection, a Group wrapper with this instance,
		/// layer and group IDs is added. The group is then looked up again, so e.Group is the
		/// instance the collection holds. This happens only when a UserGroupCreated handler is
		/// attached.
		/// </summary>
		void OnUserGroupCreated(int Instance, int LayerHandle, int GroupId)
		{
			if(UserGroupCreated != null)
			{
				UserGroupCreatedEventArgs e = new UserGroupCreatedEventArgs();

				// default these anyway
				e.Layer = Layers.FindLayerID(LayerHandle);
				e.Group = e.Layer.Groups.FindGroupID(GroupId);

				if (null == e.Group)
				{					
					// create a new group
                    Group grp = new Group();
                    grp.SetNotateID(NotateId);
                    grp.SetLayerID(LayerHandle);
                    grp.SetGroupID(GroupId);
					e.Layer.Groups.AddInternal(grp);
					e.Group = e.Layer.Groups.FindGroupID(GroupId);
				}

				UserGroupCreated(this, e);
			}
		}

		/// <summary>
		/// The group is looked up before the event is raised. The managed collection is left
		/// unchanged, so removing the wrapper is up to the handler or a later reload.
		/// </summary>
		void OnUserGroupDestroyed(int Instance, int LayerHandle, int GroupId)
		{
			if(null != UserGroupDestroyed)
			{
				UserGroupDestroyedEventArgs e = new UserGroupDestroyedEventArgs();
				e.Layer = Layers.FindLayerID(LayerHandle);
				e.Group = e.Layer.Groups.FindGroupID(GroupId);
				UserGroupDestroyed(this, e);
			}
		}

		/// <summary>
		/// Menu and Tool are cast to MenuType and AnnotationTool. Layer and element are resolved
		/// only for the context menu. For any other menu type both are null, and LayerHandle and
		/// SequenceNumber are ignored. TopMenuId, SubMenuId, User1 and User2 correspond by name to
		/// the parameters of MenuAddItem.
		/// </summary>
		void OnMenuSelect(int Instance, int Menu, int Tool, int TopMenuId, int SubMenuId, 
			int User1, int User2, int LayerHandle, int SequenceNumber)
		{
			if(null != MenuSelect)
			{
				MenuEventArgs menu = new MenuEventArgs();
				menu.Menu = (MenuType)Menu;
				menu.Tool = (AnnotationTool)Tool;
				menu.TopMenuId = TopMenuId;
				menu.SubMenuId = SubMenuId;
				menu.User1 = User1;
				menu.User2 = User2;

				if(menu.Menu == MenuType.Context)
				{
					menu.Layer = Layers.FindLayerID(LayerHandle);	
					menu.Element = menu.Layer.Elements.FindElementID(SequenceNumber);
				}
				else
				{
					menu.Layer = null;
					menu.Element = null;
				}

				MenuSelect(this, menu);
			}
		}

		/// <summary>
		/// Raises ToolbarSelect with the tool cast to AnnotationTool and the layer looked up by
		/// LayerHandle.
		/// </summary>
		void OnToolbarSelect(int Instance, int Tool, int LayerHandle)
		{
			if(null != ToolbarSelect)
			{
				ToolbarEventArgs tb = new ToolbarEventArgs();
				tb.Tool = (AnnotationTool)Tool;
				tb.Layer = Layers.FindLayerID(LayerHandle);

				ToolbarSelect(this, tb);
			}
		}

		void OnAnnotationEvent(int Instance, int Type, int Data)
		{
			bool bValue;

			WorkerImports.WrkrGetIsRefuseEvents(NotateId, out bValue);
		}

		/// <summary>
		/// Raises LayerRestored with the layer looked up by ID. The layer's elements and groups are
		/// not reloaded here.
		/// </summary>
		void OnLayerRestored(int Instance, int LayerHandle)
		{
			if(null != LayerRestored)
			{
				LayerRestoredEventArgs layerRestoredEventArgs = new LayerRestoredEventArgs();
				layerRestoredEventArgs.Layer = Layers.FindLayerID(LayerHandle);
				LayerRestored(this, layerRestoredEventArgs);
			}
		}

		/// <summary>
		/// Builds the managed wrapper for a new annotation by matching AnnType against
		/// AnnotationTool. Each of the eleven cases creates the matching tool subclass and sets its
		/// instance ID, layer ID and element ID, with Data used as the element ID. It then sets the
		/// parent to the layer's element collection and adds the wrapper there. An AnnType that
		/// matches no case adds nothing, so that element stays out of the managed collection.
		/// </summary>
		internal void CreateAnElement(int AnnType, Layer AnnEventCurrentLayer, int Data)
		{
			switch (AnnType)
			{
				case (int)AnnotationTool.Text:
                    Element textTool = new TextTool();
					textTool.SetNotateID(NotateId);
					textTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					textTool.SetElementID(Data);
                    textTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(textTool);
					break;
				case (int)AnnotationTool.Rectangle:
                    Element rectangleTool = new RectangleTool();
					rectangleTool.SetNotateID(NotateId);
					rectangleTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					rectangleTool.SetElementID(Data);
                    rectangleTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(rectangleTool);
					break;
                case (int)AnnotationTool.Ellipse:
                    Element ellipseTool = new EllipseTool();
                    ellipseTool.SetNotateID(NotateId);
                    ellipseTool.SetLayerID(AnnEventCurrentLayer.LayerID);
                    ellipseTool.SetElementID(Data);
                    ellipseTool.SetParent(AnnEventCurrentLayer.Elements);
                    AnnEventCurrentLayer.Elements.AddInternal(ellipseTool);
                    break;
				case (int)AnnotationTool.Polygon:
                    Element polygonTool = new PolygonTool();
					polygonTool.SetNotateID(NotateId);
					polygonTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					polygonTool.SetElementID(Data);
                    polygonTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(polygonTool);
					break;
				case (int)AnnotationTool.Polyline:
                    Element polyLineTool = new PolyLineTool();
					polyLineTool.SetNotateID(NotateId);
					polyLineTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					polyLineTool.SetElementID(Data);
                    polyLineTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(polyLineTool);
					break;
				case (int)AnnotationTool.Line:
                    Element lineTool = new LineTool();
					lineTool.SetNotateID(NotateId);
					lineTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					lineTool.SetElementID(Data);
                    lineTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(lineTool);
					break;
				case (int)AnnotationTool.FreeHand:
                    Element freeHandTool = new FreeHandTool();
					freeHandTool.SetNotateID(NotateId);
					freeHandTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					freeHandTool.SetElementID(Data);
                    freeHandTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(freeHandTool);
					break;
				case (int)AnnotationTool.Stamp:
                    Element stampTool = new StampTool();
					stampTool.SetNotateID(NotateId);
					stampTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					stampTool.SetElementID(Data);
                    stampTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(stampTool);
					break;
				case (int)AnnotationTool.Image:
                    Element imageTool = new ImageTool();
					imageTool.SetNotateID(NotateId);
					imageTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					imageTool.SetElementID(Data);
                    imageTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(imageTool);
					break;
				case (int)AnnotationTool.Button:
                    Element buttonTool = new ButtonTool();
					buttonTool.SetNotateID(NotateId);
					buttonTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					buttonTool.SetElementID(Data);
                    buttonTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(buttonTool);
					break;
				case (int)AnnotationTool.Ruler:
                    Element rulerTool = new RulerTool();
					rulerTool.SetNotateID(NotateId);
					rulerTool.SetLayerID(AnnEventCurrentLayer.LayerID);
					rulerTool.SetElementID(Data);
                    rulerTool.SetParent(AnnEventCurrentLayer.Elements);
					AnnEventCurrentLayer.Elements.AddInternal(rulerTool);
					break;
			}
		}


		#endregion


		#region Properties

		/// <summary>
		/// Like every worker-backed property below, the getter and setter call the worker directly,
		/// with no cached value. A nonzero status goes to the error handler, and the getter then
		/// returns whatever the out parameter holds.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool Debug
		{
			get
			{
				int nRet;
				bool bState;
			
				nRet = WorkerImports.WrkrGetDebug(NotateId, out bState);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return bState;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDebug(NotateId, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// The log file path is read from and written to the worker. The getter's initial empty
		/// string is replaced by the out parameter.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public string DebugLogFile
		{
			get
			{
				int nRet = 0;
				string sLogFile = "";
			
				nRet = WorkerImports.WrkrGetDebugLogFile(NotateId, out sLogFile);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return sLogFile;
			}
			set
			{
				int nRet = 0;

				nRet = WorkerImports.WrkrSetDebugLogFile(NotateId, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// The level is exchanged with the worker as an integer and cast to ErrorLevelInfo on the
		/// way out.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public ErrorLevelInfo ErrorLevel
		{
			get
			{
				int nRet;
				int nLevel;
			
				nRet = WorkerImports.WrkrGetErrorLevel(NotateId, out nLevel);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return (ErrorLevelInfo)nLevel;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetErrorLevel(NotateId, (int)value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// The setter passes the window handle to the worker as a 32-bit integer and does not check
		/// the returned status. The getter does not ask the worker and returns IntPtr.Zero. The
		/// property is hidden from the property grid and from designer serialization.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public IntPtr ClientWindow
		{
			get
			{
				return	IntPtr.Zero;
			}

			set
			{
				WorkerImports.WrkrSetClientWindow(NotateId, value.ToInt32());
			}

		}

		/// <summary>
		/// Reads and writes the worker's paint permission as a bool, using the same status handling
		/// as Debug.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool AllowPaint
		{
			get
			{
				int nRet;
				bool bAllow;
			
				nRet = WorkerImports.WrkrGetAllowPaint(NotateId, out bAllow);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return bAllow;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetAllowPaint(NotateId, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// Hidden from the property grid and from designer serialization, so it is set only from
		/// code at run time.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(false)]
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public bool Update
		{
			get
			{
				int nRet;
				bool bUpdate;
			
				nRet = WorkerImports.WrkrGetUpdate(NotateId, out bUpdate);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return bUpdate;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetUpdate(NotateId, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// Stored in the worker's default attribute 130 and cast to AnnotationMode. The properties
		/// that follow use the same get and set pair with attributes 135, 134, 132, 136, 140 and
		/// 141.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public AnnotationMode InteractMode
		{
			get
			{
				int nRet;
				int nMode;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 130, out nMode);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return (AnnotationMode)nMode;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 130, (int)value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// Attribute 135 is exchanged as an integer and cast to FontScaling.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public FontScaling FontScaling
		{
			get
			{
				int nRet;
				int nScale;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 135, out nScale);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return (FontScaling)nScale;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 135, (int)value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// The attribute holds an integer. HelperNX converts it to and from bool here and in the
		/// next two properties.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool ImagXpressLoad
		{
			get
			{
				int nRet;
				int nValue;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 134, out nValue);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return HelperNX.Int322Bool(nValue);
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 134, HelperNX.Bool2Int32(value));
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool ImagXpressSave
		{
			get
			{
				int nRet;
				int nValue;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 132, out nValue);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return HelperNX.Int322Bool(nValue);
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 132, HelperNX.Bool2Int32(value));
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		[global::System.ComponentModel.BrowsableAttribute(true)]
		public bool MultiLineEdit
		{
			get
			{
				int nRet;
				int nValue;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 136, out nValue);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return HelperNX.Int322Bool(nValue);
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 136, HelperNX.Bool2Int32(value));
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		/// <summary>
		/// The DPI value is passed to and from attribute 140 unchanged. RecalibrateYdpi does the
		/// same with attribute 141.
		/// </summary>
		[global::System.ComponentModel.BrowsableAttribute(true)]
		public int RecalibrateXdpi
		{
			get
			{
				int nRet;
				int nValue;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 140, out nValue);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return nValue;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 140, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}

		[global::System.ComponentModel.BrowsableAttribute(true)]
		public int RecalibrateYdpi
		{
			get
			{
				int nRet;
				int nValue;
			
				nRet = WorkerImports.WrkrGetDefaultAttribute(NotateId, 141, out nValue);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return nValue;
			}
			set
			{
				int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, 141, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}
		}


		/// <summary>
		/// Read-only access to the collection created in the constructor. The collection is hidden
		/// from the designer and not serialized.
		/// </summary>
		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public LayerCollection Layers
		{
			get
			{
				return lclLayers;
			}
		}

		[global::System.ComponentModel.DesignerSerializationVisibilityAttribute(global::System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[global::System.ComponentModel.BrowsableAttribute(false)]
		public ToolbarDefaults ToolbarDefaults
		{
			// Returns the toolbar-default object created in the constructor, which shares this
			// instance's ID.
			get
			{
				return lclToolbarDefaults;
			}

			set
			{
				lclToolbarDefaults = ToolbarDefaults;
			}

		}
		
		#endregion

		#region Methods

		/// <summary>
		/// Shows the shared about dialog modally; it makes no worker call.
		/// </summary>
		public void AboutBox()
		{			
			DorreVik.WinForms.Common.AboutBox ab = new DorreVik.WinForms.Common.AboutBox();
			ab.ShowDialog();
		}

		/// <summary>
		/// Forwards the mapping width and height to the worker. GetImageMappingDimensions reads
		/// them back through out parameters.
		/// </summary>
		public void SetImageMappingDimensions(int width, int height)
		{
			int nRet = WorkerImports.WrkrSetImageMappingDimensions(NotateId, width, height);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		public void GetImageMappingDimensions(out int width, out int height)
		{
			int nRet = WorkerImports.WrkrGetImageMappingDimensions(NotateId, out width, out height);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// The cursor selection is passed as its integer value, and the flag is converted with
		/// Bool2Int32.
		/// </summary>
		public void SetUseCursorType(CursorSelection cursorType, 
			bool use)
		{
			int nRet = WorkerImports.WrkrSetUseCursorType(NotateId, (int)cursorType, HelperNX.Bool2Int32(use));
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Converts the worker's integer flag back to bool with Int322Bool.
		/// </summary>
		public bool GetUseCursorType(CursorSelection cursorType)
		{
			int nRet;
			int nUse;

			nRet = WorkerImports.WrkrGetUseCursorType(NotateId, (int)cursorType, out nUse);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return HelperNX.Int322Bool(nUse);
		}

		/// <summary>
		/// Asks the worker to update everything. A nonzero status goes to the error handler.
		/// </summary>
		public void ForceAllUpdate()
		{
			int nRet = WorkerImports.WrkrForceAllUpdate(NotateId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Sets the client window to 0 through the same call as the ClientWindow setter. Unlike
		/// that setter, it checks the returned status.
		/// </summary>
		public void ClientDisconnect()
		{
			int nRet = WorkerImports.WrkrSetClientWindow(NotateId, 0);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// The menu methods below identify a menu by type and tool, and an item within it by top
		/// and sub IDs. Both enums are passed to the worker as integers.
		/// </summary>
		public bool MenuGetEnabled(MenuType menuType, AnnotationTool tool)
		{
			int nRet;
			bool bEnabled;

			nRet = WorkerImports.WrkrMenuGetEnabled(NotateId, (int)menuType, (int)tool, out bEnabled);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bEnabled;
		}

		public void MenuSetEnabled(MenuType menuType, AnnotationTool tool, bool enabled)
		{
			int nRet = WorkerImports.WrkrMenuSetEnabled(NotateId, (int)menuType, (int)tool, enabled);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Adds an item with its text and two user values. These IDs and values are what
		/// OnMenuSelect later reports in MenuEventArgs.
		/// </summary>
		public void MenuAddItem(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId, string menuText, int user1, int user2)
		{
			int nRet = WorkerImports.WrkrMenuAddItem(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, menuText, user1, user2);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Returns whether the worker found an item with these IDs to delete.
		/// </summary>
		public bool MenuDeleteItem(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId)
		{
			int nRet;
			bool bFound;

			nRet = WorkerImports.WrkrMenuDeleteItem(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, out bFound);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bFound;
		}

		/// <summary>
		/// Returns whether the worker found the item whose text was to be changed.
		/// </summary>
		public bool MenuChangeItem(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId, string menuText)
		{
			int nRet;
			bool bFound;

			nRet = WorkerImports.WrkrMenuChangeItem(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, menuText, out bFound);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bFound;
		}

		public string MenuGetItem(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId)
		{
			int nRet;
			string sMenuText;

			nRet = WorkerImports.WrkrMenuGetItem(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, out sMenuText);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return sMenuText;
		}

		/// <summary>
		/// MenuGetFirstItemId starts a walk over the items of one menu and tool, and
		/// MenuGetNextItemId continues it. Next takes no position, so the worker keeps the position
		/// between the calls.
		/// </summary>
		public void MenuGetFirstItemId(MenuType menuType, AnnotationTool tool, out int topMenuId, out int subMenuId)
		{
			int nRet = WorkerImports.WrkrMenuGetFirstItemID(NotateId, (int)menuType, (int)tool, out topMenuId, out subMenuId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		public void MenuGetNextItemId(MenuType menuType, AnnotationTool tool, out int topMenuId, out int subMenuId)
		{
			int nRet = WorkerImports.WrkrMenuGetNextItemID(NotateId, (int)menuType, (int)tool, out topMenuId, out subMenuId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		public bool MenuGetItemChecked(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId)
		{
			int nRet;
			bool bChecked;

			nRet = WorkerImports.WrkrMenuGetItemChecked(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, out bChecked);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bChecked;
		}

		/// <summary>
		/// The exclusive flag is passed to the worker unchanged, as in the enabled and visible
		/// setters below.
		/// </summary>
		public void MenuSetItemChecked(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId, bool checkedItem, bool exclusive)
		{
			int nRet = WorkerImports.WrkrMenuSetItemChecked(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, checkedItem, exclusive);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		public bool MenuGetItemEnabled(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId)
		{
			int nRet;
			bool bEnabled;

			nRet = WorkerImports.WrkrMenuGetItemEnabled(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, out bEnabled);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bEnabled;
		}

		public void MenuSetItemEnabled(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId, bool enabled, bool exclusive)
		{
			int nRet = WorkerImports.WrkrMenuSetItemEnabled(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, enabled, exclusive);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Returns the worker's visibility flag for the item.
		/// </summary>
		public bool MenuGetItemVisible(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId)
		{
			int nRet;
			bool bVisible;

			nRet = WorkerImports.WrkrMenuGetItemVisible(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, out bVisible);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return bVisible;
		}

		public void MenuSetItemVisible(MenuType menuType, AnnotationTool tool, int topMenuId, int subMenuId, bool visible, bool exclusive)
		{
			int nRet = WorkerImports.WrkrMenuSetItemVisible(NotateId, (int)menuType, (int)tool, topMenuId, subMenuId, visible, exclusive);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

        #endregion

	}

	#endregion

}
