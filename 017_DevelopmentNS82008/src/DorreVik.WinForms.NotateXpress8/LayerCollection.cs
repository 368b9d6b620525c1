using System;
using System.Collections;
using System.IO;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The annotation layers of a NotateXpress component, in the worker's order. When the worker changes the set
	/// of layers by itself (loading, pasting) NotateXpress rebuilds this collection from the worker.
	/// </summary>
	public class LayerCollection : IEnumerable
	{
		internal int NotateId = 0;
		private NotateXpress lclParent;
		private ArrayList lclLayers = new ArrayList();

		internal void SetNotateID(int NXID)
		{
			NotateId = NXID;
			foreach (Layer layer in lclLayers)
			{
				layer.SetNotateID(NXID);
			}
		}

		internal void ClearNotateID()
		{
			NotateId = 0;
			foreach (Layer layer in lclLayers)
			{
				layer.ClearNotateID();
			}
		}

		internal void ClearLayerID()
		{
			foreach (Layer layer in lclLayers)
			{
				layer.ClearLayerID();
			}
		}

		internal void SetParent(NotateXpress parent)
		{
			lclParent = parent;
		}

		internal NotateXpress Parent
		{
			get { return lclParent; }
		}

		internal void ClearInternal()
		{
			lclLayers.Clear();
		}

		internal void AddInternal(Layer layer)
		{
			layer.SetCollection(this);
			lclLayers.Add(layer);
		}

		internal void RemoveInternal(Layer layer)
		{
			lclLayers.Remove(layer);
		}

		internal Layer FindLayerID(int layerId)
		{
			foreach (Layer layer in lclLayers)
			{
				if (layer.LayerID == layerId)
				{
					return layer;
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the number of layers
		/// </summary>
		public int Count
		{
			get { return lclLayers.Count; }
		}

		/// <summary>
		/// Gets the layer at an index
		/// </summary>
		public Layer this[int index]
		{
			get { return (Layer)lclLayers[index]; }
		}

		/// <summary>
		/// Gets the index of a layer, -1 when it is not in the collection
		/// </summary>
		public int IndexOf(Layer layer)
		{
			return lclLayers.IndexOf(layer);
		}

		public IEnumerator GetEnumerator()
		{
			return lclLayers.GetEnumerator();
		}

		/// <summary>
		/// Gets the current layer, the one that new annotations go to
		/// </summary>
		public Layer Selected()
		{
			int layerId = 0;
			int nRet = WorkerImports.WrkrGetCurrentLayer(NotateId, out layerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return FindLayerID(layerId);
		}

		/// <summary>
		/// Creates a layer for the layer object given, with the settings made on it so far; the new layer
		/// becomes the current one
		/// </summary>
		public void Add(Layer layer)
		{
			int layerId;
			int nRet = WorkerImports.WrkrCreateLayer(NotateId, out layerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			// the layer object given takes the place of the one made when the worker announced the layer
			Layer announced = FindLayerID(layerId);
			if (null != announced)
			{
				RemoveInternal(announced);
			}

			layer.SetNotateID(NotateId);
			layer.SetLayerID(layerId);
			AddInternal(layer);
			layer.SetLayer();
			layer.SetParent();
			lclParent.OnCurrentLayerChange(NotateId, layerId);
		}

		/// <summary>
		/// Deletes a layer and its annotations
		/// </summary>
		public void Remove(Layer layer)
		{
			int nRet = WorkerImports.WrkrDeleteLayer(NotateId, layer.LayerID);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			RemoveInternal(layer);
			layer.ClearNotateID();
			layer.ClearLayerID();
		}

		/// <summary>
		/// Gets whether a layer was copied (Layer.Copy) that Paste can add
		/// </summary>
		public bool IsPasteAvailable
		{
			get
			{
				bool bAvailable;
				int nRet = WorkerImports.WrkrIsLayerPasteAvailable(NotateId, out bAvailable);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}

				return bAvailable;
			}
		}

		/// <summary>
		/// Adds a copy of the layer last copied with Layer.Copy and returns it
		/// </summary>
		public Layer Paste()
		{
			int layerId;
			int nRet = WorkerImports.WrkrPasteLayer(NotateId, out layerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return FindLayerID(layerId);
		}

		/// <summary>
		/// Saves the annotations of all layers to a file
		/// </summary>
		public void SaveToFile(string fileName, SaveOptions saveOptions)
		{
			SetOptions(saveOptions.AnnType, saveOptions.PreserveWangLayers);

			if (!saveOptions.AllLayers)
			{
				ErrorHandler.HandleNotateError(NotateXpressResult.Error_FileOneLayer);
			}

			int nRet = WorkerImports.WrkrStoreAnnotation(NotateId, fileName);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Loads the annotations of a file; its layers take the place of all layers
		/// </summary>
		public void FromFile(string fileName, LoadOptions loadOptions)
		{
			SetOptions(loadOptions);

			if (!loadOptions.AllLayers)
			{
				ErrorHandler.HandleNotateError(NotateXpressResult.Error_FileOneLayer);
			}

			int nRet = WorkerImports.WrkrRetrieveAnnotation(NotateId, fileName);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Saves the annotations of all layers, or of SaveOptions.SaveLayer alone, to a byte array
		/// </summary>
		public byte[] SaveToByteArray(SaveOptions saveOptions)
		{
			SetOptions(saveOptions.AnnType, saveOptions.PreserveWangLayers);

			int nRet;

			if (saveOptions.AllLayers)
			{
				// through a file: the worker's stream calls pass a VARIANT, which Mono does not marshal
				string fileName = Path.GetTempFileName();
				try
				{
					nRet = WorkerImports.WrkrStoreAnnotation(NotateId, fileName);
					if (0 != nRet)
					{
						ErrorHandler.HandleNotateError(nRet);
					}

					return File.ReadAllBytes(fileName);
				}
				finally
				{
					File.Delete(fileName);
				}
			}

			object data;
			nRet = WorkerImports.WrkrSaveLayerStream(NotateId, saveOptions.SaveLayer.LayerID, out data);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return (byte[])data;
		}

		/// <summary>
		/// Loads the annotations of a byte array: all its layers take the place of all layers, or with
		/// LoadOptions.AllLayers false the one layer it holds is added
		/// </summary>
		public void FromByteArray(byte[] data, LoadOptions loadOptions)
		{
			SetOptions(loadOptions);

			int nRet;

			if (loadOptions.AllLayers)
			{
				string fileName = Path.GetTempFileName();
				try
				{
					File.WriteAllBytes(fileName, data);
					nRet = WorkerImports.WrkrRetrieveAnnotation(NotateId, fileName);
					if (0 != nRet)
					{
						ErrorHandler.HandleNotateError(nRet);
					}
				}
				finally
				{
					File.Delete(fileName);
				}

				return;
			}

			int layerId;
			object stream = data;
			nRet = WorkerImports.WrkrLoadLayerStream(NotateId, out layerId, ref stream);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		private void SetOptions(LoadOptions loadOptions)
		{
			SetOptions(loadOptions.AnnType, loadOptions.PreserveWangLayers);

			int nRet = WorkerImports.WrkrSetDefaultAttribute(NotateId, (int)NotateTrait.UnicodeMode, HelperNX.Bool2Int32(loadOptions.UnicodeMode));
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		private void SetOptions(AnnotationType annotationType, bool preserveWangLayers)
		{
			int nRet = WorkerImports.WrkrSetTIFFAnnotationType(NotateId, (int)annotationType);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			nRet = WorkerImports.WrkrSetPreserveWangLayers(NotateId, preserveWangLayers);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}
	}
}
