using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DorreVik.WinForms.ImagXpress8;

namespace Examples
{
	/// <summary>
	/// ImagXpress 8: a window with an ImageXView showing a TIFF zoomed to fit.
	/// mono out/Examples.exe ImagXpress8 [file.tif [screenshot.png]]: without a file (or with "") it draws and saves
	/// a TIFF first; with a screenshot file it captures the window into that file and closes.
	/// </summary>
	public static class ImagXpress8
	{
		public static void Run(string[] args)
		{
			bool draw = args.Length == 0 || args[0].Length == 0;
			string file = draw ? Path.Combine(Path.GetTempPath(), "ImagXpress8.tif") : args[0];
			if (draw)
			{
				using (Bitmap drawing = new Bitmap(600, 400))
				{
					using (Graphics g = Graphics.FromImage(drawing))
					{
						g.Clear(Color.White);
						g.FillEllipse(Brushes.SteelBlue, 40, 40, 320, 320);
						g.FillRectangle(Brushes.Orange, 300, 120, 260, 200);
						g.DrawString("ImagXpress 8", new Font(FontFamily.GenericSansSerif, 36), Brushes.Black, 60, 170);
					}
					SaveOptions options = new SaveOptions();
					options.Tiff.Compression = Compression.Lzw;
					using (ImageX image = ImageX.FromBitmap(drawing))
						image.Save(file, options);
				}
			}

			Form form = new Form();
			form.Text = file;
			form.ClientSize = new Size(480, 360);
			ImageXView view = new ImageXView();
			view.Dock = DockStyle.Fill;
			view.AutoResize = AutoResizeType.BestFit;
			view.Image = ImageX.FromFile(file);
			form.Controls.Add(view);
			if (args.Length > 1)
			{
				form.Shown += delegate
				{
					ImageXView capture = new ImageXView();
					capture.Image = new ImageX();
					capture.CaptureWindow(form.Handle);
					capture.Image.Save(args[1], new SaveOptions());
					form.Close();
				};
			}
			Application.Run(form);
		}
	}
}
