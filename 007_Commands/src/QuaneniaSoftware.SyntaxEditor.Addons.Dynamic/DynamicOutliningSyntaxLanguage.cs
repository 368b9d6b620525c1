using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using QuaneniaSoftware.SyntaxEditor;

namespace QuaneniaSoftware.SyntaxEditor.Addons.Dynamic
{
    /// <summary>
    /// Provides the base implementation of a mechanism to use dynamic internal rules to tokenize source code to provide outlining support.
    /// </summary>
    public abstract class DynamicOutliningSyntaxLanguage : DynamicSyntaxLanguage
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicOutliningSyntaxLanguage"/> class.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public DynamicOutliningSyntaxLanguage() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicOutliningSyntaxLanguage"/> class.
        /// </summary>
        /// <param name="key">The language key.</param>
        /// <param name="secure">A value indicating whether the language is secure.</param>
        public DynamicOutliningSyntaxLanguage(String key, bool secure) : base(key, secure) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicOutliningSyntaxLanguage"/> class.
        /// </summary>
        /// <param name="assembly">The <see cref="Assembly"/> that contains the language definition.</param>
        /// <param name="manifestResourceName">The name of the resource that provides the language definition.</param>
        /// <param name="encryptionKey">The encryption key.</param>
        protected DynamicOutliningSyntaxLanguage(Assembly assembly, string manifestResourceName, Int32 encryptionKey) : base(assembly, manifestResourceName, encryptionKey) { }
        #endregion

        #region Properties

        #region AutoOutlineLanguageTransitions
        /// <summary>
        /// Gets a value indicating whether outlining should be automatically created for language transitions.
        /// </summary>
        /// <value>
        /// <b>true</b> if outlining should be automatically created for language transitions; otherwise, <b>false</b>.
        /// The default is <b>true</b>.
        /// </value>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool AutoOutlineLanguageTransitions
        {
            // This is consulted only when the document's language has child languages.
            get { return true; }
        }
        #endregion

        #endregion

        #region Methods

        #region GetTokenOutliningAction
        /// <summary>
        /// Called once per token, with tokenStream positioned on that token. On entry, outliningKey
        /// and tokenAction hold the language-transition defaults, or null and NoChange, and an
        /// override may replace either one. Start applies at the token's first character and End at
        /// its last.
        /// </summary>
        public abstract void GetTokenOutliningAction(TokenStream tokenStream, ref String outliningKey, ref OutliningNodeAction tokenAction);
        #endregion

