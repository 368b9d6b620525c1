using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// The OutliningParser class for CollapsibleNodes
	/// </summary>
	public class CollapsibleNodeOutliningParser {

		private ArrayList sort = new ArrayList();

		/// <summary>
		/// Adds the specifed parser data to the collection.
		/// </summary>
		/// <param name="parserData">The parser data.</param>
		public void Add(CollapsibleNodeOutliningParserData parserData) {
			sort.Add(parserData);
		}

		/// <summary>
		/// Adds the specified AST node for outlining.
		/// </summary>
		/// <param name="node">The <see cref="IAstNode"/> to add.</param>
		public void AddFromAstNode(IAstNode node) {
			if (node == null)
				return;
			parseAstNode(null, node);
		}

		void parseAstNode(ICompilationUnit compilation, IAstNode node) {
			if (node is ICollapsibleNode) {
				// Add a new CollapsibleNodeParserData object for this item
				ICollapsibleNode collapsible = (ICollapsibleNode)node;
				if ((collapsible != null) && (collapsible.IsCollapsible)) {

					// Add a data entry for the start item
					Add(new CollapsibleNodeOutliningParserData(collapsible.StartOffset, OutliningNodeAction.Start, collapsible));
			
					// Add a data entry for the end item
					if (collapsible.EndOffset != -1)
						Add(new CollapsibleNodeOutliningParserData(collapsible.EndOffset - 1, OutliningNodeAction.End, collapsible));
				}
			}

			// Only visit child nodes if allowed
			if ((compilation != null) && (!compilation.HasLanguageTransitions) && (!compilation.ShouldVisitChildNodesForOutlining(node)))
				return;

			// If this is a compilation unit, add any syntax-specific outlining
			if (node is ICompilationUnit) {
				compilation = (ICompilationUnit)node;
				compilation.UpdateOutliningParser(this);
			}

			if (node.ChildNodeCount > 0) {
				foreach (IAstNode childAstNode in node.ChildNodes)
					parseAstNode(compilation, childAstNode);
			}
		}

		/// <summary>
		/// Updates the specified <see cref="Outlining"/> collection.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose <see cref="Outlining"/> object is to be updated.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> that was parsed.</param>
		/// <param name="node">The <see cref="IAstNode"/> to add.</param>
		/// <returns>The range that was updated in the outlining heirarchy.</returns>
		public TextRange UpdateOutlining(Document document, TextRange parseTextRange, IAstNode node) {
			AddFromAstNode(node);
			return UpdateOutlining(document, parseTextRange);
		}

		/// <summary>
		/// Updates the specified <see cref="Outlining"/> collection.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose <see cref="Outlining"/> object is to be updated.</param>
		/// <param name="parseTextRange">The <see cref="TextRange"/> that was parsed.</param>
		/// <returns>The range that was updated in the outlining heirarchy.</returns>
		public TextRange UpdateOutlining(Document document, TextRange parseTextRange) {
			if (sort.Count == 0) {
				// Special case where user wants to clear out all outlining
				document.Outlining.Clear();
				return TextRange.Deleted;
			}

			// Sort the data by its offset location
			sort.Sort();

			// Remove data entries that share an offset with the previous entry
			for (int index = sort.Count - 1; index >= 1; index--) {
				if (((CollapsibleNodeOutliningParserData)sort[index]).Offset == ((CollapsibleNodeOutliningParserData)sort[index - 1]).Offset)
					sort.RemoveAt(index);
			}

			// Prepare for outlining update
			bool isLanguageTransition = false;
			CollapsibleNodeOutliningParserData data = null;
			int dataIndex = 0;
			int dataCount = sort.Count;
			Outlining outlining = document.Outlining;
			ArrayList nodePath = new ArrayList();
			OutliningNodeAction action = OutliningNodeAction.NoChange;
			int updateStartOffset = Math.Max(0, parseTextRange.StartOffset - 10);
			int updateEndOffset = parseTextRange.EndOffset + 10;
			int minimumNestingDepth = int.MaxValue;
			OutliningNode currentOutliningNode = null;
			int scanEndOffset = updateEndOffset;
			int rangeStartOffset = updateStartOffset;
			int rangeEndOffset = updateEndOffset;

			// Skip data that precedes the update range
			while (dataIndex < dataCount) {
				data = (CollapsibleNodeOutliningParserData)sort[dataIndex++];
				if (data.Offset >= updateStartOffset)
					break;
			}

			OutliningNode node;
			outlining.FindNodeAndPath(updateStartOffset, out node, out nodePath);
			int offset = updateStartOffset;

			while ((offset < scanEndOffset) && (offset < document.Length)) {
				if ((data != null) && (offset == data.Offset)) {
					action = data.Action;
					isLanguageTransition = data.Node is LanguageTransitionAstNode;
				}
				else
					action = OutliningNodeAction.NoChange;

				int nextOffset = outlining.FindNextOffset(offset, ref node, ref nodePath);
				OutliningNode scanNode;

				switch (action) {
					case OutliningNodeAction.End:
						// Remove a node that starts at this offset
						if ((!node.IsRoot) && (node.StartOffset == offset)) {
							updateEndOffset = Math.Max(updateEndOffset, node.EndOffset - 1);
							scanEndOffset = Math.Max(scanEndOffset, updateEndOffset);
							node = outlining.Remove(node, true);
							nodePath.RemoveAt(0);
							nodePath[0] = (int)nodePath[0] - 1;
							if ((scanEndOffset > updateEndOffset) && (node.NestingDepth < minimumNestingDepth)) {
								currentOutliningNode = null;
								scanEndOffset = updateEndOffset;
								minimumNestingDepth = int.MaxValue;
							}
						}

						// Find the node that the end item closes
						OutliningNode matchNode = node;
						while (!matchNode.IsRoot) {
							if (matchNode.ParseData.Key == data.Node.Key) {
								if (isLanguageTransition) {
									while ((!matchNode.IsRoot) && (!matchNode.ParseData.IsLanguageTransition))
										matchNode = matchNode.ParentNode;
								}
								break;
							}
							matchNode = matchNode.ParentNode;
						}

						if ((matchNode != null) && (!matchNode.IsRoot)) {
							if (matchNode != currentOutliningNode)
								updateEndOffset = Math.Max(updateEndOffset, matchNode.EndOffset - 1);
							scanEndOffset = Math.Max(scanEndOffset, updateEndOffset);
							outlining.Close(matchNode, offset + 1);

							// Open parent nodes that end at this offset
							node = matchNode.ParentNode;
							while ((!node.IsRoot) && (node.EndOffset - 1 == offset)) {
								if (!node.IsOpen)
									outlining.Open(node);
								currentOutliningNode = node;
								scanEndOffset = Math.Max(scanEndOffset, node.EndOffset - 1);
								minimumNestingDepth = Math.Min(minimumNestingDepth, node.NestingDepth);
								node = node.ParentNode;
							}

							node = matchNode.ParentNode;
							if ((scanEndOffset > updateEndOffset) && (node.NestingDepth < minimumNestingDepth)) {
								currentOutliningNode = null;
								scanEndOffset = updateEndOffset;
								minimumNestingDepth = int.MaxValue;
							}
							outlining.GetNodePath(node, ref nodePath, matchNode.Index);
						}
						break;

					case OutliningNodeAction.Start:
						bool addNode = true;
						if ((!node.IsRoot) && (node.StartOffset == offset)) {
							if (node.ParseData.Key != data.Node.Key) {
								// A different node starts here so remove it
								updateEndOffset = Math.Max(updateEndOffset, node.EndOffset - 1);
								scanEndOffset = Math.Max(scanEndOffset, updateEndOffset);
								node = outlining.Remove(node, true);
								if ((scanEndOffset > updateEndOffset) && (node.NestingDepth < minimumNestingDepth)) {
									currentOutliningNode = null;
									scanEndOffset = updateEndOffset;
									minimumNestingDepth = int.MaxValue;
								}
							}
							else {
								// The node already exists
								addNode = false;
							}
						}
						else {
							// Open nodes that end at this offset
							scanNode = node;
							while ((!scanNode.IsRoot) && (scanNode.EndOffset - 1 == offset)) {
								if (!scanNode.IsOpen)
									outlining.Open(scanNode);
								currentOutliningNode = scanNode;
								scanEndOffset = Math.Max(scanEndOffset, scanNode.EndOffset - 1);
								minimumNestingDepth = Math.Min(minimumNestingDepth, scanNode.NestingDepth);
								scanNode = scanNode.ParentNode;
							}
						}

						if (addNode) {
							node = outlining.Add((IOutliningNodeParseData)data.Node, offset);
							outlining.GetNodePath(node, ref nodePath, -1);
							currentOutliningNode = node;
							scanEndOffset = Math.Max(scanEndOffset, node.EndOffset - 1);
							minimumNestingDepth = Math.Min(minimumNestingDepth, node.NestingDepth);
						}
						break;

					case OutliningNodeAction.NoChange:
						if ((!node.IsRoot) && (node.StartOffset == offset)) {
							// A node starts where no data exists so remove it
							updateEndOffset = Math.Max(updateEndOffset, node.EndOffset - 1);
							scanEndOffset = Math.Max(scanEndOffset, updateEndOffset);
							node = outlining.Remove(node, true);
							nodePath.RemoveAt(0);
							nodePath[0] = (int)nodePath[0] - 1;
							if ((scanEndOffset > updateEndOffset) && (node.NestingDepth < minimumNestingDepth)) {
								currentOutliningNode = null;
								scanEndOffset = updateEndOffset;
								minimumNestingDepth = int.MaxValue;
							}
						}
						else {
							// Open nodes that end at this offset
							scanNode = node;
							while ((!scanNode.IsRoot) && (scanNode.EndOffset - 1 == offset)) {
								if (!scanNode.IsOpen)
									outlining.Open(scanNode);
								currentOutliningNode = scanNode;
								scanEndOffset = Math.Max(scanEndOffset, scanNode.EndOffset - 1);
								minimumNestingDepth = Math.Min(minimumNestingDepth, scanNode.NestingDepth);
								scanNode = scanNode.ParentNode;
							}
						}
						break;
				}

				// Move to the next data entry if the current one was processed
				if ((data != null) && (offset == data.Offset)) {
					if (dataIndex < dataCount)
						data = (CollapsibleNodeOutliningParserData)sort[dataIndex++];
					else
						data = null;
				}

				int nextDataOffset = (data != null ? data.Offset : int.MaxValue);
				offset = Math.Max(offset, Math.Min(nextDataOffset, nextOffset) - 1);
				offset++;
			}

			// Update update range
			return new TextRange(rangeStartOffset, Math.Max(offset, rangeEndOffset));
		}
	}
}
