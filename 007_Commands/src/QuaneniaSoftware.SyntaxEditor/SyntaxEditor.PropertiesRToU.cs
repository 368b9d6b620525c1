/*
 * Builds the shared icon list for object-related entries and exposes the editor's outlining
 * refresh, renderer, scroll-bar button, selection, split, text and margin-font settings. Most
 * setters compare the new value with the stored field and return early when nothing changed.
 * Otherwise they store the value and then notify through one follow-up call, such as
 * ApplyUpdateFlags, ApplyRendererChanges, ReplaceSelectedRanges or a loop over Views. A few
 * setters only store the field and trigger no refresh. The renderer pair works together: Renderer
 * holds an explicit renderer, and RendererResolved falls back to the one registered with
 * UIRendererManager, which is then pushed to every scroll bar.
 */
using System;
using System.ComponentModel;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
    public partial class SyntaxEditor :
    QuaneniaSoftware.WinUICore.UIControl,
    QuaneniaSoftware.WinUICore.Commands.ICommandTarget
    {
        /// <summary>
        /// Gets an ImageList that can be used for adding object-related bitmaps to a listview/combobox/etc.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public static System.Windows.Forms.ImageList ReflectionImageList
        {
            // Each read builds and returns a new ImageList with 57 images, so callers own the
            // returned list and repeated reads do not share one instance. The image index depends
            // only on the order of the Add calls below. Each member and type group runs private,
            // internal, protected, public, so index = group start + access offset. For example,
            // methods start at 12, so a public method is 12 + 3 = 15. Reordering or inserting a
            // block shifts every index after it.
            get
            {
                // The list keeps its default settings, since ImageSize, ColorDepth and
                // TransparentColor are never set here.
                System.Windows.Forms.ImageList imageList = new System.Windows.Forms.ImageList();
                // One local is reused for every icon. Each block fetches an icon, adds it and
                // disposes the fetched instance before the next fetch replaces it.
                Icon iconTemp;
                
                // Add private constant
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateConstant);
                // Index 0; constants occupy indices 0 to 3.
                imageList.Images.Add(iconTemp);
                // The fetched icon is disposed immediately after Add, so nothing later in this
                // getter touches iconTemp until it is reassigned.
                iconTemp.Dispose();

                // Add internal constant
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalConstant);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected constant
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedConstant);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public constant
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicConstant);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private event
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateEvent);
                // Index 4; events occupy indices 4 to 7.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal event
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalEvent);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected event
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedEvent);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public event
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicEvent);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private field
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateField);
                // Index 8; fields occupy indices 8 to 11.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal field
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalField);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected field
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedField);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public field
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicField);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private method
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateMethod);
                // Index 12; methods occupy indices 12 to 15.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal method
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalMethod);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected method
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedMethod);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public method
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicMethod);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private property
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateProperty);
                // Index 16; properties occupy indices 16 to 19.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal property
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalProperty);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected property
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedProperty);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public property
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicProperty);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add operator
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Operator);
                // Index 20 for operator, then assembly at 21 and namespace at 22 break the
                // four-wide pattern.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add assembly
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Assembly);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add namespace
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Namespace);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private class
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateClass);
                // Index 23; classes occupy indices 23 to 26.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal class
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalClass);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected class
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedClass);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public class
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicClass);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private structure
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateStructure);
                // Index 27; structures occupy indices 27 to 30.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal structure
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalStructure);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected structure
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedStructure);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public structure
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicStructure);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private interface
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateInterface);
                // Index 31; interfaces occupy indices 31 to 34.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal interface
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalInterface);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected interface
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedInterface);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public interface
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicInterface);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private enumeration
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateEnumeration);
                // Index 35; enumerations occupy indices 35 to 38.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal enumeration
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalEnumeration);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected enumeration
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedEnumeration);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public enumeration
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicEnumeration);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add private delegate
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PrivateDelegate);
                // Index 39; delegates occupy indices 39 to 42.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal delegate
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalDelegate);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add protected delegate
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.ProtectedDelegate);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public delegate
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicDelegate);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML tag
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlTag);
                // Index 43; the XML entries run from tag at 43 through CDATA section at 48.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML attribute
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlAttribute);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML comment
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlComment);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML declaration
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlDeclaration);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML processing instruction
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlProcessingInstruction);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add XML CDATA section
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.XmlCDataSection);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add warning
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Warning);
                // Index 49 for warning, followed by enumeration item 50, keyword 51, code snippet
                // 52 and folder 53.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add enumeration item
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.EnumerationItem);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add keyword
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Keyword);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add code snippet
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.CodeSnippet);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add folder
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.Folder);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add generic argument
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.GenericArgument);
                // Index 54 for generic argument; the two standard-module entries follow at 55
                // (internal) and 56 (public), with no private or protected variants.
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add internal std module
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.InternalStandardModule);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // Add public std module
                iconTemp = Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetIcon(Products.SyntaxEditor.IconResource.PublicStandardModule);
                imageList.Images.Add(iconTemp);
                iconTemp.Dispose();

                // The last image added has index 56, so Images.Count is 57 on return.
                return imageList;
            }
        }

        /// <summary>
        /// Refreshes outlining over the whole document by passing a range from offset 0 to the
        /// current document length. An empty document gives the range 0 to 0.
        /// </summary>
        public void RefreshOutlining()
        {
            this.RefreshOutlining(new TextRange(0, this.currentDocument.Length));
        }

        /// <summary>
        /// Applies the range to the primary and secondary display-line sets, whichever exist. It
        /// then fixes up every view, and only after that repaints the whole control with a single
        /// Invalidate.
        /// </summary>
        public void RefreshOutlining(TextRange textRange)
        {
            if (this.primaryDisplayLines != null)
                this.primaryDisplayLines.UpdateRange(textRange);
            if (this.secondaryDisplayLines != null)
                this.secondaryDisplayLines.UpdateRange(textRange);
            // Views is cast to LogicalTreeNodeCollection so it can be enumerated as a collection
            // of EditorView items.
            foreach (EditorView editorView in (QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection)this.Views)
            {
                // Scroll bars are updated first, because the outlining change can alter how many
                // display lines there are.
                editorView.UpdateScrollBars(true, true);
                // Looks for the outlining node that holds the caret, using the selection end
                // offset, by searching down from the root.
                OutliningNode outliningNode = this.currentDocument.Outlining.RootNode.FindNodeRecursive(editorView.Selection.EndOffset);
                if (outliningNode != null)
                {
                    // The selection start is moved only when the node is collapsed and really
                    // contains the caret offset. This pulls the selection back to the start of the
                    // hidden region so it begins at a visible position. Expanded nodes and a null
                    // result leave the selection untouched.
                    if (!outliningNode.Expanded && outliningNode.Contains(editorView.Selection.EndOffset))
                        editorView.Selection.StartOffset = outliningNode.StartOffset;
                }
                // Runs for every view, whether or not the selection was moved, so the caret stays
                // on screen after line counts change.
                editorView.ScrollCaretIntoView();
            }
            base.Invalidate();
        }

        /// <summary>
        /// Gets/sets the control-specific renderer.
        /// </summary>
        [Description("The control-specific ISyntaxEditorRenderer used to render the control.")]
        [DefaultValue(null)]
        [Category("Appearance")]
        public ISyntaxEditorRenderer Renderer
        {
            // Returns only the explicitly assigned renderer, which may be null. Use
            // RendererResolved to get the renderer actually used for drawing.
            get
            {
                return this.renderer;
            }
            set
            {
                // Compares by reference through object casts, so assigning the same instance again
                // does nothing and any operator overload on the renderer type is bypassed.
                if ((object)this.renderer != (object)value)
                {
                    // Unhooks the old renderer before replacing it, so its later property changes
                    // no longer reset this control's cached layout.
                    if (this.renderer != null)
                        ((QuaneniaSoftware.WinUICore.IUIRenderer)this.renderer).PropertyChanged -= new EventHandler(this.HandleCachedLayoutReset);
                    this.renderer = value;
                    // UpdateRendererRegistration(false) runs only for a non-null renderer.
                    // Clearing to null skips it, and RendererResolved later passes true when it
                    // falls back.
                    if (this.renderer != null)
                        this.UpdateRendererRegistration(false);
                    if (this.renderer != null)
                        ((QuaneniaSoftware.WinUICore.IUIRenderer)this.renderer).PropertyChanged += new EventHandler(this.HandleCachedLayoutReset);
                    // Resolves once after the field is updated, so a null assignment gives the
                    // scroll bars the registered default renderer instead of null.
                    ISyntaxEditorRenderer syntaxEditorRenderer = this.RendererResolved;
                    // Each scroll bar that exists receives the same resolved renderer cast to
                    // IScrollBarRenderer. A resolved renderer that does not implement that
                    // interface makes the cast throw InvalidCastException.
                    if (this.horizontalScrollBar != null)
                        this.horizontalScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.rightScrollBar != null)
                        this.rightScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.horizontalLeftScrollBar != null)
                        this.horizontalLeftScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.bottomScrollBar != null)
                        this.bottomScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.splitLeftScrollBar != null)
                        this.splitLeftScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.splitRightScrollBar != null)
                        this.splitRightScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.cornerScrollBar != null)
                        this.cornerScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    if (this.splitBottomScrollBar != null)
                        this.splitBottomScrollBar.Renderer = (QuaneniaSoftware.WinUICore.IScrollBarRenderer)syntaxEditorRenderer;
                    // The renderer-level invalidation with SyncLayoutAndRender makes layout and
                    // painting be recalculated together with the new renderer.
                    base.Invalidate(QuaneniaSoftware.WinUICore.InvalidationLevels.Renderer, QuaneniaSoftware.WinUICore.InvalidationTypes.SyncLayoutAndRender);
                }
            }
        }

        /// <summary>
        /// Gets the resolved control-specific renderer.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ISyntaxEditorRenderer RendererResolved
        {
            // An explicit renderer is returned directly. Otherwise the default comes from
            // UIRendererManager, looked up by the ISyntaxEditorRenderer type.
            get
            {
                if (this.renderer == null)
                {
                    // The lock is held on this instance while the registration update and the
                    // manager lookup run, so concurrent callers on the same editor do them one at
                    // a time.
                    lock (this)
                    {
                        // While isDocumentSwitching is set, the registration update is skipped and
                        // only the manager's current renderer is read.
                        if (!this.isDocumentSwitching)
                            this.UpdateRendererRegistration(true);
                        // Every caller during the fallback gets whatever renderer the manager
                        // holds for ISyntaxEditorRenderer at this moment, cast to the editor
                        // renderer interface.
                        return (ISyntaxEditorRenderer)QuaneniaSoftware.WinUICore.UIRendererManager.GetRendererData(typeof(ISyntaxEditorRenderer)).Renderer;
                    }
                }
                return this.renderer;
            }
        }

        /// <summary>
        /// Gets the collection of EditorViewButtonCommand objects whose links will appear
        /// below the vertical scrollbar in each EditorView.
        /// </summary>
        [Description("The collection of EditorViewButtonCommand objects whose links will appear below the vertical scrollbar in each EditorView.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorViewButtonCommandCollection ScrollBarBottomButtons
        {
            // Returns the leftViewButtonCommands field. The collection instance is fixed, so
            // callers change contents rather than replace it, and Content visibility makes the
            // designer serialize its items.
            get
            {
                return this.leftViewButtonCommands;
            }
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        public virtual bool ShouldSerializeScrollBarBottomButtons()
        {
            // Designers find this method by its ShouldSerialize prefix. An empty collection is
            // therefore not written to generated code, while one or more buttons are.
            return this.ScrollBarBottomButtons.Count > 0;
        }

        /// <summary>
        /// Gets the collection of EditorViewButtonCommand objects whose links will appear
        /// left of the horizontal scrollbar in each EditorView.
        /// </summary>
        [Description("The collection of EditorViewButtonCommand objects whose links will appear left of the horizontal scrollbar in each EditorView.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorViewButtonCommandCollection ScrollBarLeftButtons
        {
            // Returns the rightViewButtonCommands field, whose items are serialized the same way
            // as the other button collections.
            get
            {
                return this.rightViewButtonCommands;
            }
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        public virtual bool ShouldSerializeScrollBarLeftButtons()
        {
            // Serializes only when at least one button is present.
            return this.ScrollBarLeftButtons.Count > 0;
        }

        /// <summary>
        /// Gets the collection of EditorViewButtonCommand objects whose links will appear
        /// right of the horizontal scrollbar in each EditorView.
        /// </summary>
        [Description("The collection of EditorViewButtonCommand objects whose links will appear right of the horizontal scrollbar in each EditorView.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorViewButtonCommandCollection ScrollBarRightButtons
        {
            get
            {
                // Returns the scrollBarRightButtons field directly.
                return this.scrollBarRightButtons;
            }
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        public virtual bool ShouldSerializeScrollBarRightButtons()
        {
            // Serializes only when at least one button is present.
            return this.ScrollBarRightButtons.Count > 0;
        }

        /// <summary>
        /// Gets the collection of EditorViewButtonCommand objects whose links will appear
        /// above the vertical scrollbar in each EditorView.
        /// </summary>
        [Description("The collection of EditorViewButtonCommand objects whose links will appear above the vertical scrollbar in each EditorView.")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public EditorViewButtonCommandCollection ScrollBarTopButtons
        {
            get
            {
                // Returns the bottomViewButtonCommands field directly.
                return this.bottomViewButtonCommands;
            }
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        public virtual bool ShouldSerializeScrollBarTopButtons()
        {
            // Serializes only when at least one button is present.
            return this.ScrollBarTopButtons.Count > 0;
        }

        /// <summary>
        /// Gets/sets the type of scrollbars to display.
        /// </summary>
        [Description("The type of scrollbars to display.")]
        [DefaultValue(ScrollBarType.ForcedBoth)]
        [Category("Appearance")]
        public ScrollBarType ScrollBarType
        {
            get
            {
                // The value is kept in the scrollBarMode field.
                return this.scrollBarMode;
            }
            set
            {
                // An unchanged value returns before ReplaceSelectedRanges runs, so re-assigning
                // the same mode triggers no work.
                if (this.scrollBarMode == value)
                    return;
                this.scrollBarMode = value;
                // After storing the mode, the editor calls ReplaceSelectedRanges with both flags
                // false.
                this.ReplaceSelectedRanges(false, false);
            }
        }

        /// <summary>
        /// Gets/sets whether scrolling past the end of the document is enabled.
        /// </summary>
        [Category("Behavior")]
        [Description("Whether scrolling past the end of the document is enabled.")]
        [DefaultValue(false)]
        public bool ScrollPastDocumentEnd
        {
            get
            {
                // The value is kept in the isHorizontalScrollVisible field.
                return this.isHorizontalScrollVisible;
            }
            set
            {
                if (this.isHorizontalScrollVisible != value)
                {
                    // After a change, every view recomputes its scroll bars with the arguments
                    // (false, true), so scroll ranges reflect whether the document end can be
                    // scrolled past.
                    this.isHorizontalScrollVisible = value;
                    foreach (EditorView editorView in (QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection)this.Views)
                        editorView.UpdateScrollBars(false, true);
                }
            }
        }

        /// <summary>
        /// Gets the EditorView that is selected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public EditorView SelectedView
        {
            get
            {
                // Falls back lazily to the first view when no view is recorded. It stays null when
                // Views is empty, and once assigned the cached view is returned on later reads.
                if (this.bottomView == null)
                {
                    if (((QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection)this.Views).Count > 0)
                        this.bottomView = this.Views[0];
                }
                return this.bottomView;
            }
        }

        /// <summary>
        /// Gets/sets whether the selection collapses when a copy operation occurs.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Whether the selection collapses when a copy operation occurs.")]
        public bool SelectionCollapsesOnCopy
        {
            get
            {
                // The value is kept in the isVerticalScrollVisible field. The setter only stores
                // it, with no refresh, because it matters only when a copy runs.
                return this.isVerticalScrollVisible;
            }
            set
            {
                this.isVerticalScrollVisible = value;
            }
        }

        /// <summary>
        /// Gets/sets whether the selection collapses to the anchor of the selection.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Whether the selection collapses to the anchor of the selection.")]
        public bool SelectionCollapsesToAnchor
        {
            get
            {
                // Stored in the isCapturing field with no notification; the setter accepts any
                // value, repeats included.
                return this.isCapturing;
            }
            set
            {
                this.isCapturing = value;
            }
        }

        /// <summary>
        /// Gets/sets the width of the selection margin.
        /// </summary>
        [Description("The width of the selection margin.")]
        [DefaultValue(14)]
        [Category("Appearance")]
        public int SelectionMarginWidth
        {
            get
            {
                // The width is kept in the selectionAnchorOffset field. DefaultValue(14) affects
                // only designer serialization and does not set the field.
                return this.selectionAnchorOffset;
            }
            set
            {
                // An unchanged width returns early, so the margins are recalculated only on a real
                // change.
                if (this.selectionAnchorOffset == value)
                    return;
                this.selectionAnchorOffset = value;
                this.ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }

        /// <summary>
        /// Gets/sets the selection modes enabled for this editor.
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(SelectionModes.ContinuousStream | SelectionModes.Block)]
        [Description("The width of the selection margin.")]
        public SelectionModes SelectionModesEnabled
        {
            get
            {
                // The enabled modes are a flags value kept in the selectionMode field.
                return this.selectionMode;
            }
            set
            {
                if (this.selectionMode != value)
                {
                    // Once the new flags are stored, each view is checked so no selection stays in
                    // a mode that is no longer allowed.
                    this.selectionMode = value;
                    foreach (EditorView editorView in (QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection)this.Views)
                    {
                        // Only non-empty selections whose mode fails IsSelectionModeEnabled are
                        // collapsed. For example, removing Block from ContinuousStream | Block
                        // collapses a view's non-empty block selection, while a zero-length
                        // selection or a stream selection is left as is.
                        if (!editorView.Selection.IsZeroLength && !this.IsSelectionModeEnabled(editorView.Selection.Mode))
                            editorView.Selection.Collapse();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets whether the selection moves when a right-click occurs.
        /// </summary>
        [DefaultValue(true)]
        [Description("Whether the selection moves when a right-click occurs.")]
        [Category("Behavior")]
        public bool SelectionMovesOnRightClick
        {
            get
            {
                // The value is kept in the isDirty field and is only stored, with no refresh.
                return this.isDirty;
            }
            set
            {
                this.isDirty = value;
            }
        }

        /// <summary>
        /// Displays the about form.
        /// </summary>
        public void ShowAboutForm()
        {
            // Passes this editor's license object to the product's license form, which shows the
            // about information.
            Products.SyntaxEditor.AssemblyInfo.Instance.ShowLicenseForm(this.license);
        }

        /// <summary>
        /// Shows the go-to-line dialog modally over the given owner, bound to this editor, and
        /// disposes it after the dialog closes. The dialog result is not returned.
        /// </summary>
        public void ShowGoToLineForm(System.Windows.Forms.IWin32Window owner)
        {
            GoToLineDialog goToLineForm = new GoToLineDialog(this);
            goToLineForm.ShowDialog(owner);
            goToLineForm.Dispose();
        }

        /// <summary>
        /// The page-setup dialog edits the PrintDocument held by printSettings, so its page
        /// settings are changed in place when the user accepts. The caller gets the DialogResult to
        /// tell OK from Cancel.
        /// </summary>
        public System.Windows.Forms.DialogResult ShowPageSetupForm(System.Windows.Forms.IWin32Window owner)
        {
            System.Windows.Forms.PageSetupDialog pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            pageSetupDialog.Document = this.printSettings.PrintDocument;
            return pageSetupDialog.ShowDialog(owner);
        }

        /// <summary>
        /// Gets/sets the type of splitting that is permitted (none, dual, or four-way).
        /// </summary>
        [Description("The type of splitting that is permitted (none, dual, or four-way).")]
        [DefaultValue(SyntaxEditorSplitType.FourWay)]
        [Category("Behavior")]
        public SyntaxEditorSplitType SplitType
        {
            get
            {
                // The permitted split type is kept in the splitType field.
                return this.splitType;
            }
            set
            {
                if (this.splitType == value)
                    return;
                // Any split the new type does not allow is cleared by setting its position to 0,
                // before splitType is updated. FourWay, or any value not listed, keeps both
                // splits.
                switch (value)
                {
                    // None allows no split, so both a horizontal and a vertical split are cleared
                    // if present.
                    case SyntaxEditorSplitType.None:
                        if (this.HasHorizontalSplit)
                            this.HorizontalSplitPosition = 0;
                        if (this.HasVerticalSplit)
                        {
                            this.VerticalSplitPosition = 0;
                            break;
                        }
                        else
                            break;
                    // DualVertical keeps the vertical split and clears only the horizontal one.
                    // For example, going from FourWay with both splits to DualVertical sets only
                    // HorizontalSplitPosition to 0.
                    case SyntaxEditorSplitType.DualVertical:
                        if (this.HasHorizontalSplit)
                        {
                            this.HorizontalSplitPosition = 0;
                            break;
                        }
                        else
                            break;
                    // DualHorizontal keeps the horizontal split and clears only the vertical one.
                    case SyntaxEditorSplitType.DualHorizontal:
                        if (this.HasVerticalSplit)
                        {
                            this.VerticalSplitPosition = 0;
                            break;
                        }
                        else
                            break;
                }
                // The field is stored only after the positions are reset, so the split-position
                // setters still see the old split type. The margin update then lays out the
                // remaining views.
                this.splitType = value;
                this.ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }

        /// <summary>
        /// Gets/sets the document text.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override string Text
        {
            get
            {
                // Always joins lines with carriage return plus newline, whatever line terminators
                // the document itself uses. A document with two lines reads back as
                // "first\r\nsecond".
                return this.currentDocument.GetText(LineTerminator.CarriageReturnNewline);
            }
            set
            {
                // Assigning replaces the whole document text in one step through the document's
                // Text property.
                this.currentDocument.Text = value;
            }
        }

        /// <summary>
        /// Gets/sets whether Unicode character processing is enabled.  When false,
        /// it will increase document loading/rendering speed but should only be set
        /// to false if ASCII characters will be used in the editor (characters 0-255).
        /// </summary>
        [DefaultValue(true)]
        [Description("Whether Unicode character processing is enabled.  When false, it will increase document loading/rendering speed but should only be set to false if ASCII characters will be used in the editor (characters 0-255).")]
        [Category("Appearance")]
        public bool UnicodeEnabled
        {
            get
            {
                // The flag is kept in the isSyntaxLoaded field.
                return this.isSyntaxLoaded;
            }
            set
            {
                if (this.isSyntaxLoaded == value)
                    return;
                this.isSyntaxLoaded = value;
                // A change re-applies renderer settings, because whether Unicode processing is on
                // affects how text is measured and drawn.
                this.ApplyRendererChanges();
            }
        }

        /// <summary>
        /// Gets/sets whether to render the control using the disabled background fills when
        /// the document is in read-only mode.
        /// </summary>
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Whether to render the control using the disabled background fills when the document is in read-only mode.")]
        public bool UseDisabledRenderingForReadOnlyMode
        {
            get
            {
                // The flag is kept in the isBatchUpdating field.
                return this.isBatchUpdating;
            }
            set
            {
                if (this.isBatchUpdating == value)
                    return;
                this.isBatchUpdating = value;
                // A change marks the content for update so the background fills are redrawn under
                // the new rule.
                this.ApplyUpdateFlags(ChangeInfo.Content);
            }
        }

        /// <summary>
        /// Gets/sets the default font used to draw text in the user margin.
        /// </summary>
        [Description("The default font used to draw text in the user margin.")]
        [Category("Appearance")]
        public Font UserMarginFont
        {
            get
            {
                // The font is kept in the editorFont field. There is no DefaultValue attribute,
                // because the Reset and ShouldSerialize methods below define the default instead.
                return this.editorFont;
            }
            set
            {
                // Compares by reference, so an equal-valued but different Font instance still
                // counts as a change and triggers a margin update.
                if ((object)this.editorFont == (object)value)
                    return;
                this.editorFont = value;
                this.ApplyUpdateFlags(ChangeInfo.Margins);
            }
        }

        /// <summary>
        /// Resets the property to its default value.
        /// </summary>
        public void ResetUserMarginFont()
        {
            // Goes through the property setter. The new Font is always a different reference, so
            // resetting always applies the margin update, even when the current font already is
            // Tahoma 10.
            this.UserMarginFont = new Font("Tahoma", 10F);
        }

        /// <summary>
        /// Determines whether the property should be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized; otherwise, false.</returns>
        public bool ShouldSerializeUserMarginFont()
        {
            // Unlike the setter, this compares by value using Font.Equals, so any font equal to
            // Tahoma at 10 points counts as the default and is not serialized.
            return !this.UserMarginFont.Equals((object)new Font("Tahoma", 10F));
        }
    }
}
