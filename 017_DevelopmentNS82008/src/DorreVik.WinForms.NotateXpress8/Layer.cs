using System;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// An annotation layer: its elements, groups, toolbar and properties. A new Layer keeps the settings made
	/// on it until it is added to NotateXpress.Layers.
	/// </summary>
	public class Layer
	{
		internal int NotateId = 0;
		internal int LayerId = 0;
		private LayerCollection lclParent;
		private ElementCollection lclElements;
		private GroupCollection lclGroups;
		private Toolbar lclToolbar;

		// cache, set on the worker's layer when the layer is added
		private string lclName;
		private string lclDescription;
		private string lclPassword;
		private bool lclVisible = true;
		private bool lclActive = true;

		/// <summary>
		/// Creates a layer to add to NotateXpress.Layers
		/// </summary>
		public Layer()
		{
			lclElements = new ElementCollection(this);
			lclGroups = new GroupCollection(this);
			lclToolbar = new Toolbar();
		}

		internal void SetNotateID(int NXID)
		{
			NotateId = NXID;
			lclToolbar.SetNotateID(NXID);
		}

		internal void ClearNotateID()
		{
			NotateId = 0;
			lclToolbar.ClearNotateID();
			foreach (Element element in lclElements)
			{
				element.ClearNotateID();
			}
			foreach (Group group in lclGroups)
			{
				group.ClearNotateID();
			}
		}

		internal void SetLayerID(int LID)
		{
			LayerId = LID;
			lclToolbar.SetLayerID(LID);
		}

		internal void ClearLayerID()
		{
			LayerId = 0;
			lclToolbar.ClearLayerID();
			foreach (Element element in lclElements)
			{
				element.ClearLayerID();
			}
			foreach (Group group in lclGroups)
			{
				group.ClearLayerID();
			}
		}

		internal void SetCollection(LayerCollection parent)
		{
			lclParent = parent;
		}

		internal LayerCollection Parent
		{
			get { return lclParent; }
		}

		/// <summary>
		/// Points the layer's elements and groups at the layer
		/// </summary>
		internal void SetParent()
		{
			foreach (Element element in lclElements)
			{
				element.SetNotateID(NotateId);
				element.SetLayerID(LayerId);
				element.SetParent(lclElements);
			}
			foreach (Group group in lclGroups)
			{
				group.SetNotateID(NotateId);
				group.SetLayerID(LayerId);
			}
		}

		/// <summary>
		/// Sets the settings made on the layer before it was added on the worker's layer
		/// </summary>
		internal void SetLayer()
		{
			if (null != lclName)
			{
				Name = lclName;
			}
			if (null != lclDescription)
			{
				Description = lclDescription;
			}
			if (null != lclPassword)
			{
				Password = lclPassword;
			}
			Visible = lclVisible;
			Active = lclActive;
			lclToolbar.SetToolbar();
		}

		internal int LayerID
		{
			get { return LayerId; }
		}

		/// <summary>
		/// Gets the annotations of the layer
		/// </summary>
		public ElementCollection Elements
		{
			get { return lclElements; }
		}

		/// <summary>
		/// Gets the groups of annotations of the layer
		/// </summary>
		public GroupCollection Groups
		{
			get { return lclGroups; }
		}

		/// <summary>
		/// Gets the toolbar of the layer
		/// </summary>
		public Toolbar Toolbar
		{
			get { return lclToolbar; }
		}

		/// <summary>
		/// Gets/sets the name of the layer
		/// </summary>
		public string Name
		{
			get { return GetString(NotateTrait.LayerName, lclName); }
			set { lclName = SetString(NotateTrait.LayerName, value); }
		}

		/// <summary>
		/// Gets/sets the description of the layer
		/// </summary>
		public string Description
		{
			get { return GetString(NotateTrait.Description, lclDescription); }
			set { lclDescription = SetString(NotateTrait.Description, value); }
		}

		/// <summary>
		/// Gets/sets whether the annotations of the layer are shown
		/// </summary>
		public bool Visible
		{
			get { return GetBool(NotateTrait.Visible, lclVisible); }
			set { lclVisible = SetBool(NotateTrait.Visible, value); }
		}

		/// <summary>
		/// Gets/sets whether the layer takes part in editing
		/// </summary>
		public bool Active
		{
			get { return GetBool(NotateTrait.Active, lclActive); }
			set { lclActive = SetBool(NotateTrait.Active, value); }
		}

		/// <summary>
		/// Gets/sets the password asked for (RequestLayerPassword) before the layer can be selected
		/// </summary>
		public string Password
		{
			get
			{
				if (NotateId != 0)
				{
					int nRet = WorkerImports.WrkrGetPassword(NotateId, LayerId, out lclPassword);
					if (0 != nRet)
					{
						ErrorHandler.HandleNotateError(nRet);
					}
				}

				return lclPassword;
			}
			set
			{
				lclPassword = value;
				if (NotateId != 0)
				{
					int nRet = WorkerImports.WrkrSetPassword(NotateId, LayerId, value);
					if (0 != nRet)
					{
						ErrorHandler.HandleNotateError(nRet);
					}
				}
			}
		}

		/// <summary>
		/// Makes the layer the current one
		/// </summary>
		public void Select()
		{
			int nRet = WorkerImports.WrkrSelectLayer(NotateId, LayerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Copies the layer with its annotations, for LayerCollection.Paste
		/// </summary>
		public void Copy()
		{
			int nRet = WorkerImports.WrkrCopyLayer(NotateId, LayerId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		private string GetString(NotateTrait attribute, string cached)
		{
			if (NotateId == 0)
			{
				return cached;
			}

			string value;
			int nRet = WorkerImports.WrkrGetLayerAttributeString(NotateId, LayerId, (int)attribute, out value);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return value;
		}

		private string SetString(NotateTrait attribute, string value)
		{
			if (NotateId != 0)
			{
				int nRet = WorkerImports.WrkrSetLayerAttributeString(NotateId, LayerId, (int)attribute, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}

			return value;
		}

		private bool GetBool(NotateTrait attribute, bool cached)
		{
			if (NotateId == 0)
			{
				return cached;
			}

			bool value;
			int nRet = WorkerImports.WrkrGetLayerAttributeBool(NotateId, LayerId, (int)attribute, out value);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			return value;
		}

		private bool SetBool(NotateTrait attribute, bool value)
		{
			if (NotateId != 0)
			{
				int nRet = WorkerImports.WrkrSetLayerAttributeBool(NotateId, LayerId, (int)attribute, value);
				if (0 != nRet)
				{
					ErrorHandler.HandleNotateError(nRet);
				}
			}

			return value;
		}
	}
}
