/*
 * Defines the elements an EditorView hosts for its scroll-bar corner and split buttons, plus a
 * factory for the editor's renderer. Both elements reach their owning view through the
 * logical-tree parent and pass painting to the editor's resolved renderer. The splitter drives a
 * drag through the editor in a fixed order: BeginSplitterDrag on mouse down, ResizeSplitter on
 * each move while SplitterResizing is set, and CollapseSplitter(false) on mouse up.
 */
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class ScrollBarBlock : UIElement
{
	internal bool IsVisible
	{
		get
		{
			return ((IUIElement)this).Visibility == Visibility.Visible;
		}
	}

	/// <summary>
	/// Hiding uses Collapsed rather than a hidden-but-sized state.
	/// </summary>
	internal void SetVisible(bool visible)
	{
		((IUIElement)this).Visibility = ((!visible) ? Visibility.Collapsed : Visibility.Visible);
	}

	public EditorView OwnerView
	{
		get
		{
			return ((ILogicalTreeNode)this).Parent as EditorView;
		}
	}

	/// <summary>
	/// Painting is skipped when the block lies wholly outside the area being repainted.
	/// </summary>
	protected override void OnRender(PaintEventArgs paintEventArgs)
	{
		if (base.Bounds.IntersectsWith(paintEventArgs.ClipRectangle))
		{
			OwnerView.SyntaxEditor.RendererResolved.DrawScrollBarBlockBackground(paintEventArgs, base.Bounds, OwnerView);
		}
	}

	public ScrollBarBlock()
	{
	}
}

internal class SplitterElement : UIElement
{
	private Orientation orientation;

	public SplitterElement(Orientation orientation)
	{
		this.orientation = orientation;
	}

	internal bool IsVisible
	{
		get
		{
			return ((IUIElement)this).Visibility == Visibility.Visible;
		}
	}

	internal void SetVisible(bool visible)
	{
		((IUIElement)this).Visibility = ((!visible) ? Visibility.Collapsed : Visibility.Visible);
	}

	protected override bool CanSplit
	{
		get
		{
			return true;
		}
	}

	public EditorView OwnerView
	{
		get
		{
			return ((ILogicalTreeNode)this).Parent as EditorView;
		}
	}

	public override Cursor GetCursor(Point point)
	{
		// A horizontal splitter shows the horizontal-split cursor; any other orientation shows the
		// vertical one.
		return (orientation != Orientation.Horizontal) ? Cursors.VSplit : Cursors.HSplit;
	}

	/// <summary>
	/// The splitter takes all the space it is offered.
	/// </summary>
	protected override Size MeasureCore(Graphics graphics, Size availableSize)
	{
		return availableSize;
	}

	/// <summary>
	/// A left click resets the split to half the client size, e.g. a height of 401 gives 401
	/// &gt;&gt; 1 = 200 for a horizontal splitter; width is used for a vertical one.
	/// </summary>
	protected override void HandleMouseClick(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			if (orientation == Orientation.Horizontal)
			{
				OwnerView.SyntaxEditor.HorizontalSplitPosition = OwnerView.SyntaxEditor.ClientRectangle.Height >> 1;
			}
			else
			{
				OwnerView.SyntaxEditor.VerticalSplitPosition = OwnerView.SyntaxEditor.ClientRectangle.Width >> 1;
			}
		}
		base.OnDoubleClick(e);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		// The two flags tell the editor which split is being dragged; the coordinates passed are
		// local to the element.
		OwnerView.SyntaxEditor.BeginSplitterDrag(orientation == Orientation.Horizontal, orientation == Orientation.Vertical, e.X, e.Y);
		base.OnMouseDown(e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (OwnerView.SyntaxEditor.SplitterResizing)
		{
			// Mouse coordinates are turned into screen coordinates before ResizeSplitter receives
			// them.
			Point point = OwnerView.SyntaxEditor.PointToScreen(new Point(e.X, e.Y));
			OwnerView.SyntaxEditor.ResizeSplitter(point.X, point.Y);
		}
		base.OnMouseMove(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		// Any button release ends the drag.
		OwnerView.SyntaxEditor.CollapseSplitter(false);
		base.OnMouseUp(e);
	}

	protected override void OnRender(PaintEventArgs paintEventArgs)
	{
		if (base.Bounds.IntersectsWith(paintEventArgs.ClipRectangle))
		{
			OwnerView.SyntaxEditor.RendererResolved.DrawEditorViewSplitButton(paintEventArgs, base.Bounds, OwnerView, orientation);
		}
	}

	public Orientation Orientation
	{
		get
		{
			return orientation;
		}
	}
}

/// <summary>
/// Each call returns a new VisualStudio2005SyntaxEditorRenderer.
/// </summary>
internal class RendererFactory : IUIRendererFactory
{
	IUIRenderer IUIRendererFactory.CreateRenderer()
	{
		return new VisualStudio2005SyntaxEditorRenderer();
	}

	public RendererFactory()
	{
	}
}
