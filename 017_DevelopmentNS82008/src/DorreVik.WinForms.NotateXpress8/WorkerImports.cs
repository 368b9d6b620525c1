/*
 * Declares the P/Invoke surface of a native worker library and the two routines that load and
 * unload it. Most worker imports take an instance identifier first, return an int, and pass
 * results back through out or ref parameters. First/next pairs such as WrkrGetFirstLayer and
 * WrkrGetNextLayer take no cursor argument, so the iteration position is kept inside the worker
 * for each instance. Event setters hand managed delegates to native code as callbacks.
 * LoadWorkerDllFromResource and UnloadWorkerDll share one loader field and one loaded flag under a
 * single type-wide lock, and the loader is given the same file name every worker DllImport binds
 * to.
 */
using System;
using System.Runtime.InteropServices;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// Holds only static members: constants, extern declarations, callback delegate types and two
	/// loader routines. Because everything is static, all callers in an application domain share
	/// one loader field and one loaded flag. The runtime resolves each extern lazily. It loads the
	/// named library on the first call to any import from it and binds each entry point on that
	/// entry point's own first call. A wrong file name or export name therefore surfaces as
	/// DllNotFoundException or EntryPointNotFoundException at that call, not when the assembly
	/// loads.
	/// </summary>
	internal class WorkerImports
	{

		/// <summary>
		/// Attribute arguments must be compile-time constants, so the library name is a const
		/// shared by every worker DllImport rather than a value set at run time. GetWorkerDllName
		/// and GetWorkerDllResourceName are built from it as well. Editing it changes three things
		/// at once: the file the imports bind to, the name handed to the loader, and the resource
		/// name the loader receives. All three must keep matching the file that is actually
		/// shipped. DeleteObject is the only import that names a different library.
		/// </summary>
		private const string workerDLL = "DorreVik.Common.NotateXpress8.8.0.26.0.ssm";

		// This is the get of the installation of the NXWorker object which is instantiated by
		//	loadlibrary. It must be included to allow registration of object every time the DLL
		//	is invoked. The GUID is specific to NXWorker class.

		private const string NXGuid="{CAFE9B5B-E033-4408-9D3B-E1F47D527738}";

		// the stamp tool's id (AnnotationTool.StampTool)
		internal const int StampToolID = 4104;

		/// <summary>
		/// Loader instance shared by the load and unload routines. It is null until
		/// LoadWorkerDllFromResource first runs. That method assigns a newly constructed instance
		/// on every call, before it checks workerDllLoaded, so the field holds the loader from the
		/// most recent load call. UnloadWorkerDll calls WorkerLoaderTerminate on whatever instance
		/// the field holds at that moment. Both routines read and write it only while holding the
		/// lock on typeof(WorkerImports).
		/// </summary>
		private static Loader.WorkerLoader workerLoader = null;

		/// <summary>
		/// True only between a WorkerLoaderInitialize call that returned without throwing and the
		/// next completed UnloadWorkerDll. It makes repeated load calls skip initialization and
		/// makes unload do nothing when no load is on record, so each routine can be called more
		/// than once. The flag is set only after the initialize call returns, so an exception
		/// leaves it false and the next load call tries again. Like workerLoader, it is touched
		/// only inside the type lock.
		/// </summary>
		private static bool workerDllLoaded = false;

		/////////////////////////////////////////////////////////
		// Worker exported function declarations
		/////////////////////////////////////////////////////////

		//////////////////////////// WrkrSetClientWindow ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetClientWindow" ) ]
		internal static extern int WrkrSetClientWindow( 
			int dwNotateID, 
			int hWnd);
		//////////////////////////// END WrkrSetClientWindow ////////////////////////////

		//////////////////////////// WrkrSetClientWindowRuntime ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetClientWindowRuntime" ) ]
		internal static extern int WrkrSetClientWindowRuntime( 
			int dwNotateID, 
			int hWnd);
		//////////////////////////// END WrkrSetClientWindowRuntime ////////////////////////////

		//////////////////////////// WrkrSetupContextPtr ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetupContextPtr" ) ]
		internal static extern int WrkrSetupContextPtr(
			int dwNotateID);
		//////////////////////////// END WrkrSetupContextPtr ////////////////////////////

		//////////////////////////// WrkrCreateANotate ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrCreateANotate" ) ]
		internal static extern void WrkrCreateANotate(
			out IntPtr dwNotateID);
		//////////////////////////// END WrkrCreateANotate ////////////////////////////

		//////////////////////////// WrkrDesignRun ////////////////////////////
		internal delegate bool DesignRunProc(int dwID);
		/// <summary>
		/// ExactSpelling=true makes the runtime look up WrkrDesignRun under exactly that name. The
		/// other declarations leave it false; with C#'s default ANSI character set, the runtime
		/// then also tries the name with an A suffix if the plain name is not exported. The managed
		/// name SetDesignRun differs from the export, and EntryPoint alone decides which export is
		/// called. DesignRunProc's bool result is marshaled as a 4-byte Win32 BOOL. The native
		/// function pointer made from pfnDR is valid only while the caller keeps the delegate
		/// object reachable.
		/// </summary>
		[DllImport (workerDLL, EntryPoint="WrkrDesignRun", ExactSpelling=true)]
		internal static extern int SetDesignRun(int dwID, WorkerImports.DesignRunProc pfnDR, int dwUser);
		//////////////////////////// END WrkrDesignRun ////////////////////////////

		//////////////////////////// WrkrSetRunmodeEvent ////////////////////////////
		internal delegate void RunmodeEventProc(int Instance, int Type, int Layer, int SequenceNumber, 
			int Parm1, int Parm2, int Parm3, int Parm4);
		/// <summary>
		/// Registers one instance's runmode callback under eventID. The marshaler turns pfnCB into
		/// a native function pointer. The garbage collector cannot see that native copy, so the
		/// managed side must hold its own reference to the delegate, for example in a field, for as
		/// long as the worker may still call it. RunmodeEventProc's eight ints are passed by value
		/// and it returns void, so the worker gets nothing back from the handler. dwUser crosses
		/// the boundary as a plain 4-byte int.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetRunmodeEvent" ) ]
		internal static extern int WrkrSetRunmodeEvent(
			int dwNotateID, 
			int eventID,
			RunmodeEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetRunmodeEvent ////////////////////////////

		//////////////////////////// WrkrSetGetLayerPasswordEvent ////////////////////////////
		internal delegate void GetLayerPasswordEventProc(int Instance, 
			[ MarshalAs(UnmanagedType.BStr) ] string LayerName, 
			[ MarshalAs(UnmanagedType.BStr) ] ref string Password);
 
		/// <summary>
		/// This callback can send data back to the worker. LayerName arrives as a BSTR that the
		/// marshaler copies into a managed string. Password is a BSTR passed by reference, so a
		/// string assigned to it inside the handler is marshaled back to the worker as a BSTR when
		/// the handler returns. A handler that does not assign it returns the value the worker
		/// passed in. As with the other callback setters, the delegate must stay referenced on the
		/// managed side while it is registered.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetGetLayerPasswordEvent" ) ]
		internal static extern int WrkrSetGetLayerPasswordEvent(
			int dwNotateID, 
			int eventID,
			GetLayerPasswordEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetGetLayerPasswordEvent ////////////////////////////

		//////////////////////////// WrkrSetUserDrawEvent ////////////////////////////
		internal delegate void UserDrawEventProc(int Instance, int hdc, 
			int X, int Y, int Width, int Height, 
			int LayerHandle, int SequenceNumber, int UserLong);
		/// <summary>
		/// UserDrawEventProc receives hdc as an int, so the device-context handle arrives as a
		/// 32-bit value. APIs that take an IntPtr, such as Graphics.FromHdc, need it wrapped with
		/// new IntPtr(hdc) first. X, Y, Width, Height, LayerHandle, SequenceNumber and UserLong are
		/// ints copied in by value, so the handler cannot report anything back through them. The
		/// registration follows the same instance, event id, callback, user value order as the
		/// other setters.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetUserDrawEvent" ) ]
		internal static extern int WrkrSetUserDrawEvent(
			int dwNotateID, 
			int eventID,
			UserDrawEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetUserDrawEvent ////////////////////////////

		//////////////////////////// WrkrSetStampingEvent ////////////////////////////
		internal delegate void StampingEventProc(int Instance);
		/// <summary>
		/// StampingEventProc carries only the instance identifier. A handler that needs more
		/// context has to query the worker through the other imports, using that identifier as
		/// their dwNotateID argument; for example, WrkrGetCurrentLayer gives the current layer.
		/// Because the delegate is turned into a native function pointer, the object passed as
		/// pfnCB has to stay referenced from managed code after this call returns. A local variable
		/// that goes out of scope is not enough.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetStampingEvent" ) ]
		internal static extern int WrkrSetStampingEvent(
			int dwNotateID, 
			int eventID,
			StampingEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetStampingEvent ////////////////////////////

		//////////////////////////// WrkrSetCurrentLayerChangeEvent ////////////////////////////
		internal delegate void CurrentLayerChangeEventProc(int Instance, int LayerHandle);
		/// <summary>
		/// CurrentLayerChangeEventProc receives two ints and returns void. The marshaler maps
		/// callback arguments by position, not by name, so the delegate's parameter order must
		/// match the order in which the native side pushes them. Swapping Instance and LayerHandle
		/// here would compile, but the handler would receive each value in the other's slot. Each
		/// Wrkr...Event setter in this file shares the same four-argument registration shape and
		/// int result.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetCurrentLayerChangeEvent" ) ]
		internal static extern int WrkrSetCurrentLayerChangeEvent(
			int dwNotateID, 
			int eventID,
			CurrentLayerChangeEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetCurrentLayerChangeEvent ////////////////////////////

		//////////////////////////// WrkrSetItemChangedEvent ////////////////////////////
		internal delegate void ItemChangedEventProc(int Instance, int LayerHandle, int SequenceNumber, int Attribute);
		/// <summary>
		/// ItemChangedEventProc has four int parameters: Instance, LayerHandle, SequenceNumber and
		/// Attribute. Attribute arrives as a bare int with no enum applied, so any translation into
		/// a named value happens in the managed handler. On 32-bit Windows with the default stdcall
		/// convention, the callee removes its own arguments from the stack, here four 4-byte ints
		/// or 16 bytes. The native caller's declaration must therefore list exactly four 32-bit
		/// parameters.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetItemChangedEvent" ) ]
		internal static extern int WrkrSetItemChangedEvent(
			int dwNotateID, 
			int eventID,
			ItemChangedEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetItemChangedEvent ////////////////////////////

		//////////////////////////// WrkrSetUserGroupCreatedEvent ////////////////////////////
		internal delegate void UserGroupCreatedEventProc(int Instance, int LayerHandle, int GroupId);
		/// <summary>
		/// UserGroupCreatedEventProc and UserGroupDestroyedEventProc have identical signatures but
		/// are distinct delegate types. An instance of one cannot be passed to the other's setter,
		/// although a single method with matching parameters can back both. GroupId and LayerHandle
		/// arrive as ints by value. Registering a new delegate for the same event leaves the old
		/// one's lifetime to the caller, and the old delegate must stay referenced until the worker
		/// can no longer call it.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetUserGroupCreatedEvent" ) ]
		internal static extern int WrkrSetUserGroupCreatedEvent(
			int dwNotateID, 
			int eventID,
			UserGroupCreatedEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetUserGroupCreatedEvent ////////////////////////////

		//////////////////////////// WrkrSetUserGroupDestroyedEvent ////////////////////////////
		internal delegate void UserGroupDestroyedEventProc(int Instance, int LayerHandle, int GroupId);
		/// <summary>
		/// The counterpart setter for the destroyed notification, with the same three-int callback
		/// shape as the created one. Because the two delegate types are separate, a handler for
		/// each has to be registered with its own setter; registering one does not register the
		/// other. The int returned by the setter is the worker's own result and is passed straight
		/// to the caller without being checked here.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetUserGroupDestroyedEvent" ) ]
		internal static extern int WrkrSetUserGroupDestroyedEvent(
			int dwNotateID, 
			int eventID,
			UserGroupDestroyedEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetUserGroupDestroyedEvent ////////////////////////////

		//////////////////////////// WrkrSetMenuEvent ////////////////////////////
		internal delegate void MenuEventProc(int Instance, int Menu, int Tool, int TopMenuId, int SubMenuId,
			int User1, int User2, int LayerHandle, int SequenceNumber);
		/// <summary>
		/// MenuEventProc passes nine ints. Its parameter names Menu, Tool, TopMenuId, SubMenuId,
		/// User1 and User2 mirror the arguments of WrkrMenuAddItem, but the declarations do not
		/// link them; only the values the worker sends are received. With the default stdcall
		/// convention on 32-bit Windows, the callback pops nine 4-byte arguments, or 36 bytes.
		/// Adding or removing a parameter here without matching the native side would unbalance the
		/// stack on return.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetMenuEvent" ) ]
		internal static extern int WrkrSetMenuEvent(
			int dwNotateID, 
			int eventID,
			MenuEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetMenuEvent ////////////////////////////

		//////////////////////////// WrkrSetToolbarEvent ////////////////////////////
		internal delegate void ToolbarEventProc(int Instance, int Tool, int LayerHandle);
		/// <summary>
		/// ToolbarEventProc takes three ints, Instance, Tool and LayerHandle, which is 12 bytes of
		/// arguments under stdcall on 32-bit Windows. Tool arrives as a raw int. StampToolID at the
		/// top of this class is one such int constant that managed code can compare against. The
		/// delegate object handed over as pfnCB has to outlive its registration on the managed
		/// side, because the worker holds only the marshaled function pointer.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolbarEvent" ) ]
		internal static extern int WrkrSetToolbarEvent(
			int dwNotateID, 
			int eventID,
			ToolbarEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetToolbarEvent ////////////////////////////

		//////////////////////////// WrkrSetAnnotationEvent ////////////////////////////
		internal delegate void AnnotationEventProc(int Instance, int Type, int Data);
		/// <summary>
		/// AnnotationEventProc reports a Type and a Data value as plain ints alongside the
		/// instance. Any meaning for Data depends on Type and is not expressed in this declaration,
		/// so the handler has to interpret the pair itself. The setter's arguments follow the order
		/// shared by the other event setters: the instance identifier, the event id, the callback,
		/// then the user int.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetAnnotationEvent" ) ]
		internal static extern int WrkrSetAnnotationEvent(
			int dwNotateID, 
			int eventID,
			AnnotationEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetAnnotationEvent ////////////////////////////

		//////////////////////////// WrkrSetLayerRestoredEvent ////////////////////////////
		internal delegate void LayerRestoredEventProc(int Instance, int LayerHandle);
		/// <summary>
		/// LayerRestoredEventProc has the same (int, int) signature as CurrentLayerChangeEventProc
		/// but is a separate type, so a delegate built for one setter cannot be passed to the other
		/// without creating a new delegate over the same method. As with every callback in this
		/// file, the marshaled pointer is valid only while the managed delegate stays reachable.
		/// </summary>
		[ DllImport( workerDLL, EntryPoint="WrkrSetLayerRestoredEvent" ) ]
		internal static extern int WrkrSetLayerRestoredEvent(
			int dwNotateID, 
			int eventID,
			LayerRestoredEventProc pfnCB,
			int dwUser);
		//////////////////////////// END WrkrSetLayerRestoredEvent ////////////////////////////

		//////////////////////////// WrkrGetIsRefuseEvents ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetIsRefuseEvents" ) ]
		internal static extern int WrkrGetIsRefuseEvents(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetIsRefuseEvents ////////////////////////////

		//////////////////////////// WrkrSetIsRefuseEvents ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetIsRefuseEvents" ) ]
		internal static extern int WrkrSetIsRefuseEvents(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetIsRefuseEvents ////////////////////////////

		//////////////////////////// WrkrGetAllowPaint ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetAllowPaint" ) ]
		internal static extern int WrkrGetAllowPaint(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetAllowPaint ////////////////////////////

		//////////////////////////// WrkrSetAllowPaint ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetAllowPaint" ) ]
		internal static extern int WrkrSetAllowPaint(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetAllowPaint ////////////////////////////

		//////////////////////////// WrkrGetUpdate ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetUpdate" ) ]
		internal static extern int WrkrGetUpdate(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetUpdate ////////////////////////////

		//////////////////////////// WrkrSetUpdate ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetUpdate" ) ]
		internal static extern int WrkrSetUpdate(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetUpdate ////////////////////////////

		//////////////////////////// WrkrGetDebug ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDebug" ) ]
		internal static extern int WrkrGetDebug(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetDebug ////////////////////////////

		//////////////////////////// WrkrSetDebug ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDebug" ) ]
		internal static extern int WrkrSetDebug(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetDebug ////////////////////////////

		//////////////////////////// WrkrGetDebugLogFile ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDebugLogFile" ) ]
		internal static extern int WrkrGetDebugLogFile(
			int dwNotateID,
			[ MarshalAs(UnmanagedType.BStr) ] out string pVal);
		//////////////////////////// END WrkrGetDebugLogFile ////////////////////////////

		//////////////////////////// WrkrSetDebugLogFile ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDebugLogFile" ) ]
		internal static extern int WrkrSetDebugLogFile(
			int dwNotateID,
			[ MarshalAs(UnmanagedType.BStr) ] string newVal);
		//////////////////////////// END WrkrSetDebugLogFile ////////////////////////////

		//////////////////////////// WrkrGetErrorLevel ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetErrorLevel" ) ]
		internal static extern int WrkrGetErrorLevel(
			int dwNotateID, 
			out int pVal);
		//////////////////////////// END WrkrGetErrorLevel ////////////////////////////

		//////////////////////////// WrkrSetErrorLevel ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetErrorLevel" ) ]
		internal static extern int WrkrSetErrorLevel(
			int dwNotateID, 
			int newVal);
		//////////////////////////// END WrkrSetErrorLevel ////////////////////////////

		//////////////////////////// WrkrGetDefaultAttribute ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultAttribute" ) ]
		internal static extern int WrkrGetDefaultAttribute(
			int dwNotateID, 
			int dwAttribute,
			out int pVal);
		//////////////////////////// END WrkrGetDefaultAttribute ////////////////////////////

		//////////////////////////// WrkrSetDefaultAttribute ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultAttribute" ) ]
		internal static extern int WrkrSetDefaultAttribute(
			int dwNotateID, 
			int dwAttribute,
			int newVal);
		//////////////////////////// END WrkrSetDefaultAttribute ////////////////////////////

		//////////////////////////// WrkrSetImageMappingDimensions ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetImageMappingDimensions" ) ]
		internal static extern int WrkrSetImageMappingDimensions(
			int dwNotateID,
			int width, 
			int height);
		//////////////////////////// END WrkrSetImageMappingDimensions ////////////////////////////

		//////////////////////////// WrkrGetImageMappingDimensions ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetImageMappingDimensions" ) ]
		internal static extern int WrkrGetImageMappingDimensions(
			int dwNotateID,
			out int width, 
			out int height);
		//////////////////////////// END WrkrGetImageMappingDimensions ////////////////////////////

		//////////////////////////// WrkrSetUseCursorType ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetUseCursorType" ) ]
		internal static extern int WrkrSetUseCursorType(
			int dwNotateID,
			int cursorType, 
			int use);
		//////////////////////////// END WrkrSetUseCursorType ////////////////////////////

		//////////////////////////// WrkrGetUseCursorType ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetUseCursorType" ) ]
		internal static extern int WrkrGetUseCursorType(
			int dwNotateID,
			int cursorType, 
			out int pUse);
		//////////////////////////// END WrkrGetUseCursorType ////////////////////////////

		//////////////////////////// WrkrForceAllUpdate ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrForceAllUpdate" ) ]
		internal static extern int WrkrForceAllUpdate(
			int dwNotateID);
		//////////////////////////// END WrkrForceAllUpdate ////////////////////////////

		//////////////////////////// WrkrGetDefaultAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultAttributeString" ) ]
		internal static extern int WrkrGetDefaultAttributeString(
			int dwNotateID, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ] ref string pVal);
		//////////////////////////// END WrkrGetDefaultAttributeString ////////////////////////////

		//////////////////////////// WrkrSetDefaultAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultAttributeString" ) ]
		internal static extern int WrkrSetDefaultAttributeString(
			int dwNotateID, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ] string newVal);
		//////////////////////////// END WrkrSetDefaultAttributeString ////////////////////////////

		//////////////////////////// WrkrSetLayersCollectionProc ////////////////////////////
		internal delegate int LayersCollectionProc(int UselessParam);
		/// <summary>
		/// Unlike the event setters, this registration has no eventID argument. It takes the
		/// instance, the callback and dwUser in that order. Apart from DesignRunProc,
		/// LayersCollectionProc is the only callback here that returns a value, and its int result
		/// flows back to the worker. The parameter named UselessParam still occupies one 4-byte
		/// argument slot. It must stay in the signature so the argument layout matches what the
		/// native side passes.
		/// </summary>
		[DllImport( workerDLL, EntryPoint="WrkrSetLayersCollectionProc" )]
		internal static extern int WrkrSetLayersCollectionProc(
			int dwNotateID, 
			LayersCollectionProc pfnLC, 
			int dwUser);
		//////////////////////////// END WrkrSetLayersCollectionProc ////////////////////////////
		
		//////////////////////////// WrkrCreateLayer ////////////////////////////
		[DllImport( workerDLL, EntryPoint="WrkrCreateLayer" )]
		internal static extern int WrkrCreateLayer(
			int dwNotateID, 
			out int LayerID);
		//////////////////////////// END WrkrCreateLayer ////////////////////////////

		//////////////////////////// WrkrDeleteLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrDeleteLayer" ) ]
		internal static extern int WrkrDeleteLayer(
			int dwNotateID, 
			int LayerID);
		//////////////////////////// END WrkrDeleteLayer ////////////////////////////

		//////////////////////////// WrkrIsLayerPasteAvailable ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrIsLayerPasteAvailable" ) ]
		internal static extern int WrkrIsLayerPasteAvailable(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrIsLayerPasteAvailable ////////////////////////////

		//////////////////////////// WrkrIsElementPasteAvailable ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrIsElementPasteAvailable" ) ]
		internal static extern int WrkrIsElementPasteAvailable(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrIsElementPasteAvailable ////////////////////////////

		//////////////////////////// WrkrSetTIFFAnnotationType ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetTIFFAnnotationType" ) ]
		internal static extern int WrkrSetTIFFAnnotationType(
			int dwNotateID,
			int AnnotationType);
		//////////////////////////// END WrkrSetTIFFAnnotationType ////////////////////////////

		//////////////////////////// WrkrSetPreserveWangLayers ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetPreserveWangLayers" ) ]
		internal static extern int WrkrSetPreserveWangLayers(
			int dwNotateID,
			bool newVal);
		//////////////////////////// END WrkrSetPreserveWangLayers ////////////////////////////

		//////////////////////////// WrkrStoreAnnotation ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrStoreAnnotation" ) ]
		internal static extern int WrkrStoreAnnotation(
			int dwNotateID, 
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrStoreAnnotation ////////////////////////////

		//////////////////////////// WrkrSaveStream ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSaveStream" ) ]
		internal static extern int WrkrSaveStream(
			int dwNotateID, 
			out object newVal);
		//////////////////////////// END WrkrSaveStream ////////////////////////////

		//////////////////////////// WrkrSaveLayerStream ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSaveLayerStream" ) ]
		internal static extern int WrkrSaveLayerStream(
			int dwNotateID,
			int dwLayerID, 
			out object newVal);
		//////////////////////////// END WrkrSaveLayerStream ////////////////////////////

		//////////////////////////// WrkrRetrieveAnnotation ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrRetrieveAnnotation" ) ]
		internal static extern int WrkrRetrieveAnnotation(
			int dwNotateID,
			[ MarshalAs(UnmanagedType.BStr) ] string newVal);
		//////////////////////////// END WrkrRetrieveAnnotation ////////////////////////////

		//////////////////////////// WrkrLoadStream ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrLoadStream" ) ]
		internal static extern int WrkrLoadStream(
			int dwNotateID, 
			ref object newVal);
		//////////////////////////// END WrkrLoadStream ////////////////////////////

		//////////////////////////// WrkrLoadLayerStream ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrLoadLayerStream" ) ]
		internal static extern int WrkrLoadLayerStream(
			int dwNotateID, 
			out int dwLayerID, 
			ref object newVal);
		//////////////////////////// END WrkrLoadLayerStream ////////////////////////////

		//////////////////////////// WrkrBrand ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrBrand" ) ]
		internal static extern int WrkrBrand(
			int dwNotateID, 
			int newVal);
		//////////////////////////// END WrkrBrand ////////////////////////////

		//////////////////////////// WrkrGetCurrentLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetCurrentLayer" ) ]
		internal static extern int WrkrGetCurrentLayer(
			int dwNotateID, 
			out int dwLayerID);
		//////////////////////////// END WrkrGetCurrentLayer ////////////////////////////

		//////////////////////////// WrkrGetFirstLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetFirstLayer" ) ]
		internal static extern int WrkrGetFirstLayer(
			int dwNotateID, 
			out int LayerID);
		//////////////////////////// END WrkrGetFirstLayer ////////////////////////////

		//////////////////////////// WrkrGetNextLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetNextLayer" ) ]
		internal static extern int WrkrGetNextLayer(
			int dwNotateID, 
			out int LayerID);
		//////////////////////////// END WrkrGetNextLayer ////////////////////////////

		//////////////////////////// WrkrGetPassword ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetPassword" ) ]
		internal static extern int WrkrGetPassword(
			int dwNotateID,
			int LayerID, 
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrGetPassword ////////////////////////////

		//////////////////////////// WrkrSetPassword ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetPassword" ) ]
		internal static extern int WrkrSetPassword(
			int dwNotateID,
			int LayerID, 
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrSetPassword ////////////////////////////

		//////////////////////////// WrkrSelectLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSelectLayer" ) ]
		internal static extern int WrkrSelectLayer(
			int dwNotateID, 
			int LayerID);
		//////////////////////////// END WrkrSelectLayer ////////////////////////////

		//////////////////////////// WrkrCopyLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrCopyLayer" ) ]
		internal static extern int WrkrCopyLayer(
			int dwNotateID, 
			int LayerID);
		//////////////////////////// END WrkrCopyLayer ////////////////////////////

		//////////////////////////// WrkrGetIsSelection ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetIsSelection" ) ]
		internal static extern int WrkrGetIsSelection(
			int dwNotateID, 
			int LayerID,
			out bool pVal);
		//////////////////////////// END WrkrGetIsSelection ////////////////////////////

		//////////////////////////// WrkrGetLayerAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetLayerAttributeBool" ) ]
		internal static extern int WrkrGetLayerAttributeBool(
			int dwNotateID, 
			int dwLayerID,
			int dwAttribute, 
			out bool pVal);
		//////////////////////////// END WrkrGetLayerAttributeBool ////////////////////////////

		//////////////////////////// WrkrSetLayerAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetLayerAttributeBool" ) ]
		internal static extern int WrkrSetLayerAttributeBool(
			int dwNotateID,
			int dwLayerID, 
			int dwAttribute, 
			bool newVal);
		//////////////////////////// END WrkrSetLayerAttributeBool ////////////////////////////

		//////////////////////////// WrkrGetLayerAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetLayerAttributeString" ) ]
		internal static extern int WrkrGetLayerAttributeString(
			int dwNotateID, 
			int dwLayerID,
			int dwAttribute, 
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrGetLayerAttributeString ////////////////////////////

		//////////////////////////// WrkrSetLayerAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetLayerAttributeString" ) ]
		internal static extern int WrkrSetLayerAttributeString(
			int dwNotateID,
			int dwLayerID, 
			int dwAttribute, 
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrSetLayerAttributeString ////////////////////////////

		//////////////////////////// WrkrPrgGetFirstSelected ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetFirstSelected" ) ]
		internal static extern int WrkrPrgGetFirstSelected(
			int dwNotateID, 
			int dwLayerID,
			out int ElementID);
		//////////////////////////// END WrkrPrgGetFirstSelected ////////////////////////////
	
		//////////////////////////// WrkrPrgGetNextSelected ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetNextSelected" ) ]
		internal static extern int WrkrPrgGetNextSelected(
			int dwNotateID, 
			int dwLayerID,
			out int ElementID);
		//////////////////////////// END WrkrPrgGetNextSelected ////////////////////////////
	
		//////////////////////////// WrkrDeleteElementSelected ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrDeleteElementSelected" ) ]
		internal static extern int WrkrDeleteElementSelected(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrDeleteElementSelected ////////////////////////////
	
		//////////////////////////// WrkrCutElement ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrCutElement" ) ]
		internal static extern int WrkrCutElement(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrCutElement ////////////////////////////
	
		//////////////////////////// WrkrCopyElement ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrCopyElement" ) ]
		internal static extern int WrkrCopyElement(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrCopyElement ////////////////////////////
	
		//////////////////////////// WrkrPasteElement ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPasteElement" ) ]
		internal static extern int WrkrPasteElement(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrPasteElement ////////////////////////////
	
		//////////////////////////// WrkrBringToFrontElement ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrBringToFrontElement" ) ]
		internal static extern int WrkrBringToFrontElement(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrBringToFrontElement ////////////////////////////
	
		//////////////////////////// WrkrSendToBackElement ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSendToBackElement" ) ]
		internal static extern int WrkrSendToBackElement(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrSendToBackElement ////////////////////////////
	
		//////////////////////////// WrkrReverse ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrReverse" ) ]
		internal static extern int WrkrReverse(
			int dwNotateID, 
			int dwLayerID);
		//////////////////////////// END WrkrReverse ////////////////////////////
	
		//////////////////////////// WrkrPrgSelectAll ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSelectAll" ) ]
		internal static extern int WrkrPrgSelectAll(
			int dwNotateID, 
			int dwLayerID, 
			bool newVal);
		//////////////////////////// END WrkrPrgSelectAll ////////////////////////////
	
		//////////////////////////// WrkrPrgDeleteItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgDeleteItem" ) ]
		internal static extern int WrkrPrgDeleteItem(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle);
		//////////////////////////// END WrkrPrgDeleteItem ////////////////////////////
	
		//////////////////////////// WrkrElementCreate ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementCreate" ) ]
		internal static extern int WrkrElementCreate(
			int dwNotateID, 
			out int dwElementHandle);
		//////////////////////////// END WrkrElementCreate ////////////////////////////
	
		//////////////////////////// WrkrElementLayerAppend ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementLayerAppend" ) ]
		internal static extern int WrkrElementLayerAppend(
			int dwNotateID, 
			int dwLayerID,
			int dwElementHandle, 
			out int dwSeqNum);
		//////////////////////////// END WrkrElementLayerAppend ////////////////////////////
	
		//////////////////////////// WrkrElementDestroy ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementDestroy" ) ]
		internal static extern int WrkrElementDestroy(
			int dwNotateID, 
			int dwElementHandle);
		//////////////////////////// END WrkrElementDestroy ////////////////////////////
	
		//////////////////////////// WrkrPrgGetItemRect ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetItemRect" ) ]
		internal static extern int WrkrPrgGetItemRect(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			out int left,
			out int top,
			out int right,
			out int bottom);
		//////////////////////////// END WrkrPrgGetItemRect ////////////////////////////

		//////////////////////////// WrkrPrgSetItemRect ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetItemRect" ) ]
		internal static extern int WrkrPrgSetItemRect(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int left,
			int top,
			int right,
			int bottom);
		//////////////////////////// END WrkrPrgSetItemRect //////////////////////////////
	

		//////////////////////////// WrkrPrgGetItemFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetItemFont" ) ]
		internal static extern int WrkrPrgGetItemFont(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			out IntPtr pVal);
		//////////////////////////// END WrkrPrgGetItemFont ////////////////////////////
	
		//////////////////////////// WrkrPrgSetItemFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetItemFont" ) ]
		internal static extern int WrkrPrgSetItemFont(
			int dwNotateID, 
			int dwLayerID,
			int dwElementHandle,
			IntPtr newVal);
		//////////////////////////// END WrkrPrgSetItemFont ////////////////////////////
	
		//////////////////////////// WrkrGetObjectAttributeLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetObjectAttributeLong" ) ]
		internal static extern int WrkrGetObjectAttributeLong(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			out int pVal);
		//////////////////////////// END WrkrGetObjectAttributeLong ////////////////////////////
	
		//////////////////////////// WrkrSetObjectAttributeLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetObjectAttributeLong" ) ]
		internal static extern int WrkrSetObjectAttributeLong(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			int newVal);
		//////////////////////////// END WrkrSetObjectAttributeLong ////////////////////////////
	
		//////////////////////////// WrkrGetObjectAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetObjectAttributeBool" ) ]
		 
		internal static extern int WrkrGetObjectAttributeBool(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			out bool pVal);

		//////////////////////////// END WrkrGetObjectAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrSetObjectAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetObjectAttributeBool" ) ]
		internal static extern int WrkrSetObjectAttributeBool(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			bool newVal);
		//////////////////////////// END WrkrSetObjectAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrGetObjectAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetObjectAttributeString" ) ]
		internal static extern int WrkrGetObjectAttributeString(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrGetObjectAttributeString ////////////////////////////

		//////////////////////////// WrkrSetObjectAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetObjectAttributeString" ) ]
		internal static extern int WrkrSetObjectAttributeString(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrSetObjectAttributeString ////////////////////////////

		//////////////////////////// WrkrGetObjectAttributeVariant ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetObjectAttributeVariant" ) ]
		internal static extern int WrkrGetObjectAttributeVariant(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int dwAttribute,
			out DateTime pVal);
		//////////////////////////// END WrkrGetObjectAttributeVariant ////////////////////////////
	
		//////////////////////////// WrkrPasteLayer ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPasteLayer" ) ]
		internal static extern int WrkrPasteLayer(
			int dwNotateID, 
			out int pVal);
		//////////////////////////// END WrkrPasteLayer ////////////////////////////
	
		//////////////////////////// WrkrElementSetBoundingRect ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementSetBoundingRect" ) ]
		internal static extern int WrkrElementSetBoundingRect(
			int dwNotateID, 
			int dwElementHandle,
			int left,
			int top,
			int right,
			int bottom);
		//////////////////////////// END WrkrElementSetBoundingRect ////////////////////////////
	
		//////////////////////////// WrkrElementSetFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementSetFont" ) ]
		internal static extern int WrkrElementSetFont(
			int dwNotateID, 
			int dwElementHandle,
			IntPtr newVal);
		//////////////////////////// END WrkrElementSetFont ////////////////////////////

		//////////////////////////// WrkrPrgSetElementAttributeLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetElementAttributeLong" ) ]
		internal static extern int WrkrPrgSetElementAttributeLong(
			int dwNotateID, 
			int dwElementHandle,
			int dwAttribute,
			int newVal);
		//////////////////////////// END WrkrPrgSetElementAttributeLong ////////////////////////////

		//////////////////////////// WrkrPrgSetElementAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetElementAttributeBool" ) ]
		internal static extern int WrkrPrgSetElementAttributeBool(
			int dwNotateID, 
			int dwElementHandle,
			int dwAttribute,
			bool newVal);
		//////////////////////////// END WrkrPrgSetElementAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrPrgSetElementAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetElementAttributeString" ) ]
		internal static extern int WrkrPrgSetElementAttributeString(
			int dwNotateID, 
			int dwElementHandle,
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrPrgSetElementAttributeString ////////////////////////////
		
		//////////////////////////// WrkrPrgSetItemPoint ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgSetItemPoint" ) ]
		internal static extern int WrkrPrgSetItemPoint(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int whichPoint, 
			int x, 
			int y);
		//////////////////////////// END WrkrPrgSetItemPoint ////////////////////////////
	
		//////////////////////////// WrkrPrgGetItemPoint ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetItemPoint" ) ]
		internal static extern int WrkrPrgGetItemPoint(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			int whichPoint, 
			out int px, 
			out int py);
		//////////////////////////// END WrkrPrgGetItemPoint ////////////////////////////
	
		//////////////////////////// WrkrPrgGetRulerLength ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetRulerLength" ) ]
		internal static extern int WrkrPrgGetRulerLength(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementHandle,
			out float pVal);
		//////////////////////////// END WrkrPrgGetRulerLength ////////////////////////////
	
		//////////////////////////// WrkrElementAddPoint ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrElementAddPoint" ) ]
		internal static extern int WrkrElementAddPoint(
			int dwNotateID, 
			int dwElementHandle,
			int x,
			int y);
		//////////////////////////// END WrkrElementAddPoint ////////////////////////////

		//////////////////////////// WrkrGrpCreateGroup ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpCreateGroup" ) ]
		internal static extern int WrkrGrpCreateGroup(
			int dwNotateID,
			int dwLayerID,
			[ MarshalAs(UnmanagedType.BStr) ]
			string bstrName,
			int dwUserLong, 
			out int dwGroupID);
		//////////////////////////// END WrkrGrpCreateGroup ////////////////////////////
	
		//////////////////////////// WrkrGrpGetName ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetName" ) ]
		internal static extern int WrkrGrpGetName(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrGrpGetName ////////////////////////////

		//////////////////////////// WrkrGrpSetName ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetName" ) ]
		internal static extern int WrkrGrpSetName(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrGrpSetName ////////////////////////////

		//////////////////////////// WrkrGrpGetUserLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetUserLong" ) ]
		internal static extern int WrkrGrpGetUserLong(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out int pVal);
		//////////////////////////// END WrkrGrpGetUserLong ////////////////////////////
	
		//////////////////////////// WrkrGrpSetUserLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetUserLong" ) ]
		internal static extern int WrkrGrpSetUserLong(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			int newVal);
		//////////////////////////// END WrkrGrpSetUserLong ////////////////////////////
	
		//////////////////////////// WrkrGrpGetUserString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetUserString" ) ]
		internal static extern int WrkrGrpGetUserString(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrGrpGetUserString ////////////////////////////
	
		//////////////////////////// WrkrGrpSetUserString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetUserString" ) ]
		internal static extern int WrkrGrpSetUserString(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrGrpSetUserString ////////////////////////////
	
		//////////////////////////// WrkrGrpGetYoked ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetYoked" ) ]
		internal static extern int WrkrGrpGetYoked(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out bool pVal);
		//////////////////////////// END WrkrGrpGetYoked ////////////////////////////
	
		//////////////////////////// WrkrGrpSetYoked ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetYoked" ) ]
		internal static extern int WrkrGrpSetYoked(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			bool newVal);
		//////////////////////////// END WrkrGrpSetYoked ////////////////////////////
	
		//////////////////////////// WrkrGrpDestroyGroup ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpDestroyGroup" ) ]
		internal static extern int WrkrGrpDestroyGroup(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID);
		//////////////////////////// END WrkrGrpDestroyGroup ////////////////////////////
	
		//////////////////////////// WrkrGetAllowUserGrouping ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetAllowUserGrouping" ) ]
		internal static extern int WrkrGetAllowUserGrouping(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetAllowUserGrouping ////////////////////////////
	
		//////////////////////////// WrkrSetAllowUserGrouping ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetAllowUserGrouping" ) ]
		internal static extern int WrkrSetAllowUserGrouping(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetAllowUserGrouping ////////////////////////////
	
		//////////////////////////// WrkrGrpAddItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpAddItem" ) ]
		internal static extern int WrkrGrpAddItem(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			int dwElementID);
		//////////////////////////// END WrkrGrpAddItem ////////////////////////////
	
		//////////////////////////// WrkrGrpRemoveItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpRemoveItem" ) ]
		internal static extern int WrkrGrpRemoveItem(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			int dwElementID);
		//////////////////////////// END WrkrGrpRemoveItem ////////////////////////////
	
		//////////////////////////// WrkrGrpGetRect ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetRect" ) ]
		internal static extern int WrkrGrpGetRect(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out int left,
			out int top,
			out int right,
			out int bottom);
		//////////////////////////// END WrkrGrpGetRect //////////////////////////////
	
		//////////////////////////// WrkrGrpSetRect ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetRect" ) ]
		internal static extern int WrkrGrpSetRect(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			int left,
			int top,
			int right,
			int bottom);
		//////////////////////////// END WrkrGrpSetRect //////////////////////////////
	
		//////////////////////////// WrkrGrpGetSelected ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetSelected" ) ]
		internal static extern int WrkrGrpGetSelected(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out bool pVal);
		//////////////////////////// END WrkrGrpGetSelected ////////////////////////////
	
		//////////////////////////// WrkrGrpSetSelected ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpSetSelected" ) ]
		internal static extern int WrkrGrpSetSelected(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			bool newVal);
		//////////////////////////// END WrkrGrpSetSelected ////////////////////////////
	
		//////////////////////////// WrkrGrpInvert ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpInvert" ) ]
		internal static extern int WrkrGrpInvert(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID);
		//////////////////////////// END WrkrGrpInvert ////////////////////////////
	
		//////////////////////////// WrkrGrpMirror ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpMirror" ) ]
		internal static extern int WrkrGrpMirror(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID);
		//////////////////////////// END WrkrGrpMirror ////////////////////////////
	
		//////////////////////////// WrkrPrgGetFirstItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetFirstItem" ) ]
		internal static extern int WrkrPrgGetFirstItem(
			int dwNotateID, 
			int dwLayerID, 
			out int pVal);
		//////////////////////////// END WrkrPrgGetFirstItem ////////////////////////////
	
		//////////////////////////// WrkrPrgGetNextItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetNextItem" ) ]
		internal static extern int WrkrPrgGetNextItem(
			int dwNotateID, 
			int dwLayerID,
			out int pVal);
		//////////////////////////// END WrkrPrgGetNextItem ////////////////////////////
	
		//////////////////////////// WrkrGrpGetFirstGroupID ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetFirstGroupID" ) ]
		internal static extern int WrkrGrpGetFirstGroupID(
			int dwNotateID, 
			int dwLayerID,
			out int pVal);
		//////////////////////////// END WrkrGrpGetFirstGroupID ////////////////////////////
	
		//////////////////////////// WrkrGrpGetNextGroupID ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetNextGroupID" ) ]
		internal static extern int WrkrGrpGetNextGroupID(
			int dwNotateID, 
			int dwLayerID,
			out int pVal);
		//////////////////////////// END WrkrGrpGetNextGroupID ////////////////////////////
	
		//////////////////////////// WrkrGrpGetFirstItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetFirstItem" ) ]
		internal static extern int WrkrGrpGetFirstItem(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out int pVal);
		//////////////////////////// END WrkrGrpGetFirstItem ////////////////////////////
	
		//////////////////////////// WrkrGrpGetNextItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGrpGetNextItem" ) ]
		internal static extern int WrkrGrpGetNextItem(
			int dwNotateID, 
			int dwLayerID, 
			int dwGroupID,
			out int pVal);
		//////////////////////////// END WrkrGrpGetNextItem ////////////////////////////
	
		//////////////////////////// WrkrPrgGetItemGroupID ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrPrgGetItemGroupID" ) ]
		internal static extern int WrkrPrgGetItemGroupID(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementID,
			out int pVal);
		//////////////////////////// END WrkrPrgGetItemGroupID ////////////////////////////
	
		//////////////////////////// WrkrGetToolbarHeight ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolbarHeight" ) ]
		internal static extern int WrkrGetToolbarHeight(
			int dwNotateID, 
			out int pVal);
		//////////////////////////// END WrkrGetToolbarHeight ////////////////////////////
	
		//////////////////////////// WrkrSetToolbarHeight ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolbarHeight" ) ]
		internal static extern int WrkrSetToolbarHeight(
			int dwNotateID, 
			int newVal);
		//////////////////////////// END WrkrSetToolbarHeight ////////////////////////////
	
		//////////////////////////// WrkrGetToolbarWidth ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolbarWidth" ) ]
		internal static extern int WrkrGetToolbarWidth(
			int dwNotateID, 
			out int pVal);
		//////////////////////////// END WrkrGetToolbarWidth ////////////////////////////
	
		//////////////////////////// WrkrSetToolbarWidth ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolbarWidth" ) ]
		internal static extern int WrkrSetToolbarWidth(
			int dwNotateID, 
			int newVal);
		//////////////////////////// END WrkrSetToolbarWidth ////////////////////////////
	
		//////////////////////////// WrkrGetToolbarActivated ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolbarActivated" ) ]
		internal static extern int WrkrGetToolbarActivated(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetToolbarActivated ////////////////////////////
	
		//////////////////////////// WrkrSetToolbarActivated ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolbarActivated" ) ]
		internal static extern int WrkrSetToolbarActivated(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetToolbarActivated ////////////////////////////
	
		//////////////////////////// WrkrGetLargeIcons ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetLargeIcons" ) ]
		internal static extern int WrkrGetLargeIcons(
			int dwNotateID, 
			out bool pVal);
		//////////////////////////// END WrkrGetLargeIcons ////////////////////////////
	
		//////////////////////////// WrkrSetLargeIcons ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetLargeIcons" ) ]
		internal static extern int WrkrSetLargeIcons(
			int dwNotateID, 
			bool newVal);
		//////////////////////////// END WrkrSetLargeIcons ////////////////////////////
	
		//////////////////////////// WrkrGetToolbarHwnd ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolbarHwnd" ) ]
		internal static extern int WrkrGetToolbarHwnd(
			int dwNotateID, 
			out int pVal);
		//////////////////////////// END WrkrGetToolbarHwnd ////////////////////////////
	
		//////////////////////////// WrkrToolbarGetToolTip ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetToolTip" ) ]
		internal static extern int WrkrToolbarGetToolTip(
			int dwNotateID, 
			int tool, 
			[ MarshalAs(UnmanagedType.BStr) ]
			out string pVal);
		//////////////////////////// END WrkrToolbarGetToolTip ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetToolTip ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetToolTip" ) ]
		internal static extern int WrkrToolbarSetToolTip(
			int dwNotateID, 
			int tool,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrToolbarSetToolTip ////////////////////////////
	
		//////////////////////////// WrkrToolbarGetVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetVisible" ) ]
		internal static extern int WrkrToolbarGetVisible(
			int dwNotateID, 
			int dwLayerID, 
			out bool pVal);
		//////////////////////////// END WrkrToolbarGetVisible ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetVisible" ) ]
		internal static extern int WrkrToolbarSetVisible(
			int dwNotateID, 
			int dwLayerID,
			bool newVal);
		//////////////////////////// END WrkrToolbarSetVisible ////////////////////////////
	
		//////////////////////////// WrkrToolbarGetEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetEnabled" ) ]
		internal static extern int WrkrToolbarGetEnabled(
			int dwNotateID, 
			int dwLayerID, 
			out bool pVal);
		//////////////////////////// END WrkrToolbarGetEnabled ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetEnabled" ) ]
		internal static extern int WrkrToolbarSetEnabled(
			int dwNotateID, 
			int dwLayerID, 
			bool newVal);
		//////////////////////////// END WrkrToolbarSetEnabled ////////////////////////////
	
		//////////////////////////// WrkrToolbarDeleteTool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarDeleteTool" ) ]
		internal static extern int WrkrToolbarDeleteTool(
			int dwNotateID, 
			int dwLayerID, 
			int tool);
		//////////////////////////// END WrkrToolbarDeleteTool ////////////////////////////
	
		//////////////////////////// WrkrToolbarGetToolEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetToolEnabled" ) ]
		internal static extern int WrkrToolbarGetToolEnabled(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			out bool pVal);
		//////////////////////////// END WrkrToolbarGetToolEnabled ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetToolEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetToolEnabled" ) ]
		internal static extern int WrkrToolbarSetToolEnabled(
			int dwNotateID, 
			int dwLayerID, 
			int tool,
			bool newVal);
		//////////////////////////// END WrkrToolbarSetToolEnabled ////////////////////////////
	
		//////////////////////////// WrkrToolbarGetToolVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetToolVisible" ) ]
		internal static extern int WrkrToolbarGetToolVisible(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			out bool pVal);
		//////////////////////////// END WrkrToolbarGetToolVisible ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetToolVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetToolVisible" ) ]
		internal static extern int WrkrToolbarSetToolVisible(
			int dwNotateID, 
			int dwLayerID, 
			int tool,
			bool newVal);
		//////////////////////////// END WrkrToolbarSetToolVisible ////////////////////////////

		//////////////////////////// WrkrToolbarGetTool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarGetTool" ) ]
		internal static extern int WrkrToolbarGetTool(
			int dwNotateID, 
			int dwLayerID,
			out int pVal);
		//////////////////////////// END WrkrToolbarGetTool ////////////////////////////
	
		//////////////////////////// WrkrToolbarSetTool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrToolbarSetTool" ) ]
		internal static extern int WrkrToolbarSetTool(
			int dwNotateID, 
			int dwLayerID,
			int newVal);
		//////////////////////////// END WrkrToolbarSetTool ////////////////////////////
	
		//////////////////////////// WrkrGetToolDefaultAttribute ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolDefaultAttribute" ) ]
		internal static extern int WrkrGetToolDefaultAttribute(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			out int pVal);
		//////////////////////////// END WrkrGetToolDefaultAttribute ////////////////////////////
	
		//////////////////////////// WrkrSetToolDefaultAttribute ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolDefaultAttribute" ) ]
		internal static extern int WrkrSetToolDefaultAttribute(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			int newVal);
		//////////////////////////// END WrkrSetToolDefaultAttribute ////////////////////////////
		
		//////////////////////////// WrkrGetToolDefaultAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolDefaultAttributeString" ) ]
		internal static extern int WrkrGetToolDefaultAttributeString(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ] ref string pVal);
		//////////////////////////// END WrkrGetToolDefaultAttributeString ////////////////////////////
	
		//////////////////////////// WrkrSetToolDefaultAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolDefaultAttributeString" ) ]
		internal static extern int WrkrSetToolDefaultAttributeString(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrSetToolDefaultAttributeString ////////////////////////////

		//////////////////////////// WrkrGetToolDefaultAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolDefaultAttributeBool" ) ]
		internal static extern int WrkrGetToolDefaultAttributeBool(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			out bool pVal);
		//////////////////////////// END WrkrGetToolDefaultAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrSetToolDefaultAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolDefaultAttributeBool" ) ]
		internal static extern int WrkrSetToolDefaultAttributeBool(
			int dwNotateID, 
			int tool, 
			int dwAttribute,
			bool newVal);
		//////////////////////////// END WrkrSetToolDefaultAttributeBool ////////////////////////////

		//////////////////////////// WrkrGetToolAttributeLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolAttributeLong" ) ]
		internal static extern int WrkrGetToolAttributeLong(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			out int pVal);
		//////////////////////////// END WrkrGetToolAttributeLong ////////////////////////////
	
		//////////////////////////// WrkrSetToolAttributeLong ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolAttributeLong" ) ]
		internal static extern int WrkrSetToolAttributeLong(
			int dwNotateID,
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			int newVal);
		//////////////////////////// END WrkrSetToolAttributeLong ////////////////////////////
	
		//////////////////////////// WrkrGetToolAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolAttributeString" ) ]
		internal static extern int WrkrGetToolAttributeString(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			ref string pVal);
		//////////////////////////// END WrkrGetToolAttributeString ////////////////////////////
	
		//////////////////////////// WrkrSetToolAttributeString ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolAttributeString" ) ]
		internal static extern int WrkrSetToolAttributeString(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			[ MarshalAs(UnmanagedType.BStr) ]
			string newVal);
		//////////////////////////// END WrkrSetToolAttributeString ////////////////////////////

		//////////////////////////// WrkrGetToolAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetToolAttributeBool" ) ]
		internal static extern int WrkrGetToolAttributeBool(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			out bool pVal);
		//////////////////////////// END WrkrGetToolAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrSetToolAttributeBool ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetToolAttributeBool" ) ]
		internal static extern int WrkrSetToolAttributeBool(
			int dwNotateID, 
			int dwLayerID, 
			int tool, 
			int dwAttribute,
			bool newVal);
		//////////////////////////// END WrkrSetToolAttributeBool ////////////////////////////
	
		//////////////////////////// WrkrGetLayerFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetLayerFont" ) ]
		internal static extern int WrkrGetLayerFont(
			int dwNotateID, 
			int dwLayerID, 
			int tool,
			out IntPtr pVal);
		//////////////////////////// END WrkrGetLayerFont ////////////////////////////
	
		//////////////////////////// WrkrSetLayerFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetLayerFont" ) ]
		internal static extern int WrkrSetLayerFont(
			int dwNotateID, 
			int dwLayerID, 
			int tool,
			IntPtr newVal);
		//////////////////////////// END WrkrSetLayerFont ////////////////////////////
		
		//////////////////////////// WrkrGetDefaultStampFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultStampFont" ) ]
		internal static extern int WrkrGetDefaultStampFont(
			int dwNotateID, 
			out IntPtr pVal);
		//////////////////////////// END WrkrGetDefaultStampFont ////////////////////////////
	
		//////////////////////////// WrkrSetDefaultStampFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultStampFont" ) ]
		internal static extern int WrkrSetDefaultStampFont(
			int dwNotateID, 
			IntPtr newVal);
		//////////////////////////// END WrkrSetDefaultStampFont ////////////////////////////

		//////////////////////////// WrkrGetDefaultRulerFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultRulerFont" ) ]
		internal static extern int WrkrGetDefaultRulerFont(
			int dwNotateID, 
			out IntPtr pVal);
		//////////////////////////// END WrkrGetDefaultRulerFont ////////////////////////////
	
		//////////////////////////// WrkrSetDefaultRulerFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultRulerFont" ) ]
		internal static extern int WrkrSetDefaultRulerFont(
			int dwNotateID, 
			IntPtr newVal);
		//////////////////////////// END WrkrSetDefaultRulerFont ////////////////////////////
	
		//////////////////////////// WrkrGetDefaultTextFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultTextFont" ) ]
		internal static extern int WrkrGetDefaultTextFont(
			int dwNotateID, 
			out IntPtr pVal);
		//////////////////////////// END WrkrGetDefaultTextFont ////////////////////////////
	
		//////////////////////////// WrkrSetDefaultTextFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultTextFont" ) ]
		internal static extern int WrkrSetDefaultTextFont(
			int dwNotateID, 
			IntPtr newVal);
		//////////////////////////// END WrkrSetDefaultTextFont ////////////////////////////

		//////////////////////////// WrkrGetDefaultButtonFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrGetDefaultButtonFont" ) ]
		internal static extern int WrkrGetDefaultButtonFont(
			int dwNotateID, 
			out IntPtr pVal);
		//////////////////////////// END WrkrGetDefaultButtonFont ////////////////////////////
	
		//////////////////////////// WrkrSetDefaultButtonFont ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrSetDefaultButtonFont" ) ]
		internal static extern int WrkrSetDefaultButtonFont(
			int dwNotateID, 
			IntPtr newVal);
		//////////////////////////// END WrkrSetDefaultButtonFont ////////////////////////////
	
		//////////////////////////// WrkrMenuGetEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetEnabled" ) ]
		internal static extern int WrkrMenuGetEnabled(
			int dwNotateID, 
			int menuType, 
			int tool,
			out bool pVal);
		//////////////////////////// END WrkrMenuGetEnabled ////////////////////////////

		//////////////////////////// WrkrMenuSetEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuSetEnabled" ) ]
		internal static extern int WrkrMenuSetEnabled(
			int dwNotateID, 
			int menuType, 
			int tool,
			bool enabled);
		//////////////////////////// END WrkrMenuSetEnabled ////////////////////////////
	
		//////////////////////////// WrkrMenuAddItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuAddItem" ) ]
		internal static extern int WrkrMenuAddItem(
			int dwNotateID,
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			[ MarshalAs(UnmanagedType.BStr) ]
			string menuText, 
			int user1, 
			int user2);
		//////////////////////////// END WrkrMenuAddItem ////////////////////////////
	
		//////////////////////////// WrkrMenuDeleteItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuDeleteItem" ) ]
		internal static extern int WrkrMenuDeleteItem(
			int dwNotateID,
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			out bool pVal);
		//////////////////////////// END WrkrMenuDeleteItem ////////////////////////////

		//////////////////////////// WrkrMenuChangeItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuChangeItem" ) ]
		internal static extern int WrkrMenuChangeItem(
			int dwNotateID,
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			[ MarshalAs(UnmanagedType.BStr) ]
			string menuText,
			out bool pVal);
		//////////////////////////// END WrkrMenuChangeItem ////////////////////////////

		//////////////////////////// WrkrMenuGetItem ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetItem" ) ]
		internal static extern int WrkrMenuGetItem(
			int dwNotateID,
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			[ MarshalAs(UnmanagedType.BStr) ]
			out string menuText);
		//////////////////////////// END WrkrMenuGetItem ////////////////////////////

		//////////////////////////// WrkrMenuGetFirstItemID ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetFirstItemID" ) ]
		internal static extern int WrkrMenuGetFirstItemID(
			int dwNotateID, 
			int menuType,
			int tool, 
			out int topMenuId, 
			out int subMenuId);
		//////////////////////////// END WrkrMenuGetFirstItemID ////////////////////////////
	
		//////////////////////////// WrkrMenuGetNextItemID ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetNextItemID" ) ]
		internal static extern int WrkrMenuGetNextItemID(
			int dwNotateID, 
			int menuType,
			int tool,
			out int topMenuId, 
			out int subMenuId);
		//////////////////////////// END WrkrMenuGetNextItemID ////////////////////////////
	
		//////////////////////////// WrkrMenuGetItemChecked ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetItemChecked" ) ]
		internal static extern int WrkrMenuGetItemChecked(
			int dwNotateID, 
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			out bool pVal);
		//////////////////////////// END WrkrMenuGetItemChecked ////////////////////////////

		//////////////////////////// WrkrMenuSetItemChecked ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuSetItemChecked" ) ]
		internal static extern int WrkrMenuSetItemChecked(
			int dwNotateID, 
			int menuType,
			int tool, 
			int topMenuId, 
			int subMenuId, 
			bool checkedItem, 
			bool exclusive);
		//////////////////////////// END WrkrMenuSetItemChecked ////////////////////////////
	
		//////////////////////////// WrkrMenuGetItemEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetItemEnabled" ) ]
		internal static extern int WrkrMenuGetItemEnabled(
			int dwNotateID, 
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId,
			out bool pVal);
		//////////////////////////// END WrkrMenuGetItemEnabled ////////////////////////////
	
		//////////////////////////// WrkrMenuSetItemEnabled ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuSetItemEnabled" ) ]
		internal static extern int WrkrMenuSetItemEnabled(
			int dwNotateID, 
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId, 
			bool enabled, 
			bool exclusive);
		//////////////////////////// END WrkrMenuSetItemEnabled ////////////////////////////
	
		//////////////////////////// WrkrMenuGetItemVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuGetItemVisible" ) ]
		internal static extern int WrkrMenuGetItemVisible(
			int dwNotateID, 
			int menuType,
			int tool,
			int topMenuId, 
			int subMenuId,
			out bool pVal);
		//////////////////////////// END WrkrMenuGetItemVisible ////////////////////////////

		//////////////////////////// WrkrMenuSetItemVisible ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrMenuSetItemVisible" ) ]
		internal static extern int WrkrMenuSetItemVisible(
			int dwNotateID, 
			int menuType, 
			int tool, 
			int topMenuId, 
			int subMenuId, 
			bool visible, 
			bool exclusive);
		//////////////////////////// END WrkrMenuSetItemVisible ////////////////////////////
	
		//////////////////////////// WrkrNudgeUp ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrNudgeUp" ) ]
		internal static extern int WrkrNudgeUp(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementID);
		//////////////////////////// END WrkrNudgeUp ////////////////////////////
	
		//////////////////////////// WrkrNudgeDn ////////////////////////////
		[ DllImport( workerDLL, EntryPoint="WrkrNudgeDn" ) ]
		internal static extern int WrkrNudgeDn(
			int dwNotateID, 
			int dwLayerID, 
			int dwElementID);
		//////////////////////////// END WrkrNudgeDn ////////////////////////////
	
		//////////////////////////// WrkrDestroyNotate ////////////////////////////
		[ DllImport ( workerDLL, EntryPoint="WrkrDestroyNotate" ) ]
		internal static extern int WrkrDestroyNotate( 
			int dwNotateID );
		//////////////////////////// END WrkrDestroyNotate ////////////////////////////

		////////////////////////////// DeleteObject ////////////////////////////
		[ DllImport( "GDI32.dll", EntryPoint = "DeleteObject" )]
		internal static extern bool DeleteObject( IntPtr objectHandle );
		//////////////////////////// END DeleteObject ////////////////////////////

		/////////////////////////////////////////////////////////
		// END Library function declarations
		/////////////////////////////////////////////////////////

		private static string GetWorkerDllName()
		{
			// Returns the const unchanged. LoadWorkerDllFromResource passes this as the library
			// name, which ties the loader to the exact file name that every worker DllImport
			// resolves when it is first called.
			return workerDLL;
		}

		/// <summary>
		/// Builds the name the loader receives as its resource argument: a fixed namespace prefix,
		/// a dot, then the library file name. That matches the form the C# compiler gives a file
		/// embedded as a resource in a project whose default namespace is that prefix. Renaming the
		/// project's default namespace or moving the file into a folder would change the compiled
		/// resource name without changing this string.
		/// </summary>
		private static string GetWorkerDllResourceName()
		{
			// The result is the prefix followed by the whole file name, with the file name's own
			// dots kept. For a file named x.ssm, for example, the result is the prefix followed by
			// .x.ssm. The prefix is spelled out here rather than read from the type's namespace,
			// so the two must be kept in step by hand.
			return "DorreVik.WinForms.NotateXpress8." + workerDLL;
		}

		/////////////////////////////////////////////////////////
		// Worker loading and unloading routines
		/////////////////////////////////////////////////////////
		internal static void LoadWorkerDllFromResource()
		{
			// Locks on the Type object so that load and unload calls run one at a time. Without
			// the lock, two threads could both see workerDllLoaded as false and both call
			// WorkerLoaderInitialize. UnloadWorkerDll takes the same lock, so an unload cannot
			// interleave with a load in progress. The lock statement releases the lock in a
			// finally block, so it is released even when one of the catch clauses below throws.
			lock(typeof(WorkerImports))
			{
				// A new loader is constructed on every call, even when workerDllLoaded is already
				// true and initialization will be skipped. From this point, workerLoader refers to
				// this instance, and both GetExtractionNameAndPath in the catch below and
				// WorkerLoaderTerminate in UnloadWorkerDll use it. If this constructor throws, the
				// exception escapes before the try block, the field keeps its previous value, and
				// the lock is still released.
				workerLoader = new Loader.WorkerLoader();
				// Only the flag check and WorkerLoaderInitialize run inside this try block. The
				// catch order matters: C# requires every catch type to derive from Exception, so
				// the specific WorkerLoaderException clause must come before the general Exception
				// clause. Placing the general clause first would make the specific one
				// unreachable, and the compiler rejects that order.
				try
				{
					// Initialization runs at most once per loaded period. When an earlier call
					// succeeded and no unload has happened since, this call only replaces
					// workerLoader and returns without touching the worker library.
					if (!workerDllLoaded)
					{
						// Passes three strings in a fixed order: the file name the DllImport
						// attributes bind to, the NXGuid constant, and the resource name built
						// from the file name. All three are compile-time constants, so this call
						// receives the same arguments on every run. A failure surfaces either as
						// WorkerLoaderException, which gets the special handling below, or as any
						// other exception, which passes through the general catch clause.
						workerLoader.WorkerLoaderInitialize( GetWorkerDllName(), NXGuid, GetWorkerDllResourceName() );
						// Set only after the initialize call returns normally. If that call
						// throws, control jumps to a catch clause and the flag stays false. The
						// next call to this method then retries initialization, and
						// UnloadWorkerDll will not terminate a loader whose initialization never
						// completed.
						workerDllLoaded = true;
					}
				}
				catch (Loader.WorkerLoaderException e)
				{
					// Separates two failure cases by asking the loader for its extraction path and
					// checking whether a file exists there. If one does, the caller gets a wrapper
					// exception with a fixed message. If not, the loader's own exception is
					// rethrown. File.Exists returns false instead of throwing when the path is
					// null, empty, malformed or not accessible, so all of those cases take the
					// rethrow branch.
					if(System.IO.File.Exists(workerLoader.GetExtractionNameAndPath()))
					{
						// Thrown with a fixed message only, and e is not passed along. A handler
						// catching this type sees that message and no inner exception. The lock is
						// released on the way out, and workerDllLoaded remains false, so a later
						// call runs initialization again.
						throw new NotateXpressException("Could not initialize NotateXpress 8, are all of the correct files on this PC?");
					}
					else
					{
						// Reached when no file is found at the extraction path. The loader
						// exception itself propagates to the caller, so code catching
						// WorkerLoaderException above this method sees this case, while the other
						// case arrives as the wrapper type instead.
						throw e;
					}
				}
				catch(Exception e)
				{
					// Any exception other than WorkerLoaderException from the try block leaves
					// through here as the same object, for example one raised inside
					// WorkerLoaderInitialize. The loaded flag stays false in this path too, so the
					// next load call starts over.
					throw e;
				}
			}
		}

		/// <summary>
		/// Tears the worker down only when a successful load is on record; otherwise it has no
		/// effect. Calling it twice, or before any load, therefore does nothing. If
		/// WorkerLoaderTerminate throws, the flag is not cleared, so a later unload call attempts
		/// termination again.
		/// </summary>
		internal static void UnloadWorkerDll()
		{
			// Takes the same Type lock as LoadWorkerDllFromResource. An unload therefore waits for
			// any load in progress to finish, and the flag test below sees the value that load
			// left behind.
			lock(typeof(WorkerImports))
			{
				// The flag, not whether workerLoader is non-null, decides whether to terminate.
				// After a failed load, the field holds a loader while the flag is false, and that
				// loader is left alone here.
				if (workerDllLoaded)
				{
					// Calls WorkerLoaderTerminate on the loader currently held in workerLoader.
					// The flag is cleared only after this call returns, so an exception here
					// leaves the class still marked as loaded.
					workerLoader.WorkerLoaderTerminate();
					// Clearing the flag lets a later LoadWorkerDllFromResource call run
					// WorkerLoaderInitialize again instead of skipping it.
					workerDllLoaded = false;
				}
			}

		}
	}
}
