using System;

namespace QuaneniaSoftware.ComponentModel {

	/// <summary>
	/// Represents the base class for an object that holds resources and must be disposed.
	/// </summary>
	public abstract class DisposableObject : IDisposable {

		private bool isDisposed;

		/// <summary>
		/// Initializes a new instance of the <see cref="DisposableObject"/> class.
		/// </summary>
		protected DisposableObject() {
		}

		/// <summary>
		/// Releases the resources of the object when it is finalized.
		/// </summary>
		~DisposableObject() {
			// The finalizer passes false, so overrides must release only unmanaged resources here,
			// because managed fields may already be finalized.
			this.Dispose(false);
		}

		/// <summary>
		/// Releases all resources used by the object.
		/// </summary>
		public void Dispose() {
			this.Dispose(true);
			// Dispose does not guard against repeats, so each call runs Dispose(true) again.
			// Overrides should check IsDisposed.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Releases the unmanaged resources used by the object and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing) {
			// Overrides must call the base method, or IsDisposed stays false.
			this.isDisposed = true;
		}

		/// <summary>
		/// Gets whether the object has been disposed.
		/// </summary>
		/// <value><c>true</c> if <see cref="Dispose()"/> has been called; otherwise, <c>false</c>.</value>
		protected bool IsDisposed {
			get {
				return this.isDisposed;
			}
		}

	}

}
