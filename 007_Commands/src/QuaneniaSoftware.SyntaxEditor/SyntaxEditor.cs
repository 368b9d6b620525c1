/*
 * Holds the private state of an editor control built on UIControl that also implements
 * ICommandTarget, and publishes forty-four events whose subscribers live in private delegate
 * fields. Every event pairs an add accessor that merges the new subscriber with Delegate.Combine
 * with a remove accessor that strips it with Delegate.Remove. Each accessor is marked
 * MethodImplOptions.Synchronized, so reading, combining and writing a field happen under a lock on
 * the control instance. No field has an initializer, so each handler field starts null, and
 * removing the last subscriber sets it back to null. The class attributes put the control in the
 * toolbox with a bitmap found by its own type, attach SyntaxEditorDesigner and name
 * SyntaxEditorLicenseProvider as its license provider.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DrawingRectangle = System.Drawing.Rectangle;
using DrawingPoint = System.Drawing.Point;
using DrawingRange = QuaneniaSoftware.Drawing.Range;
using WinUIScrollBar = QuaneniaSoftware.WinUICore.ScrollBar;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// Represents the main editor control in the Syntax Editor .NET.
    /// </summary>
    [ToolboxItem(true)]
    [LicenseProvider(typeof(SyntaxEditorLicenseProvider))]
    [Designer(typeof(SyntaxEditorDesigner))]
    [ToolboxBitmap(typeof(SyntaxEditor))]
    public partial class SyntaxEditor : UIControl, ICommandTarget
    {
        #region Fields

        /// <summary>
        /// None of these fields has an initializer, so each begins at its type's default: false for
        /// bool, zero for int, float and byte, '\0' for char, and null for references such as
        /// fonts, forms, views, scroll bars, collections and delegates.
        /// </summary>
        private bool                           isInitialized;
        private bool                           isInitialized2;
        private IndentType                     indentStyle;
        private bool                           isTabKeyCaptured;
        private int                            tabSize;
        private string                         documentGuid;
        /// <summary>
        /// Font wraps a native GDI+ font and implements IDisposable. editorFont2 and editorFont are
        /// separate references, so replacing one leaves the other pointing at its own instance, and
        /// whoever swaps either decides whether the old instance must be disposed.
        /// </summary>
        private Font                           editorFont2;
        private bool                           isMultiSelectEnabled;
        private int                            lineHeight;
        private bool                           isLineHighlighted;
        private int                            minimumDisplayLineHeight;
        private bool                           isSplitterActive;
        private bool                           isSplitRefreshPending;
        private Form                           hostForm;
        private ScrollBarType                  scrollBarMode;
        private bool                           isHorizontalScrollVisible;
        private bool                           isVerticalScrollVisible;
        private bool                           isCapturing;
        private int                            selectionAnchorOffset;
        private bool                           isDirty;
        private SelectionModes                 selectionMode;
        /// <summary>
        /// The event accessors below lock on the control itself through
        /// MethodImplOptions.Synchronized, not on syncObject, so holding a lock on syncObject does
        /// not keep another thread from subscribing or unsubscribing at the same moment.
        /// </summary>
        private object                         syncObject;
        private bool                           isSyntaxLoaded;
        private bool                           isBatchUpdating;
        private Font                           editorFont;
        private bool                           hasPendingUpdate;
        private int                            cachedWidth;
        private bool                           isCaretVisible;
        private string                         PropertyKeys;
        private bool                           isTextModified;
        private bool                           isAutoReplaceEnabled;
        private bool                           isSnippetActive;
        private char                           lastTypedChar;
        private bool                           isKeyRepeating;
        private char                           lastCompositionChar;
        private bool                           isComposing;
        private bool                           isTooltipVisible;
        private WordWrapType                   wordWrap;
        private int                            wordWrapColumnIndex;
        private bool                           isIndentGuideVisible;
        private float                          verticalSplitRatio;
        private int                            lastSplitPosition;
        private int                            firstVisibleLine;
        private bool                           isHoverPending;
        /// <summary>
        /// DrawingPoint is the alias for System.Drawing.Point, a value type, so this field holds
        /// its own copy of a location and starts at (0, 0) rather than null; assigning it from
        /// another Point copies the coordinates.
        /// </summary>
        private DrawingPoint                   lastMouseLocation;
        private int                            mouseHoverTicks;
        private bool                           acceptsTab;
        private bool                           allowDrag;
        private bool                           bracketHighlightingEnabled;
        private bool                           autoReplaceTriggersOn;
        private bool                           bracketInclusive;
        private bool                           bracketVisible;
        /// <summary>
        /// The DrawingRange alias fixes the type as QuaneniaSoftware.Drawing.Range. On frameworks
        /// whose System namespace also has a Range type, the bare name would be ambiguous under the
        /// imports at the top.
        /// </summary>
        private DrawingRange                   selectedRange;
        private bool                           hasPendingRefresh;
        private bool                           isDragInProgress;
        private SyntaxEditorSplitType          splitType;
        private int                            splitPosition;
        private float                          splitRatio;
        private int                            leftPaneWidth;
        private DisplayLineCollection          primaryDisplayLines;
        private DisplayLineCollection          secondaryDisplayLines;
        /// <summary>
        /// Five EditorView fields are declared for named panes, and activeView and dropTargetView
        /// are two more references of the same type. Assigning one of them shares the instance
        /// rather than copying it, so a pane reached through activeView is the same object as the
        /// field it was assigned from.
        /// </summary>
        private EditorView                     bottomRightView;
        private EditorView                     leftView;
        private EditorView                     bottomLeftView;
        private EditorView                     topLeftView;
        private EditorView                     bottomView;
        private EditPositionRange              dropRange;
        private EditorView                     activeView;
        private bool                           isActiveViewChanging;
        private EditPosition                   anchorPosition;
        private EditorView                     dropTargetView;
        /// <summary>
        /// A byte holds 0 to 255, so a wider character width cannot be stored here. An int needs an
        /// explicit cast to be assigned, and in the default unchecked context that cast wraps,
        /// turning 300 into 44.
        /// </summary>
        private byte                           charWidth;
        private Cursor                         textCursor;
        private Cursor                         dragCursor;
        /// <summary>
        /// Bitmap holds an unmanaged GDI+ image until Dispose runs or the finalizer collects it, so
        /// replacing marginImage without disposing the previous bitmap keeps that memory in use
        /// until a later collection.
        /// </summary>
        private Bitmap                         marginImage;
        private Cursor                         overwriteCursor;
        private AutoReplaceEntryCollection     autoReplaceEntries;
        private Caret                          caret;
        private ColumnGuideCollection          columnGuides;
        private Document                       currentDocument;
        private bool                           isDocumentSwitching;
        private HighlightingStyleResolver      styleResolver;
        private IntelliPrompt                  intelliPrompt;
        /// <summary>
        /// The class-level LicenseProvider attribute names SyntaxEditorLicenseProvider, the
        /// provider LicenseManager consults when validating a license for the SyntaxEditor type.
        /// This field is typed as QuaneniaLicense rather than the base License class.
        /// </summary>
        private QuaneniaLicense                 license;
        private MacroRecording                 macroRecorder;
        private PrintSettings                  printSettings;
        private ISyntaxEditorRenderer          renderer;
        private CommandLinkCollection          commandLinks;
        private EditorTextMetrics              coreState;
        private EditorViewButtonCommandCollection leftViewButtonCommands;
        private EditorViewButtonCommandCollection rightViewButtonCommands;
        private EditorViewButtonCommandCollection scrollBarRightButtons;
        private EditorViewButtonCommandCollection bottomViewButtonCommands;
        private SplitterHelper                 splitterHelper;
        /// <summary>
        /// WinUIScrollBar resolves to QuaneniaSoftware.WinUICore.ScrollBar. The alias is required
        /// because System.Windows.Forms is also imported and has its own ScrollBar, so a bare
        /// ScrollBar would fail to compile as ambiguous. All eight scroll bar fields from here on
        /// use the WinUICore type.
        /// </summary>
        private WinUIScrollBar                 horizontalScrollBar;
        private WinUIScrollBar                 rightScrollBar;
        private WinUIScrollBar                 horizontalLeftScrollBar;
        private WinUIScrollBar                 bottomScrollBar;
        private WinUIScrollBar                 splitLeftScrollBar;
        private WinUIScrollBar                 splitRightScrollBar;
        private WinUIScrollBar                 cornerScrollBar;
        private WinUIScrollBar                 splitBottomScrollBar;
        /// <summary>
        /// ArrayList stores items as object, so value types are boxed when added and every read
        /// needs a cast back to the stored type. Its instance members are not synchronized, unlike
        /// the event accessors below.
        /// </summary>
        private ArrayList                      pendingNotifications;
        /// <summary>
        /// The field has the same ICommandTarget type that SyntaxEditor implements, so it can hold
        /// another SyntaxEditor as well as any other command target.
        /// </summary>
        private ICommandTarget                 parentCommandTarget;
        private bool                           contentDividersVisible;
        private bool                           currentLineHighlightingVisible;
        /// <summary>
        /// From here the delegate-typed fields hold subscriber lists. Each is either null or a
        /// multicast delegate whose invocation list keeps the order of adds, so after adding a,
        /// then b, then c, invoking the field calls a, then b, then c.
        /// </summary>
        private AutoReplaceEventHandler        autoReplaceHandler;
        private CodeSnippetEventHandler        codeSnippetActivatingHandler;
        private CodeSnippetEventHandler        codeSnippetDeactivatedHandler;
        private CodeSnippetFieldEventHandler   codeSnippetFieldActivatedHandler;
        private CodeSnippetFieldEventHandler   codeSnippetFieldDeactivatingHandler;
        private CodeSnippetFieldEventHandler   codeSnippetFieldModifiedHandler;
        private ContextMenuRequestEventHandler contextMenuRequestedHandler;
        private CutCopyDragEventHandler        cutCopyDragHandler;
        private DocumentModificationEventHandler automaticOutliningCompleteHandler;
        private EventHandler                   documentChangedHandler;
        private IndicatorEventHandler          documentIndicatorAddedHandler;
        private IndicatorEventHandler          documentIndicatorRemovedHandler;
        private IndicatorEventHandler          documentIndicatorResizedHandler;
        private EventHandler                   documentModifiedChangedHandler;
        private OutliningNodeEventHandler      documentOutliningNodeExpandedChangedHandler;
        private DocumentModificationEventHandler documentPreTextChangingHandler;
        private EventHandler                   documentSemanticParseDataChangedHandler;
        private SyntaxLanguageEventHandler     documentSyntaxLanguageLoadedHandler;
        private SyntaxLanguageEventHandler     documentSyntaxLanguageLoadingHandler;
        private DocumentModificationEventHandler documentTextChangedHandler;
        private DocumentModificationEventHandler documentTextChangingHandler;
        private UndoRedoStateChangedEventHandler documentUndoRedoStateChangedHandler;
        private EditorViewButtonLinkEventHandler viewButtonLinkClickedHandler;
        private IncrementalSearchEventHandler  incrementalSearchHandler;
        private CancelEventHandler             memberListClosedHandler;
        private CancelEventHandler             memberListClosingHandler;
        private EventHandler                   memberListItemDescriptionRequestedHandler;
        private EventHandler                   memberListSelectedItemChangedHandler;
        private EventHandler                   parameterIndexChangedHandler;
        private EventHandler                   parameterInfoSelectedIndexChangedHandler;
        private EventHandler                   smartTagClickedHandler;
        private IntelliPromptTipImageRequestedEventHandler tipImageRequestedHandler;
        private IntelliPromptTipLinkClickEventHandler tipLinkClickHandler;
        private KeyTypedEventHandler           keyTypedHandler;
        private KeyTypingEventHandler          keyTypingHandler;
        private EventHandler                   macroRecordingStateChangedHandler;
        private EventHandler                   overwriteModeChangedHandler;
        private PasteDragDropEventHandler      pasteDragDropHandler;
        private EventHandler                   selectedViewChangedHandler;
        private SelectionEventHandler          selectionChangedHandler;
        private SmartIndentEventHandler        smartIndentHandler;
        private EditorViewMouseEventHandler    tokenMouseEnterHandler;
        private EditorViewMouseEventHandler    tokenMouseLeaveHandler;
        private TriggerEventHandler            triggerActivatedHandler;
        private EventHandler                   userInterfaceUpdateHandler;
        private bool                           cutCopyBlankLineWhenNoSelection;
        private UserMarginPaintEventHandler    userMarginPaintHandler;
        private EditorViewBracketHighlightingEventHandler bracketHighlightingHandler;
        private bool                           isAutoScrolling;
        private EditorViewEventHandler         editorViewEventHandler;
        private EditorViewMouseEventHandler    viewMouseDownHandler;
        private EditorViewMouseEventHandler    viewMouseHoverHandler;
        private SyntaxEditorSplitEventHandler  splitStartedHandler;
        private SyntaxEditorSplitEventHandler  splitChangedHandler;
        private SyntaxEditorSplitEventHandler  splitEndedHandler;
        private EditorViewEventHandler         viewEventHandler;
        private EventHandler                   focusChangedHandler;
        /// <summary>
        /// This private field is named cursor in lower case, and C# names are case sensitive, so it
        /// does not collide with any Cursor property the control inherits.
        /// </summary>
        private Cursor                         cursor;
        private bool isSelectionVisible;
        private bool isKeyboardLocked;
        private bool isRecordingKeys;

        #endregion

        #region Events

        /// <summary>
        /// Occurs after an auto-replace is performed.
        /// </summary>
        [Category("Action"), Description("Occurs after an auto-replace is performed.")]
        public event AutoReplaceEventHandler AutoReplacePerformed
        {
            // MethodImplOptions.Synchronized on an instance accessor makes the runtime hold a lock
            // on this control for the whole call, so two threads that add at once are serialized.
            // Without the lock, both could read the same old list and the second write would drop
            // the first subscriber.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine builds a new delegate and leaves its inputs untouched. With the
                // field null and value a, it returns a itself, and a later add of b returns a
                // fresh list [a, b]. The cast is needed because Combine is declared to return
                // Delegate.
                this.autoReplaceHandler = (AutoReplaceEventHandler) Delegate.Combine( this.autoReplaceHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegate.Remove deletes the last occurrence of value, so [a, b, a] minus a gives
                // [a, b]. Removing a handler that was never added returns the list unchanged and
                // raises no exception.
                this.autoReplaceHandler = (AutoReplaceEventHandler) Delegate.Remove( this.autoReplaceHandler, value );
            }
        }

        /// <summary>
        /// Occurs before a code snippet is activated.
        /// </summary>
        [Category("Action"), Description("Occurs before a code snippet is activated.")]
        public event CodeSnippetEventHandler CodeSnippetActivating
        {
            // All accessors in this region lock the same instance. This add therefore waits
            // whenever another thread is inside any Synchronized member of the control, or
            // whenever outside code holds a lock on the control.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.codeSnippetActivatingHandler = (CodeSnippetEventHandler) Delegate.Combine( this.codeSnippetActivatingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // When value was the only subscriber, Delegate.Remove returns null and the field
                // goes back to null, so any code that invokes the field must test for null first.
                this.codeSnippetActivatingHandler = (CodeSnippetEventHandler) Delegate.Remove( this.codeSnippetActivatingHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a code snippet is deactivated.
        /// </summary>
        [Category("Action"), Description("Occurs after a code snippet is deactivated.")]
        public event CodeSnippetEventHandler CodeSnippetDeactivated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // A null value is harmless: Delegate.Combine(list, null) returns list, so the
                // field is left exactly as it was.
                this.codeSnippetDeactivatedHandler = (CodeSnippetEventHandler) Delegate.Combine( this.codeSnippetDeactivatedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Remove(list, null) also returns list, so passing null never clears existing
                // subscriptions.
                this.codeSnippetDeactivatedHandler = (CodeSnippetEventHandler) Delegate.Remove( this.codeSnippetDeactivatedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a code snippet field is activated.
        /// </summary>
        [Category("Action"), Description("Occurs after a code snippet field is activated.")]
        public event CodeSnippetFieldEventHandler CodeSnippetFieldActivated
        {
            // Subscribing the same method twice is allowed and yields [h, h], so h runs twice each
            // time the list is invoked. One remove then leaves [h], and a second remove is needed
            // to detach it fully.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.codeSnippetFieldActivatedHandler = (CodeSnippetFieldEventHandler) Delegate.Combine( this.codeSnippetFieldActivatedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removal matches on both target object and method. A lambda written again at the
                // unsubscribe site is a different delegate from the one added, so nothing is
                // removed; passing the same delegate variable that was added does remove it.
                this.codeSnippetFieldActivatedHandler = (CodeSnippetFieldEventHandler) Delegate.Remove( this.codeSnippetFieldActivatedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before a code snippet field is deactivated.
        /// </summary>
        [Category("Action"), Description("Occurs before a code snippet field is deactivated.")]
        public event CodeSnippetFieldEventHandler CodeSnippetFieldDeactivating
        {
            // The lock orders writers but not readers of the field. A reader still sees either the
            // whole old list or the whole new one, because a reference assignment is atomic and a
            // delegate's list never changes after it is built.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.codeSnippetFieldDeactivatingHandler = (CodeSnippetFieldEventHandler) Delegate.Combine( this.codeSnippetFieldDeactivatingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Delegates are immutable, so an invocation already running over the old list
                // still calls every handler in it even if this remove completes midway. The change
                // applies from the next read of the field.
                this.codeSnippetFieldDeactivatingHandler = (CodeSnippetFieldEventHandler) Delegate.Remove( this.codeSnippetFieldDeactivatingHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a code snippet field is modified.
        /// </summary>
        [Category("Action"), Description("Occurs after a code snippet field is modified.")]
        public event CodeSnippetFieldEventHandler CodeSnippetFieldModified
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The order of adds fixes the order of calls. With [a, b], a runs before b, and
                // removing a and then adding it again places it last as [b, a].
                this.codeSnippetFieldModifiedHandler = (CodeSnippetFieldEventHandler) Delegate.Combine( this.codeSnippetFieldModifiedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // When value is itself multicast, Remove strips it only where its whole list
                // appears as one contiguous run. For example, [a, b, c] minus [a, b] leaves [c],
                // while [a, b, c] minus [a, c] stays unchanged.
                this.codeSnippetFieldModifiedHandler = (CodeSnippetFieldEventHandler) Delegate.Remove( this.codeSnippetFieldModifiedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when a context menu should be displayed.
        /// </summary>
        [Category("Action"), Description("Occurs when a context menu should be displayed.")]
        public event ContextMenuRequestEventHandler ContextMenuRequested
        {
            // Each subscription stores a strong reference to the handler's target object, so the
            // subscriber stays reachable for as long as this control keeps it in the field; only a
            // matching remove releases it.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Adding a multicast value appends all of its entries in order, so [a] plus [b, c]
                // becomes [a, b, c].
                this.contextMenuRequestedHandler = (ContextMenuRequestEventHandler) Delegate.Combine( this.contextMenuRequestedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.contextMenuRequestedHandler = (ContextMenuRequestEventHandler) Delegate.Remove( this.contextMenuRequestedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before text is cut or copied to the clipboard, and also before a drag occurs.
        /// </summary>
        [Category("Action"), Description("Occurs before text is cut or copied to the clipboard, and also before a drag occurs.")]
        public event CutCopyDragEventHandler CutCopyDrag
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The cast back to CutCopyDragEventHandler cannot fail here, since both operands
                // already have that type; Delegate.Combine throws ArgumentException only when the
                // two delegate types differ.
                this.cutCopyDragHandler = (CutCopyDragEventHandler) Delegate.Combine( this.cutCopyDragHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.cutCopyDragHandler = (CutCopyDragEventHandler) Delegate.Remove( this.cutCopyDragHandler, value );
            }
        }

        /// <summary>
        /// Occurs after automatic outlining is performed on the current document.
        /// </summary>
        [Category("Action"), Description("Occurs after automatic outlining is performed on the current document.")]
        public event DocumentModificationEventHandler DocumentAutomaticOutliningComplete
        {
            // This pair and those of DocumentPreTextChanging, DocumentTextChanged and
            // DocumentTextChanging share the DocumentModificationEventHandler type, but each
            // writes its own field, so an add here leaves the other three lists untouched.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.automaticOutliningCompleteHandler = (DocumentModificationEventHandler) Delegate.Combine( this.automaticOutliningCompleteHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.automaticOutliningCompleteHandler = (DocumentModificationEventHandler) Delegate.Remove( this.automaticOutliningCompleteHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the value of the Document property is changed.
        /// </summary>
        [Category("Action"), Description("Occurs when the value of the Document property is changed.")]
        public event EventHandler DocumentChanged
        {
            // Subscribing only stores the handler. It neither raises DocumentChanged nor reads
            // currentDocument, so nothing here reports a document that was set before the
            // subscriber joined.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Because these events use explicit accessors, the name DocumentChanged cannot be
                // invoked inside the class; raising it means invoking documentChangedHandler. A +=
                // from another class compiles into a call to this add.
                this.documentChangedHandler = (EventHandler) Delegate.Combine( this.documentChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentChangedHandler = (EventHandler) Delegate.Remove( this.documentChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when an indicator is added to the current document.
        /// </summary>
        [Category("Action"), Description("Occurs when an indicator is added to the current document.")]
        public event IndicatorEventHandler DocumentIndicatorAdded
        {
            // Added, Removed and Resized all use IndicatorEventHandler but store their subscribers
            // in three separate fields, so one method can be attached to any subset of them and
            // detached from each on its own.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.documentIndicatorAddedHandler = (IndicatorEventHandler) Delegate.Combine( this.documentIndicatorAddedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentIndicatorAddedHandler = (IndicatorEventHandler) Delegate.Remove( this.documentIndicatorAddedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when an indicator is removed from the current document.
        /// </summary>
        [Category("Action"), Description("Occurs when an indicator is removed from the current document.")]
        public event IndicatorEventHandler DocumentIndicatorRemoved
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.documentIndicatorRemovedHandler = (IndicatorEventHandler) Delegate.Combine( this.documentIndicatorRemovedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // This remove edits only documentIndicatorRemovedHandler, so the same method
                // attached to the Added or Resized event stays attached there.
                this.documentIndicatorRemovedHandler = (IndicatorEventHandler) Delegate.Remove( this.documentIndicatorRemovedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when an indicator is resized.
        /// </summary>
        [Category("Action"), Description("Occurs when an indicator is resized.")]
        public event IndicatorEventHandler DocumentIndicatorResized
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.documentIndicatorResizedHandler = (IndicatorEventHandler) Delegate.Combine( this.documentIndicatorResizedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentIndicatorResizedHandler = (IndicatorEventHandler) Delegate.Remove( this.documentIndicatorResizedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the current document's Modified property value has changed.
        /// </summary>
        [Category("Action"), Description("Occurs after the current document's Modified property value has changed.")]
        public event EventHandler DocumentModifiedChanged
        {
            // Monitor locks are reentrant, so a thread that already holds the lock on this
            // control, for example while inside another Synchronized member, can call this add
            // without blocking itself.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.documentModifiedChangedHandler = (EventHandler) Delegate.Combine( this.documentModifiedChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentModifiedChangedHandler = (EventHandler) Delegate.Remove( this.documentModifiedChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after an outlining node's expanded state is changed.
        /// </summary>
        [Category("Action"), Description("Occurs after an outlining node's expanded state is changed.")]
        public event OutliningNodeEventHandler DocumentOutliningNodeExpandedChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // An instance-method handler only matches when its target is the same object. A
                // handler added as x.OnChanged is therefore not removed by y.OnChanged, even
                // though the method is the same.
                this.documentOutliningNodeExpandedChangedHandler = (OutliningNodeEventHandler) Delegate.Combine( this.documentOutliningNodeExpandedChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentOutliningNodeExpandedChangedHandler = (OutliningNodeEventHandler) Delegate.Remove( this.documentOutliningNodeExpandedChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before the current document's text is changed, allowing for the change to be cancelled.
        /// </summary>
        [Category("Action"), Description("Occurs before the current document's text is changed, allowing for the change to be cancelled.")]
        public event DocumentModificationEventHandler DocumentPreTextChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Static methods subscribe with a null target, so removing a static handler
                // matches on the method alone: any delegate to that same static method detaches
                // one entry.
                this.documentPreTextChangingHandler = (DocumentModificationEventHandler) Delegate.Combine( this.documentPreTextChangingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentPreTextChangingHandler = (DocumentModificationEventHandler) Delegate.Remove( this.documentPreTextChangingHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the current document's SemanticParseData property value has changed.
        /// </summary>
        [Category("Action"), Description("Occurs after the current document's SemanticParseData property value has changed.")]
        public event EventHandler DocumentSemanticParseDataChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The accessor only edits the list. It performs no check on whether the control is
                // disposed or has a handle, so subscribing and unsubscribing succeed in any state.
                this.documentSemanticParseDataChangedHandler = (EventHandler) Delegate.Combine( this.documentSemanticParseDataChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentSemanticParseDataChangedHandler = (EventHandler) Delegate.Remove( this.documentSemanticParseDataChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a SyntaxLanguage is finished loading in the current document.
        /// </summary>
        [Category("Action"), Description("Occurs after a SyntaxLanguage is finished loading in the current document.")]
        public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoaded
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // DocumentSyntaxLanguageLoaded and DocumentSyntaxLanguageLoading share
                // SyntaxLanguageEventHandler but keep separate fields, so a handler meant for both
                // moments must be added to each event.
                this.documentSyntaxLanguageLoadedHandler = (SyntaxLanguageEventHandler) Delegate.Combine( this.documentSyntaxLanguageLoadedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentSyntaxLanguageLoadedHandler = (SyntaxLanguageEventHandler) Delegate.Remove( this.documentSyntaxLanguageLoadedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before a SyntaxLanguage is about to load in the current document.
        /// </summary>
        [Category("Action"), Description("Occurs before a SyntaxLanguage is about to load in the current document.")]
        public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoading
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // There is no cap on subscribers. Every add grows the invocation list by the
                // number of entries in value, and each entry is called on every invocation of the
                // field.
                this.documentSyntaxLanguageLoadingHandler = (SyntaxLanguageEventHandler) Delegate.Combine( this.documentSyntaxLanguageLoadingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentSyntaxLanguageLoadingHandler = (SyntaxLanguageEventHandler) Delegate.Remove( this.documentSyntaxLanguageLoadingHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the current document's text is changed.
        /// </summary>
        [Category("Action"), Description("Occurs after the current document's text is changed.")]
        public event DocumentModificationEventHandler DocumentTextChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // If a handler throws while the field is being invoked, the handlers after it in
                // the list do not run, so the order of adds decides which subscribers are skipped
                // after a failure.
                this.documentTextChangedHandler = (DocumentModificationEventHandler) Delegate.Combine( this.documentTextChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentTextChangedHandler = (DocumentModificationEventHandler) Delegate.Remove( this.documentTextChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before the current document's text is changed.
        /// </summary>
        [Category("Action"), Description("Occurs before the current document's text is changed.")]
        public event DocumentModificationEventHandler DocumentTextChanging
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.documentTextChangingHandler = (DocumentModificationEventHandler) Delegate.Combine( this.documentTextChangingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // A handler may remove itself while the list is being invoked. The running
                // invocation keeps the list it started with, and the removal takes effect on the
                // next invocation.
                this.documentTextChangingHandler = (DocumentModificationEventHandler) Delegate.Remove( this.documentTextChangingHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the undo or redo stack of the current document is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
        /// </summary>
        [Category("Action"), Description("Occurs after the undo or redo stack of the current document is changed so that application user interface enabled states, such as toolbar buttons, can be updated.")]
        public event UndoRedoStateChangedEventHandler DocumentUndoRedoStateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The add runs on whichever thread subscribes. The lock only orders updates to the
                // field and has no say over which thread later invokes the handlers.
                this.documentUndoRedoStateChangedHandler = (UndoRedoStateChangedEventHandler) Delegate.Combine( this.documentUndoRedoStateChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.documentUndoRedoStateChangedHandler = (UndoRedoStateChangedEventHandler) Delegate.Remove( this.documentUndoRedoStateChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the EditorViewButtonLink is clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the EditorViewButtonLink is clicked.")]
        public event EditorViewButtonLinkEventHandler ViewButtonLinkClicked
        {
            // The Category and Description attributes on this event group it under Action in the
            // designer's event list and show the given text there; they do not change how these
            // accessors behave.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.viewButtonLinkClickedHandler = (EditorViewButtonLinkEventHandler) Delegate.Combine( this.viewButtonLinkClickedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.viewButtonLinkClickedHandler = (EditorViewButtonLinkEventHandler) Delegate.Remove( this.viewButtonLinkClickedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when an incremental search event occurs.
        /// </summary>
        [Category("Action"), Description("Occurs when an incremental search event occurs.")]
        public event IncrementalSearchEventHandler IncrementalSearch
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // When Delegate.Remove removes something, it returns a new list and leaves the
                // original list object unchanged, so a copy of the field taken before the remove
                // still contains the handler.
                this.incrementalSearchHandler = (IncrementalSearchEventHandler) Delegate.Combine( this.incrementalSearchHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.incrementalSearchHandler = (IncrementalSearchEventHandler) Delegate.Remove( this.incrementalSearchHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the IntelliPrompt member list item is closed.
        /// </summary>
        [Category("Action"), Description("Occurs after the IntelliPrompt member list item is closed.")]
        public event CancelEventHandler IntelliPromptMemberListClosed
        {
            // Closed and Closing both use CancelEventHandler with separate fields, so one method
            // with the (object, CancelEventArgs) signature can be attached to both and still be
            // detached from only one.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.memberListClosedHandler = (CancelEventHandler) Delegate.Combine( this.memberListClosedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.memberListClosedHandler = (CancelEventHandler) Delegate.Remove( this.memberListClosedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the IntelliPrompt member list item is closing, allowing it to be cancelled.
        /// </summary>
        [Category("Action"), Description("Occurs when the IntelliPrompt member list item is closing, allowing it to be cancelled.")]
        public event CancelEventHandler IntelliPromptMemberListClosing
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // When this list is invoked once with a single CancelEventArgs, every handler
                // receives the same object. A later handler can therefore set Cancel back to false
                // after an earlier one set it to true, so the last writer wins.
                this.memberListClosingHandler = (CancelEventHandler) Delegate.Combine( this.memberListClosingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.memberListClosingHandler = (CancelEventHandler) Delegate.Remove( this.memberListClosingHandler, value );
            }
        }

        /// <summary>
        /// Occurs when a description tip is about to be displayed for the selected IntelliPrompt member list item, but the item has no description set.
        /// </summary>
        [Category("Action"), Description("Occurs when a description tip is about to be displayed for the selected IntelliPrompt member list item, but the item has no description set.")]
        public event EventHandler IntelliPromptMemberListItemDescriptionRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Many events here use plain EventHandler, so one method taking (object,
                // EventArgs) can subscribe to several of them. The signature alone does not tell
                // that method which event fired unless the sender or the arguments do.
                this.memberListItemDescriptionRequestedHandler = (EventHandler) Delegate.Combine( this.memberListItemDescriptionRequestedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.memberListItemDescriptionRequestedHandler = (EventHandler) Delegate.Remove( this.memberListItemDescriptionRequestedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after an IntelliPrompt member list item is selected.
        /// </summary>
        [Category("Action"), Description("Occurs after an IntelliPrompt member list item is selected.")]
        public event EventHandler IntelliPromptMemberListSelectedItemChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.memberListSelectedItemChangedHandler = (EventHandler) Delegate.Combine( this.memberListSelectedItemChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.memberListSelectedItemChangedHandler = (EventHandler) Delegate.Remove( this.memberListSelectedItemChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the parameter index of the IntelliPrompt parameter info is changed while the parameter info is visible.
        /// </summary>
        [Category("Action"), Description("Occurs after the parameter index of the IntelliPrompt parameter info is changed while the parameter info is visible.")]
        public event EventHandler IntelliPromptParameterInfoParameterIndexChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.parameterIndexChangedHandler = (EventHandler) Delegate.Combine( this.parameterIndexChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.parameterIndexChangedHandler = (EventHandler) Delegate.Remove( this.parameterIndexChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the selected index of the IntelliPrompt parameter info is changed while the parameter info is visible.
        /// </summary>
        [Category("Action"), Description("Occurs after the selected index of the IntelliPrompt parameter info is changed while the parameter info is visible.")]
        public event EventHandler IntelliPromptParameterInfoSelectedIndexChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.parameterInfoSelectedIndexChangedHandler = (EventHandler) Delegate.Combine( this.parameterInfoSelectedIndexChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.parameterInfoSelectedIndexChangedHandler = (EventHandler) Delegate.Remove( this.parameterInfoSelectedIndexChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the currently active smart tag is clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when the currently active smart tag is clicked.")]
        public event EventHandler IntelliPromptSmartTagClicked
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Writing the field inside the lock publishes the new list to any thread that
                // later takes the same lock, because entering and leaving a Monitor act as memory
                // barriers.
                this.smartTagClickedHandler = (EventHandler) Delegate.Combine( this.smartTagClickedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.smartTagClickedHandler = (EventHandler) Delegate.Remove( this.smartTagClickedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when an IntelliPrompt popup requests an <c>Image</c> to display in a tooltip.
        /// </summary>
        [Category("Action"), Description("Occurs when an IntelliPrompt popup requests an <c>Image</c> to display in a tooltip.")]
        public event IntelliPromptTipImageRequestedEventHandler IntelliPromptTipImageRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Combining never removes anything, so this add cannot undo a subscription made
                // through another event. Among these accessors, each field is written by its own
                // add and remove pair alone.
                this.tipImageRequestedHandler = (IntelliPromptTipImageRequestedEventHandler) Delegate.Combine( this.tipImageRequestedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.tipImageRequestedHandler = (IntelliPromptTipImageRequestedEventHandler) Delegate.Remove( this.tipImageRequestedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when a link on an IntelliPrompt popup tooltip is clicked.
        /// </summary>
        [Category("Action"), Description("Occurs when a link on an IntelliPrompt popup tooltip is clicked.")]
        public event IntelliPromptTipLinkClickEventHandler IntelliPromptTipLinkClick
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.tipLinkClickHandler = (IntelliPromptTipLinkClickEventHandler) Delegate.Combine( this.tipLinkClickHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.tipLinkClickHandler = (IntelliPromptTipLinkClickEventHandler) Delegate.Remove( this.tipLinkClickHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a key is typed.
        /// </summary>
        [Category("Action"), Description("Occurs after a key is typed.")]
        public event KeyTypedEventHandler KeyTyped
        {
            // KeyTyped and KeyTyping use different delegate types, KeyTypedEventHandler and
            // KeyTypingEventHandler, and keep separate fields, so the same method can subscribe to
            // both only if its signature fits each type.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.keyTypedHandler = (KeyTypedEventHandler) Delegate.Combine( this.keyTypedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.keyTypedHandler = (KeyTypedEventHandler) Delegate.Remove( this.keyTypedHandler, value );
            }
        }

        /// <summary>
        /// Occurs before a key is typed.
        /// </summary>
        [Category("Action"), Description("Occurs before a key is typed.")]
        public event KeyTypingEventHandler KeyTyping
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.keyTypingHandler = (KeyTypingEventHandler) Delegate.Combine( this.keyTypingHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.keyTypingHandler = (KeyTypingEventHandler) Delegate.Remove( this.keyTypingHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the macro recording state changes.
        /// </summary>
        [Category("Action"), Description("Occurs when the macro recording state changes.")]
        public event EventHandler MacroRecordingStateChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.macroRecordingStateChangedHandler = (EventHandler) Delegate.Combine( this.macroRecordingStateChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.macroRecordingStateChangedHandler = (EventHandler) Delegate.Remove( this.macroRecordingStateChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the value of the OverwriteMode property is changed.
        /// </summary>
        [Category("Action"), Description("Occurs when the value of the OverwriteMode property is changed.")]
        public event EventHandler OverwriteModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.overwriteModeChangedHandler = (EventHandler) Delegate.Combine( this.overwriteModeChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.overwriteModeChangedHandler = (EventHandler) Delegate.Remove( this.overwriteModeChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when a paste or drag/drop operation occurs over the control, allowing for customization of the text to be inserted.
        /// </summary>
        [Category("Action"), Description("Occurs when a paste or drag/drop operation occurs over the control, allowing for customization of the text to be inserted.")]
        public event PasteDragDropEventHandler PasteDragDrop
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The stored list is replaced as a whole on each add. A subscriber added while an
                // invocation of this field is running is therefore not called by that invocation,
                // only by later ones.
                this.pasteDragDropHandler = (PasteDragDropEventHandler) Delegate.Combine( this.pasteDragDropHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.pasteDragDropHandler = (PasteDragDropEventHandler) Delegate.Remove( this.pasteDragDropHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the selected view is changed.
        /// </summary>
        [Category("Action"), Description("Occurs when the selected view is changed.")]
        public event EventHandler SelectedViewChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.selectedViewChangedHandler = (EventHandler) Delegate.Combine( this.selectedViewChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.selectedViewChangedHandler = (EventHandler) Delegate.Remove( this.selectedViewChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs after the selection has changed.
        /// </summary>
        [Category("Action"), Description("Occurs after the selection has changed.")]
        public event SelectionEventHandler SelectionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // The add returns nothing and reports no error, so a caller cannot learn from it
                // whether the handler was already present; adding it again silently creates a
                // duplicate entry.
                this.selectionChangedHandler = (SelectionEventHandler) Delegate.Combine( this.selectionChangedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.selectionChangedHandler = (SelectionEventHandler) Delegate.Remove( this.selectionChangedHandler, value );
            }
        }

        /// <summary>
        /// Occurs when smart indent should be performed.
        /// </summary>
        [Category("Action"), Description("Occurs when smart indent should be performed.")]
        public event SmartIndentEventHandler SmartIndent
        {
            // Synchronized applies to the add method itself, so the lock is taken before Combine
            // runs and released after the field is written. The runtime also releases the lock if
            // Combine throws.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.smartIndentHandler = (SmartIndentEventHandler) Delegate.Combine( this.smartIndentHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.smartIndentHandler = (SmartIndentEventHandler) Delegate.Remove( this.smartIndentHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the mouse is moved over an IToken.
        /// </summary>
        [Category("Action"), Description("Occurs when the mouse is moved over an IToken.")]
        public event EditorViewMouseEventHandler TokenMouseEnter
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.tokenMouseEnterHandler = (EditorViewMouseEventHandler) Delegate.Combine( this.tokenMouseEnterHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Removing from a field that is already null returns null and leaves the field as
                // it was, so unsubscribing twice is harmless.
                this.tokenMouseEnterHandler = (EditorViewMouseEventHandler) Delegate.Remove( this.tokenMouseEnterHandler, value );
            }
        }

        /// <summary>
        /// Occurs when the mouse is moved out of an IToken.
        /// </summary>
        [Category("Action"), Description("Occurs when the mouse is moved out of an IToken.")]
        public event EditorViewMouseEventHandler TokenMouseLeave
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.tokenMouseLeaveHandler = (EditorViewMouseEventHandler) Delegate.Combine( this.tokenMouseLeaveHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.tokenMouseLeaveHandler = (EditorViewMouseEventHandler) Delegate.Remove( this.tokenMouseLeaveHandler, value );
            }
        }

        /// <summary>
        /// Occurs after a trigger is activated.
        /// </summary>
        [Category("Action"), Description("Occurs after a trigger is activated.")]
        public event TriggerEventHandler TriggerActivated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.triggerActivatedHandler = (TriggerEventHandler) Delegate.Combine( this.triggerActivatedHandler, value );
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                // Remove compares delegates by value, so a different delegate instance wrapping
                // the same target and method still matches: new TriggerEventHandler(obj.M) removes
                // an entry that was added as obj.M.
                this.triggerActivatedHandler = (TriggerEventHandler) Delegate.Remove( this.triggerActivatedHandler, value );
            }
        }

        #endregion
    }
}
