using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.MarkupLabel;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class TipPopup : PopupControl
{
    private IntelliPrompt intelliPrompt;

    private MarkupLabel markupLabel;

    private Image downArrowImage;

    private Image upArrowImage;

    internal TipPopup(IntelliPrompt intelliPrompt)
    {
        this.intelliPrompt = intelliPrompt;
        this.AutoClose = false;
        // The drop shadow follows the IntelliPrompt setting, read once here.
        base.DropShadowEnabled = intelliPrompt.DropShadowEnabled;
        this.Font = SystemInformation.MenuFont;
        this.markupLabel = new MarkupLabel();
        this.markupLabel.ForeColor = SystemColors.InfoText;
        this.markupLabel.BackColor = SystemColors.Info;
        this.markupLabel.DownloadImage += new MarkupLabelDownloadImageEventHandler(this.OnMarkupLabelDownloadImage);
        this.markupLabel.LinkClick += new MarkupLabelLinkClickEventHandler(this.OnMarkupLabelLinkClick);
        base.Controls.Add(this.markupLabel);
    }

    /// <summary>
    /// Shows or hides the tip; shown without activation, it leaves the focus with the editor (Mono focuses each form
    /// that is shown, unless it is disabled while it is shown).
    /// </summary>
    protected override void SetVisibleCore(bool value)
    {
        bool enabled = this.Enabled;
        if (value && this.ShowWithoutActivation)
            this.Enabled = false;
        base.SetVisibleCore(value);
        this.Enabled = enabled;
    }

    /// <summary>
    /// Resolves each image the markup names. Sources that match no case and raise no image request
    /// leave e.Image unset, so the markup shows no image for them.
    /// </summary>
    private void OnMarkupLabelDownloadImage(object sender, MarkupLabelDownloadImageEventArgs e)
    {
        Graphics downGraphics;
        int downX;
        int downY;
        Graphics upGraphics;
        int upX;
        int upY;
        switch (e.Element.Src)
        {
            case "arrow-down":
                if (this.downArrowImage == null)
                {
                    // A 9x11 bitmap filled with the control color. Three horizontal rows narrowing
                    // from 7 to 3 pixels start at y = 4, with a 2-pixel stem at x = 4 forming the
                    // point. The up arrow uses the same rows in reverse.
                    this.downArrowImage = new Bitmap(9, 11);
                    downGraphics = Graphics.FromImage(this.downArrowImage);
                    downGraphics.FillRectangle(SystemBrushes.Control, 0, 0, this.downArrowImage.Width, this.downArrowImage.Height);
                    downX = 1;
                    downY = 4;
                    downGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(downX, downY), new System.Drawing.Point(downX + 6, downY));
                    downGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(downX + 1, downY + 1), new System.Drawing.Point(downX + 5, downY + 1));
                    downGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(downX + 2, downY + 2), new System.Drawing.Point(downX + 4, downY + 2));
                    downGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(downX + 3, downY + 2), new System.Drawing.Point(downX + 3, downY + 3));
                    downGraphics.Dispose();
                }
                e.Image = this.downArrowImage;
                return;
            case "arrow-up":
                if (this.upArrowImage == null)
                {
                    this.upArrowImage = new Bitmap(9, 11);
                    upGraphics = Graphics.FromImage(this.upArrowImage);
                    upGraphics.FillRectangle(SystemBrushes.Control, 0, 0, this.upArrowImage.Width, this.upArrowImage.Height);
                    upX = 1;
                    upY = 4;
                    upGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(upX + 3, upY), new System.Drawing.Point(upX + 3, upY + 1));
                    upGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(upX + 2, upY + 1), new System.Drawing.Point(upX + 4, upY + 1));
                    upGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(upX + 1, upY + 2), new System.Drawing.Point(upX + 5, upY + 2));
                    upGraphics.DrawLine(SystemPens.ControlText, new System.Drawing.Point(upX, upY + 3), new System.Drawing.Point(upX + 6, upY + 3));
                    upGraphics.Dispose();
                }
                e.Image = this.upArrowImage;
                return;
        }
        if (e.Element.Src.StartsWith("icon://"))
        {
            // The part after the prefix must match an IconResource name, compared without regard
            // to case; an unknown name makes Enum.Parse throw, which is caught so the image simply
            // stays unset.
            string iconName = e.Element.Src.Substring("icon://".Length);
            try
            {
                IconResource iconResource = (IconResource)Enum.Parse(typeof(IconResource), iconName, true);
                e.Image = AssemblyInfo.Instance.Resources.GetImage(iconResource);
            }
            catch
            {
            }
            return;
        }
        IntelliPromptTipImageRequestedEventArgs imageRequestedEventArgs = new IntelliPromptTipImageRequestedEventArgs(e.Element.Src);
        try
        {
            // Exceptions from the application's handler are swallowed so a faulty handler cannot
            // break rendering of the tip.
            this.intelliPrompt.SyntaxEditor.RaiseTipImageRequested(imageRequestedEventArgs);
            e.Image = imageRequestedEventArgs.Image;
        }
        catch
        {
        }
    }

    private void OnMarkupLabelLinkClick(object sender, MarkupLabelLinkClickEventArgs e)
    {
        // The two built-in hrefs drive the parameter info selection; every other href goes to the
        // editor's link event.
        switch (e.Element.HRef)
        {
            case "parameter-prev://":
                this.intelliPrompt.ParameterInfo.SelectPrevious();
                return;
            case "parameter-next://":
                this.intelliPrompt.ParameterInfo.SelectNext();
                return;
        }
        try
        {
            this.intelliPrompt.SyntaxEditor.RaiseTipLinkClick(new IntelliPromptTipLinkClickEventArgs(e.Element.HRef));
        }
        catch
        {
        }
    }

    internal string TipText
    {
        get
        {
            return this.markupLabel.Text;
        }
        set
        {
            // Markup the label rejects by throwing leaves the tip empty instead of propagating the
            // error.
            try
            {
                this.markupLabel.Text = value;
            }
            catch
            {
                this.markupLabel.Text = "";
            }
        }
    }

    internal int MaxTipWidth
    {
        get
        {
            return this.markupLabel.MaxWidth;
        }
        set
        {
            this.markupLabel.MaxWidth = value;
        }
    }

    /// <summary>
    /// Copies the popup's font to the label and sizes the popup to the label's preferred size plus
    /// 2 pixels. A 120x18 label gives a 122x20 popup, with the label at (1,1) sized 120x18 inside
    /// the border.
    /// </summary>
    internal void UpdateLayout()
    {
        this.markupLabel.Font = this.Font;
        System.Drawing.Size preferredSize = this.markupLabel.GetPreferredSize();
        preferredSize.Width = preferredSize.Width + 2;
        preferredSize.Height = preferredSize.Height + 2;
        base.Size = preferredSize;
        // DisplayRectangle is the client area shrunk by 1 pixel on each side, which leaves room
        // for the border drawn in OnPaintBackground.
        this.markupLabel.Bounds = this.DisplayRectangle;
    }

    public override System.Drawing.Rectangle DisplayRectangle
    {
        get
        {
            System.Drawing.Rectangle clientRectangle = base.ClientRectangle;
            clientRectangle.Inflate(-1, -1);
            return clientRectangle;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // The two images are created only by this popup, so it disposes them here as well.
        base.Dispose(disposing);
        if (disposing)
        {
            if (this.downArrowImage != null)
            {
                this.downArrowImage.Dispose();
                this.downArrowImage = null;
            }
            if (this.upArrowImage != null)
            {
                this.upArrowImage.Dispose();
                this.upArrowImage = null;
            }
        }
    }

    /// <summary>
    /// Gaining focus hands it straight back to the editor, so typing keeps going to the editor
    /// while the tip is visible.
    /// </summary>
    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        if (this.intelliPrompt != null)
        {
            this.intelliPrompt.SyntaxEditor.Focus();
        }
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Only the border is drawn here, since the label covers the interior. The width and height
        // are reduced by 1 because DrawRectangle also covers the right and bottom edge pixels.
        e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, base.ClientRectangle.Left, base.ClientRectangle.Top, base.ClientRectangle.Width - 1, base.ClientRectangle.Height - 1);
    }
}
