using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Implements an automatically growing collection of <see cref="IAstNode"/> objects.
    /// </summary>
    public class AstNodeList : IAstNodeList
    {
        private ArrayList innerList;
        private IAstNode parentNode;

        /// <summary>
        /// Initializes a new instance of the <see cref="AstNodeList"/> class.
        /// </summary>
		/// <param name="parentNode">The <see cref="IAstNode"/> that owns this collection, if any.</param>
		public AstNodeList(IAstNode parentNode)
		{
			this.parentNode = parentNode;
		}

        /// <summary>
        /// Adds an object to the end of the <see cref="AstNodeList"/>.
        /// </summary>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to be added to the end of the <see cref="AstNodeList"/>.</param>
        /// <returns>The <see cref="AstNodeList"/> index at which the <i>value</i> has been added.</returns>
        public int Add(IAstNode value) => Add(value, 0);

        /// <summary>
        /// Adds an object to the end of the <see cref="AstNodeList"/> having a given context ID.
        /// </summary>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to be added to the end of the <see cref="AstNodeList"/>.</param>
        /// <param name="contextID">The context ID for which to add the value.</param>
        /// <returns>The <see cref="AstNodeList"/> index at which the <i>value</i> has been added.</returns>
        public int Add(IAstNode value, int contextID) {
			int result = this.InnerList.Count;
			this.Insert(result, value, contextID);
			return result;
        }

        /// <summary>
        /// Copies the elements of an array to the end of the <see cref="AstNodeList"/>.
        /// </summary>
        /// <param name="values">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> array whose elements should be added to the end of the <see cref="AstNodeList"/>.</param>
        public void AddRange(IAstNode[] values) => AddRange(values, 0);

        /// <summary>
        /// Copies the elements of an array to the end of the <see cref="AstNodeList"/> for a given context ID.
        /// </summary>
        /// <param name="values">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> array whose elements should be added to the end of the <see cref="AstNodeList"/>.</param>
        /// <param name="contextID">The context ID for which to add the values.</param>
        public void AddRange(IAstNode[] values, int contextID) {
			for (int i = 0; i < values.Length; i++) this.Add(values[i], contextID);
        }

        /// <summary>
        /// Removes all elements from the <see cref="AstNodeList"/>.
        /// </summary>
        public void Clear() {
			for (int i = this.InnerList.Count - 1; i >= 0; i--) this.RemoveAt(i);
        }

        /// <summary>
        /// Removes all elements from the <see cref="AstNodeList"/> for a given context ID.
        /// </summary>
        /// <param name="contextID">The context ID to remove all elements for.</param>
        public void Clear(int contextID) {
			for (int i = this.InnerList.Count - 1; i >= 0; i--) {
				if (this[i].ContextID == contextID) this.RemoveAt(i);
			}
        }

        /// <summary>
        /// Determines whether an element is in the <see cref="AstNodeList"/>.
        /// </summary>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to locate in the <see cref="AstNodeList"/>. </param>
        /// <returns><b>true</b> if <i>value</i> is found in the <see cref="AstNodeList"/>; otherwise, <b>false</b>.</returns>
        public bool Contains(IAstNode value) => (this.IndexOf(value) != -1);

        /// <summary>
        /// Gets the number of elements contained in the <see cref="AstNodeList"/>.
        /// </summary>
        public int Count => this.InnerList.Count;

        /// <summary>
        /// Copies the <see cref="AstNodeList"/> elements to a one-dimensional Array starting at the specified index of the target array.
        /// </summary>
        /// <param name="array">The one-dimensional Array that is the destination of the elements copied from the <see cref="AstNodeList"/>.</param>
        /// <param name="arrayIndex">The zero-based index in <i>array</i> at which copying begins.</param>
        public void CopyTo(Array array, int arrayIndex) => this.InnerList.CopyTo(array, arrayIndex);

        /// <summary>
        /// Gets the number of child elements in a specified context ID.
        /// </summary>
        /// <param name="contextID">The context ID for which to get the count of child elements.</param>
        /// <returns>The number of child elements in a specified context ID.</returns>
		public int GetCount(int contextID) {
			var result = 0;
			foreach (IAstNode node in this) {
				if (node.ContextID == contextID) result++;
			}

			return result;
		}

        /// <summary>
        /// Returns an enumerator that can iterate through the <see cref="QuaneniaSoftware.SyntaxEditor.IAstNode"/> instances contained by the collection.
        /// </summary>
        /// <returns>An <see cref="System.Collections.IEnumerator"/> that implements <b>IEnumerator</b> and can iterate through the <see cref="QuaneniaSoftware.SyntaxEditor.IAstNode"/> instances.</returns>
        public IEnumerator GetEnumerator() => this.InnerList.GetEnumerator();

        /// <summary>
        /// Searches for the specified Object and returns the zero-based index of the first occurrence within the entire <see cref="AstNodeList"/>.
        /// </summary>
		/// <param name="value"><b>IAstNode</b> to locate in the <see cref="AstNodeList"/>. </param>
        /// <returns>The zero-based index of the first occurrence of <i>value</i> within the entire <see cref="AstNodeList"/>, if found; otherwise, -1.</returns>
        public int IndexOf(IAstNode value) => this.InnerList.IndexOf(value);

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a given context ID.
		/// </summary>
		/// <param name="contextID">The context ID to return the index of.</param>
		/// <returns>The zero-based index of the first occurrence of the context ID; otherwise, -1.</returns>
		public int IndexOf(int contextID) {
			for (int i = 0; i < this.InnerList.Count; i++) {
				if (this[i].ContextID == contextID) return i;
			}

			return -1;
		}

		/// <summary>
		/// Gets an <see cref="ArrayList"/> containing the actual collection.
		/// </summary>
		protected ArrayList InnerList
		{
			get
			{
				if (this.innerList == null) this.innerList = new ArrayList();
				return this.innerList;
			}
		}

        /// <summary>
        /// Inserts an element into the <see cref="AstNodeList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <i>value</i> should be inserted.</param>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to insert.</param>
        public void Insert(int index, IAstNode value) => Insert(index, value, 0);

        /// <summary>
        /// Inserts an element into the <see cref="AstNodeList"/> at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which <i>value</i> should be inserted.</param>
		/// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to insert.</param>
        /// <param name="contextID">The context ID for which to insert the value.</param>
        public void Insert(int index, IAstNode value, int contextID) {
			if (value == null) throw new ArgumentNullException("value");
			if (index < 0 || index > this.InnerList.Count) throw new ArgumentOutOfRangeException("index");

			this.InnerList.Insert(index, value);

			if (this.parentNode != null) {
				value.ParentNode = this.parentNode;
				value.ContextID = contextID;
			}
        }

        /// <summary>
        /// Gets a value indicating whether the <see cref="AstNodeList"/> has a fixed size.
        /// </summary>
        public bool IsFixedSize => false;

        /// <summary>
        /// Gets a value indicating whether the <see cref="AstNodeList"/> is read-only.
        /// </summary>
        public bool IsReadOnly => false;

        /// <summary>
        /// Gets a value indicating whether access to the <see cref="AstNodeList"/> is synchronized (thread-safe).
        /// </summary>
        public bool IsSynchronized => this.InnerList.IsSynchronized;

		/// <summary>
		/// Gets the <see cref="IAstNode"/> that owns this collection.
		/// </summary>
		public IAstNode ParentNode => this.parentNode;

        /// <summary>
        /// Removes the first occurrence of a specific object from the <see cref="AstNodeList"/>.
        /// </summary>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to remove from the <see cref="AstNodeList"/>.</param>
        public void Remove(IAstNode value) {
			var index = this.InnerList.IndexOf(value);
			if (index < 0) throw new ArgumentException();

			this.RemoveAt(index);
        }

        /// <summary>
        /// Removes the element at the specified index of the <see cref="AstNodeList"/>.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        public void RemoveAt(int index) {
            IAstNode node = this.InnerList[index] as IAstNode;

            this.InnerList.RemoveAt(index);

			if (this.parentNode != null) {
                node.ParentNode = null;
                node.ContextID = 0;
            }
		}

        /// <summary>
        /// Replaces all values of a given context ID with a new value.
        /// </summary>
        /// <param name="contextID">The context ID to remove all values for.</param>
        /// <param name="value">The <see cref="T::QuaneniaSoftware.SyntaxEditor.IAstNode"/> to replace the values with.</param>
        public void Replace(IAstNode value, int contextID) {
            Clear(contextID);
            if (value != null) Add(value, contextID);
        }

		/// <summary>
        /// Sorts the elements in the <see cref="AstNodeList"/> by start offset.
        /// </summary>
        public void SortByStartOffset() => this.InnerList.Sort(new StartOffsetComparer());

        /// <summary>
        /// Gets an object that can be used to synchronize access to the <see cref="AstNodeList"/>.
        /// </summary>
        public object SyncRoot => this.InnerList.SyncRoot;

        /// <summary>
        /// Gets the element at the specified index.
        /// </summary>
        /// <value>The element at the specified index.</value>
        /// <param name="index">The zero-based index of the element to get.</param>
        public IAstNode this[int index] => (IAstNode)this.InnerList[index];

		/// <summary>
        /// Gets the element at the specified index for a given context.
        /// </summary>
        /// <param name="index">The index to retrieve.</param>
        /// <param name="contextID">The context ID.</param>
        /// <value>The element at the specified index.</value>
        public IAstNode this[int index, int contextID] {
            get {
                var localCount = 0;
                foreach (IAstNode node in this) {
                    if (node.ContextID == contextID) {
                        if (localCount++ == index) return node;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Copies the elements of the <see cref="AstNodeList"/> to a new array.
        /// </summary>
        /// <returns>An array containing copies of the elements in the <see cref="AstNodeList"/>.</returns>
        public IAstNode[] ToArray() => ((IAstNode[])this.InnerList.ToArray(typeof(IAstNode)));

        /// <summary>
        /// Returns a copy of the <see cref="AstNodeList"/> that only includes a given context ID.
        /// </summary>
        /// <param name="contextID">The context ID to retrieve.</param>
        /// <returns>An <see cref="IAstNode"/> array.</returns>
		public IAstNode[] ToArray(int contextID) {
			var count = this.GetCount(contextID);
			IAstNode[] result = new IAstNode[count];

			int i = 0;
			foreach (IAstNode node in this) {
				if (node.ContextID == contextID) result[i++] = node;
			}

			return result;
        }

        /// <summary>
        /// Used to sort AST nodes by start offset.
        /// </summary>
        private class StartOffsetComparer : IComparer
        {
            /// <summary>
            /// Compares two <see cref="IAstNode"/> objects.
            /// </summary>
            /// <param name="a">A <see cref="IAstNode"/> to compare.</param>
            /// <param name="b">A <see cref="IAstNode"/> to compare.</param>
            /// <returns>The sort order of the two objects.</returns>
            public int Compare(object a, object b) {
                if (((IAstNode)a).StartOffset == ((IAstNode)b).StartOffset) return ((IAstNode)a).Key.CompareTo(((IAstNode)b).Key);
                else return ((IAstNode)a).StartOffset.CompareTo(((IAstNode)b).StartOffset);
            }
        }
    }
}
