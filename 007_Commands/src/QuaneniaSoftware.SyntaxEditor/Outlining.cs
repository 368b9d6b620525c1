using System;
using System.Collections;
using System.ComponentModel;

using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	#region Outlining

	/// <summary>
	/// Represents a collection of outlining information for a <see cref="Document"/>.
	/// </summary>
	[TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public class Outlining {

		// Private internal members
		private Document		_document;
		private OutliningNode	_rootNode;
		/// <summary>
		/// Add, Open and Close throw unless the mode matches what they need: Manual for ranged Add,
		/// and Automatic for the others.
		/// </summary>
		private OutliningMode	_mode = OutliningMode.None;

		/// <summary>
		/// Initializes a new instance of the <see cref="Outlining"/> class.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> that owns this instance.</param>
		internal Outlining(Document document) {
			_document = document;
			// The root node is only assigned here, so it is never replaced. Clearing removes its
			// children, not the root itself.
			_rootNode = new OutliningNode(document);
		}

		/// <summary>
		/// The path is stored innermost first. Index 0 holds lastIndex, followed by the Index of
		/// each ancestor up to, but not including, the root. For example, a node at index 2 under
		/// the root, with lastIndex 0, gives [0, 2].
		/// </summary>
		internal void GetNodePath(OutliningNode node, ref ArrayList nodeTraits, int lastIndex) {
			nodeTraits.Clear();
			nodeTraits.Add(lastIndex);
			while (!node.IsRoot) {
				nodeTraits.Add(node.Index);
				node = node.ParentNode;
			}
		}

		internal ArrayList FindOverlappingNodes(int offset, int length, bool expanded) {
			// The search starts at the node containing the offset. If there is none, it starts at
			// the next node, but only when that node starts within offset + length.
			OutliningNode node = _rootNode.FindNodeRecursive(offset);

			if (node == null) {
				node = _rootNode.FindNextNode(offset);
				if (node == null)
					return null;
				else if (node.StartOffset > offset + length)
					return null;
			}
			
			ArrayList nodes = new ArrayList();
			int i = offset;
			while ((node != null) && (node.StartOffset <= offset + length)) {
				// Only nodes that start inside the range and have the requested Expanded state are
				// collected. A first node that starts before the offset is walked through but not
				// added.
				if ((node.StartOffset >= offset) && (node.Expanded == expanded))
					nodes.Add(node);
				// An expanded node moves the search to just past its start, so its children are
				// visited. A collapsed node jumps to its end, so its hidden children are skipped.
				// Math.Max keeps the position from moving backwards.
				i = Math.Max(i, node.Expanded ? node.StartOffset + 1 : node.EndOffset);
				node = node.FindNextNode(i);
			}
			
			return nodes;
		}

		internal void FindNodeAndPath(int offset, out OutliningNode rootNode, out ArrayList offsets) {
			offsets = new ArrayList();

			// An offset that lies in no node falls back to the root.
			if ((rootNode = _rootNode.FindNodeRecursive(offset)) == null)
				rootNode = _rootNode;

			if (rootNode.Count > 0) {
				GetNodePath(rootNode, ref offsets,
					rootNode.FindChildIndex(offset));
			}
			else
				GetNodePath(rootNode, ref offsets, -1);
		}

		internal bool IsRangeVisible(TextRange textRange) {
			// Only the first and last offsets are checked. A collapsed node around either one
			// makes the range not visible.
			OutliningNode node = _rootNode.FindNodeRecursive(textRange.FirstOffset);
			while (node != null) {
				if (node.Expanded) {
					node = node.ParentNode;
					continue;
				}
				return false;
			}
			node = _rootNode.FindNodeRecursive(textRange.LastOffset);
			while (node != null) {
				if (node.Expanded) {
					node = node.ParentNode;
					continue;
				}
				return false;
			}
			return true;
		}

		/// <summary>
		/// Modifies the outlining nodes to reflect a new <see cref="DocumentModification"/>.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that provides data for the <see cref="Document.Modified"/> event.</param>
		internal void HandleDocumentModification(DocumentModificationEventArgs e) {
			// A text replacement drops every node. Otherwise the delete is applied before the
			// insert, so a replaced span is first removed at StartOffset and then shifted by the
			// inserted length.
			if (e.Modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				OutliningNode.ClearNodeChildren(_rootNode);
			}
			else {
				if (e.Modification.HasFlag(DocumentModificationFlags.Delete))
					_rootNode.TryApplyEdit(e.Modification.StartOffset, e.Modification.DeletedText.Length);
				if (e.Modification.HasFlag(DocumentModificationFlags.Insert))
					_rootNode.ShiftOffsets(e.Modification.StartOffset, e.Modification.InsertedText.Length);
			}
		}

		internal int FindNextOffset(int offset, ref OutliningNode rootNode, ref ArrayList offsets) {
			// offsets[0] is the index of the last child passed in rootNode. The method steps into
			// the next child when it contains the offset, and climbs out, popping path entries,
			// while the offset lies outside the current node.
			int nextIndex = (int)offsets[0] + 1;
			if (nextIndex < rootNode.Count) {
				if (rootNode[nextIndex].Contains(offset)) {
					offsets[0] = nextIndex;
					offsets.Insert(0, -1);
					rootNode = rootNode[nextIndex];
				}
			}
			else if (!rootNode.Contains(offset)) {
				while (!rootNode.IsRoot) {
					offsets.RemoveAt(0);
					rootNode = rootNode.ParentNode;
					if (rootNode.Contains(offset))
						break;
				}
				nextIndex = (int)offsets[0] + 1;
				if ((nextIndex < rootNode.Count) && (rootNode[nextIndex].Contains(offset))) {
					offsets[0] = nextIndex;
					offsets.Insert(0, -1);
					rootNode = rootNode[nextIndex];
				}
			}
			// The method returns the start of the next child, or the last offset of the current
			// node, so the caller can jump straight to the next point where the outlining changes.
			nextIndex = (int)offsets[0] + 1;
			if (nextIndex < rootNode.Count) {
				return rootNode[nextIndex].StartOffset;
			}
			else {
				return rootNode.EndOffset - 1;
			}
		}

		internal void UpdateLineIndicators(int offset, ref OutliningNode rootNode, ref ArrayList offsets, ref LineIndicatorFlags containerInfo) {
			// NodeEnd is set on a node's last offset, unless its ParseData hides the indicator.
			// Nodes whose parent is the root also get TopLevel.
			if ((offset == rootNode.EndOffset - 1) && ((!rootNode.IsOpen) || (rootNode.ParentNode != null))) {
				if ((rootNode.ParseData == null) || rootNode.ParseData.IndicatorVisible)
					containerInfo = containerInfo | LineIndicatorFlags.NodeEnd;
				if ((!rootNode.IsRoot) && rootNode.ParentNode.IsRoot)
					containerInfo = containerInfo | LineIndicatorFlags.TopLevel;
			}

			int lastIndex = (int)offsets[0] + 1;
			if (lastIndex >= rootNode.Count) {
				if (rootNode.Contains(offset))
					return;

				// Climbing out of nested nodes adds TopLevel on reaching the root and clears
				// Outermost at every other level.
				while (!rootNode.IsRoot) {
					offsets.RemoveAt(0);
					rootNode = rootNode.ParentNode;
					if (rootNode.IsRoot)
						containerInfo = containerInfo | LineIndicatorFlags.TopLevel;
					else
						containerInfo = containerInfo & ~LineIndicatorFlags.Outermost;
					if (rootNode.Contains(offset))
						break;
				}

				if ((offset == rootNode.EndOffset - 1) && ((!rootNode.IsOpen) || (rootNode.ParentNode != null))) {
					if ((rootNode.ParseData == null) || rootNode.ParseData.IndicatorVisible)
						containerInfo = containerInfo | LineIndicatorFlags.NodeEnd;
					if ((!rootNode.IsRoot) && rootNode.ParentNode.IsRoot)
						containerInfo = containerInfo | LineIndicatorFlags.TopLevel;
				}

				lastIndex = (int)offsets[0] + 1;
				if (lastIndex >= rootNode.Count)
					return;
			}

			if (!rootNode[lastIndex].Contains(offset))
				return;

			offsets[0] = lastIndex;
			offsets.Insert(0, -1);
			rootNode = rootNode[lastIndex];
			if (rootNode.ParentNode.IsRoot)
				containerInfo = containerInfo | LineIndicatorFlags.TopLevel;
			else
				containerInfo = containerInfo & ~LineIndicatorFlags.Outermost;

			// A node whose ParseData hides its indicator is still entered, but it gets no start
			// flag.
			if ((rootNode.ParseData != null) && !rootNode.ParseData.IndicatorVisible)
				return;

			if (!rootNode.Expanded)
				containerInfo = containerInfo | LineIndicatorFlags.CollapsedNodeStart;
			else
				containerInfo = containerInfo | LineIndicatorFlags.ExpandedNodeStart;
		}

		/// <summary>
		/// Adds an <see cref="OutliningNode"/> that spans the specified range.
		/// </summary>
		/// <param name="parseData">The custom <see cref="IOutliningNodeParseData"/> that will be associated with the node.</param>
		/// <param name="startOffset">The offset of the start of the outlining node.</param>
		/// <param name="endOffset">The offset of the end of the outlining node.</param>
		/// <returns>The new <see cref="OutliningNode"/> or null if the start offset is not less than the end offset.</returns>
		public OutliningNode Add(IOutliningNodeParseData parseData, int startOffset, int endOffset) {
			if (_mode == OutliningMode.Manual) {
				// If startOffset is not less than endOffset, null is returned without throwing.
				// Any mode other than Manual throws.
				if (startOffset < endOffset)
					return OutliningNode.InsertSpanningNode(_rootNode, parseData, startOffset, endOffset);
			}
			else
				throw new ApplicationException(Module.DecodeString("", 12));
			return null;
		}

		/// <summary>
		/// Adds an <see cref="OutliningNode"/> that spans the specified range.
		/// </summary>
		/// <param name="parseData">The custom <see cref="IOutliningNodeParseData"/> that will be associated with the node.</param>
		/// <param name="startOffset">The offset of the start of the outlining node.</param>
		/// <returns>The new <see cref="OutliningNode"/>.</returns>
		public OutliningNode Add(IOutliningNodeParseData parseData, int startOffset) {
			if (_mode != OutliningMode.Automatic)
				throw new ApplicationException(Module.DecodeString("", 17));
			else
				return OutliningNode.InsertNode(_rootNode, parseData, startOffset);
		}

		/// <summary>
		/// Clears all of the outlining nodes.
		/// </summary>
		public void Clear() {
			// The UI commands are raised only when there were nodes to remove, so clearing an
			// empty outline raises nothing.
			if (_rootNode.Count > 0) {
				OutliningNode.ClearNodeChildren(_rootNode);
				
				_document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Outlining));
				_document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.Layout | ChangeInfo.Content));
			}
		}

		/// <summary>
		/// Closes the specified <see cref="OutliningNode"/>, which is typically done in an automatic <see cref="IOutliningNodeParser"/>.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> to close.</param>
		/// <param name="endOffset">The offset of the end of the node.</param>
		public void Close(OutliningNode node, int endOffset) {
			if (_mode != OutliningMode.Automatic)
				throw new ApplicationException(Module.DecodeString("", 15));
			else
				OutliningNode.AdjustStart(node, endOffset);
		}

		/// <summary>
		/// Ensures the node (and possibly nodes' ancestors) that contain the <see cref="TextRange"/> are visible (expanded).
		/// </summary>
		/// <param name="textRange">The <see cref="TextRange"/> to ensure is visible.</param>
		public void EnsureVisible(TextRange textRange) {
			// The expansion is wrapped in BeforeCollapse and AfterCollapse commands, so the view
			// sees all the changes as one update.
			_document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.BeforeCollapse));

			OutliningNode node = _rootNode.FindNodeRecursive(textRange.FirstOffset);
			while (node != null) {
				if (node.Expanded) {
					node = node.ParentNode;
					continue;
				}
				node.Expanded = true;
				node = node.ParentNode;
			}
			// A zero-length range has the same first and last offset, so the second walk is
			// skipped.
			if (!textRange.IsZeroLength) {
				node = _rootNode.FindNodeRecursive(textRange.LastOffset);
				while (node != null) {
					if (node.Expanded) {
						node = node.ParentNode;
						continue;
					}
					node.Expanded = true;
					node = node.ParentNode;
				}
			}

			_document.RaiseUserInterfaceCommand(new ItemEventArgs(ChangeInfo.AfterCollapse));
		}

		/// <summary>
		/// Gets or sets the outlining mode that should be enabled.
		/// </summary>
		[
		Category("Behavior"),
		Description("The outlining mode that should be enabled."),
		DefaultValue(OutliningMode.None),
		]
		public OutliningMode Mode {
			get { return _mode; }
			set {
				// The document is only notified when the mode actually changes.
				if (_mode != value) {
					_mode = value;
					_document.HandleOutliningModeChanged(EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Opens the specified <see cref="OutliningNode"/>, which is typically done in an automatic <see cref="IOutliningNodeParser"/>.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> to open.</param>
		public void Open(OutliningNode node) {
			if (_mode != OutliningMode.Automatic)
				throw new ApplicationException(Module.DecodeString("", 15));
			else
				OutliningNode.RebalanceChildren(node);
		}
		
		/// <summary>
		/// Removes the specified node.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> to remove.</param>
		/// <param name="keepDescendants">true to cause the node's descendants to be propogated to the node's parent; otherwise, false.</param>
		/// <returns>The node that the node was moved to, which was either the parent node or the root node; otherwise, null if an error occurred.</returns>
		public OutliningNode Remove(OutliningNode node, bool keepDescendants) {
			return OutliningNode.DetachFromParent(node, keepDescendants);
		}

		/// <summary>
		/// Gets the root container used to group outlining nodes.
		/// </summary>
		/// <value>The root container used to group outlining nodes.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public OutliningNode RootNode {
			get { return _rootNode; }
		}

	}

	#endregion

}
