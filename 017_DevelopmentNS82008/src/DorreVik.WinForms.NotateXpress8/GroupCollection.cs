using System;
using System.Collections;

namespace DorreVik.WinForms.NotateXpress8
{
	/// <summary>
	/// The groups of annotations of a layer
	/// </summary>
	public class GroupCollection : IEnumerable
	{
		private Layer lclParent;
		private ArrayList lclGroups = new ArrayList();

		internal GroupCollection(Layer parent)
		{
			lclParent = parent;
		}

		internal void AddInternal(Group group)
		{
			group.GroupElements.SetElements(lclParent.Elements);
			lclGroups.Add(group);
		}

		internal void RemoveInternal(Group group)
		{
			lclGroups.Remove(group);
		}

		internal Group FindGroupID(int groupId)
		{
			return Find(lclGroups, groupId);
		}

		private static Group Find(ArrayList groups, int groupId)
		{
			foreach (Group group in groups)
			{
				if (group.GroupId == groupId)
				{
					return group;
				}
			}

			return null;
		}

		/// <summary>
		/// Brings the collection in line with the worker's groups of the layer: the groups it holds keep their
		/// objects, the others get one
		/// </summary>
		internal void Reload(Layer layer)
		{
			ArrayList previous = lclGroups;
			lclGroups = new ArrayList();

			int groupId;
			int nRet = WorkerImports.WrkrGrpGetFirstGroupID(layer.NotateId, layer.LayerId, out groupId);
			while (0 == nRet && 0 != groupId)
			{
				Group group = Find(previous, groupId);
				if (null == group)
				{
					group = new Group();
					group.SetNotateID(layer.NotateId);
					group.SetLayerID(layer.LayerId);
					group.SetGroupID(groupId);
				}
				AddInternal(group);

				nRet = WorkerImports.WrkrGrpGetNextGroupID(layer.NotateId, layer.LayerId, out groupId);
			}

			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}
		}

		/// <summary>
		/// Gets the number of groups
		/// </summary>
		public int Count
		{
			get { return lclGroups.Count; }
		}

		/// <summary>
		/// Gets the group at an index
		/// </summary>
		public Group this[int index]
		{
			get { return (Group)lclGroups[index]; }
		}

		/// <summary>
		/// Gets the index of a group, -1 when it is not in the collection
		/// </summary>
		public int IndexOf(Group group)
		{
			return lclGroups.IndexOf(group);
		}

		public IEnumerator GetEnumerator()
		{
			return lclGroups.GetEnumerator();
		}

		/// <summary>
		/// Creates a group on the layer with the settings made on the group object so far
		/// </summary>
		public void Add(Group group)
		{
			string userString = group.UserString;
			bool yoked = group.Yoked;
			int groupId;

			int nRet = WorkerImports.WrkrGrpCreateGroup(lclParent.NotateId, lclParent.LayerId, group.Name, group.UserLong, out groupId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			// the group object takes the place of one made when the worker announced the group
			Group announced = FindGroupID(groupId);
			if (null != announced)
			{
				RemoveInternal(announced);
			}

			group.SetNotateID(lclParent.NotateId);
			group.SetLayerID(lclParent.LayerId);
			group.SetGroupID(groupId);
			AddInternal(group);
			group.UserString = userString;
			group.Yoked = yoked;
		}

		/// <summary>
		/// Dissolves a group; its elements stay on the layer
		/// </summary>
		public void Remove(Group group)
		{
			int nRet = WorkerImports.WrkrGrpDestroyGroup(lclParent.NotateId, lclParent.LayerId, group.GroupId);
			if (0 != nRet)
			{
				ErrorHandler.HandleNotateError(nRet);
			}

			RemoveInternal(group);
			group.ClearNotateID();
			group.ClearLayerID();
			group.ClearGroupID();
		}
	}
}
