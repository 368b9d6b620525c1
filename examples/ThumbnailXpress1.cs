/*
 * Shows a folder's images and subfolders as thumbnails in a window, with the control's error
 * messages in a status label below. Run sets up the form, the control and its image filter. Show
 * then clears the control, fills it from a folder and puts the full path and item count in the
 * title. A double click on exactly one parent-folder or subfolder item calls Show with that item's
 * path, so the same control is refilled in place.
 */
using System;
using System.IO;
using System.Windows.Forms;
using DorreVik.WinForms.ThumbnailXpress1;

namespace Examples
{
	/// <summary>
	/// A window with a ThumbnailXpress that shows the images and subfolders of a folder; a double click on a folder
	/// opens it: Examples.exe ThumbnailXpress1 [folder [seconds until the window closes itself]]
	/// </summary>
	public static class ThumbnailXpress1
	{
		public static void Run(string[] args)
		{
			Form form = new Form();
			form.Width = 640;
			form.Height = 480;
			Label status = new Label();
			status.Dock = DockStyle.Bottom;
			ThumbnailXpress thumbnails = new ThumbnailXpress();
			thumbnails.Dock = DockStyle.Fill;
			form.Controls.Add(thumbnails);
			form.Controls.Add(status);

			Filter images = thumbnails.CreateFilter("images");
			images.FilenamePattern = "*.tif;*.tiff;*.png;*.jpg;*.jpeg;*.bmp;*.gif";
			images.IncludeParentDirectory = true;
			images.IncludeSubDirectory = true;
			thumbnails.Filters.Add(images);

			thumbnails.ErrorEvent += delegate(object sender, DorreVik.WinForms.ThumbnailXpress1.ErrorEventArgs e) { status.Text = e.Message; };
			thumbnails.DoubleClick += delegate
			{
				if (thumbnails.SelectedItems.Count != 1)
					return;
				ThumbnailItem item = thumbnails.SelectedItems[0];
				if (item.Type == ThumbnailType.ParentDirectory || item.Type == ThumbnailType.SubDirectory)
					Show(form, thumbnails, item.Filename);
			};
			Show(form, thumbnails, args.Length > 0 ? args[0] : Directory.GetCurrentDirectory());

			if (args.Length > 1)
			{
				Timer timer = new Timer();
				// Turns seconds into milliseconds, so "2.5" gives 2500; double.Parse reads the
				// text in the current culture.
				timer.Interval = (int)(double.Parse(args[1]) * 1000);
				timer.Tick += delegate { form.Close(); };
				timer.Start();
			}
			Application.Run(form);
		}

		private static void Show(Form form, ThumbnailXpress thumbnails, string folder)
		{
			thumbnails.Items.Clear();
			thumbnails.Items.AddItemsFromDirectory(folder);
			form.Text = Path.GetFullPath(folder) + " - " + thumbnails.Items.Count + " items";
		}
	}
}
