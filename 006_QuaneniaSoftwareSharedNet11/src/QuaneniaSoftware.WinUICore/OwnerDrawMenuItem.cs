using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.WinUICore;

/// <summary>
/// Represents a menu item that draws itself using the Windows color scheme of its owner-drawn menu.
/// </summary>
public class OwnerDrawMenuItem : System.Windows.Forms.MenuItem
{
    /// <summary>
    /// Height of the tick drawn by DrawMarkedCheckMenuIcon, whose lines span y to y + 5, that is 6
    /// pixels; used to centre it vertically.
    /// </summary>
    private const int checkMarkHeight = 6;

    /// <summary>
    /// Width of the same tick, whose lines span x to x + 6, that is 7 pixels; used to centre it in
    /// the icon column.
    /// </summary>
    private const int checkMarkWidth = 7;

    /// <summary>
    /// Images are drawn this far in from the top-left corner of the item. Because the icon column
    /// is the image width plus 8, this leaves 4 pixels on each side of the image.
    /// </summary>
    private const int imageMargin = 4;

    /// <summary>
    /// Used only when measuring: it is the separator width and part of the item width. Drawing
    /// works out the icon column from the image width instead (16 + 8 = 24).
    /// </summary>
    private const int menuIconColumnWidth = 20;

    /// <summary>
    /// When set, this image takes precedence over ImageIndex and the image list of the menu. Its
    /// own size then sets the icon column.
    /// </summary>
    private System.Drawing.Image image = null;

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    public OwnerDrawMenuItem() : this(string.Empty, -1, null, Shortcut.None, null)
    {
    }
    
    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    public OwnerDrawMenuItem(string text) : this(text, -1, null, Shortcut.None, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    /// <param name="imageIndex">The index to the image in the ImageList object to display in the menu item.</param>
    public OwnerDrawMenuItem(string text, int imageIndex) : this(text, imageIndex, null, Shortcut.None, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    /// <param name="shortcut">One of the System.Windows.Forms.Shortcut values.</param>
    public OwnerDrawMenuItem(string text, Shortcut shortcut) : this(text, -1, null, shortcut, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    /// <param name="onClick">Specifies the delegate to add to the Click event.</param>
    public OwnerDrawMenuItem(string text, EventHandler onClick) : this(text, -1, onClick, Shortcut.None, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    /// <param name="isChecked">Whether the menu item is checked.</param>
    /// <param name="onClick">Specifies the delegate to add to the Click event.</param>
    /// <param name="shortcut">One of the System.Windows.Forms.Shortcut values.</param>
    /// <param name="tag">Object that contains data about the menu item.</param>
    public OwnerDrawMenuItem(string text, bool isChecked, EventHandler onClick, Shortcut shortcut, object tag) : this(text, -1, onClick, shortcut, tag)
        => base.Checked = isChecked;



    /// <summary>
    /// -1 means no image is taken from the image list. Any other value is used as an index into the
    /// ImageList of the owner-drawn menu.
    /// </summary>
    private int imageIndex = -1;

    private object tag = null;

    /// <summary>
    /// Initializes a new instance of the OwnerDrawMenuItem class.
    /// </summary>
    /// <param name="text">The text of the menu item.</param>
    /// <param name="imageIndex">The index to the image in the ImageList object to display in the menu item.</param>
    /// <param name="onClick">Specifies the delegate to add to the Click event.</param>
    /// <param name="shortcut">One of the System.Windows.Forms.Shortcut values.</param>
    /// <param name="tag">Object that contains data about the menu item.</param>
    public OwnerDrawMenuItem(string text, int imageIndex, EventHandler onClick, Shortcut shortcut, object tag) : base(text, onClick, shortcut)
    {
        this.imageIndex = imageIndex;
        this.Tag = tag;

        // Owner drawing is what makes the menu call OnMeasureItem and OnDrawItem below.
        this.OwnerDraw = true;

        // Mono measures an owner-drawn item (OnMeasureItem) only when it has a MeasureItem handler
        this.MeasureItem += delegate { };
    }

    /// <summary>
    /// Carries out the drawing logic for a OwnerDrawMenu.
    /// This method is called when an owner-drawn menu item needs to be drawn (MenuItem.DrawItem event).
    /// </summary>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        // An item with empty bounds has nothing to paint.
        if (e.Bounds.IsEmpty) return;

        Graphics g = e.Graphics;
        WindowsColorScheme colorScheme = this.ColorScheme;
        bool isChecked = ((e.State & DrawItemState.Checked) == DrawItemState.Checked);
        bool enabled = ((e.State & DrawItemState.Disabled) != DrawItemState.Disabled);
        bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);

        // Items directly on a main menu bar are drawn as bar buttons, with a centred caption and
        // no icon column, image, check mark or shortcut.
        if (this.Parent is MainMenu)
        {
            if (enabled && selected)
            {
                // Draw the hot menu item background
                SolidBrush menuItemBackBrush = new SolidBrush(colorScheme.BarButtonHotBack);
                g.FillRectangle(menuItemBackBrush, e.Bounds);
                menuItemBackBrush.Dispose();

                // Draw the menu item border
                Pen menuItemBackPen = new Pen(colorScheme.BarButtonHotBorder);
                // DrawRectangle covers width + 1 by height + 1 pixels, so 1 is taken off to keep
                // the border inside the bounds.
                g.DrawRectangle(menuItemBackPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);
                menuItemBackPen.Dispose();
            }
            else
            {
                // Draw the menu item background
                g.FillRectangle(SystemBrushes.Control, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            }

            // Get the windows string format object
            StringFormat captionFormat = DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Center, StringTrimming.None, false, false);
            // Shows the mnemonic underline for an ampersand in the caption instead of drawing the
            // ampersand itself.
            captionFormat.HotkeyPrefix = HotkeyPrefix.Show;

            // Draw the caption
            if (enabled)
                DrawingHelper.DrawString(g, this.Text, SystemInformation.MenuFont, colorScheme.BarButtonText, e.Bounds, captionFormat);
            else
                DrawingHelper.DrawString(g, this.Text, SystemInformation.MenuFont, colorScheme.BarButtonTextDisabled, e.Bounds, captionFormat);

            captionFormat.Dispose();
            return;
        }

        ImageList imageList = null;
        Image image = null;
        // With no image and no image list, the icon column is sized for a 16 by 16 image.
        int sizeImageWidth = 16;
        int sizeImageHeight = 16;

        if (this.image != null)
        {
            image = this.image;
            sizeImageWidth = this.image.Width;
            sizeImageHeight = this.image.Height;
        }
        else
        {
            // An item is searched for first in a main menu and only then in a context menu. Only
            // the owner-drawn kinds supply an image list.
            MainMenu mainMenu = this.GetMainMenu();
            if (mainMenu != null)
            {
                if (mainMenu is OwnerDrawMainMenu)
                    imageList = ((OwnerDrawMainMenu)mainMenu).ImageList;
            }
            else
            {
                ContextMenu contextMenu = this.GetContextMenu();
                if (contextMenu is OwnerDrawContextMenu)
                    imageList = ((OwnerDrawContextMenu)contextMenu).ImageList;
            }

            if (imageList != null)
            {
                if (imageIndex != -1)
                    image = imageList.Images[imageIndex];
                // The image list size is used even when this item has no image, so every item of
                // the menu gets the same column width and the captions line up.
                Size imageSize = imageList.ImageSize;
                sizeImageWidth = imageSize.Width;
                sizeImageHeight = imageSize.Height;
            }
        }

        // For example, a 16-pixel image gives a 24-pixel column: 4 pixels of margin on each side.
        int iconColumnWidth = sizeImageWidth + 8;

        // A caption of "-" marks a separator. It is drawn as the icon column, a plain background
        // and one line, with no text.
        if (this.Text == "-")
        {
            // Draw the menu icon column background
            TwoColorLinearGradient.Draw(g, new Rectangle(e.Bounds.Left, e.Bounds.Top, iconColumnWidth, e.Bounds.Height), new Rectangle(e.Bounds.Left, e.Bounds.Top, iconColumnWidth, e.Bounds.Height), colorScheme.MenuIconColumnBackGradientBegin, colorScheme.MenuIconColumnBackGradientEnd, 0f, TwoColorLinearGradientStyle.Normal);

            // Draw the menu item non icon column background
            SolidBrush separatorBackBrush = new SolidBrush(colorScheme.MenuBack);
            g.FillRectangle(separatorBackBrush, e.Bounds.Left + iconColumnWidth, e.Bounds.Top, e.Bounds.Width - iconColumnWidth, e.Bounds.Height);
            separatorBackBrush.Dispose();

            // Draw the separator
            Pen separatorPen = new Pen(colorScheme.MenuBorder);
            // The line starts 8 pixels past the icon column, level with the caption text. It sits
            // at Top + 1 inside the 3-pixel height given by OnMeasureItem.
            g.DrawLine(separatorPen, e.Bounds.Left + iconColumnWidth + 8, e.Bounds.Top + 1, e.Bounds.Left + e.Bounds.Width, e.Bounds.Top + 1);
            separatorPen.Dispose();
            return;
        }

        if (enabled && selected)
        {
            // Draw the hot menu item background
            SolidBrush menuItemBackBrush = new SolidBrush(colorScheme.BarButtonHotBack);
            g.FillRectangle(menuItemBackBrush, e.Bounds);
            menuItemBackBrush.Dispose();

            // Draw the menu item border
            Pen menuItemBackPen = new Pen(colorScheme.BarButtonHotBorder);
            g.DrawRectangle(menuItemBackPen, e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1);
            menuItemBackPen.Dispose();
        }
        else
        {
            // Draw the menu item menu icon background
            TwoColorLinearGradient.Draw(g, new Rectangle(e.Bounds.Left, e.Bounds.Top, iconColumnWidth, e.Bounds.Height), new Rectangle(e.Bounds.Left, e.Bounds.Top, iconColumnWidth, e.Bounds.Height), colorScheme.MenuIconColumnBackGradientBegin, colorScheme.MenuIconColumnBackGradientEnd, 0f, TwoColorLinearGradientStyle.Normal);

            // Draw the menu item non icon column background
            SolidBrush menuItemBackBrush = new SolidBrush(colorScheme.MenuBack);
            g.FillRectangle(menuItemBackBrush, e.Bounds.Left + iconColumnWidth, e.Bounds.Top, e.Bounds.Width - iconColumnWidth, e.Bounds.Height);
            menuItemBackBrush.Dispose();
        }

        if (isChecked)
        {
            // A checked item that is also under the mouse gets the pressed colour instead of the
            // checked colour.
            Color menuItemBack = (selected ? colorScheme.BarButtonPressedBack : colorScheme.BarButtonCheckedBack);

            // Draw the sunken menu item background
            SolidBrush checkedBackBrush = new SolidBrush(menuItemBack);
            // The sunken box is inset by 1 pixel and is 4 pixels narrower than the column; for a
            // 24-pixel column it is 20 wide. Height - 3 keeps the outline drawn below within the
            // bounds.
            g.FillRectangle(checkedBackBrush, e.Bounds.Left + 1, e.Bounds.Top + 1, iconColumnWidth - 4, e.Bounds.Height - 3);
            checkedBackBrush.Dispose();

            // Draw the menu item border
            Pen checkedBorderPen = new Pen(colorScheme.BarButtonHotBorder);
            g.DrawRectangle(checkedBorderPen, e.Bounds.Left + 1, e.Bounds.Top + 1, iconColumnWidth - 4, e.Bounds.Height - 3);
            checkedBorderPen.Dispose();

            if (image == null)
                this.DrawMarkedCheckMenuIcon(g, colorScheme, e.Bounds.Left + (iconColumnWidth - checkMarkWidth) / 2, e.Bounds.Top + (e.Bounds.Height - checkMarkHeight) / 2);
            else
                g.DrawImageUnscaled(image, e.Bounds.Left + imageMargin, e.Bounds.Top + imageMargin);
        }
        else if (image != null)
        {
            if (enabled && !selected)
            {
                // Only the Windows Classic scheme fades a resting image; other schemes draw it
                // unchanged.
                if (colorScheme.ColorSchemeType == WindowsColorSchemeType.WindowsClassic)
                {
                    // Draw the menu item image slightly faded
                    ColorMatrix cmMenuItemImageFade = new ColorMatrix();
                    cmMenuItemImageFade.Matrix00 = 1;
                    cmMenuItemImageFade.Matrix11 = 1;
                    cmMenuItemImageFade.Matrix22 = 1;
                    // Scales alpha to 70% while leaving the colour channels unchanged, so the
                    // image shows through slightly transparent.
                    cmMenuItemImageFade.Matrix33 = 0.7f;
                    cmMenuItemImageFade.Matrix44 = 1;

                    ImageAttributes iaMenuItemImageFade = new ImageAttributes();
                    iaMenuItemImageFade.SetColorMatrix(cmMenuItemImageFade);

                    g.DrawImage(image, new Rectangle(e.Bounds.Left + imageMargin, e.Bounds.Top + imageMargin, sizeImageWidth, sizeImageHeight), 0, 0, sizeImageWidth, sizeImageHeight, GraphicsUnit.Pixel, iaMenuItemImageFade);
                }
                else
                    g.DrawImageUnscaled(image, e.Bounds.Left + imageMargin, e.Bounds.Top + imageMargin);
            }
            else if (enabled)
            {
                if (colorScheme.ColorSchemeType == WindowsColorSchemeType.WindowsClassic)
                {
                    // Draw the menu item image drop shadow
                    ColorMatrix cmMenuItemImageBackDisable = new ColorMatrix();
                    // The colour channels are zeroed and alpha is scaled to 30%, giving a faint
                    // black silhouette of the image.
                    cmMenuItemImageBackDisable.Matrix00 = 0;
                    cmMenuItemImageBackDisable.Matrix11 = 0;
                    cmMenuItemImageBackDisable.Matrix22 = 0;
                    cmMenuItemImageBackDisable.Matrix33 = 0.3f;
                    cmMenuItemImageBackDisable.Matrix44 = 1;

                    ImageAttributes iaMenuItemImageBackDisable = new ImageAttributes();
                    iaMenuItemImageBackDisable.SetColorMatrix(cmMenuItemImageBackDisable);

                    // The shadow is drawn 1 pixel down and right of the normal position and the
                    // image 1 pixel up and left. This offsets the two by 2 pixels and makes the
                    // image look raised.
                    g.DrawImage(image, new Rectangle(e.Bounds.Left + imageMargin + 1, e.Bounds.Top + imageMargin + 1, sizeImageWidth, sizeImageHeight), 0, 0, sizeImageWidth, sizeImageHeight, GraphicsUnit.Pixel, iaMenuItemImageBackDisable);

                    // Draw the raised menu item image
                    g.DrawImageUnscaled(image, e.Bounds.Left + imageMargin - 1, e.Bounds.Top + imageMargin - 1);
                }
                else
                    g.DrawImageUnscaled(image, e.Bounds.Left + imageMargin, e.Bounds.Top + imageMargin);
            }
            else
                // Draw the disabled menu item image
                ControlPaint.DrawImageDisabled(g, image, e.Bounds.Left + imageMargin, e.Bounds.Top + imageMargin, Color.White);
        }

        // The text starts 8 pixels past the icon column and stops one icon column short of the
        // right edge. For a 200-pixel item with a 24-pixel column, it runs from Left + 32 and is
        // 200 - 48 - 8 = 144 wide.
        Rectangle textRectangle = new Rectangle(e.Bounds.Left + iconColumnWidth + 8, e.Bounds.Top, e.Bounds.Width - (2 * iconColumnWidth) - 8, e.Bounds.Height);

        // Get the windows string format object
        StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
        stringFormat.HotkeyPrefix = HotkeyPrefix.Show;

        // Draw the caption and shortcut text
        Color textColor = (enabled ? colorScheme.BarButtonText : colorScheme.BarButtonTextDisabled);
        DrawingHelper.DrawString(g, this.Text, SystemInformation.MenuFont, textColor, textRectangle, stringFormat);

        if (this.ShowShortcut)
            if (this.Shortcut != Shortcut.None)
            {
                // The same format is reused for the shortcut, so it must be switched to far
                // alignment only after the caption is drawn. The shortcut then sits at the right
                // end of the same text rectangle.
                stringFormat.Alignment = StringAlignment.Far;
                DrawingHelper.DrawString(g, this.ShortcutText, SystemInformation.MenuFont, textColor, textRectangle, stringFormat);
            }

        stringFormat.Dispose();
    }

    /// <summary>
    /// Carries out the measuring logic for a OwnerDrawMenu.
    /// This method is called when an owner-drawn menu item needs to be measured (MenuItem.MeasureItem event).
    /// </summary>
    protected override void OnMeasureItem(MeasureItemEventArgs e)
    {
        // Call base
        base.OnMeasureItem(e);

        // Get the windows string format object
        StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Near, StringTrimming.None, false, false);
        // The mnemonic prefix is shown here too, so measurement and drawing treat the ampersand
        // the same way.
        stringFormat.HotkeyPrefix = HotkeyPrefix.Show;

        if (this.Parent is MainMenu)
        {
            // Set the item height
            e.ItemHeight = SystemInformation.MenuFont.Height + 8;

            // Set the item width based on the graphics MeasureString
            e.ItemWidth = DrawingHelper.MeasureString(e.Graphics, this.Text, SystemInformation.MenuFont, stringFormat).Width + 6;
        }
        else if (this.Text == "-")
        {
            // Set the separator size
            e.ItemHeight = 3;
            // A separator's height of 3 holds the line drawn at Top + 1.
            e.ItemWidth = menuIconColumnWidth;
        }
        else
        {
            // The same 16 by 16 fallback as in OnDrawItem, so measuring and drawing agree on the
            // image size.
            int imageWidth = 16, imageHeight = 16;

            ImageList imageList = null;

            if (this.image != null)
            {
                imageWidth = image.Width;
                imageHeight = image.Height;
            }
            else
            {
                // If finding the menu or its image list throws, the 16 by 16 fallback is kept and
                // measuring goes on.
                try
                {
                    MainMenu mainMenu = this.GetMainMenu();
                    if (mainMenu != null)
                    {
                        if (mainMenu is OwnerDrawMainMenu)
                            imageList = ((OwnerDrawMainMenu)mainMenu).ImageList;
                    }
                    else
                    {
                        ContextMenu contextMenu = this.GetContextMenu();
                        if (contextMenu is OwnerDrawContextMenu)
                            imageList = ((OwnerDrawContextMenu)contextMenu).ImageList;
                    }

                    if (imageList != null)
                    {
                        imageWidth = imageList.ImageSize.Width;
                        imageHeight = imageList.ImageSize.Height;
                    }
                }
                catch {}
            }

            // Set the item height
            e.ItemHeight = Math.Max(SystemInformation.MenuFont.Height + 4, imageHeight + 8);

            // Set the item width based on the graphics MeasureString
            e.ItemWidth = DrawingHelper.MeasureString(e.Graphics, this.Text, SystemInformation.MenuFont, stringFormat).Width + imageWidth + 16 + menuIconColumnWidth;

            if (this.ShowShortcut)
                if (this.Shortcut != Shortcut.None)
                    // Add the shortcuts area to the ItemWidth
                    e.ItemWidth += 10 + DrawingHelper.MeasureString(e.Graphics, this.ShortcutText, SystemInformation.MenuFont, stringFormat).Width;

            // Windows widens an owner-drawn item by a check mark, which the text rectangle counts on; Mono does not
            if (Type.GetType("Mono.Runtime") != null)
                e.ItemWidth += SystemInformation.MenuCheckSize.Width - 1;
        }

        // Dispose the label string format object
        stringFormat.Dispose();
    }

    /// <summary>
    /// Gets the resolved Windows color scheme.
    /// </summary>
    /// <returns>A QuaneniaSoftware.Drawing.WindowsColorScheme</returns>
    private QuaneniaSoftware.Drawing.WindowsColorScheme ColorScheme
    {
        // The scheme is looked up again on every draw, so it follows changes on the owning menu.
        // An item outside an owner-drawn menu, or a lookup that throws, gets the default scheme.
        get
        {
            try
            {
                MainMenu mainMenu = this.GetMainMenu();
                if (mainMenu != null && mainMenu is OwnerDrawMainMenu)
                    return ((OwnerDrawMainMenu)mainMenu).ColorSchemeResolved;
                else
                {
                    ContextMenu contextMenu = this.GetContextMenu();
                    if (contextMenu != null && contextMenu is OwnerDrawContextMenu)
                        return ((OwnerDrawContextMenu)contextMenu).ColorSchemeResolved;
                }
            }
            catch {}

            return QuaneniaSoftware.Drawing.WindowsColorScheme.WindowsDefault;
        }
    }

    /// <summary>
    /// Draws the check mark.
    /// </summary>
    private void DrawMarkedCheckMenuIcon(Graphics g, QuaneniaSoftware.Drawing.WindowsColorScheme colorScheme, int x, int y)
    {
        // The five lines trace a tick two pixels thick: down to (x + 2, y + 4), up to (x + 6, y),
        // then back one pixel lower. This fills the 7 by 6 box given by checkMarkWidth and
        // checkMarkHeight.
        Pen checkMarkPen = new Pen(QuaneniaSoftware.Drawing.WindowsColorScheme.WindowsDefault.BarButtonText);
        g.DrawLine(checkMarkPen, x, y + 2, x + 2, y + 4);
        g.DrawLine(checkMarkPen, x + 2, y + 4, x + 6, y);
        g.DrawLine(checkMarkPen, x + 6, y, x + 6, y + 1);
        g.DrawLine(checkMarkPen, x + 6, y + 1, x + 2, y + 5);
        g.DrawLine(checkMarkPen, x + 2, y + 5, x, y + 3);
        checkMarkPen.Dispose();
    }

    /// <summary>
    /// Gets or sets the image of an item.
    /// </summary>
    [DefaultValue(null), Category("Appearance"), Description("The image to display on the menu item.")]
    public System.Drawing.Image Image
    {
        // Setting the image does not repaint the item; it is read on the next measure and draw.
        get => image;
        set => image = value;
    }

    /// <summary>
    /// Gets or sets the image list index value of the image displayed on the item.
    /// </summary>
    [Category("Appearance")]
    [DefaultValue(-1), Description("The index of an image within the ImageList.")]
    public int ImageIndex
    {
        // -1, the default, means no image from the image list.
        get => imageIndex;
        set => imageIndex = value;
    }

    /// <summary>
    /// Gets the text of the shortcut to the menu item.
    /// </summary>
    public string ShortcutText => DrawingHelper.GetShortcutTextFromShortcut(this.Shortcut);

    /// <summary>
    /// Gets or sets a value that may be used to provide context information about the menu item.
    /// </summary>
    [Category("Data"), DefaultValue(null), Description("A value that may be used to provide context information.")]
    public object Tag
    {
        get => tag;
        set => tag = value;
    }
}
