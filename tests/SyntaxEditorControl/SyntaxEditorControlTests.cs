/*
 * Drives a real SyntaxEditor control on a shown 400×300 form through a subclass, Editor, that
 * calls the control's protected keyboard, mouse, drag-and-drop and paint handlers directly. The
 * constructor shows the form and pumps pending messages once so the control is laid out before a
 * test starts, and Dispose closes and frees the form after each test. Tests then read the document
 * text, caret, selection, views and hit-test results, or paint into a bitmap and sample pixels
 * inside character cells found with GetCharacterBounds. A few tests reach Windows Forms internals
 * by reflection, to post window messages or to raise a double click.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Addons.Dynamic;
using Xunit;
using WinUIScrollBar = QuaneniaSoftware.WinUICore.ScrollBar;

namespace Tests.SyntaxEditorControl
{
	/// <summary>The editor control on a form, driven through its own keyboard and mouse handlers.</summary>
	public class SyntaxEditorControlTests : IDisposable
	{
		/// <summary>The control with its protected input handlers reachable, as the window messages reach them.</summary>
		private class Editor : SyntaxEditor
		{
			/// <summary>
			/// Raises only OnKeyDown, which suits command keys; printable text goes through Type,
			/// which also raises OnKeyPress.
			/// </summary>
			public void Press(Keys keyData)
			{
				OnKeyDown(new KeyEventArgs(keyData));
			}

			/// <summary>A key down and the character it types, as WM_KEYDOWN and WM_CHAR do.</summary>
			public void Type(string text)
			{
				foreach (char c in text)
				{
					// Letters map to their upper-case Keys value plus Shift when upper case,
					// digits to D0 to D9, space to Space, and every other character to OemPeriod;
					// the inserted text itself comes from the KeyPress character.
					Keys key = char.IsLetter(c) ? (Keys)char.ToUpperInvariant(c) | (char.IsUpper(c) ? Keys.Shift : Keys.None)
						: char.IsDigit(c) ? Keys.D0 + (c - '0') : c == ' ' ? Keys.Space : Keys.OemPeriod;
					OnKeyDown(new KeyEventArgs(key));
					OnKeyPress(new KeyPressEventArgs(c));
				}
			}

			/// <summary>
			/// clicks of 0 sends no button, for plain moves and hovers, and 2 marks a double click;
			/// an unknown action raises nothing.
			/// </summary>
			public void Mouse(string action, Point point, int clicks = 1, int delta = 0)
			{
				MouseEventArgs e = new MouseEventArgs(clicks == 0 ? MouseButtons.None : MouseButtons.Left, clicks, point.X, point.Y, delta);
				switch (action)
				{
					case "down": OnMouseDown(e); break;
					case "move": OnMouseMove(e); break;
					case "up": OnMouseUp(e); break;
					case "wheel": OnMouseWheel(e); break;
					// OnMouseHover gets no coordinates, so the real cursor is moved to the point
					// first.
					case "hover": Cursor.Position = PointToScreen(point); OnMouseHover(EventArgs.Empty); break;
				}
			}

			/// <summary>Text dragged in from another program and dropped at a point.</summary>
			public void Drop(string text, Point point)
			{
				// DragEventArgs carries screen coordinates, so the client point is converted;
				// enter, over and drop are raised in the order a real drag sends them.
				Point screen = PointToScreen(point);
				DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.UnicodeText, text), 0, screen.X, screen.Y, DragDropEffects.Copy | DragDropEffects.Move, DragDropEffects.None);
				OnDragEnter(e);
				OnDragOver(e);
				OnDragDrop(e);
			}

			/// <summary>
			/// Paints the whole client area into a new bitmap of the control's size; the caller
			/// disposes it.
			/// </summary>
			public Bitmap Paint()
			{
				Bitmap bitmap = new Bitmap(Width, Height);
				using (Graphics g = Graphics.FromImage(bitmap))
					OnPaint(new PaintEventArgs(g, ClientRectangle));
				return bitmap;
			}
		}

		private readonly Form form = new Form { ClientSize = new Size(400, 300) };
		private readonly Editor editor = new Editor { Dock = DockStyle.Fill };

		public SyntaxEditorControlTests()
		{
			form.Controls.Add(editor);
			form.Show();
			// Handles the messages queued by Show so the control is laid out and has its views
			// before a test uses them.
			Application.DoEvents();
		}

		public void Dispose()
		{
			form.Close();
			form.Dispose();
		}

		/// <summary>
		/// The centre of a character's cell in client coordinates, so mouse events land inside that
		/// character rather than on an edge.
		/// </summary>
		private Point CenterOf(int offset)
		{
			Rectangle bounds = editor.SelectedView.GetCharacterBounds(offset);
			return new Point(bounds.Left + bounds.Width / 2, bounds.Top + bounds.Height / 2);
		}

		[Fact]
		public void TypingAndEditingKeysChangeTheTextAtTheCaret()
		{
			editor.Type("int x;");
			editor.Press(Keys.Enter);
			editor.Type("y = 2");
			editor.Press(Keys.Back);
			editor.Type("42");
			// Backspace removed the "2" before "42" was typed; Home on this unindented line goes
			// to offset 7 and Delete removes the "y".
			editor.Press(Keys.Home);
			editor.Press(Keys.Delete);

			Assert.Equal("int x;\n = 42", editor.Document.GetText(LineTerminator.Newline));
			Assert.Equal(7, editor.Caret.Offset);

			// One undo puts back only the last change, the deleted "y".
			editor.Press(Keys.Control | Keys.Z);
			Assert.Equal("int x;\ny = 42", editor.Document.GetText(LineTerminator.Newline));
		}

		[Fact]
		public void ArrowKeysMoveTheCaretAndShiftSelects()
		{
			editor.Document.Text = "first\nsecond line\nthird";
			editor.Press(Keys.Down);
			editor.Press(Keys.End);
			// The second line starts at 6 and "second line" is 11 characters long, so its end is
			// 17.
			Assert.Equal(17, editor.Caret.Offset);

			editor.Press(Keys.Shift | Keys.Left);
			editor.Press(Keys.Shift | Keys.Control | Keys.Left);
			// Shift+Left reaches 16 and Ctrl+Shift+Left the start of "line" at 13, so 13 to 17 is
			// selected.
			Assert.Equal("line", editor.SelectedView.SelectedText);

			editor.Press(Keys.Down);
			// The caret is at column 7 of the second line; Down onto the five-character "third"
			// stops at its end, column 5.
			Assert.Equal(new EditPosition(2, 5), editor.SelectedView.Selection.EndEditPosition);
		}

		[Fact]
		public void MouseDragSelectsTextAndADoubleClickSelectsAWord()
		{
			editor.Document.Text = "alpha beta gamma\ndelta";
			editor.Mouse("down", CenterOf(6));
			editor.Mouse("move", CenterOf(18));
			editor.Mouse("up", CenterOf(18));
			// Pointing at a character's centre here gives the edge before it, so 6 to 18 is
			// selected and only the "d" of delta is taken.
			Assert.Equal("beta gamma\nd", editor.SelectedView.SelectedText);
			Assert.Equal(18, editor.Caret.Offset);

			// A click on the selection, released where it was pressed, places the caret
			editor.Mouse("down", CenterOf(8));
			editor.Mouse("up", CenterOf(8));
			Assert.True(editor.SelectedView.Selection.IsZeroLength);
			Assert.Equal(8, editor.Caret.Offset);

			// Offset 12 lies inside "gamma", and a press with two clicks selects that word.
			editor.Mouse("down", CenterOf(12), 2);
			editor.Mouse("up", CenterOf(12), 2);
			Assert.Equal("gamma", editor.SelectedView.SelectedText);

			// Moving over a token and resting on it tell the handlers what lies under the mouse
			string entered = null;
			int hovered = -1;
			editor.TokenMouseEnter += (sender, e) => entered = editor.Document.GetTokenText(e.HitTestResult.Token);
			editor.ViewMouseHover += (sender, e) => hovered = e.HitTestResult.Offset;
			// clicks 0 makes these moves without a button, over "alpha" and then resting on
			// "gamma".
			editor.Mouse("move", CenterOf(2), 0);
			editor.Mouse("hover", CenterOf(13), 0);
			Assert.Equal("alpha", entered);
			Assert.Equal(13, hovered);

			// The dropped text goes in before "beta", at the character under the point.
			editor.Drop("new ", CenterOf(6));
			Assert.Equal("alpha new beta gamma\ndelta", editor.Document.GetText(LineTerminator.Newline));

			// The margins are hit-tested by what lies under the point
			Rectangle margin = editor.SelectedView.IndicatorMarginBounds;
			// Two pixels inside the margin's corner is enough to hit it rather than the text area.
			SyntaxEditorHitTestResult hit = editor.HitTest(new Point(margin.Left + 2, margin.Top + 2));
			Assert.Equal(SyntaxEditorHitTestTarget.IndicatorMargin, hit.Target);
			Assert.Equal(SyntaxEditorHitTestTarget.TextArea, editor.HitTest(CenterOf(1)).Target);
		}

		[Fact]
		public void ScrollBarWheelAndCaretScrollTheView()
		{
			// Joining 200 nulls gives 199 line breaks, each replaced by "line\n", so the document
			// has 200 lines, the last one empty.
			editor.Document.Text = string.Join("\n", new string[200]).Replace("\n", "line\n");
			EditorView view = editor.SelectedView;
			WinUIScrollBar vertical = null;
			// The control hosts several scroll bars; the vertical one for this view is the one
			// that overlaps the view's bounds.
			foreach (Control control in editor.Controls)
				if (control is WinUIScrollBar bar && bar.Orientation == Orientation.Vertical && bar.Bounds.IntersectsWith(view.Bounds))
					vertical = bar;
			Assert.True(view.VisibleDisplayLineCount > 5);
			Assert.Equal(view.TextAreaBounds.Right, vertical.Left);

			// A large increase scrolls one full page, so the first visible line becomes the old
			// visible line count.
			vertical.RaiseCommand(vertical.IncreaseLargeCommand);
			Assert.Equal(view.VisibleDisplayLineCount, view.FirstVisibleDisplayLineIndex);

			// A delta of -120 is one wheel notch downwards, which here scrolls three lines.
			editor.Mouse("wheel", CenterOf(0), 0, -120);
			Assert.Equal(view.VisibleDisplayLineCount + 3, view.FirstVisibleDisplayLineIndex);

			editor.Press(Keys.Control | Keys.End);
			Assert.Equal(199, view.Selection.EndEditPosition.Line);
			// Ctrl+End brings the last line, index 199, into view at the bottom, and the scroll
			// bar's value follows the view's top line.
			Assert.Equal(200 - view.VisibleDisplayLineCount, view.FirstVisibleDisplayLineIndex);
			Assert.Equal(view.FirstVisibleDisplayLineIndex, vertical.Value);
		}

		[Fact]
		public void WordWrapBreaksALongLineIntoDisplayLines()
		{
			string text = "one two three four five six seven eight nine ten eleven twelve thirteen fourteen fifteen sixteen";
			editor.Document.Text = text + "\nend";
			// Without wrapping, the long line and "end" give one display line each.
			Assert.Equal(2, editor.SelectedView.DisplayLines.Count);

			editor.WordWrap = WordWrapType.Word;
			int displayLines = editor.SelectedView.DisplayLines.Count;
			Assert.True(displayLines > 2);
			editor.Press(Keys.Down);
			Assert.Equal(1, editor.SelectedView.Selection.EndEditPosition.Line);
			// Down moves onto the next display line while the caret stays inside the first
			// document line, strictly between its ends.
			Assert.InRange(editor.Caret.Offset, 1, text.Length - 1);

			// Narrower, more lines; the vertical split is not offered while wrapping
			form.ClientSize = new Size(250, 300);
			Application.DoEvents();
			Assert.True(editor.SelectedView.DisplayLines.Count > displayLines);

			editor.WordWrap = WordWrapType.None;
			// Turning wrapping off goes back to one display line per document line.
			Assert.Equal(2, editor.SelectedView.DisplayLines.Count);
		}

		[Fact]
		public void DraggingTheSplitButtonSplitsTheViewAndADoubleClickOnTheSplitterJoinsIt()
		{
			editor.Document.Text = "shared text";
			Rectangle text = editor.SelectedView.TextAreaBounds;
			// The split button sits above the vertical scroll bar
			Point button = new Point(text.Right + 4, text.Top + 2);
			Assert.Equal(SyntaxEditorHitTestTarget.HorizontalSplitterButton, editor.HitTest(button).Target);
			editor.Mouse("down", button);
			// Dragging the button down to y 150 puts the split there, give or take ten pixels.
			editor.Mouse("move", new Point(button.X, 150));
			editor.Mouse("up", new Point(button.X, 150));

			Assert.Equal(2, editor.Views.Count);
			Assert.True(editor.HasHorizontalSplit);
			// The order of Views is not relied on; the views are told apart by their tops.
			EditorView top = editor.Views[0].Bounds.Top < editor.Views[1].Bounds.Top ? editor.Views[0] : editor.Views[1];
			EditorView bottom = top == editor.Views[0] ? editor.Views[1] : editor.Views[0];
			Assert.InRange(bottom.Bounds.Top, 140, 160);

			// Typing in one view changes the document both show
			top.Focus();
			editor.Press(Keys.End);
			editor.Type("!");
			Assert.Equal("shared text!", editor.Document.Text);
			// The bottom view's first display line shows the new text, read through its own range
			// into the shared document.
			Assert.Equal("shared text!", bottom.SyntaxEditor.Document.GetSubstring(bottom.DisplayLines[0].TextRange));

			// A vertical split as well gives four views, each with its own scroll bars
			editor.VerticalSplitPosition = 200;
			Assert.Equal(4, editor.Views.Count);
			int scrollBars = 0;
			foreach (Control control in editor.Controls)
				if (control is WinUIScrollBar && control.Visible)
					scrollBars++;
			// Four views with two visible scroll bars each give eight.
			Assert.Equal(8, scrollBars);

			editor.VerticalSplitPosition = 0;
			// A point 2 pixels above the bottom view lies on the horizontal splitter.
			Point splitter = new Point(100, bottom.Bounds.Top - 2);
			editor.Mouse("up", splitter);
			Cursor.Position = editor.PointToScreen(splitter);
			// OnDoubleClick takes no coordinates, so a mouse up at the splitter and the real
			// cursor moved there come first; the method is protected on Control and is invoked by
			// reflection.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(editor, new object[] { EventArgs.Empty });
			Assert.Single(editor.Views);

			// Resetting the views removes the split views and keeps the main one
			EditorView main = editor.Views[0];
			editor.VerticalSplitPosition = 200;
			editor.ResetViews();
			Assert.Same(main, Assert.Single(editor.Views));
		}

		[Fact]
		public void TheTextIsDrawnInTheTokenColoursWithTheSelectionAndABookmark()
		{
			// The language file is found relative to the test's base directory.
			string language = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "007_Commands", "Languages", "C.xml");
			editor.Document.Language = DynamicSyntaxLanguage.LoadFromXml(language, 0);
			editor.Document.Text = "int x; // note\nreturn x;";
			editor.Document.Lines[1].LineIndicators.Add(new BookmarkLineIndicator());
			// Selects the "x" at offset 4.
			editor.SelectedView.Selection.SelectRange(new TextRange(4, 5));
			// The user margin is painted by its handler, line by line
			editor.UserMarginVisible = true;
			string userMargin = "";
			editor.UserMarginPaint += (sender, e) => userMargin += e.DocumentLineIndex;

			using (Bitmap bitmap = editor.Paint())
			{
				// Scans every pixel of one character cell and stops at the first that passes the
				// test.
				Func<int, Func<Color, bool>, bool> cellHas = (offset, test) =>
				{
					Rectangle cell = editor.SelectedView.GetCharacterBounds(offset);
					for (int x = cell.Left; x < cell.Right; x++)
						for (int y = cell.Top; y < cell.Bottom; y++)
							if (test(bitmap.GetPixel(x, y)))
								return true;
					return false;
				};
				Assert.True(cellHas(1, c => c.B > 200 && c.R < 100 && c.G < 100));      // keyword "int" in blue
				Assert.True(cellHas(11, c => c.G > 100 && c.R < 80 && c.B < 80));        // comment in green
				// Offset 2 is the "t" of "int", which must hold no comment green.
				Assert.False(cellHas(2, c => c.G > 100 && c.R < 80 && c.B < 80));
				Color selection = editor.RendererResolved.SelectionFocusedBackColor, unfocused = editor.RendererResolved.SelectionUnfocusedBackColor;
				Rectangle selected = editor.SelectedView.GetCharacterBounds(4);
				Color back = bitmap.GetPixel(selected.Left, selected.Top);
				// Either selection colour is accepted, whether or not the view has focus while
				// painting.
				Assert.True(back.ToArgb() == selection.ToArgb() || back.ToArgb() == unfocused.ToArgb());

				Rectangle margin = editor.SelectedView.IndicatorMarginBounds;
				Rectangle line = editor.SelectedView.GetDisplayLineBounds(1);
				Assert.Equal(Color.FromArgb(157, 187, 243).ToArgb(), bitmap.GetPixel(margin.Left + margin.Width / 2, line.Top + line.Height / 2).ToArgb());
				Assert.NotEqual(Color.FromArgb(157, 187, 243).ToArgb(), bitmap.GetPixel(margin.Left + margin.Width / 2, line.Top - line.Height / 2).ToArgb());
				Assert.Equal("01", userMargin);
			}
		}

		[Fact]
		public void ADocumentThatAlreadyHoldsTextIsShown()
		{
			Document document = new Document();
			document.Text = "first line\nsecond line\nthird";
			editor.Document = document;
			// A document that already held text gives one display line per line once attached.
			Assert.Equal(3, editor.SelectedView.DisplayLines.Count);
		}

		[Fact]
		public void ABookmarkAddedToALineIsDrawnWithoutARefresh()
		{
			editor.Document.Text = "int x;\nreturn x;";
			// Messages are pumped before and after the indicator is added, and no Refresh or
			// Invalidate is called, so the screen shows only what the control repainted on its
			// own.
			Application.DoEvents();
			editor.Document.Lines[1].LineIndicators.Add(new BookmarkLineIndicator());
			Application.DoEvents();

			Rectangle margin = editor.SelectedView.IndicatorMarginBounds, line = editor.SelectedView.GetDisplayLineBounds(1);
			using (Bitmap screen = new Bitmap(1, 1))
			{
				using (Graphics g = Graphics.FromImage(screen))
					g.CopyFromScreen(editor.PointToScreen(new Point(margin.Left + margin.Width / 2, line.Top + line.Height / 2)), Point.Empty, screen.Size);
				Assert.Equal(Color.FromArgb(157, 187, 243).ToArgb(), screen.GetPixel(0, 0).ToArgb());
			}
		}

		[Fact]
		public void DraggingTheSelectionMovesItAndOneUndoPutsItBack()
		{
			editor.Document.Text = "one two three";
			// Selects "two " at offsets 4 to 8.
			editor.SelectedView.Selection.SelectRange(new TextRange(4, 8));
			Rectangle target = editor.SelectedView.GetCharacterBounds(0);
			// The real cursor is put at the left part of the first character, so the drop lands
			// before "one".
			Cursor.Position = editor.PointToScreen(new Point(target.Left + 1, target.Top + target.Height / 2));
			// The window system's messages go on: the pointer moves (WM_MOUSEMOVE) once the place has answered the drag's enter,
			// the button goes up (WM_LBUTTONUP) once it has answered the position
			Type xplatUI = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI"), msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
			int answers = 0;
			editor.GiveFeedback += (sender, e) =>
			{
				// Only the first two feedback callbacks post a message, the first a move and the
				// second a button up; later callbacks post nothing.
				if (++answers <= 2)
					xplatUI.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
						.Invoke(null, new object[] { editor.Handle, Enum.ToObject(msg, answers == 1 ? 0x200 : 0x202), IntPtr.Zero, IntPtr.Zero });
			};
			// Mono's drag takes its drop's answer from one pass of the messages after it sends the drop: the X display runs synchronously
			// for the drag, so the drop is queued back before that pass
			Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
			MethodInfo synchronize = x11.GetMethod("XSynchronize", BindingFlags.Static | BindingFlags.NonPublic);
			object display = x11.GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			// Synchronous mode is switched on only for the drag, and the finally block switches it
			// off even when the drag throws.
			synchronize.Invoke(null, new[] { display, true });
			try
			{
				// A press inside the selection followed by a move starts the drag; the drop has
				// happened by the time these calls return.
				editor.Mouse("down", CenterOf(5));
				editor.Mouse("move", CenterOf(7));
			}
			finally
			{
				synchronize.Invoke(null, new[] { display, false });
			}
			// "two " is taken out and put back before "one".
			Assert.Equal("two one three", editor.Document.Text);

			// One undo reverses both the removal and the insertion.
			editor.Press(Keys.Control | Keys.Z);
			Assert.Equal("one two three", editor.Document.Text);
		}

		[Fact]
		public void AStyleWithoutAForeColorDrawsInTheEditorsForeColor()
		{
			string language = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "007_Commands", "Languages", "C.xml");
			editor.Document.Language = DynamicSyntaxLanguage.LoadFromXml(language, 0);
			// The default style gets no foreground colour of its own, and the control's ForeColor
			// is set to red.
			editor.Document.Language.HighlightingStyles["DefaultStyle"].ForeColor = Color.Empty;
			editor.ForeColor = Color.Red;
			editor.Document.Text = "int x;";

			using (Bitmap bitmap = editor.Paint())
			{
				// Offset 4 is the "x", a default token after the keyword.
				Rectangle cell = editor.SelectedView.GetCharacterBounds(4);
				bool red = false;
				for (int x = cell.Left; x < cell.Right; x++)
					for (int y = cell.Top; y < cell.Bottom; y++)
					{
						Color c = bitmap.GetPixel(x, y);
						red |= c.R > 200 && c.G < 100 && c.B < 100;
					}
				// after the blue keyword, not in its colour
				Assert.True(red);
			}
		}

		[Fact]
		public void AboutFormShowsTheLicenceStatusWithoutAKey()
		{
			// The licence is validated for the control's own type
			SyntaxEditor control = new SyntaxEditor();
			string status = null, title = null;
			// status and title are captured inside the callback and checked after Drive returns.
			Tests.Shared.FormDriver.Drive(control.ShowAboutForm, "LicenseForm", about =>
			{
				status = Tests.Shared.FormDriver.Find<Label>(about, "lblStatusMessage").Text;
				title = about.Text;
			});

			Assert.Equal("Quanenia SyntaxEditor for Windows Forms", title);
			// The expected text is read from the product's own resources rather than written out
			// here.
			Assert.Equal(QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources.GetString("LicenseEvaluationMessage"), status);
		}
	}
}
