using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the caret of a <see cref="SyntaxEditor"/>: it is drawn by the selected view at the end of the
	/// selection and blinks while the editor has the focus.
	/// </summary>
	public class Caret {

		private SyntaxEditor syntaxEditor;
		private bool overwriteMode;
		private bool visible;
		private bool blinkOn = true;
		private Timer blinkTimer;

		/// <summary>
		/// Initializes a new instance of the <c>Caret</c> class.
		/// </summary>
		/// <param name="syntaxEditor">The owner <see cref="SyntaxEditor"/>.</param>
		internal Caret(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
		}

		/// <summary>
		/// Gets whether the caret is drawn now (it is visible and in the shown phase of its blinking).
		/// </summary>
		internal bool IsDrawn {
			get { return visible && blinkOn; }
		}

		/// <summary>
		/// Gets or sets the offset of the caret, which is the end offset of the selection of the selected view; setting
		/// it collapses the selection to that offset.
		/// </summary>
		public int Offset {
			// Reading uses the end of the selection, while writing sets its start.
			get { return syntaxEditor.SelectedView.Selection.EndOffset; }
			set { syntaxEditor.SelectedView.Selection.StartOffset = value; }
		}

		/// <summary>
		/// Gets or sets whether typed characters overwrite the characters at the caret; the caret is then drawn as a block.
		/// </summary>
		public bool OverwriteMode {
			get { return overwriteMode; }
			set {
				overwriteMode = value;
				this.Redraw();
			}
		}

		/// <summary>
		/// Gets whether the caret is shown.
		/// </summary>
		public bool Visible {
			get { return visible; }
		}

		/// <summary>
		/// Redraws the caret of the selected view.
		/// </summary>
		private void Redraw() {
			// Drawing needs a window handle and a selected view, so both are checked first.
			if ((syntaxEditor.SelectedView != null) && (syntaxEditor.IsHandleCreated))
				syntaxEditor.SelectedView.RedrawCaret();
		}

		/// <summary>
		/// Redraws the caret at the current position; used by the update timers of the editor.
		/// </summary>
		/// <param name="editor">The editor whose caret is redrawn.</param>
		internal void Refresh(SyntaxEditor editor) {
			blinkOn = true;
			this.Redraw();
		}

		/// <summary>
		/// Moves the caret back to the end of the selection of the selected view and shows it.
		/// </summary>
		internal void Restore() {
			if (syntaxEditor.SelectedView != null)
				syntaxEditor.SelectedView.UpdateCaretBounds(syntaxEditor.SelectedView.Selection.EndEditPosition);
			this.SetVisible(true);
		}

		/// <summary>
		/// Shows or hides the caret; a shown caret blinks.
		/// </summary>
		/// <param name="value">Whether the caret is shown.</param>
		internal void SetVisible(bool value) {
			visible = value;
			// Every show or hide restarts the blink in its shown phase, so the caret appears at
			// once after a change.
			blinkOn = true;
			// The timer is created on the first show only; hiding disables it but keeps it for
			// reuse.
			if ((value) && (blinkTimer == null)) {
				blinkTimer = new Timer();
				// Blinks at the system caret rate, or every 530 ms when the system reports no
				// positive rate.
				blinkTimer.Interval = SystemInformation.CaretBlinkTime > 0 ? SystemInformation.CaretBlinkTime : 530;
				blinkTimer.Tick += new EventHandler(this.OnBlinkTimerTick);
			}
			if (blinkTimer != null)
				blinkTimer.Enabled = value;
			this.Redraw();
		}

		/// <summary>
		/// Toggles the blink phase of the caret.
		/// </summary>
		private void OnBlinkTimerTick(object sender, EventArgs e) {
			// The timer can still tick after the editor is disposed, so it disposes itself instead
			// of redrawing.
			if (syntaxEditor.IsDisposed) {
				blinkTimer.Dispose();
				return;
			}
			blinkOn = !blinkOn;
			this.Redraw();
		}

		/// <summary>
		/// Returns whether another caret has the same settings.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		/// <returns><c>true</c> if the settings are equal; otherwise, <c>false</c>.</returns>
		public override bool Equals(object obj) {
			Caret caret = obj as Caret;
			// Equality and the hash compare only the overwrite mode, not visibility or blink
			// state.
			return (caret != null) && (caret.overwriteMode == overwriteMode);
		}

		/// <summary>
		/// Returns a hash code of the settings of the caret.
		/// </summary>
		public override int GetHashCode() {
			return overwriteMode.GetHashCode();
		}

	}

}