        #region PerformAutomaticOutlining
        /// <summary>
        /// Performs automatic outlining given the parse text range specified.
        /// </summary>
        /// <param name="document">The current document.</param>
        /// <param name="parseTextRange">The parse text range to be outlined.</param>
        /// <returns>The <see cref="TextRange"/> of actual text that was outlined.  This may differ from the specified parse text range since outlining often outlines a larger range than the one that was changed to provide complete context.</returns>
        public override TextRange PerformAutomaticOutlining(Document document, TextRange parseTextRange)
        {
            // Initialize
            Boolean autoOutlineLanguageTransitions = ((document.Language.ChildLanguages.Count > 0) && (this.AutoOutlineLanguageTransitions));
            Outlining outlining = document.Outlining;
            ArrayList outliningPathIndexes = new ArrayList();
            LineIndicatorFlags lineIndicatorFlags = LineIndicatorFlags.None;
            OutliningNodeAction tokenAction = OutliningNodeAction.NoChange;
            OutliningNodeAction nodeAction = OutliningNodeAction.NoChange;
            Boolean isLanguageTransition = false;
            String outliningKey = null;
            // Scanning starts 10 characters before the change, clamped at 0, so text just ahead of
            // the edit is outlined again. For example, a FirstOffset of 25 gives 15, and a
            // FirstOffset of 4 gives 0.
            int startOffset = Math.Max(0, parseTextRange.FirstOffset - 10);
            // This is one past the last changed character, clamped to the document length. For
            // example, a LastOffset of 40 in a 100-character document gives 41.
            int minimumUnchangedModeOffset = Math.Min(document.Length, parseTextRange.LastOffset + 1);
            // This is the loop bound. It only grows while nodes are added, closed or removed,
            // unless a reset below brings it back to minimumUnchangedModeOffset.
            int maximumModeShiftOffset = minimumUnchangedModeOffset;
            // Int32.MaxValue means that no node depth has been recorded since the last reset.
            Int32 minimumShallowestUnchangedModeShiftDepth = Int32.MaxValue;
            OutliningNode lastModeShiftNode = null;
            // realStartOffset and realEndOffset keep the initial bounds for the range this method
            // returns.
            int realStartOffset = startOffset;
            int realEndOffset = minimumUnchangedModeOffset;

            // Find the node and path at the start offset
            OutliningNode modeShiftNode;
            // Sets modeShiftNode and outliningPathIndexes for startOffset. Both are then carried
            // through every character below.
            outlining.FindNodeAndPath(startOffset, out modeShiftNode, out outliningPathIndexes);

            TokenCollection tokens = document.Tokens;
            Int32 tokenIndex = tokens.IndexOf(startOffset);
            // When no token starts the scan, outlining falls back to the base implementation.
            if (tokenIndex == -1)
                return base.PerformAutomaticOutlining(document, parseTextRange);
            IToken token = tokens[tokenIndex];
            TokenStream tokenStream = document.GetTokenStream(tokenIndex);

            // The loop stops at the moving bound or at the last token. After the loop, token holds
            // the last token processed, and the return value uses it.
            while ((token.StartOffset < maximumModeShiftOffset) && (tokenIndex < tokens.Count))
            {
                token = tokens[tokenIndex++];

                // Determine the default outlining action for language transitions
                if (autoOutlineLanguageTransitions && token.HasFlag(LexicalParseFlags.LanguageEnd))
                {
                    // Both the start and the end of one child language build the same key, the
                    // language key plus the suffix, so the End case can match the node that the
                    // Start case added.
                    outliningKey = token.Language.Key + Constants.InternalScriptEditLanguageSuffix;
                    tokenAction = OutliningNodeAction.End;
                    isLanguageTransition = true;
                }
                else if (autoOutlineLanguageTransitions && token.HasFlag(LexicalParseFlags.LanguageStart))
                {
                    outliningKey = token.Language.Key + Constants.InternalScriptEditLanguageSuffix;
                    tokenAction = OutliningNodeAction.Start;
                    isLanguageTransition = true;
                }
                else
                {
                    outliningKey = null;
                    tokenAction = OutliningNodeAction.NoChange;
                    isLanguageTransition = false;
                }

                // Allow the language to provide the outlining action for the token
                tokenStream.Position = tokenIndex - 1;
                this.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);

                // Actions are applied one character at a time, so nodes that start or end inside
                // the token are met at their exact offsets.
                for (int offset = token.StartOffset; offset < token.EndOffset; offset++)
                {
                    lineIndicatorFlags = LineIndicatorFlags.None;
                    // The node and path are passed by ref. The checks below act on whatever this
                    // call leaves in them.
                    outlining.UpdateLineIndicators(offset, ref modeShiftNode, ref outliningPathIndexes, ref lineIndicatorFlags);

                    // Start actions apply at the first character of the token and end actions at the last character
                    switch (tokenAction)
                    {
                        case OutliningNodeAction.Start:
                            nodeAction = (offset == token.StartOffset ? OutliningNodeAction.Start : OutliningNodeAction.NoChange);
                            break;
                        case OutliningNodeAction.End:
                            nodeAction = (offset == token.EndOffset - 1 ? OutliningNodeAction.End : OutliningNodeAction.NoChange);
                            break;
                        default:
                            nodeAction = OutliningNodeAction.NoChange;
                            break;
                    }

                    switch (nodeAction)
                    {
                        case OutliningNodeAction.NoChange:
                        {
                            if ((!modeShiftNode.IsRoot) && (modeShiftNode.StartOffset == offset))
                            {
                                // An old node starts here but no longer has a start action, so remove it
                                minimumUnchangedModeOffset = Math.Max(minimumUnchangedModeOffset, modeShiftNode.EndOffset - 1);
                                // An existing node that starts at this offset no longer has a
                                // Start action here. The scan has to run at least to that node's
                                // last character so the text it covered is outlined again.
                                maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, minimumUnchangedModeOffset);
                                modeShiftNode = outlining.Remove(modeShiftNode, true);

                                // Make sure [0] now stores the correct number of child nodes
                                outliningPathIndexes.RemoveAt(0);
                                outliningPathIndexes[0] = (((int)outliningPathIndexes[0]) - 1);

                                // Reset search area if the node is shallower than the tracked depth
                                if ((maximumModeShiftOffset > minimumUnchangedModeOffset) && (modeShiftNode.NestingDepth < minimumShallowestUnchangedModeShiftDepth))
                                {
                                    lastModeShiftNode = null;
                                    maximumModeShiftOffset = minimumUnchangedModeOffset;
                                    minimumShallowestUnchangedModeShiftDepth = Int32.MaxValue;
                                }
                            }
                            else
                            {
                                // Open the nodes that end at this offset
                                OutliningNode endingNode = modeShiftNode;
                                // Walks outward through every node whose last character is this
                                // offset, parents included. Each one extends the scan and records
                                // its depth.
                                while ((!endingNode.IsRoot) && (endingNode.EndOffset - 1 == offset))
                                {
                                    if (!endingNode.IsOpen)
                                        outlining.Open(endingNode);
                                    lastModeShiftNode = endingNode;
                                    maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, endingNode.EndOffset - 1);
                                    minimumShallowestUnchangedModeShiftDepth = Math.Min(minimumShallowestUnchangedModeShiftDepth, endingNode.NestingDepth);
                                    endingNode = endingNode.ParentNode;
                                }
                            }
                            break;
                        }
                        case OutliningNodeAction.Start:
                        {
                            Boolean addNode = true;
                            if ((!modeShiftNode.IsRoot) && (modeShiftNode.StartOffset == offset))
                            {
                                // A node that already starts here under the same key is kept as it
                                // is, so unchanged regions are not rebuilt.
                                if (modeShiftNode.ParseData.Key == outliningKey)
                                {
                                    // The existing node already matches
                                    addNode = false;
                                }
                                else
                                {
                                    // Remove the old node that doesn't match
                                    minimumUnchangedModeOffset = Math.Max(minimumUnchangedModeOffset, modeShiftNode.EndOffset - 1);
                                    maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, minimumUnchangedModeOffset);
                                    modeShiftNode = outlining.Remove(modeShiftNode, true);

                                    // Reset search area if the node is shallower than the tracked depth
                                    if ((maximumModeShiftOffset > minimumUnchangedModeOffset) && (modeShiftNode.NestingDepth < minimumShallowestUnchangedModeShiftDepth))
                                    {
                                        lastModeShiftNode = null;
                                        maximumModeShiftOffset = minimumUnchangedModeOffset;
                                        minimumShallowestUnchangedModeShiftDepth = Int32.MaxValue;
                                    }
                                }
                            }
                            else
                            {
                                // Open the nodes that end at this offset
                                OutliningNode endingNode = modeShiftNode;
                                while ((!endingNode.IsRoot) && (endingNode.EndOffset - 1 == offset))
                                {
                                    if (!endingNode.IsOpen)
                                        outlining.Open(endingNode);
                                    lastModeShiftNode = endingNode;
                                    maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, endingNode.EndOffset - 1);
                                    minimumShallowestUnchangedModeShiftDepth = Math.Min(minimumShallowestUnchangedModeShiftDepth, endingNode.NestingDepth);
                                    endingNode = endingNode.ParentNode;
                                }
                            }

