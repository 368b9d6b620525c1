using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Represents an outlining node within a <see cref="Document"/>.
    /// </summary>
    /// <remarks>
    /// Use the indexer to access the outlining node collection.
    /// </remarks>
    public class OutliningNode : IEnumerable, IComparable
    {
        internal const string EllipsisText = "...";

        private ArrayList nodeList;
        private string collapsedText;
        private Document parentDocument;
        private OutliningNode parentNode;
        private IOutliningNodeParseData parseData;
        private int endOffset = -1;
        private bool expanded = true;
        private int index = 0;
        private int startOffset = 0;

        internal OutliningNode(Document document) : this(document, null, -1, -1)
        {}

        private OutliningNode(Document document, IOutliningNodeParseData parseData, int startOffset, int endOffset) {
            parentDocument = document;
            this.parseData = parseData;
            this.startOffset = startOffset;
            this.endOffset = endOffset;

            nodeList = new ArrayList(0);
        }

        /// <summary>
        /// Returns an <see cref="IEnumerator"/> that can iterate through a collection.
        /// </summary>
        /// <returns>An <see cref="IEnumerator"/> for this collection.</returns>
        public virtual IEnumerator GetEnumerator() {
            return nodeList.GetEnumerator();
        }

        internal static OutliningNode InsertNode(OutliningNode parentNode, IOutliningNodeParseData parseData, int startOffset) {
            parentNode.RemoveNodesBoundedBy(startOffset);

            OutliningNode newNode = new OutliningNode(parentNode.Document, parseData, startOffset, -1);

            int index;
            OutliningNode foundNode = parentNode.FindNodeRecursive(startOffset);
            if (foundNode != null) {
                //
                // Since we already overlap a node, insert the new node into the found node
                //
                index = foundNode.Add(newNode, true);
            }
            else {
                //
                // Simply insert the new node into the parent node
                //
                index = parentNode.Add(newNode, true);
            }

            //
            // Move following nodes that are contained by the new node into it
            //
            for (index++; index < newNode.ParentNode.Count; ) {
                if (newNode.Contains(newNode.ParentNode[index].TextRange)) newNode.ParentNode[index].MoveToNode(newNode);
                else break;
            }

            return newNode;
        }

        internal static OutliningNode InsertSpanningNode(OutliningNode parentNode, IOutliningNodeParseData parseData, int startOffset, int endOffset) {
            if ((endOffset != -1) && (startOffset >= endOffset)) throw new ApplicationException("Assertion Failed");

            parentNode.RemoveNodesBoundedBy(startOffset);

            OutliningNode newNode = new OutliningNode(parentNode.Document, parseData, startOffset, endOffset);

            int index;
            OutliningNode foundNode = parentNode.FindNodeRecursive(startOffset);
            if (foundNode != null) {
                //
                // Remove any overlapping ancestors that end before the new end offset
                //
                OutliningNode canidateNode = foundNode;
                while (!canidateNode.IsRoot) {
                    if (canidateNode.EndOffset >= endOffset) canidateNode = canidateNode.ParentNode;
                    else {
                        OutliningNode parentNode2 = canidateNode.ParentNode;
                        parentNode2.RemoveChildNode(canidateNode, parentNode2);
                        canidateNode = parentNode2;
                    }
                }

                //
                // Insert the new node into the deepest node that still overlaps it
                //
                foundNode = parentNode.FindNodeRecursive(startOffset);
                if (foundNode != null) index = foundNode.Add(newNode, true);
                else index = parentNode.Add(newNode, true);
            }
            else {
                //
                // Simply insert the new node into the parent node
                //
                index = parentNode.Add(newNode, true);
            }

            //
            // Move nodes from the parent node to our new node if appropriate
            //
            for (index++; index < newNode.ParentNode.Count; ) {
                if (!newNode.Contains(newNode.ParentNode[index].StartOffset)) break;
                if (newNode.Contains(newNode.ParentNode[index].EndOffset - 1)) {
                    newNode.ParentNode[index].MoveToNode(newNode);
                }
                else {
                    newNode.ParentNode.RemoveChildNode(newNode.ParentNode[index], newNode.ParentNode);
                }
            }

            return newNode;
        }

        internal static void ClearNodeChildren(OutliningNode node) => node.NodeListClear();

        internal static void AdjustStart(OutliningNode node, int offset) {
            if (node.IsRoot) return;
            if (node.StartOffset >= offset) throw new ApplicationException("Assertion Failed");

            node.MoveToNode(node.ParentNode, offset);
            node.SetEndOffset(offset);
        }

        internal static void RebalanceChildren(OutliningNode node) {
            if (node.IsRoot) return;
            if (node.IsOpen) return;

            node.SetEndOffset(-1);

            for (int index = node.Index + 1; index < node.ParentNode.Count; ) {
                //
                // Move subsequent nodes into the now open node
                //
                OutliningNode checkNode = node.FindNodeRecursive(node.ParentNode[index].StartOffset);
                if (checkNode != null) {
                    node.ParentNode[index].MoveToNode(checkNode);
                }
                else {
                    node.ParentNode[index].MoveToNode(node);
                }
            }
        }

        internal static OutliningNode DetachFromParent(OutliningNode node, bool excludeFromParentNodeViews) {
            if (node.IsRoot) return null;

			OutliningNode parentNode = node.ParentNode;
            parentNode.RemoveChildNode(node, excludeFromParentNodeViews ? parentNode : null);
            return parentNode;
        }

        /// <summary>
        /// Compares the offset of this <see cref="OutliningNode"/> with another node or offset.
        /// </summary>
        /// <param name="obj">An object to compare with this <see cref="OutliningNode"/>.</param>
        /// <returns>A 32-bit signed integer that indicates the offset of this <see cref="OutliningNode"/> relative to the <paramref name="obj"/> parameter.</returns>
        int IComparable.CompareTo(object obj) {
            int compToOffset;
            if (obj is int) compToOffset = (int)obj; 
            else compToOffset = ((OutliningNode)obj).StartOffset;
            if (StartOffset > compToOffset) return 1;
            else if (StartOffset < compToOffset) return -1;
            return 0;
        }

        private const int unknownOffset = -1;

        /// <summary>
        /// Adds a new <see cref="OutliningNode"/>.
        /// </summary>
        /// <param name="node">The <see cref="OutliningNode"/> to add.</param>
        /// <param name="checkForParentRelationship"><b>true</b> to update the indexes of the nodes that follow the <paramref name="node"/>.</param>
        /// <returns>The index at which the value has been added.</returns>
        private int Add(OutliningNode node, bool checkForParentRelationship) {
            node.parentNode = this;

            if (nodeList.Count == 0) {
                //
                // First time adding an item, don't even check the index
                //
                node.SetIndex(nodeList.Count);
                return nodeList.Add(node);
            }
            else {
                int index = nodeList.BinarySearch(node);

                if (index < 0) {
                    index = ~index;
                    node.SetIndex(index);
                    nodeList.Insert(index, node);

                    if (checkForParentRelationship) {
                        //
                        // Adjust the index of other nodes
                        //
                        NodeListAdjustIndex(index + 1, 1);
                    }
                }

                return index;
            }
        }

        //
        // Finds the index of the child node that might contain the given offset
        //
        internal int FindChildIndex(int offset) {
            int index = nodeList.BinarySearch(offset);
            if (index < 0) return ~index - 1;
            else return index;
        }

        private void NodeListAdjustIndex(int fromIndex, int delta) {
            for (int index = fromIndex; index < Count; index++) this[index].SetIndex(this[index].Index + delta);
        }

        private void NodeListClear() {
            nodeList.Clear();
        }

        private void MoveToNode(OutliningNode destinationNode, int fromOffset) {
            for (int index = Count - 1; index >= 0; index--) {
                if (this[index].StartOffset >= fromOffset) {
                    //
                    // Move to the new node
                    //
                    this[index].MoveToNode(destinationNode);
                }
                else if (this[index].StartOffset == fromOffset - 1) {
                    RemoveChildNode(this[index], destinationNode);
                }
                else if (this[index].EndOffset < fromOffset) break;
                else {
                    //
                    // Split the node from the current node as appropriate
                    //
                    this[index].MoveToNode(destinationNode, fromOffset);
                    this[index].SetEndOffset(-1);
                }
            }
        }

        private void CollapseDescendantNodes(string key) {
            for (int index = 0; index < Count; index++) {
                OutliningNode node = this[index];
                if (node != null) {
                    node.CollapseDescendantNodes(key);
                    if (key == null) node.Expanded = false;
                    else if ((node.ParseData != null) && (node.ParseData.Key == key)) node.Expanded = false;
                }
            }
        }

        internal OutliningNode FindNextNode(int offset) {
            if (Contains(offset)) {
                int index = FindChildIndex(offset);
                if (index < 0) index = 0;

                for (; index < Count; index++) {
                    if (this[index].StartOffset >= offset) return this[index];
                }
            }

            OutliningNode checkNode = this;
            while (!checkNode.IsRoot) {
                //
                // Check the next sibling node
                //
                int index = checkNode.Index;
                if ((index < checkNode.ParentNode.Count - 1) && (checkNode.ParentNode[index + 1].StartOffset >= offset)) return checkNode.ParentNode[index + 1];

                checkNode = checkNode.ParentNode;
            }

            return null;
        }

        internal string GetCollapsedTextOrDefault() => ((this.collapsedText == null) || (this.collapsedText.Length == 0)) ? "..." : this.collapsedText;

        private void RenumberChildren() {
            for (int index = 0; index < Count; index++) this[index].SetIndex(index);
        }

        private void RemoveChildNode(OutliningNode node, OutliningNode newParentNode) {
            if (node.ParentNode != this) return;

            int nodeIndex = node.Index;
            if (newParentNode == null) {
                //
                // Actually destroy collection
                //
                node.NodeListClear();
                nodeList.Remove(node);
                node.parentNode = null;
                NodeListAdjustIndex(nodeIndex, -1);
                return;
            }

            nodeList.Remove(node);
            node.parentNode = null;
            if (newParentNode == node) {
                //
                // Do not destroy child collection for later re-use if moved again
                //
                NodeListAdjustIndex(nodeIndex, -1);
                return;
            }

            //
            // Move the child nodes to the new parent
            //
            for (int index = 0; index < node.Count; index++) {
                node[index].SetIndex(nodeIndex + index);
                newParentNode.Add(node[index], false);
            }

            newParentNode.RenumberChildren();
        }

        private void RemoveNodesBoundedBy(int offset) {
            OutliningNode node = FindNodeRecursive(offset);
            if (node == null) return;

            OutliningNode checkParentNode = node.ParentNode;
            while (checkParentNode != null) {
                if ((node.StartOffset != offset) && (node.EndOffset - 1 != offset)) return;

                checkParentNode.RemoveChildNode(node, checkParentNode);
                node = checkParentNode;
                checkParentNode = node.ParentNode;
            }
        }

        private void SetEndOffset(int offset) => endOffset = offset;

        internal void SetExpanded(bool value) => expanded = value;

        private void SetIndex(int index) => this.index = index;

        private void MoveToNode(OutliningNode destinationNode) {
            parentNode.RemoveChildNode(this, this);
            destinationNode.Add(this, true);
        }

        internal bool TryApplyEdit(int offset, int length) {
            if (!IsRoot) {
                switch (parentDocument.Outlining.Mode) {
                    case OutliningMode.Manual:
                    case OutliningMode.Automatic:
                        if (offset > StartOffset) {
                            if (offset < EndOffset) {
                                if (offset + length > EndOffset) {
                                    if (!IsOpen) {
                                        endOffset -= EndOffset - offset;
                                        if (endOffset - startOffset < 2) {
                                            ParentNode.RemoveChildNode(this, null);
                                            return true;
                                        }
                                    }
                                }
                                else if (!IsOpen) {
                                    endOffset -= length;
                                    if (endOffset - startOffset < 2) {
                                        ParentNode.RemoveChildNode(this, null);
                                        return true;
                                    }
                                }
                            }
                        }
                        else if (offset + length > StartOffset) {
                            if (offset + length >= EndOffset) {
                                ParentNode.RemoveChildNode(this, null);
                                return true;
                            }

                            if (!IsOpen) {
                                endOffset -= length - (startOffset - offset);
                                startOffset = offset;
                                if (endOffset - startOffset < 2) {
                                    ParentNode.RemoveChildNode(this, null);
                                    return true;
                                }
                            }
                            else startOffset = offset;
                        }
                        else {
                            startOffset -= length;
                            if (!IsOpen) endOffset -= length;
                        }
                        break;
                }

                if (StartOffset >= ParentNode.EndOffset) {
                    ParentNode.RemoveChildNode(this, null);
                    return true;
                }

                if (EndOffset > ParentNode.EndOffset) endOffset = -1;
            }

            for (int index = 0; index < Count; index++) {
                if (this[index].TryApplyEdit(offset, length)) index--;
            }

            return false;
        }

        internal void ShiftOffsets(int offset, int length) {
            if (!IsRoot) {
                if (offset > StartOffset) {
                    if ((!IsOpen) && (offset < EndOffset)) endOffset += length;
                }
                else {
                    startOffset += length;
                    if (!IsOpen) endOffset += length;
                }
            }

            for (int index = 0; index < Count; index++) this[index].ShiftOffsets(offset, length);
        }

        /// <summary>
        /// Collapses descendant nodes.
        /// </summary>
        public void CollapseDescendants() => CollapseDescendants(null);

        /// <summary>
        /// Collapses descendant nodes having a given key.
        /// </summary>
        /// <param name="key">The key of nodes to collapse.</param>
        public void CollapseDescendants(string key) {
            Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.BeforeCollapse));
            CollapseDescendantNodes(key);
            Document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.AfterCollapse));
        }

        /// <summary>
        /// Gets or sets the collapsed text.
        /// </summary>
        public string CollapsedText {
            get { return collapsedText; }
            set { collapsedText = value; }
        }

        /// <summary>
        /// Gets whether the text range of this outlining node contains an offset.
        /// </summary>
        /// <param name="offset">The offset to check.</param>
        /// <returns><b>true</b> if the text range contains the <paramref name="offset"/>; otherwise, <b>false</b>.</returns>
        public bool Contains(int offset) => StartOffset <= offset && EndOffset > offset;

        /// <summary>
        /// Gets whether this outlining node contains a <see cref="TextRange"/>.
        /// </summary>
        /// <param name="textRange">The <see cref="TextRange"/> to check.</param>
        /// <returns><b>true</b> if this outlining node contains the <paramref name="textRange"/>; otherwise, <b>false</b>.</returns>
        public bool Contains(TextRange textRange) => TextRange.Contains(textRange);

        /// <summary>
        /// Returns the number of child nodes.
        /// </summary>
        public int Count => nodeList.Count;

        /// <summary>
        /// Gets the <see cref="Document"/> this node is owned by.
        /// </summary>
        public Document Document => this.parentDocument;

        /// <summary>
        /// Gets the offset of the end of this outlining node.
        /// </summary>
        /// <remarks>
        /// If this node is currently open and still being processed, the ending offset will be the ending offset
        /// of the parent node.  If this node is a root node, the ending offset will be the length
        /// of the document.
        /// </remarks>
        public int EndOffset
        {
            get
            {
                if (IsOpen) {
                    if (!IsRoot) return parentNode.EndOffset;
                    else return parentDocument.Length;
                }
                else return endOffset;
            }
        }

        /// <summary>
        /// Expands all descendants.
        /// </summary>
        public void ExpandDescendants() {
            //
            // Note:  Do not use indexer in this method because we want to enumerate
            //        the collection in its unchanged state
            //
            foreach (OutliningNode descendantNode in this) {
                descendantNode.ExpandDescendants();
                descendantNode.Expanded = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this outlining node has expanded.
        /// </summary>
        /// <remarks>
        /// For root nodes, nothing happens.
        /// </remarks>
        public bool Expanded
        {
            get => expanded;
            set {
                if (IsRoot) return;
                if (!value && (Document.Language != null)) Document.Language.SetOutliningNodeCollapsedText(this);
                if (expanded == value) return;
                expanded = value;
                Document.OnOutliningNodeExpandedChanged(new OutliningNodeEventArgs(this));
            }
        }

        /// <summary>
        /// Searches for the child node directly containing an offset.
        /// </summary>
        /// <param name="offset">The offset being searched for.</param>
        /// <returns>An <see cref="OutliningNode"/> containing the <paramref name="offset"/>, or <b>null</b> if no direct match could be found.</returns>
        public OutliningNode FindNode(int offset) {

            int low = 0;
            int high = Count - 1;

            while (low <= high) {
                int index = (low + high) / 2;
                var node = this[index];
                if (node.Contains(offset)) return this[index];
                else if (offset < this[index].StartOffset) high = index - 1;
                else low = index + 1;
            }

            return null;
        }

        /// <summary>
        /// Searches for the child node containing an offset, recursively.
        /// </summary>
        /// <param name="offset">The offset being searched for.</param>
        /// <returns>An <see cref="OutliningNode"/> containing the <paramref name="offset"/>, or <b>null</b> if no direct match could be found.</returns>
        public OutliningNode FindNodeRecursive(int offset) {
            var node = FindNode(offset);

            if (node != null) {
                // Attempt to find a deeper node
                OutliningNode subNode = node.FindNodeRecursive(offset);
                if (subNode != null) return subNode;
                else return node;
            }

            return null;
        }

        /// <summary>
        /// Gets the nearest common ancestor to this node and another node.
        /// </summary>
        /// <param name="node">The node being tested.</param>
        /// <returns>The nearest common ancestor to this node and <paramref name="node"/>; otherwise, <b>null</b>.</returns>
        /// <remarks>
        /// This method will never return the root node since there's no point in
        /// expanding all nodes of a document.
        /// </remarks>
        public OutliningNode GetCommonAncestor(OutliningNode node) {
            if (node.IsRoot) return null;
            else if (IsRoot) return null;
            else if (node == this) return node;
            else if (IsAncestorOf(node)) return this;
            else if (IsDescendantOf(node)) return node;
            else {
                OutliningNode checkNode = node;
                while (!checkNode.ParentNode.IsRoot) {
                    if (checkNode.ParentNode.IsAncestorOf(this)) return checkNode.ParentNode;
                    checkNode = checkNode.ParentNode;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the text of this outlining node using a given line terminator.
        /// </summary>
        /// <param name="lineTerminator">The <see cref="LineTerminator"/> to use.</param>
        /// <returns>The text of this outlining node.</returns>
        public string GetText(LineTerminator lineTerminator) => Document.GetSubstring(TextRange, lineTerminator);

        /// <summary>
        /// Gets whether this node has ancestors.
        /// </summary>
        public bool HasAncestors
        {
            get {
                if (ParentNode != null) return !ParentNode.IsRoot;
                return false;
            }
        }

        /// <summary>
        /// Gets whether this node has collapsed ancestors.
        /// </summary>
        public bool HasCollapsedAncestors
        {
            get {
                OutliningNode checkNode = ParentNode;
                while ((checkNode != null) && !checkNode.IsRoot) {
                    if (!checkNode.Expanded) return true;
                    checkNode = checkNode.ParentNode;
                }

                return false;
            }
        }

        /// <summary>
        /// Gets the index of this node in relation to all nodes of its parent.
        /// </summary>
        public int Index => index;

        /// <summary>
        /// Gets whether this node is an ancestor of another node.
        /// </summary>
        /// <param name="node">The node being tested.</param>
        /// <returns><b>true</b> if this node is an ancestor of <paramref name="node"/>; otherwise, <b>false</b>.</returns>
        public bool IsAncestorOf(OutliningNode node) {
            OutliningNode checkNode = node;
            while (!checkNode.IsRoot) {
                checkNode = checkNode.ParentNode;
                if (checkNode == this) return true;
            }

            return false;
        }

        /// <summary>
        /// Gets whether this node is a descendant of another node.
        /// </summary>
        /// <param name="node">The node being tested.</param>
        /// <returns><b>true</b> if this node is an descendant of <paramref name="node"/>; otherwise, <b>false</b>.</returns>
        public bool IsDescendantOf(OutliningNode node) {
            return node.IsAncestorOf(this);
        }

        /// <summary>
        /// Gets whether this node is currently processed (and still being adjusted).
        /// </summary>
        public bool IsOpen => endOffset == unknownOffset;

        /// <summary>
        /// Gets whether this node is a root node.
        /// </summary>
        public bool IsRoot => (parentNode == null);

        /// <summary>
        /// Gets the length of the outlining node.
        /// </summary>
        public int Length => EndOffset - StartOffset;

        /// <summary>
        /// Gets the nesting depth of this node, where the root node has a depth of 0.
        /// </summary>
        public int NestingDepth {
            get {
                //
                // Calculate our nesting depth
                //
                int result = 0;
                OutliningNode checkNode = this;
                while (true) {
                    if (checkNode.IsRoot) break;
                    checkNode = checkNode.ParentNode;
                    ++result;
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the parent <see cref="OutliningNode"/>.
        /// </summary>
        public OutliningNode ParentNode => parentNode;

        /// <summary>
        /// Gets or sets the <see cref="OutliningNodeParseData"/> associated with this node.
        /// </summary>
        public IOutliningNodeParseData ParseData
        {
            get => this.parseData;
            set => this.parseData = value;
        }

        /// <summary>
        /// Gets the offset of the start of this outlining node.
        /// </summary>
        public int StartOffset => startOffset;

        /// <summary>
        /// Gets the <see cref="string"/> of this outlining node using carriage return newline terminators.
        /// </summary>
        public string Text => Document.GetSubstring(TextRange, LineTerminator.CarriageReturnNewline);

        /// <summary>
        /// Gets the <see cref="TextRange"/> of this outlining node.
        /// </summary>
        public TextRange TextRange => new TextRange(startOffset, EndOffset);

        /// <summary>
        /// Gets the child node at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index of the child node to get.</param>
        public OutliningNode this[int index] => (OutliningNode)nodeList[index];

        /// <summary>
        /// Toggles the nodes expansion state.
        /// </summary>
        public void ToggleExpansion() => Expanded = !Expanded;

        /// <summary>
        /// Retrieves a string representation of this <see cref="OutliningNode"/>.
        /// </summary>
        /// <returns>A <see cref="string"/> containing information about this <see cref="OutliningNode"/>.</returns>
        public override string ToString() => string.Format("{0}..{1} - {2}{3}{4}", StartOffset, EndOffset, IsOpen, expanded, (parseData == null) ? "" : parseData.ToString());
    }
}
