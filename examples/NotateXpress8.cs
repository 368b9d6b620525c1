using System;
using System.Drawing;
using System.Windows.Forms;
using DorreVik.WinForms.NotateXpress8;

namespace Examples
{
	/// <summary>
	/// Annotates an image window: a NotateXpress layer with a rectangle and a text, saved to a file and loaded into
	/// a new layer set: Examples.exe NotateXpress8 &lt;annotation file&gt; (needs a display: xvfb-run)
	/// </summary>
	public static class NotateXpress8
	{
		public static void Run(string[] args)
		{
			using (Form window = new Form())
			using (PictureBox image = new PictureBox())
			using (NotateXpress notate = new NotateXpress())
			using (NotateXpress restored = new NotateXpress())
			{
				image.Dock = DockStyle.Fill;
				image.Image = new Bitmap(320, 200);
				window.Controls.Add(image);
				window.Show();
				notate.ClientWindow = image.Handle;

				Layer layer = new Layer();
				layer.Name = "Review";
				notate.Layers.Add(layer);
				RectangleTool rectangle = new RectangleTool();
				rectangle.BoundingRectangle = new Rectangle(20, 20, 120, 60);
				rectangle.PenColor = Color.Red;
				layer.Elements.Add(rectangle);
				TextTool text = new TextTool();
				text.BoundingRectangle = new Rectangle(20, 100, 200, 30);
				text.Text = "Check this total";
				layer.Elements.Add(text);
				notate.Layers.SaveToFile(args[0], new SaveOptions());
				Console.WriteLine("saved " + layer.Elements.Count + " annotations to " + args[0]);

				restored.ClientWindow = image.Handle;
				restored.Layers.FromFile(args[0], new LoadOptions());
				foreach (Layer loaded in restored.Layers)
				{
					foreach (Element element in loaded.Elements)
					{
						TextTool loadedText = element as TextTool;
						Console.WriteLine("loaded " + loaded.Name + ": " + element.GetType().Name + " " + element.BoundingRectangle
							+ (null != loadedText ? " \"" + loadedText.Text + "\"" : ""));
					}
				}
			}
		}
	}
}
