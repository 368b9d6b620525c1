namespace DorreVik.WinForms.ImagXpress8
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// The ImagXpress component: it loads the imaging engine and holds its licensing.
	/// </summary>
	public class ImagXpress : Component
	{
		private Licensing _license;
		private bool disposed;

		/// <summary>
		/// Loads the engine.
		/// </summary>
		public ImagXpress()
		{
			// Each component loads the worker DLL here; the matching UnloadWorkerDll is in
			// Dispose.
			WorkerImports.LoadWorkerDllFromResource();
			_license = new Licensing();
		}

		/// <summary>
		/// The licensing of the engine: unlock codes, evaluation mode, edition and add-ons.
		/// </summary>
		[Browsable(false)]
		public Licensing License
		{
			get { return _license; }
		}

		/// <summary>
		/// Displays the About dialog box.
		/// </summary>
		public void AboutBox()
		{
			// Starts as null so the finally block disposes only a dialog that was actually
			// created.
			DorreVik.WinForms.Common.AboutBox box = null;
			try
			{
				box = new DorreVik.WinForms.Common.AboutBox();
				box.ShowDialog();
			}
			finally
			{
				if (box != null)
					box.Dispose();
			}
		}

		/// <summary>
		/// Releases the engine.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The flag makes the DLL unload at most once, however often Dispose runs; base.Dispose
			// still runs on every call.
			if (!disposed)
			{
				disposed = true;
				WorkerImports.UnloadWorkerDll();
			}
			base.Dispose(disposing);
		}
	}
}
