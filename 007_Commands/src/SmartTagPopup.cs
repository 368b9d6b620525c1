/*
 * A small popup that shows the active smart tag's image and acts as its button. Entering the popup
 * cancels the pending delayed update 5, resizes, and shows the tag's tooltip through quick info.
 * Leaving hides quick info, resizes, and reschedules update 5. Clicking focuses the editor, hides
 * quick info and raises the editor's smart-tag-clicked event. IsOver drives both the width and the
 * hot painting, so every enter and leave must call UpdateSize.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class SmartTagPopup : PopupControl
{
	private IntelliPrompt intelliPrompt;

	internal SmartTagPopup(IntelliPrompt intelliPrompt)
	{
		this.intelliPrompt = intelliPrompt;
		base.AutoClose = false;
		base.DropShadowEnabled = intelliPrompt.DropShadowEnabled;
	}

	private bool IsOver
	{
		get
		{
			// The client rectangle is converted to screen coordinates so it can be compared with
			// MousePosition. While the popup is hidden, this is always false.
			return base.Visible && base.RectangleToScreen(base.ClientRectangle).Contains(Control.MousePosition);
		}
	}

	internal void UpdateSize()
	{
		Size size;
		if (this.ActiveSmartTag != null && this.ActiveSmartTag.Image != null)
		{
			size = this.ActiveSmartTag.Image.Size;
		}
		else 
		{
			// Without an image, a 16x16 area is assumed.
			size = new Size(16, 16);
		}
		// A 16x16 image gives 22x22 when idle and 32x22 while hovered. The extra width holds the
		// arrow painted 9 pixels from the right edge.
		size.Width += (this.IsOver ? 16 : 6);
		size.Height += 6;
		base.Size = size;
		if (base.Visible)
		{
			base.Invalidate();
		}
	}

	private SmartTag ActiveSmartTag
	{
		get
		{
			return this.intelliPrompt.SmartTag.ActiveSmartTag;
		}
	}
	
	public override Rectangle DisplayRectangle
	{
		get
		{
			Rectangle clientRectangle = base.ClientRectangle;
			// Shrinks the client area by one pixel on each side, so the background fill leaves the
			// outer edge for the border.
			clientRectangle.Inflate(-1, -1);
			return clientRectangle;
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		if (this.intelliPrompt != null)
		{
			this.intelliPrompt.SyntaxEditor.Focus();
		}
		this.intelliPrompt.QuickInfo.Hide();
		this.intelliPrompt.SyntaxEditor.OnIntelliPromptSmartTagClicked(EventArgs.Empty);
	}

	protected override void OnMouseEnter(EventArgs e)
	{
		base.OnMouseEnter(e);
		// Cancels the delayed update 5 that OnMouseLeave schedules, so it cannot fire while the
		// pointer is over the popup.
		this.intelliPrompt.SyntaxEditor.CancelUpdate(5);
		this.UpdateSize();
		if (this.ActiveSmartTag != null && this.ActiveSmartTag.ToolTipText != null)
		{
			// The tooltip is placed 5 pixels below the popup's bottom-left corner, converted into
			// the editor's client coordinates.
			this.intelliPrompt.QuickInfo.Show(this.intelliPrompt.SyntaxEditor.PointToClient(new Point(base.Bounds.Left, base.Bounds.Bottom + 5)), this.ActiveSmartTag.ToolTipText);
		}
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		this.intelliPrompt.QuickInfo.Hide();
		base.OnMouseLeave(e);
		this.UpdateSize();
		// A timeout of zero or less schedules nothing.
		if (this.intelliPrompt.SmartTag.AutoHideTimeout > 0)
		{
			this.intelliPrompt.SyntaxEditor.ScheduleUpdate(5, this.intelliPrompt.SmartTag.AutoHideTimeout);
		}
	}

	protected override void OnPaintBackground(PaintEventArgs e)
	{
		bool isOver = this.IsOver;
		if (!isOver)
		{
			SolidColorBackgroundFill.Draw(e.Graphics, this.DisplayRectangle, SystemColors.Window);
		}
		else 
		{
			SolidColorBackgroundFill.Draw(e.Graphics, this.DisplayRectangle, WindowsColorScheme.WindowsClassic.BarButtonHotBack);
		}
		SimpleBorder.Draw(e.Graphics, base.ClientRectangle, SimpleBorderStyle.Inset3D, WindowsColorScheme.WindowsClassic.BarButtonHotBorder);
		if (this.ActiveSmartTag != null)
		{
			if (this.ActiveSmartTag.Image != null)
			{
				DrawingHelper.DrawImage(e.Graphics, this.ActiveSmartTag.Image, base.ClientRectangle.Left + 3, base.ClientRectangle.Top + 3, 1f, RotateFlipType.RotateNoneFlipNone);
			}
		}
		if (isOver)
		{
			int x = base.ClientRectangle.Right - 9;
			// Vertically centres the 4-row arrow. For a height of 22, y is Top + 9.
			int y = base.ClientRectangle.Top + (base.ClientRectangle.Height - 4) / 2;
			Pen pen = new Pen(WindowsColorScheme.WindowsClassic.BarButtonText);
			// Draws rows 7, 5, 3 and 1 pixels wide, forming a downward-pointing triangle.
			e.Graphics.DrawLines(pen, new Point[]
			{
				new Point(x, y),
				new Point(x + 6, y),
				new Point(x + 5, y + 1),
				new Point(x + 1, y + 1),
				new Point(x + 2, y + 2),
				new Point(x + 4, y + 2),
				new Point(x + 3, y + 3)
			});
			pen.Dispose();
		}
	}
}