                            if (addNode)
                            {
                                // Create the node
                                modeShiftNode = outlining.Add(new OutliningNodeParseData(outliningKey, isLanguageTransition), offset);

                                // Update the path to the new node
                                outlining.GetNodePath(modeShiftNode, ref outliningPathIndexes, -1);

                                // Keep track of the depth so we know how shallow the node level must be
                                lastModeShiftNode = modeShiftNode;
                                // The new node's extent and depth feed the same bound and depth
                                // tracking as nodes that end here.
                                maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, modeShiftNode.EndOffset - 1);
                                minimumShallowestUnchangedModeShiftDepth = Math.Min(minimumShallowestUnchangedModeShiftDepth, modeShiftNode.NestingDepth);
                            }
                            break;
                        }
                        case OutliningNodeAction.End:
                        {
                            if ((!modeShiftNode.IsRoot) && (modeShiftNode.StartOffset == offset))
                            {
                                // An old node starts here, so remove it
                                minimumUnchangedModeOffset = Math.Max(minimumUnchangedModeOffset, modeShiftNode.EndOffset - 1);
                                maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, minimumUnchangedModeOffset);
                                modeShiftNode = outlining.Remove(modeShiftNode, true);

                                // Make sure [0] now stores the correct number of child nodes
                                outliningPathIndexes.RemoveAt(0);
                                outliningPathIndexes[0] = (((int)outliningPathIndexes[0]) - 1);

                                // Reset search area if the node is shallower than the tracked depth
                                if ((maximumModeShiftOffset > minimumUnchangedModeOffset) && (modeShiftNode.NestingDepth < minimumShallowestUnchangedModeShiftDepth))
                                {
                                    lastModeShiftNode = null;
                                    maximumModeShiftOffset = minimumUnchangedModeOffset;
                                    minimumShallowestUnchangedModeShiftDepth = Int32.MaxValue;
                                }
                            }

                            // Find the node that is closed by this token
                            OutliningNode endNode = modeShiftNode;
                            // Walks up to the nearest enclosing node with the same key. If no node
                            // has that key, the walk stops at the root and nothing is closed.
                            while ((!endNode.IsRoot) && (endNode.ParseData.Key != outliningKey))
                                endNode = endNode.ParentNode;
                            if (isLanguageTransition)
                            {
                                // Language transitions close the nearest language transition node
                                while ((!endNode.IsRoot) && (!endNode.ParseData.IsLanguageTransition))
                                    endNode = endNode.ParentNode;
                            }

                            // A root end node means nothing matched, so the tree is left as it is.
                            if ((endNode != null) && (!endNode.IsRoot))
                            {
                                // When endNode is the node handled most recently, its old end is
                                // not carried into minimumUnchangedModeOffset.
                                if (endNode != lastModeShiftNode)
                                    minimumUnchangedModeOffset = Math.Max(minimumUnchangedModeOffset, endNode.EndOffset - 1);
                                maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, minimumUnchangedModeOffset);

                                // Close the node
                                outlining.Close(endNode, offset + 1);

                                // Open the parent nodes that end at this offset
                                OutliningNode endingNode = endNode.ParentNode;
                                while ((!endingNode.IsRoot) && (endingNode.EndOffset - 1 == offset))
                                {
                                    if (!endingNode.IsOpen)
                                        outlining.Open(endingNode);
                                    lastModeShiftNode = endingNode;
                                    maximumModeShiftOffset = Math.Max(maximumModeShiftOffset, endingNode.EndOffset - 1);
                                    minimumShallowestUnchangedModeShiftDepth = Math.Min(minimumShallowestUnchangedModeShiftDepth, endingNode.NestingDepth);
                                    endingNode = endingNode.ParentNode;
                                }

                                // Scanning continues from the parent of the node that was just
                                // closed.
                                modeShiftNode = endNode.ParentNode;

                                // Reset search area if the node is shallower than the tracked depth
                                if ((maximumModeShiftOffset > minimumUnchangedModeOffset) && (modeShiftNode.NestingDepth < minimumShallowestUnchangedModeShiftDepth))
                                {
                                    lastModeShiftNode = null;
                                    maximumModeShiftOffset = minimumUnchangedModeOffset;
                                    minimumShallowestUnchangedModeShiftDepth = Int32.MaxValue;
                                }

                                // Update the path to the parent node
                                outlining.GetNodePath(modeShiftNode, ref outliningPathIndexes, endNode.Index);
                            }
                            break;
                        }
                    }
                }
            }

            // The returned range never ends before the last scanned token. For example, an edit
            // ending at 40 whose last scanned token ends at 57 reports an end of 57.
            return new TextRange(realStartOffset, Math.Max(token.EndOffset, realEndOffset));
        }
        #endregion

        #endregion
    }
}
