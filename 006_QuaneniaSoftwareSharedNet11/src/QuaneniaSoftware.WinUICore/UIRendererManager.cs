using System;
using System.Collections;

namespace QuaneniaSoftware.WinUICore {

	/// <summary>
	/// Keeps one shared default renderer for each renderer type while controls use it.
	/// </summary>
	/// <remarks>
	/// A control that has no renderer of its own calls <see cref="IncrementUsageCount"/> with a factory, uses
	/// <see cref="GetRendererData"/> to reach the shared renderer, and calls <see cref="DecrementUsageCount"/> when it no
	/// longer needs it; the renderer is released with the last user.
	/// </remarks>
	public sealed class UIRendererManager {

		/// <summary>
		/// One table shared by every control, keyed by renderer Type. All three static members lock
		/// it, so the lookup, count change and add or remove for a type happen as one step.
		/// </summary>
		private static Hashtable rendererDataTable = new Hashtable();

		private UIRendererManager() {
		}

		/// <summary>
		/// Releases one use of the shared renderer of a renderer type.
		/// </summary>
		/// <param name="rendererType">The renderer type, usually an interface type.</param>
		public static void DecrementUsageCount(Type rendererType) {
			lock (rendererDataTable) {
				RendererData data = (RendererData)rendererDataTable[rendererType];
				// A decrement for a type with no entry is ignored, so an extra release does not
				// throw.
				if (data == null)
					return;
				data.usageCount--;
				if (data.usageCount <= 0) {
					// The entry leaves the table at zero, so the next IncrementUsageCount asks the
					// factory for a fresh renderer.
					rendererDataTable.Remove(rendererType);
					data.Release();
				}
			}
		}

		/// <summary>
		/// Returns the data of the shared renderer of a renderer type.
		/// </summary>
		/// <param name="rendererType">The renderer type, usually an interface type.</param>
		/// <returns>The <see cref="RendererData"/>, or <see langword="null"/> if no control uses the renderer type.</returns>
		public static RendererData GetRendererData(Type rendererType) {
			lock (rendererDataTable) {
				return (RendererData)rendererDataTable[rendererType];
			}
		}

		/// <summary>
		/// Registers one use of the shared renderer of a renderer type, creating the renderer with the factory on the first use.
		/// </summary>
		/// <param name="rendererType">The renderer type, usually an interface type.</param>
		/// <param name="factory">The <see cref="IUIRendererFactory"/> that creates the renderer.</param>
		public static void IncrementUsageCount(Type rendererType, IUIRendererFactory factory) {
			lock (rendererDataTable) {
				RendererData data = (RendererData)rendererDataTable[rendererType];
				if (data == null) {
					// The factory is used only on the first use of a type. Later callers share the
					// existing renderer, whatever factory they pass.
					data = new RendererData(factory.CreateRenderer());
					rendererDataTable[rendererType] = data;
				}
				data.usageCount++;
			}
		}

		/// <summary>
		/// Holds a shared renderer and relays its property changes to the controls that use it.
		/// </summary>
		public class RendererData {

			private IUIRenderer		renderer;
			internal int			usageCount;

			/// <summary>
			/// Occurs when a property of the shared renderer has changed.
			/// </summary>
			public event EventHandler RendererPropertyChanged;

			internal RendererData(IUIRenderer renderer) {
				this.renderer = renderer;
				if (this.renderer != null)
					this.renderer.PropertyChanged += new EventHandler(this.OnRendererPropertyChanged);
			}

			/// <summary>
			/// Gets the shared renderer.
			/// </summary>
			/// <value>The shared <see cref="IUIRenderer"/>.</value>
			public IUIRenderer Renderer {
				get {
					return this.renderer;
				}
			}

			private void OnRendererPropertyChanged(object sender, EventArgs e) {
				if (this.RendererPropertyChanged != null)
					this.RendererPropertyChanged(this, e);
			}

			internal void Release() {
				if (this.renderer == null)
					return;
				// Unhooking stops the released renderer from holding this data and its
				// subscribers.
				this.renderer.PropertyChanged -= new EventHandler(this.OnRendererPropertyChanged);
				if (this.renderer is IDisposable)
					((IDisposable)this.renderer).Dispose();
				this.renderer = null;
			}

		}

	}

}
