/*
 * Exercises the editor's design-time support: a designer verb that opens a license form,
 * property-grid type editors for a collection and for the document text, and a highlighting style
 * edited in a grid and drawn by a preview control. Grid rows are found by their labels. Their type
 * editors are called directly with an EditorService whose callbacks act on the dialog or drop-down
 * as a user would.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuaneniaSoftware.SyntaxEditor;
using Tests.Shared;
using Xunit;

namespace Tests.SyntaxEditorPrinting
{
	public class DesignTests
	{
		/// <summary>What a property grid hands its type editors: the dialog and drop-down service, here acting as the user.</summary>
		private class EditorService : IServiceProvider, IWindowsFormsEditorService
		{
			/// <summary>
			/// Runs on the dialog while the driver shows it. DropDown must be set for any editor
			/// that opens a drop-down, or DropDownControl throws a NullReferenceException.
			/// </summary>
			public Action<Form> Dialog;
			public Action<Control> DropDown;

			public object GetService(Type type)
			{
				// Only the editor service is offered; any other request gets null.
				return (type == typeof(IWindowsFormsEditorService) ? this : null);
			}

			public void DropDownControl(Control control)
			{
				DropDown(control);
			}

			/// <summary>
			/// The drop-down is never really shown, because DropDownControl only runs the callback,
			/// so there is nothing to close.
			/// </summary>
			public void CloseDropDown()
			{
			}

			public DialogResult ShowDialog(Form form)
			{
				DialogResult result = DialogResult.None;
				// The form is given the name that is passed to the driver.
				form.Name = "TypeEditorDialog";
				// result is set inside the lambda, so it holds the dialog's result once the driver
				// returns.
				FormDriver.Drive(() => result = form.ShowDialog(), form.Name, Dialog);
				return result;
			}
		}

		/// <summary>
		/// Searches depth-first by label, going down only into category rows, and returns null when
		/// nothing matches.
		/// </summary>
		private static GridItem Find(GridItem parent, string label)
		{
			foreach (GridItem item in parent.GridItems)
			{
				if (item.Label == label)
					return item;
				GridItem found = (item.GridItemType == GridItemType.Category ? Find(item, label) : null);
				if (found != null)
					return found;
			}
			return null;
		}

		private static GridItem Item(PropertyGrid grid, params string[] path)
		{
			GridItem item = grid.SelectedGridItem;
			// Climbing to the root lets a path start from the top, whatever row is selected.
			while (item.Parent != null)
				item = item.Parent;
			foreach (string label in path)
				item = Find(item, label);
			return item;
		}

		private static string Text(GridItem item)
		{
			// The row's own converter gives the text the grid shows, such as "(None)".
			return item.PropertyDescriptor.Converter.ConvertToString(item.Value);
		}

		private static object Edit(GridItem item, EditorService service)
		{
			// The grid row serves as the ITypeDescriptorContext the editor receives. EditValue
			// only returns the new value, so storing it is up to the caller.
			UITypeEditor editor = (UITypeEditor)item.PropertyDescriptor.GetEditor(typeof(UITypeEditor));
			return editor.EditValue((ITypeDescriptorContext)item, service, item.Value);
		}

		private static void Click(Control parent, string text)
		{
			// Walks the whole control tree. The "&" is stripped, so "&Add" matches "Add", and
			// every matching button is clicked.
			foreach (Control control in parent.Controls)
			{
				if ((control is Button) && (control.Text.Replace("&", "") == text))
					((Button)control).PerformClick();
				else
					Click(control, text);
			}
		}

		[Fact]
		public void AboutVerbOfTheDesignerOpensTheLicenseForm()
		{
			DesignSurface surface = new DesignSurface();
			// A root Form has to be loaded before the host can create the editor component
			// together with its designer and verbs.
			surface.BeginLoad(typeof(Form));
			IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			SyntaxEditor editor = (SyntaxEditor)host.CreateComponent(typeof(SyntaxEditor));
			DesignerVerb about = null;
			foreach (DesignerVerb verb in host.GetDesigner(editor).Verbs)
				if (verb.Text == "About")
					about = verb;

			string title = null, status = null, component = null;
			FormDriver.Drive(() => about.Invoke(), "LicenseForm", form =>
			{
				title = form.Text;
				status = FormDriver.Find<Label>(form, "lblStatusMessage").Text;
				component = FormDriver.Find<ListView>(form, "lvComponents").Items[0].Text;
			});
			((Form)host.RootComponent).Dispose();
			surface.Dispose();

			Assert.Equal("Quanenia SyntaxEditor for Windows Forms", title);
			Assert.Equal(QuaneniaSoftware.Products.Shared.AssemblyInfo.Instance.Resources.GetString("LicenseEvaluationMessage"), status);
			Assert.Equal("QuaneniaSoftware.SyntaxEditor.SyntaxEditor", component);
		}

		[Fact]
		public void PropertyGridEditsColumnGuidesAndTheDocumentTextThroughTheirEditors()
		{
			using (Form form = new Form())
			{
				SyntaxEditor editor = new SyntaxEditor();
				editor.Document.Text = "int x;";
				PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };
				form.Controls.Add(grid);
				form.Show();
				// The editor is never added to the form, so it is disposed here, together with the
				// form.
				form.Disposed += delegate { editor.Dispose(); };
				grid.SelectedObject = editor;
				Assert.Equal("(None)", Text(Item(grid, "ColumnGuides")));

				// "..." of ColumnGuides: the collection editor, where Add is clicked twice, then OK
				Edit(Item(grid, "ColumnGuides"), new EditorService { Dialog = dialog => { Click(dialog, "Add"); Click(dialog, "Add"); Click(dialog, "OK"); } });
				// the drop-down of Document > Text: a multiline text box, in which the user types two lines
				GridItem text = Item(grid, "Document", "Text");
				// EditValue returns the text typed into the drop-down, and SetValue stores it in
				// the document. Without a trailing newline, that text makes two lines.
				text.PropertyDescriptor.SetValue(editor.Document, Edit(text, new EditorService { DropDown = box => box.Text = "void f();\nint y;" }));
				grid.Refresh();

				Assert.Equal(2, editor.ColumnGuides.Count);
				Assert.Equal("(2 Column Guides)", Text(Item(grid, "ColumnGuides")));
				Assert.Equal(2, editor.Document.Lines.Count);
				Assert.Equal("int y;", editor.Document.Lines[1].Text);
			}
		}

		[Fact]
		public void PropertyGridEditsAHighlightingStyleThatTheTextStylePreviewShows()
		{
			// The keyword style comes from the C language definition that EditorWithCode loads.
			SyntaxEditor editor = PrintingTests.EditorWithCode(1);
			HighlightingStyle keyword = editor.Document.Language.HighlightingStyles["KeywordStyle"];
			using (Form form = new Form())
			{
				PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Left };
				TextStylePreview preview = new TextStylePreview { Dock = DockStyle.Fill, HighlightingStyle = keyword };
				grid.PropertyValueChanged += delegate { preview.Invalidate(); };
				form.Controls.Add(preview);
				form.Controls.Add(grid);
				form.Show();
				grid.SelectedObject = keyword;
				// Baseline: before the edit, the preview draws no red.
				int redBefore = RedPixels(preview);

				// Typed into the grid's rows: the converters turn the text into the values
				foreach (string[] entry in new string[][] { new string[] { "ForeColor", "Red" }, new string[] { "Bold", "True" } })
				{
					GridItem item = Item(grid, entry[0]);
					// The converters turn "Red" into a Color and "True" into a bool, as typing
					// into the row would.
					item.PropertyDescriptor.SetValue(keyword, item.PropertyDescriptor.Converter.ConvertFromString(entry[1]));
				}
				grid.Refresh();

				Assert.Equal(0, redBefore);
				Assert.True(RedPixels(preview) > 20);
				Assert.Equal("Red", Text(Item(grid, "ForeColor")));
				// Setting Bold counts as a font change.
				Assert.True(keyword.HasFontChange);
			}
			editor.Dispose();
		}

		/// <summary>
		/// Draws the control into a bitmap and counts strongly red pixels, meaning R above 150 with
		/// G and B below 100: (200, 40, 40) counts and (200, 120, 120) does not.
		/// </summary>
		private static int RedPixels(Control control)
		{
			int count = 0;
			using (Bitmap image = new Bitmap(control.Width, control.Height))
			{
				control.DrawToBitmap(image, new Rectangle(Point.Empty, control.Size));
				for (int y = 0; y < image.Height; y++)
					for (int x = 0; x < image.Width; x++)
					{
						Color c = image.GetPixel(x, y);
						if ((c.R > 150) && (c.G < 100) && (c.B < 100))
							count++;
					}
			}
			return count;
		}
	}
}
