/*
 * Tests of FormsEditor's New Form Template dialog, opened from the File menu, with Dialogs
 * answering both that dialog and the image file dialog it opens. A 1-bit TIFF is accepted and its
 * type, size and bit depth are shown. OK then puts the name, the location and the image path in
 * the grid's first row. A 24-bit PNG written by the test is refused with a message box, so the
 * image box stays empty, and after Cancel the grid's image cell is empty too.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DorreVik.Applications.FormsEditor;
using DorreVik.Applications.FormsEditor.Controls;
using Xunit;

namespace Tests.FormTools
{
	public class FormsEditorTests : SettingsFolder
	{
		private const string NewTemplate = "Create New Form Template";
		private const string ImageDialog = "Select 1-Bpp Black and White Form Image";

		[Fact]
		public void TemplateOfAOneBitTiffIsEnteredInTheGrid()
		{
			string image = Path.GetFullPath(Path.Combine(Dialogs.Data, "form.tif"));
			string[] shown = null;
			using (FormMain main = new FormMain())
			{
				main.Show();
				Dialogs.Answer(NewTemplate, dialog =>
				{
					Dialogs.Find<TextBox>(dialog, "textBoxName").Text = "Invoice";
					Dialogs.Find<TextBox>(dialog, "textBoxLocation").Text = Dir;
					// This is queued before the Select click because that click returns only once
					// the file dialog has closed.
					Dialogs.PickFile(ImageDialog, image);
					Dialogs.Find<Button>(dialog, "buttonImageSelect").PerformClick();
					shown = new[] { "labelImageTypeValue", "labelDimensionsValue", "labelBitsPerPixelValue" }.Select(name => Dialogs.Find<Label>(dialog, name).Text).ToArray();
					Dialogs.Find<Button>(dialog, "buttonOK").PerformClick();
				});
				Dialogs.Click(main, "File", "New Form Template...");

				SimpleGrid grid = Dialogs.Find<SimpleGrid>(main, "simpleGrid");
				Assert.Equal(new[] { "Invoice", Dir, image }, new[] { grid.GetStringValue(0, 0), grid.GetStringValue(0, 1), grid.GetStringValue(0, 2) });
			}
			Assert.Equal(new[] { "TIFF: Tagged Image File Format (Uncompressed)", "160 x 100", "1" }, shown);
		}

		[Fact]
		public void TwentyFourBitPngIsRefusedWithTheDialogsMessage()
		{
			string image = Path.Combine(Dir, "color.png");
			// The image is written into the test's own folder, which SettingsFolder deletes in
			// Dispose.
			using (Bitmap bitmap = new Bitmap(40, 30, PixelFormat.Format24bppRgb))
				bitmap.Save(image, ImageFormat.Png);
			string message = null, chosen = null;
			using (FormMain main = new FormMain())
			{
				main.Show();
				Dialogs.Answer(NewTemplate, dialog =>
				{
					Dialogs.PickFile(ImageDialog, image);
					// Each answer waits for its own form: first the file dialog, then the message
					// box that the refusal opens while the Select click is still running.
					Dialogs.ReadMessage(text => message = text);
					Dialogs.Find<Button>(dialog, "buttonImageSelect").PerformClick();
					chosen = Dialogs.Find<TextBox>(dialog, "textBoxImageFile").Text;
					Dialogs.Find<Button>(dialog, "buttonCancel").PerformClick();
				});
				Dialogs.Click(main, "File", "New Form Template...");

				Assert.Equal("", Dialogs.Find<SimpleGrid>(main, "simpleGrid").GetStringValue(0, 2));
			}
			Assert.Equal("The file selected was not a 1-Bpp Black and White image file.", message);
			Assert.Equal("", chosen);
		}
	}
}
