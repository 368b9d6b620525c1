namespace QuaneniaSoftware.SyntaxEditor
{

	using System;
	using System.Collections;

	/// <summary>
	/// Represents a group (the whole match, or a capture) of a find operation.
	/// </summary>
	public class FindReplaceGroup
	{

		// Member variables
		private string _name;
		private int    _offset;
		private int    _length;
		private string _text;

		/// <summary>
		/// Initializes a new instance of the <c>FindReplaceGroup</c> class.
		/// </summary>
		/// <param name="name">The name of the group: empty for the whole match, else the capture number.</param>
		/// <param name="offset">The offset of the group.</param>
		/// <param name="length">The length of the group.</param>
		/// <param name="text">The text of the group.</param>
		public FindReplaceGroup(string name, int offset, int length, string text)
		{
			_name = name;
			_offset = offset;
			_length = length;
			_text = text;
		}

		/// <summary>Gets the length of the group.</summary>
		public int Length {get {return _length;}}

		/// <summary>Gets the name of the group.</summary>
		public string Name {get {return _name;}}

		/// <summary>Gets the offset of the group.</summary>
		public int Offset {get {return _offset;}}

		/// <summary>Gets the text of the group.</summary>
		public string Text {get {return _text;}}

	}

	/// <summary>
	/// Represents the groups of a find operation.
	/// </summary>
	public class FindReplaceGroupCollection : ReadOnlyCollectionBase
	{

		/// <summary>
		/// Adds a group.
		/// </summary>
		/// <param name="group">The <see cref="FindReplaceGroup"/> to add.</param>
		/// <returns>The index of the group.</returns>
		internal int Add(FindReplaceGroup group)
		{
			// Add is internal, so outside code can only read. Groups keep the order in which they
			// were added, and duplicate names are not rejected.
			return this.InnerList.Add(group);
		}

		/// <summary>
		/// Gets the group at the specified index.
		/// </summary>
		public FindReplaceGroup this[int index] {get {return (FindReplaceGroup)this.InnerList[index];}}

		/// <summary>
		/// Gets the group with the specified name, or <c>null</c>.
		/// </summary>
		public FindReplaceGroup this[string name]
		{
			get
			{
				// A linear search that returns the first group whose name matches. With duplicate
				// names, later groups can only be reached by index.
				foreach (FindReplaceGroup group in this.InnerList)
				{
					// String == is an ordinal, case-sensitive comparison: "1" finds the first
					// capture, and the empty name finds the whole match. A name that matches
					// nothing yields null.
					if (group.Name == name)
						return group;
				}
				return null;
			}
		}

	}

}
