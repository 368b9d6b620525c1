using System;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

namespace Tests.SyntaxEditorFind
{
	/// <summary>An editor on a shown form; keys go in through the control's own OnKeyDown/OnKeyPress, as Windows Forms sends them.</summary>
	internal sealed class EditorHost : IDisposable
	{
		public readonly Form Form = new Form();
		public readonly SyntaxEditor Editor = new SyntaxEditor();

		public EditorHost(string text)
		{
			Form.ClientSize = new System.Drawing.Size(500, 300);
			Editor.Dock = DockStyle.Fill;
			Editor.Document.Text = text;
			Form.Controls.Add(Editor);
			Form.Show();
			Editor.Focus();
			Application.DoEvents();
		}

		public EditorView View { get { return Editor.SelectedView; } }

		public string Selected { get { return View.SelectedText; } }

		public void Key(Keys keyData)
		{
			KeyEventArgs e = new KeyEventArgs(keyData);
			Invoke("OnKeyDown", e);
			// Backspace also gets its '\b' key press unless OnKeyDown handled it, so the editor's
			// key-press path for deleting is reached too.
			if (!e.Handled && (keyData & Keys.KeyCode) == Keys.Back)
				Invoke("OnKeyPress", new KeyPressEventArgs('\b'));
			Application.DoEvents();
		}

		public void Type(string text)
		{
			foreach (char c in text)
			{
				if (c == '\t')
					Key(Keys.Tab);
				else if (c == '\r')
					Key(Keys.Enter);
				else
					Invoke("OnKeyPress", new KeyPressEventArgs(c));
			}
			Application.DoEvents();
		}

		/// <summary>Lets the editor's timers run for a while, as a user pausing between keys does.</summary>
		public void Wait(int milliseconds)
		{
			// Sleeps in 50 ms steps, so a wait rounds up to a multiple of 50: 600 gives twelve
			// steps, 30 gives one.
			for (int waited = 0; waited < milliseconds; waited += 50)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			Application.DoEvents();
		}

		private void Invoke(string method, EventArgs e)
		{
			// The handlers are protected on Control; invoking the base MethodInfo still runs the
			// editor's override.
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Editor, new object[] { e });
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
