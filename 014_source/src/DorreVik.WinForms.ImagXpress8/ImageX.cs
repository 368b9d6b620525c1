namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Represents the method that handles the ImageX.ImageStatusEvent.
	/// </summary>
	public delegate void ImageStatusEventHandler(object sender, ImageStatusEventArgs e);

	/// <summary>
	/// One image: loaded from a file page or a Bitmap, saved to a file, turned into a Bitmap, with its tags.
	/// Show it by setting ImageXView.Image.
	/// </summary>
	/// <example>
	/// <code>
	/// ImageX image = ImageX.FromFile(@"C:\data\sweep.tif", 2, new LoadOptions());
	/// imageXView1.Image = image;
	/// </code>
	/// </example>
	public class ImageX : IDisposable
	{
		/// <summary>
		/// Handle of the image inside the worker; it becomes 0 after Dispose. ImageXView reads it
		/// directly to show the image.
		/// </summary>
		internal int _imageId;
		private ImageXView _currentView;
		private bool disposed;

		/// <summary>
		/// Raised when the status of the image changes (it has been saved).
		/// </summary>
		public event ImageStatusEventHandler ImageStatusEvent;

		/// <summary>
		/// The static constructor loads the worker DLL before the first static call, such as
		/// FromFile or QueryFile, or the first instance is created.
		/// </summary>
		static ImageX()
		{
			WorkerImports.LoadWorkerDllFromResource();
		}

		/// <summary>
		/// Creates an empty image.
		/// </summary>
		public ImageX()
		{
			// There is no file name to report here, so a failure goes to ErrorHandler with an
			// empty message.
			Check(WorkerImports.IX_CreateImage(out _imageId), string.Empty);
		}

		/// <summary>
		/// Wraps an id the worker has already allocated; this instance takes ownership and frees it
		/// in Dispose.
		/// </summary>
		private ImageX(int imageId)
		{
			_imageId = imageId;
		}

		/// <summary>
		/// Frees the image.
		/// </summary>
		~ImageX()
		{
			// The finalizer frees the worker image as well, so an ImageX that is never disposed
			// still releases it.
			Dispose(false);
		}

		/// <summary>
		/// Frees the image.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Frees the image; a view that shows it shows nothing afterwards.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			// The guard makes the free run only once. The id is set to 0 so that a view which
			// reads _imageId afterwards gets 0.
			if (!disposed)
			{
				disposed = true;
				WorkerImports.IX_FreeImage(_imageId);
				_imageId = 0;
			}
		}

		// the view that shows the image
		internal ImageXView CurrentView
		{
			get { return _currentView; }
			set { _currentView = value; }
		}

		/// <summary>
		/// Any result other than Ok is handed to ErrorHandler along with the ImageX type and the
		/// file name or message.
		/// </summary>
		private static void Check(Result result, string message)
		{
			if (result != Result.Ok)
				ErrorHandler.HandleError(typeof(ImageX), result, message);
		}

		/// <summary>
		/// Loads the first page of an image file.
		/// </summary>
		public static ImageX FromFile(string fileName)
		{
			// Page numbers start at 1, so this overload loads the first page with default load
			// options.
			return FromFile(fileName, 1, new LoadOptions());
		}

		/// <summary>
		/// Loads the first page of an image file with load options.
		/// </summary>
		public static ImageX FromFile(string fileName, LoadOptions loadOptions)
		{
			return FromFile(fileName, 1, loadOptions);
		}

		/// <summary>
		/// Loads a page (from 1) of an image file with load options.
		/// </summary>
		public static ImageX FromFile(string fileName, int pageNumber, LoadOptions loadOptions)
		{
			int imageId;
			// loadOptions._data is passed by ref, so the worker can write back into the caller's
			// LoadOptions.
			Check(WorkerImports.IX_LoadFile(fileName, pageNumber, ref loadOptions._data, out imageId), fileName);
			return new ImageX(imageId);
		}

		/// <summary>
		/// Creates an image from a copy of a Bitmap.
		/// </summary>
		public static ImageX FromBitmap(Bitmap bitmap)
		{
			int imageId;
			Check(WorkerImports.IX_LoadBitmap(bitmap, out imageId), string.Empty);
			return new ImageX(imageId);
		}

		/// <summary>
		/// Counts the pages of an image file.
		/// </summary>
		public static int NumPages(string fileName)
		{
			int pages;
			Check(WorkerImports.IX_NumPages(fileName, out pages), fileName);
			return pages;
		}

		/// <summary>
		/// Tells the size, depth, format, compression and resolution of the first page of an image file.
		/// </summary>
		public static ImageXData QueryFile(string fileName)
		{
			return QueryFile(fileName, 1, new LoadOptions());
		}

		/// <summary>
		/// Tells the size, depth, format, compression and resolution of a page (from 1) of an image file; the
		/// load options say where the image begins in the file.
		/// </summary>
		public static ImageXData QueryFile(string fileName, int pageNumber, LoadOptions loadOptions)
		{
			ImageXDataStructure data;
			Check(WorkerImports.IX_QueryFile(fileName, pageNumber, ref loadOptions._data, out data), fileName);
			return new ImageXData(data);
		}

		/// <summary>
		/// Returns a copy of the image as a Bitmap, with its alpha channel (32 bits ARGB) or without it (24 bits RGB).
		/// </summary>
		public Bitmap ToBitmap(bool useAlphaChannel)
		{
			Bitmap bitmap;
			Check(WorkerImports.IX_GetBitmap(_imageId, useAlphaChannel, out bitmap), string.Empty);
			return bitmap;
		}

		/// <summary>
		/// Saves the image to a file in the format and with the options given; a TIFF with Tiff.MultiPage set is
		/// added as a page to the file if it exists.
		/// </summary>
		public void Save(string fileName, SaveOptions saveOptions)
		{
			// Every format option block is passed on every save, whatever format the SaveOptions
			// select.
			Check(WorkerImports.IX_SaveFile(_imageId, fileName, ref saveOptions._data, ref saveOptions.Tiff._data,
				ref saveOptions.Jpeg._data, ref saveOptions.Gif._data, ref saveOptions.Png._data), fileName);

			// This runs only after Check has returned for the save result, so it reports a
			// completed save.
			if (ImageStatusEvent != null)
			{
				ImageStatusEventInfo info = new ImageStatusEventInfo();
				info.operation = Operation.SaveImage;
				info.status = ImageStatus.Saved;
				ImageStatusEvent(this, new ImageStatusEventArgs(info));
			}
		}

		/// <summary>
		/// The TIFF and EXIF tags of the image; they are saved with it to TIFF files.
		/// </summary>
		public ImageXTagCollection Tags
		{
			// Each read asks the worker for the tags again. To change the tags, edit the
			// collection and assign it back through the setter.
			get
			{
				ImageXTagCollection tags;
				Check(WorkerImports.IX_GetTags(_imageId, out tags), string.Empty);
				return tags;
			}

			set
			{
				Check(WorkerImports.IX_SetTags(_imageId, value), string.Empty);
			}
		}
	}
}
