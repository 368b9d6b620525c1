/*
 * Tests of the FDLTest program with its window shown. One test opens a form definition with its
 * image and checks the recognized fields, then reads the result text and image of one field's
 * detail dialog. The other picks a classifier folder in Options and checks that a new window shows
 * it. Each answer is queued with Dialogs.Answer before Dialogs.Click opens the dialog. Values read
 * inside an answer are kept in locals and asserted once the window is disposed.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorreVik.Applications.FDLTest;
using DorreVik.WinForms.ImagXpress7;
using Xunit;

namespace Tests.FormTools
{
	public class FDLTestTests : SettingsFolder
	{
		[Fact]
		public void FieldsAreRecognizedOnTheImageAndTheDetailOfOneShowsItsPixelsAndResults()
		{
			string text = null;
			int width = 0, height = 0, bits = 0;
			using (FormMain main = new FormMain())
			{
				// as AppMain.Main does with two arguments
				main.OpenFdlFile(Path.GetFullPath(Path.Combine(Dialogs.Data, "form.fdl")), Path.GetFullPath(Path.Combine(Dialogs.Data, "form.tif")));
				main.Show();
				ListView fields = Dialogs.Find<ListView>(main, "listViewFields");
				Assert.Equal(new[] { "Name|20, 10, 120 x 20|256|Filled", "Date|20, 40, 80 x 20|0|Blank", "Signature|20, 70, 120 x 20|208|Filled" },
					Dialogs.Rows(fields));

				// Detail... acts on the selected row, so selecting the third row makes the detail
				// dialog show Signature.
				fields.Items[2].Selected = true;
				Dialogs.Answer("Field Detail", detail =>
				{
					text = Dialogs.Find<RichTextBox>(detail, "richTextBoxResults").Text;
					PICImagXpress image = Dialogs.Find<PICImagXpress>(detail, "picImagXpress");
					width = image.IWidth;
					height = image.IHeight;
					bits = image.IBPP;
					Dialogs.Find<Button>(detail, "buttonClose").PerformClick();
				});
				Dialogs.Click(main, "Field", "Detail...");
			}

			// 2400 is 120 x 20, the pixel count of the field's rectangle, which is also the size
			// of the image the dialog shows.
			Assert.Equal("Field: Signature\nRectangle: 20, 70, 120 x 20\nBlack pixels: 208 of 2400\nResult: Filled\n", text);
			Assert.Equal(new[] { 120, 20, 1 }, new[] { width, height, bits });
		}

		[Fact]
		public void ClassifierFolderChosenInTheOptionsIsKeptForTheNextStart()
		{
			using (FormMain main = new FormMain())
			{
				main.Show();
				Dialogs.Answer("Options", options =>
				{
					// the "..." button of the selected property, DefaultClassifierPath
					Button browse = Dialogs.Descendants(options).OfType<Button>().Single(button => button.Visible);
					// The folder answer is queued inside the Options answer, before the browse
					// click, because that click returns only once the folder dialog is closed.
					Dialogs.PickFolder(Dir);
					browse.PerformClick();
					options.Close();
				});
				Dialogs.Click(main, "Tools", "Options...");
				main.Close();
			}

			object value = null;
			using (FormMain next = new FormMain())
			{
				next.Show();
				Dialogs.Answer("Options", options =>
				{
					GridItem item = Dialogs.Descendants(options).OfType<PropertyGrid>().Single().SelectedGridItem;
					value = item.Label + "=" + item.Value;
					options.Close();
				});
				Dialogs.Click(next, "Tools", "Options...");
			}
			Assert.Equal("DefaultClassifierPath=" + Dir, value);
		}
	}
}
