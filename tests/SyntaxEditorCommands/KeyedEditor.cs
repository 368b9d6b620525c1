using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;

namespace Tests.SyntaxEditorCommands
{
	/// <summary>A SyntaxEditor on a shown form, driven through its own key input path: OnKeyDown, then OnKeyPress for a key that types a character, as Windows Forms calls them.</summary>
	internal sealed class KeyedEditor : SyntaxEditor
	{
		/// <summary>
		/// The form that hosts this editor; it is disposed along with the editor.
		/// </summary>
		private Form form;

		public KeyedEditor(string text)
		{
			// A monospaced font gives every character the same cell width, so offsets map to even
			// columns.
			Font = new Font(FontFamily.GenericMonospace, 10);
			Document.Text = text;
			form = new Form { ClientSize = new Size(400, 120) };
			Dock = DockStyle.Fill;
			form.Controls.Add(this);
			// Showing the form and pumping messages creates the handle and lays out the views
			// before tests read bounds or visible line counts.
			form.Show();
			Application.DoEvents();
		}

		public void Press(params Keys[] keys)
		{
			foreach (Keys key in keys)
			{
				KeyEventArgs e = new KeyEventArgs(key);
				OnKeyDown(e);
				Keys code = key & Keys.KeyCode;
				// Only a plain or shifted letter that OnKeyDown left unhandled gets a KeyPress;
				// Keys.A is 65 ("A"), and adding 32 gives 97 ("a") for the unshifted letter.
				if (!e.Handled && (key & (Keys.Control | Keys.Alt)) == 0 && code >= Keys.A && code <= Keys.Z)
					OnKeyPress(new KeyPressEventArgs((char)((key & Keys.Shift) != 0 ? code : code + 32)));
			}
		}

		public void Type(string text)
		{
			foreach (char c in text)
				OnKeyPress(new KeyPressEventArgs(c));
		}

		/// <summary>Drops text from another program on the character at <paramref name="position"/>, as the mouse does.</summary>
		public void Drop(string text, EditPosition position)
		{
			// A point one pixel inside the left edge, halfway down, so the drop goes before that
			// character.
			Rectangle bounds = SelectedView.GetCharacterBounds(position);
			Point point = PointToScreen(new Point(bounds.Left + 1, bounds.Top + bounds.Height / 2));
			// Copy is the only effect allowed, and the effect starts as None.
			DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.UnicodeText, text), 0, point.X, point.Y, DragDropEffects.Copy, DragDropEffects.None);
			// One args object is passed through enter, over and drop, the order a finished drag
			// takes.
			OnDragEnter(e);
			OnDragOver(e);
			OnDragDrop(e);
		}

		/// <summary>Selects from <paramref name="start"/> to <paramref name="end"/> (the caret).</summary>
		public void Select(int start, int end)
		{
			// A start after the end selects backwards, leaving the caret at the lower offset.
			SelectedView.Selection.SelectRange(new TextRange(start, end));
		}

		/// <summary>The document's text with \n line terminators.</summary>
		public string PlainText
		{
			get { return Document.GetText(LineTerminator.Newline); }
		}

		/// <summary>Selects from <paramref name="start"/> to <paramref name="end"/>, runs the command as a menu does and returns the text.</summary>
		public string Run(EditCommand command, int start, int end)
		{
			Select(start, end);
			RaiseCommand(command);
			return PlainText;
		}

		public int CaretOffset
		{
			get { return Caret.Offset; }
		}

		public string Selected
		{
			get { return SelectedView.SelectedText; }
		}

		protected override void Dispose(bool disposing)
		{
			// The field is cleared first: disposing the form disposes this control again, and that
			// second call then finds no form and does not recurse.
			Form owner = form;
			form = null;
			if (disposing && owner != null)
				owner.Dispose();
			base.Dispose(disposing);
		}
	}
}
