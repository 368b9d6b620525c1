/*
 * Hosts the sorted, owner-drawn member list in a borderless popup and forwards clicks, Enter and
 * Escape to the IPromptHost, which completes or aborts the list. Beside the selected item it shows
 * a description tip through a delayed update that the editor runs in its update slot 2. Selection
 * changes and scrolls hide the tip and restart that delay. When the popup hides, a closing event
 * may cancel applying the selection, and the same event arguments are passed to the closed
 * notification. The constructor registers the slot-2 callback and Dispose clears it.
 */
using QuaneniaSoftware.WinUICore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>Represents the popup window used to display the built-in IntelliPrompt member list.</summary>
    internal class MemberListPopup : PopupControl
    {
        /// <summary>
        /// Delay in milliseconds before the description tip reappears after the selection changes
        /// or the list scrolls.
        /// </summary>
        private const int RepaintPeriod = 400;

        /// <summary>
        /// Created in OnHiding and read in OnHidden, so the closed notification sees the cancel
        /// outcome that was decided while the popup was closing.
        /// </summary>
        private CancelEventArgs cancelEventArgs;
        private TipPopup codeToolTipPanel;
        private IntelliPrompt intelliPrompt;
        private IntelliPromptMemberListBox listBox;
        private IPromptHost popupServices;

        /// <summary>Initializes a new instance of the MemberListPopup class.</summary>
        /// <param name="intelliPrompt">The IntelliPrompt that owns this instance.</param>
        /// <param name="popupServices">An IPromptHost implementation that is used to configure the behavior of this instance.</param>
        public MemberListPopup(IntelliPrompt intelliPrompt, IPromptHost popupServices)
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            this.intelliPrompt = intelliPrompt;
            this.popupServices = popupServices;
            this.AutoClose = false;
            base.DropShadowEnabled = intelliPrompt.DropShadowEnabled;
            this.codeToolTipPanel = new TipPopup(intelliPrompt);
            // Registers the callback for update slot 2; ResetEditorState cancels and reschedules
            // this same slot, and Dispose unregisters it.
            intelliPrompt.SyntaxEditor.SetUpdateCallback(2, new SyntaxEditor.SyntaxEditorAction(this.OnEditorUpdate));
        }

        /// <summary>Gets the font used for item descriptions.</summary>
        internal Font GetDescriptionFont()
        {
            return this.codeToolTipPanel.Font;
        }

        /// <summary>Sets the font used for item descriptions.</summary>
        internal void SetDescriptionFont(Font font)
        {
            this.codeToolTipPanel.Font = font;
        }

        /// <summary>Gets the member list box displayed by the popup.</summary>
        internal IntelliPromptMemberListBox MemberListBox
        {
            get
            {
                return this.listBox;
            }
        }

        /// <summary>Called when the member list is clicked.</summary>
        private void ListBox_Click(object sender, EventArgs e)
        {
            // SelectedIndex of -1 means nothing is selected, so a click on empty space never
            // completes.
            if (this.intelliPrompt.MemberList.CompleteOnSingleClickEnabled && (this.listBox.SelectedIndex != -1))
            {
                this.popupServices.CompleteList();
            }
        }

        /// <summary>Cleans up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.intelliPrompt != null)
                {
                    // Unregisters the slot-2 callback before the reference is dropped; setting the
                    // field to null makes a second Dispose skip this step.
                    this.intelliPrompt.SyntaxEditor.SetUpdateCallback(2, null);
                    this.intelliPrompt = null;
                }
                if (this.codeToolTipPanel != null)
                {
                    this.codeToolTipPanel.Dispose();
                    this.codeToolTipPanel = null;
                }
                if (this.listBox != null)
                {
                    this.listBox.Dispose();
                    this.listBox = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>Hides the description popup.</summary>
        private void HidePopupControl()
        {
            if ((this.codeToolTipPanel != null) && this.codeToolTipPanel.Visible)
            {
                this.codeToolTipPanel.HidePopup();
                // Clearing TipText makes the next UpdateDescriptionTip see a changed text and lay
                // the tip out again.
                this.codeToolTipPanel.TipText = null;
            }
        }

        /// <summary>Initializes the UI elements.</summary>
        private void InitializeComponent()
        {
            this.listBox = new IntelliPromptMemberListBox();
            base.SuspendLayout();
            this.listBox.BorderStyle = BorderStyle.None;
            this.listBox.DrawMode = DrawMode.OwnerDrawFixed;
            this.listBox.Location = new Point(4, 4);
            this.listBox.Name = "listBox";
            this.listBox.Size = new Size(0x11c, 0x35);
            this.listBox.Sorted = true;
            this.listBox.TabIndex = 0;
            this.listBox.VirtualSelectedIndex = -1;
            this.listBox.KeyDown += new KeyEventHandler(this.ListBox_KeyDown);
            this.listBox.Click += new EventHandler(this.ListBox_Click);
            this.listBox.DoubleClick += new EventHandler(this.ListBox_DoubleClick);
            this.listBox.MouseUp += new MouseEventHandler(this.ListBox_MouseUp);
            this.listBox.Scroll += new EventHandler(this.ListBox_Scroll);
            this.listBox.SelectedIndexChanged += new EventHandler(this.OnListBoxSelectedIndexChanged);
            this.AutoScaleBaseSize = new Size(5, 13);
            this.ClientSize = new Size(0x124, 0x3d);
            base.ControlBox = false;
            base.Controls.AddRange(new Control[] { this.listBox });
            base.FormBorderStyle = FormBorderStyle.None;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "MemberListPopup";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.Manual;
            base.ResumeLayout(false);
        }

        /// <summary>Called when the MemberList is double clicked.</summary>
        private void ListBox_DoubleClick(object sender, EventArgs e)
        {
            if (this.listBox.SelectedIndex != -1)
            {
                this.popupServices.CompleteList();
            }
        }

        /// <summary>Called when a mouse button is up.</summary>
        private void ListBox_MouseUp(object sender, MouseEventArgs e)
        {
            // Returns focus to the editor so typing keeps going to the document while the list
            // stays open.
            this.popupServices.MaintainFocus();
        }

        /// <summary>Called when the member list is scrolled.</summary>
        private void ListBox_Scroll(object sender, EventArgs e)
        {
            // Scrolling moves the selected row on screen, so the tip is hidden and its delayed
            // update is scheduled again.
            this.ResetEditorState();
            this.popupServices.MaintainFocus();
        }

        /// <summary>Called when a key is pressed.</summary>
        private void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                // Enter completes only when an item is selected; Escape aborts whether or not
                // anything is selected.
                case Keys.Return:
                    if (this.listBox.SelectedIndex != -1)
                    {
                        this.popupServices.CompleteList();
                    }
                    break;

                case Keys.Escape:
                    this.popupServices.AbortList();
                    break;
            }
        }

        /// <summary>Called when the selected item in the member list box changes.</summary>
        private void OnListBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            this.popupServices.NotifySelectedItemChanged(EventArgs.Empty);
            // Raises the selection-changed notification first, then hides the current tip and
            // restarts its delay.
            this.ResetEditorState();
        }

        /// <summary>Called when the scheduled editor update for the description popup occurs.</summary>
        private void OnEditorUpdate(SyntaxEditor editor)
        {
            this.UpdateDescriptionTip();
        }

        /// <summary>Hides the description popup and schedules it to be shown again.</summary>
        internal void ResetEditorState()
        {
            // Cancels any pending slot-2 update before scheduling a new one, so a run of quick
            // selection changes shows the tip only after the last change plus RepaintPeriod.
            this.intelliPrompt.SyntaxEditor.CancelUpdate(2);
            this.HidePopupControl();
            this.intelliPrompt.SyntaxEditor.ScheduleUpdate(2, RepaintPeriod);
        }

        /// <summary>Sets whether the popup and its description popup use a drop shadow.</summary>
        internal void SetDropShadow(bool enabled)
        {
            base.DropShadowEnabled = enabled;
            if (this.codeToolTipPanel != null)
            {
                this.codeToolTipPanel.DropShadowEnabled = enabled;
            }
        }

        /// <summary>Shows the description of the selected item next to the member list.</summary>
        private void UpdateDescriptionTip()
        {
            // A virtual selection or a hidden popup gets no tip.
            if (!base.Visible || this.listBox.IsSelectionVirtual)
            {
                this.HidePopupControl();
                return;
            }
            // The visible rows are TopIndex through TopIndex + ItemsVisible - 1. For example, with
            // TopIndex 10 and ItemsVisible 8, a tip is shown only for indexes 10 to 17.
            if ((this.listBox.SelectedIndex < this.listBox.TopIndex) || (this.listBox.SelectedIndex >= this.listBox.TopIndex + this.listBox.ItemsVisible))
            {
                this.HidePopupControl();
                return;
            }

            string description = ((IntelliPromptMemberListItem)this.listBox.SelectedItem).Description;
            // A blank or whitespace-only description raises the description-requested event so a
            // handler can fill it in. The item is then read again, and the tip is hidden if the
            // description is still blank.
            if ((description == null) || (description.Trim().Length == 0))
            {
                this.popupServices.NotifyEditorEvent(EventArgs.Empty);
                description = ((IntelliPromptMemberListItem)this.listBox.SelectedItem).Description;
                if ((description == null) || (description.Trim().Length == 0))
                {
                    this.HidePopupControl();
                    return;
                }
            }

            if (this.codeToolTipPanel.TipText != description)
            {
                // Resets the width limit so the new text is measured at its natural width before
                // the placement code below decides whether to constrain it.
                this.codeToolTipPanel.MaxTipWidth = int.MaxValue;
                this.codeToolTipPanel.TipText = description;
                this.codeToolTipPanel.UpdateLayout();
            }

            Rectangle itemBounds = this.listBox.GetItemRectangle(this.listBox.SelectedIndex);
            // The tip starts 2 pixels to the right of the list box, vertically centred on the
            // selected row and shifted down 1 pixel.
            Point location = this.listBox.PointToScreen(new Point(this.listBox.Right + 2, itemBounds.Top + (itemBounds.Height - this.codeToolTipPanel.Height) / 2 + 1));
            // Adds 7 pixels of margin to the tip's width for the screen-fit checks.
            int tipWidth = this.codeToolTipPanel.Width + 7;
            Rectangle workingArea = Screen.FromPoint(location).WorkingArea;
            // If the tip would pass the working area's right edge, it moves to the left of the
            // list when it fits there. Otherwise it stays on the side with more room and its width
            // is capped at that room, with a minimum of 50. Example: right edge 1024, location.X
            // 900, tipWidth 300. With leftLocation.X 600 the tip goes to X 300. With
            // leftLocation.X 200, the left room (200) beats the right room (124), so the width is
            // capped at 200.
            if (location.X + tipWidth > workingArea.Right)
            {
                Point leftLocation = this.listBox.PointToScreen(new Point(this.listBox.Left - 3, itemBounds.Top));
                if (leftLocation.X - tipWidth > workingArea.Left)
                {
                    location = new Point(leftLocation.X - tipWidth, location.Y);
                }
                else if (workingArea.Right - location.X > leftLocation.X - workingArea.Left)
                {
                    // Keeps the right-hand position and only narrows the tip so it wraps within
                    // the remaining space.
                    this.codeToolTipPanel.MaxTipWidth = Math.Max(50, workingArea.Right - location.X);
                    this.codeToolTipPanel.UpdateLayout();
                }
                else
                {
                    this.codeToolTipPanel.MaxTipWidth = Math.Max(50, leftLocation.X - workingArea.Left);
                    this.codeToolTipPanel.UpdateLayout();
                    // Uses the tip's width after relayout, so the tip's right side ends 7 pixels
                    // left of the list.
                    location = new Point(leftLocation.X - this.codeToolTipPanel.Width - 7, location.Y);
                }
            }

            this.codeToolTipPanel.Location = location;
            this.codeToolTipPanel.ShowPopup(this, false);
        }

        /// <summary>Paints the background of this control.</summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // The list box is inset 4 pixels by OnLayout, so this fill and raised border show as a
            // frame around it.
            e.Graphics.FillRectangle(SystemBrushes.Control, base.ClientRectangle);
            ControlPaint.DrawBorder3D(e.Graphics, base.ClientRectangle, Border3DStyle.Raised);
        }

        /// <summary>Called when this control is gets the focus.</summary>
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            if (base.Controls.Count > 0)
            {
                // Passes focus on to the first child, the list box, so keyboard input reaches the
                // list.
                base.SelectNextControl(base.Controls[0], true, true, true, true);
            }
        }

        /// <summary>Raises the Hidden event.</summary>
        protected override void OnHidden(EventArgs e)
        {
            base.OnHidden(e);
            this.HidePopupControl();
            // Passes the arguments prepared in OnHiding, so OnHiding must have run first.
            this.popupServices.NotifyEditorClosed(this.cancelEventArgs);
        }

        /// <summary>Raises the Hiding event.</summary>
        protected override void OnHiding(EventArgs e)
        {
            this.HidePopupControl();
            base.OnHiding(e);
            // Cancel starts true and is cleared only when the popup closes with DialogResult OK. A
            // closing handler can still set it back, and the selected item is applied only if
            // Cancel ends up false.
            this.cancelEventArgs = new CancelEventArgs(true);
            if (base.DialogResult == DialogResult.OK)
            {
                this.cancelEventArgs.Cancel = false;
            }
            this.popupServices.ApplyEditorClosing(this.cancelEventArgs);
            if (!this.cancelEventArgs.Cancel)
            {
                this.popupServices.DismissList();
            }
            // Focus goes back to the editor whether or not the selection was applied.
            this.popupServices.MaintainFocus();
        }

        /// <summary>Raises the <see>Layout</see> event.</summary>
        /// <param name="e">A LayoutEventArgs that contains event data.</param>
        protected override void OnLayout(LayoutEventArgs e)
        {
            // Insets the list box 4 pixels on every side, matching the initial layout where the
            // client size exceeds the list size by 8 in each direction.
            this.listBox.Bounds = new Rectangle(base.ClientRectangle.Left + 4, base.ClientRectangle.Top + 4, base.ClientRectangle.Width - 8, base.ClientRectangle.Height - 8);
            base.OnLayout(e);
        }
    }
}
