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

    private void OnMarkupLabelDownloadImage(object sender, MarkupLabelDownloadImageEventArgs e)
    {
        Graphics graphic;
        int x;
        int y;
        Graphics graphic1;
        int num;
        int x1;
        switch (e.Element.Src)
        {
            case "arrow-down":
                if (this.downArrowImage == null)
                {
                    this.downArrowImage = new Bitmap(9, 11);
                    graphic = Graphics.FromImage(this.downArrowImage);
                    graphic.FillRectangle(SystemBrushes.Control, 0, 0, this.downArrowImage.Width, this.downArrowImage.Height);
                    x = 1;
                    y = 4;
                    graphic.DrawLine(SystemPens.ControlText, new System.Drawing.Point(x, y), new System.Drawing.Point(x + 6, y));
                    graphic.DrawLine(SystemPens.ControlText, new System.Drawing.Point(x + 1, y + 1), new System.Drawing.Point(x + 5, y + 1));
                    graphic.DrawLine(SystemPens.ControlText, new System.Drawing.Point(x + 2, y + 2), new System.Drawing.Point(x + 4, y + 2));
                    graphic.DrawLine(SystemPens.ControlText, new System.Drawing.Point(x + 3, y + 2), new System.Drawing.Point(x + 3, y + 3));
                    graphic.Dispose();
                }
                e.Image = this.downArrowImage;
                return;
            case "arrow-up":
                if (this.upArrowImage == null)
                {
                    this.upArrowImage = new Bitmap(9, 11);
                    graphic1 = Graphics.FromImage(this.upArrowImage);
                    graphic1.FillRectangle(SystemBrushes.Control, 0, 0, this.upArrowImage.Width, this.upArrowImage.Height);
                    num = 1;
                    x1 = 4;
                    graphic1.DrawLine(SystemPens.ControlText, new System.Drawing.Point(num + 3, x1), new System.Drawing.Point(num + 3, x1 + 1));
                    graphic1.DrawLine(SystemPens.ControlText, new System.Drawing.Point(num + 2, x1 + 1), new System.Drawing.Point(num + 4, x1 + 1));
                    graphic1.DrawLine(SystemPens.ControlText, new System.Drawing.Point(num + 1, x1 + 2), new System.Drawing.Point(num + 5, x1 + 2));
                    graphic1.DrawLine(SystemPens.ControlText, new System.Drawing.Point(num, x1 + 3), new System.Drawing.Point(num + 6, x1 + 3));
                    graphic1.Dispose();
                }
                e.Image = this.upArrowImage;
                return;
        }
        if (e.Element.Src.StartsWith("icon://"))
        {
            string str = e.Element.Src.Substring("icon://".Length);
            try
            {
                IconResource iconResource = (IconResource)Enum.Parse(typeof(IconResource), str, true);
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
            this.intelliPrompt.SyntaxEditor.RaiseTipImageRequested(imageRequestedEventArgs);
            e.Image = imageRequestedEventArgs.Image;
        }
        catch
        {
        }
    }

    private void OnMarkupLabelLinkClick(object sender, MarkupLabelLinkClickEventArgs e)
    {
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

    internal void UpdateLayout()
    {
        this.markupLabel.Font = this.Font;
        System.Drawing.Size preferredSize = this.markupLabel.GetPreferredSize();
        preferredSize.Width = preferredSize.Width + 2;
        preferredSize.Height = preferredSize.Height + 2;
        base.Size = preferredSize;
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
        e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, base.ClientRectangle.Left, base.ClientRectangle.Top, base.ClientRectangle.Width - 1, base.ClientRectangle.Height - 1);
    }
}
