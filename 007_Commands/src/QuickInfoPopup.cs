using System;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Represents the popup of the quick info and the parameter info: a tip that shows markup text.
/// </summary>
internal class QuickInfoPopup : TipPopup
{
    /// <summary>Initializes a new instance of the QuickInfoPopup class.</summary>
    /// <param name="intelliPrompt">The owner <see cref="IntelliPrompt"/>.</param>
    internal QuickInfoPopup(IntelliPrompt intelliPrompt) : base(intelliPrompt)
    {
    }

    /// <summary>Sizes the popup to its text.</summary>
    internal void ArrangeControls()
    {
        // Same as CalculateSize; both only refresh the layout.
        this.UpdateLayout();
    }

    /// <summary>Sizes the popup to its text.</summary>
    internal void CalculateSize()
    {
        this.UpdateLayout();
    }

    /// <summary>Sets the markup text of the popup.</summary>
    /// <param name="markupText">The markup text.</param>
    internal void SetMarkupText(string markupText)
    {
        this.TipText = markupText;
    }

    /// <summary>Sets the greatest width of the text.</summary>
    /// <param name="width">The width, in pixels.</param>
    internal void SetMaxContentWidth(int width)
    {
        // Unlike SetMaximumWidth, the width is applied without reduction.
        this.MaxTipWidth = width;
    }

    /// <summary>Sets the greatest width of the popup.</summary>
    /// <param name="width">The width, in pixels.</param>
    internal void SetMaximumWidth(int width)
    {
        // Two pixels are taken off and the result is clamped at zero, e.g. 300 gives 298 and 1
        // gives 0.
        this.MaxTipWidth = Math.Max(0, width - 2);
    }

    /// <summary>Sets the text of the popup, which may hold markup.</summary>
    /// <param name="text">The text.</param>
    internal void SetText(string text)
    {
        this.TipText = text;
    }
}
