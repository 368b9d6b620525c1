/*
 * Mirrors one group's name, user long, user string and yoked flag in local fields, and owns the
 * collection of the group's elements. The Set and Clear methods copy the notate, layer and group
 * ids down to that collection as well. While NotateId is 0, the properties only read and write the
 * local fields. Once it is set, reads refresh each field from the worker and writes go to both the
 * field and the worker.
 */
namespace DorreVik.WinForms.NotateXpress8
{
	public class Group
	{
		//private members
		private GroupElementCollection lclGroupElements;
		/// <summary>
		/// Zero means not attached. Only this id is tested to choose between cache and worker
		/// calls; LayerId and GroupId are never checked.
		/// </summary>
		internal int NotateId=0;
		internal int LayerId=0;
		internal int GroupId=0;

		// local members to cache the values so they can be used to setup a new object
		private int lclUserLong = 0;
		private string lclName = "";
		private string lclUserString = "";
		private bool lclYoked = false;


		public Group()
		{
			// The collection is created here, so GroupElements is never null.
			lclGroupElements = new GroupElementCollection();
		}

		// internal members to set the IDs associated with this object
		internal void SetNotateID(int NXID)
		{
			// The field is set first and then forwarded, so the group and its element collection
			// carry the same id.
			NotateId= NXID;
			this.GroupElements.SetNotateID(NXID);
		}

		internal void ClearNotateID()
		{
			// Setting NotateId to 0 returns every property to cache-only mode, with the last
			// values read or written kept in the fields.
			NotateId= 0;
			this.GroupElements.ClearNotateID();
		}


		internal void SetLayerID(int LID)
		{
			LayerId = LID;
			this.GroupElements.SetLayerID(LID);
		}

		internal void ClearLayerID()
		{
			LayerId = 0;
			this.GroupElements.ClearLayerID();
		}

		internal void SetGroupID(int GID)
		{
			GroupId = GID;
			this.GroupElements.SetGroupID(GID);
			
		}

		internal void ClearGroupID()
		{
			GroupId = 0;
			this.GroupElements.ClearGroupID();
		}

		public GroupElementCollection GroupElements
		{
			get{return lclGroupElements;}
		}
		
		public string Name
		{
			get
			{
				if (NotateId != 0)
				{
					// The out argument writes straight into lclName, so the cache holds what the
					// worker returned before the status is checked.
					int xx = WorkerImports.WrkrGrpGetName(NotateId, LayerId, GroupId, out lclName);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclName;
			}
			set
			{
				lclName = value;

				// The cache is updated before this call, so the new value is kept locally whether
				// or not the worker call succeeds.
				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpSetName(NotateId, LayerId, GroupId, value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}

		public int UserLong
		{
			get
			{
				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpGetUserLong(NotateId, LayerId, GroupId, out lclUserLong);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
				
				return lclUserLong;
			}
			set
			{
				
				lclUserLong = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpSetUserLong(NotateId, LayerId, GroupId, value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public string UserString
		{
			get
			{
				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpGetUserString(NotateId, LayerId, GroupId, out lclUserString);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclUserString;
			}
			set
			{
				lclUserString = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpSetUserString(NotateId, LayerId, GroupId, value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}


		public bool Yoked
		{
			get
			{
				if (NotateId != 0)
				{
					// As with Name, the out argument replaces lclYoked directly with the worker's
					// value.
					int xx = WorkerImports.WrkrGrpGetYoked(NotateId, LayerId, GroupId, out lclYoked);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}

				return lclYoked;
			}
			set
			{
				
				lclYoked = value;

				if (NotateId != 0)
				{
					int xx = WorkerImports.WrkrGrpSetYoked(NotateId, LayerId, GroupId, value);
					if(xx != 0) {ErrorHandler.HandleNotateError(xx);}
				}
			}
		}
	}
}
