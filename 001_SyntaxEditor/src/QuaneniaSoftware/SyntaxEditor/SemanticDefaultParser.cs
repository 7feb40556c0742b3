/*
 * Rebuilds the automatic outlining tree after a document edit by walking the tokens from the start
 * of the lexical parse range and starting, keeping, removing, closing or reopening nodes offset by
 * offset. Each token first gets an action: a start or end for a language transition, when
 * transitions are enabled and the root language has child languages, and then whatever
 * GetTokenOutliningAction, which does nothing here, makes of it. A cursor node and its index path
 * are carried through every offset, and two parse limits keep growing while nodes are removed,
 * reopened or added, so the walk runs past the original range until the tree settles. The returned
 * range covers the reparsed text plus any collapsed nodes that had to be expanded.
 */
using System;
using System.Collections;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

    /// <summary>
    /// Performs simple semantic analysis on a syntax language document.
    /// </summary>
    public class SemanticDefaultParser : SemanticParser {

        /// <summary>
        /// Gets the type of automatic outlining support provided by this semantic parser.
        /// </summary>
        public override AutomaticOutliningSupportType AutomaticOutliningSupportType { get {
            // SemanticParser.GetAutomaticOutliningRange returns Range.Empty for this value when
            // the root language has no child languages, so PerformAutomaticOutlining runs only for
            // documents that mix languages.
            return AutomaticOutliningSupportType.MultipleLanguagesOnly;	// Simple semantic parser favors multiple languages in a document
        } }

        /// <summary>
        /// Gets whether outlining should automatically be performed on transitions
        /// into a new language.
        /// </summary>
        public virtual bool AutoOutlineLanguageTransitions { get { return true; } }

        /// <summary>
        /// Gets the outlining action for a token key.
        /// </summary>
        /// <param name="tokenStream">A <see cref="Token"/> stream under analysis.</param>
        /// <param name="outliningKey">Return value key used to mark the outlined region.</param>
        /// <param name="tokenAction">Return value action that matches the specified token.</param>
        public virtual void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction) {
        }
        
        /// <summary>
        /// Adjusts the outlining if the document's mode is automatic.
        /// </summary>
        /// <param name="document"></param>
        /// <param name="modification"></param>
        /// <returns></returns>
        public override Range PerformAutomaticOutlining(Document document, DocumentModification modification) {
            // Determine if automatic outlining should create new nodes for language transitions
            bool autoOutlineLanguageTransitions = (document.Language.ChildLanguages.Count > 0) && this.AutoOutlineLanguageTransitions;

            // Get the document's outlining information
            Outlining outlining = document.Outlining;
            
            // Initialize variables
            ArrayList indexPath = new ArrayList();
            OutliningNodeFlags flags = OutliningNodeFlags.None;
            // The token action is chosen once per token, while the node action below is worked out
            // again for every offset of that token.
            OutliningNodeAction tokenAction = OutliningNodeAction.NoChange;
            OutliningNodeAction nodeAction = OutliningNodeAction.NoChange;
            bool isLanguageTransition;
            // The key names the kind of region and is compared with ParseData.Key, both to keep a
            // matching node that already starts here and to find the node that an end closes.
            string outliningKey = null;
            
            int lexicalParseOffsetRangeMin = modification.LexicalParseOffsetRange.Min;
            // The structural limit grows to the old end of every node that is removed or closed,
            // because the text it covered must be rescanned.
            int structuralParseLimitOffset = modification.LexicalParseOffsetRange.Max;
            // The combined limit bounds the token loop; it also grows with nodes that are reopened
            // or added, and can fall back to the structural limit.
            int combinedParseLimitOffset = modification.LexicalParseOffsetRange.Max;
            // Starting at Int32.MaxValue lets the first Math.Min take any real nesting depth.
            int minimumNestingDepthFound = Int32.MaxValue;
            // Holds the node most recently added or reopened, so that closing that same node does
            // not extend the structural limit.
            OutliningNode nodeAtOutliningNodeActionStart = null;
            // The result start and end only widen, when a collapsed node around the modification
            // is expanded.
            int resultStartOffset = lexicalParseOffsetRangeMin;
            int resultEndOffset = structuralParseLimitOffset;

            // Move to the token at the start of the lexical parse range
            OutliningNode outliningNode;
            TokenCollection tokens = document.Tokens;
            // Places the cursor node and index path at the first offset to be parsed.
            outlining.GetNodePath(lexicalParseOffsetRangeMin, out outliningNode, out indexPath);
            int tokensCurrentIndex = tokens.IndexOf(lexicalParseOffsetRangeMin);
            Token currentToken = tokens[tokensCurrentIndex];
            // The stream is given to GetTokenOutliningAction so an override can look at
            // neighbouring tokens.
            TokenStream tokenStream = document.GetTokenStream(tokensCurrentIndex);

            // Parse the tokens until the parse limit is reached
            while ((currentToken.StartOffset < combinedParseLimitOffset) && (tokensCurrentIndex < tokens.Count)) {
                // After this post-increment the index is one past currentToken, which is why the
                // stream position is set to the index minus one before asking for the action.
                currentToken = tokens[tokensCurrentIndex++];

                // Determine the outlining action for language transitions
                if (autoOutlineLanguageTransitions && currentToken.HasFlag(LexicalParseFlags.LanguageEnd)) {
                    // An end flag is tested before a start flag, so a token carrying both acts as
                    // an end; a language key such as Xml yields the key XmlLanguageTransitionEnd.
                    outliningKey = currentToken.Language.Key + "LanguageTransitionEnd";
                    tokenAction = OutliningNodeAction.End;
                    isLanguageTransition = true;
                }
                else if (autoOutlineLanguageTransitions && currentToken.HasFlag(LexicalParseFlags.LanguageStart)) {
                    // Start and end keys differ, which is harmless because a transition end closes
                    // the nearest transition node and never matches by key.
                    outliningKey = currentToken.Language.Key + "LanguageTransitionStart";
                    tokenAction = OutliningNodeAction.Start;
                    isLanguageTransition = true;
                }
                else {
                    // The key and action are reset for each token so that the previous token's
                    // action never carries over.
                    outliningKey = null;
                    tokenAction = OutliningNodeAction.NoChange;
                    isLanguageTransition = false;
                }

                // Move the document's token stream and get the outlining node action for this token
                tokenStream.Position = tokensCurrentIndex - 1;
                // Key and action are passed by reference so an override may replace or clear the
                // transition action.
                this.GetTokenOutliningAction(tokenStream, ref outliningKey, ref tokenAction);

                // Process each offset of the token
                for (int offset = currentToken.StartOffset; offset <= currentToken.EndOffset; offset++) {
                    flags = OutliningNodeFlags.None;
                    // The cursor node and index path are passed by reference, so the walk keeps
                    // its place in the tree from one offset to the next.
                    outlining.ComputeIndicators(offset, ref outliningNode, ref indexPath, ref flags);

                    // Expand any collapsed nodes that contain the modification
                    if (offset == modification.StartOffset) {
                        // Only at the modification's start offset, every collapsed ancestor of the
                        // cursor is expanded and the result range widens to its full extent so it
                        // can be redrawn.
                        for (OutliningNode expandNode = outliningNode; !expandNode.IsRoot; expandNode = expandNode.ParentNode) {
                            if (!expandNode.Expanded) {
                                resultStartOffset = Math.Min(resultStartOffset, expandNode.StartOffset);
                                resultEndOffset = Math.Max(resultEndOffset, expandNode.EndOffset);
                                expandNode.SetExpanded(true);
                            }
                        }
                    }

                    // Determine the node action at this offset
                    switch (tokenAction) {
                        // A start applies only at the token's first offset and an end only at its
                        // last; for a token spanning 10 to 14 with a start action, offset 10 gets
                        // Start and 11 to 14 get NoChange.
                        case OutliningNodeAction.Start:
                            nodeAction = (offset == currentToken.StartOffset ? OutliningNodeAction.Start : OutliningNodeAction.NoChange);
                            break;
                        case OutliningNodeAction.End:
                            nodeAction = (offset == currentToken.EndOffset ? OutliningNodeAction.End : OutliningNodeAction.NoChange);
                            break;
                        default:
                            nodeAction = OutliningNodeAction.NoChange;
                            break;
                    }

                    // Perform the outlining action
                    switch (nodeAction) {
                        case OutliningNodeAction.Start: {
                            // A non-root node that already starts here with the same key is kept
                            // as it is, so rescanning unchanged text does not rebuild its nodes.
                            bool addNode = true;
                            if ((!outliningNode.IsRoot) && (outliningNode.StartOffset == offset)) {
                                if (outliningNode.ParseData.Key == outliningKey) {
                                    // A matching node already starts here
                                    addNode = false;
                                }
                                else {
                                    // Remove the mismatched node
                                    structuralParseLimitOffset = Math.Max(structuralParseLimitOffset, outliningNode.EndOffset);
                                    // A node starting here with another key is stale; its old
                                    // extent is rescanned, and Remove returns the node that
                                    // becomes the new cursor.
                                    combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, structuralParseLimitOffset);
                                    outliningNode = outlining.Remove(outliningNode, true);
                                    // If the combined limit was pushed past the structural one and
                                    // the cursor is now shallower than every node that pushed it,
                                    // that extension no longer applies, so the limit falls back
                                    // and tracking restarts.
                                    if ((combinedParseLimitOffset > structuralParseLimitOffset) && (outliningNode.NestingDepth < minimumNestingDepthFound)) {
                                        nodeAtOutliningNodeActionStart = null;
                                        combinedParseLimitOffset = structuralParseLimitOffset;
                                        minimumNestingDepthFound = Int32.MaxValue;
                                    }
                                }
                            }
                            else {
                                // Reopen the nodes that end at this offset
                                for (OutliningNode openNode = outliningNode; (!openNode.IsRoot) && (openNode.EndOffset == offset); openNode = openNode.ParentNode) {
                                    // When the cursor is not a node starting here, nodes that end
                                    // exactly here are reopened so that text past this offset can
                                    // fall inside them again; their ends and depths feed the
                                    // combined limit.
                                    if (!openNode.IsOpen)
                                        outlining.Open(openNode);
                                    nodeAtOutliningNodeActionStart = openNode;
                                    combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, openNode.EndOffset);
                                    minimumNestingDepthFound = Math.Min(minimumNestingDepthFound, openNode.NestingDepth);
                                }
                            }

                            if (addNode) {
                                // The new node becomes the cursor and is recorded as the node
                                // opened in this pass.
                                outliningNode = outlining.Add(new OutliningNodeParseData(outliningKey, isLanguageTransition), offset);
                                outlining.BuildIndexPath(outliningNode, ref indexPath, -1);
                                nodeAtOutliningNodeActionStart = outliningNode;

                                // Cache the root node depth in case it is changed by this insertion
                                combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, outliningNode.EndOffset);
                                // For example, a node added at depth 2 when the minimum is still
                                // Int32.MaxValue sets the minimum to 2, and a later removal that
                                // leaves the cursor at depth 1 then resets the limits.
                                minimumNestingDepthFound = Math.Min(minimumNestingDepthFound, outliningNode.NestingDepth);
                            }
                            break;
                        }

                        case OutliningNodeAction.NoChange:
                            // A non-root node that starts at an offset where no action now occurs
                            // no longer has its start token, so it is removed and its old extent
                            // rescanned.
                            if ((!outliningNode.IsRoot) && (outliningNode.StartOffset == offset)) {
                                // Remove the node that no longer starts at this offset
                                structuralParseLimitOffset = Math.Max(structuralParseLimitOffset, outliningNode.EndOffset);
                                combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, structuralParseLimitOffset);
                                outliningNode = outlining.Remove(outliningNode, true);
                                // The index path keeps the innermost level at position 0, so the
                                // removed node's entry is dropped and the next entry is reduced by
                                // one.
                                indexPath.RemoveAt(0);
                                indexPath[0] = (int)indexPath[0] - 1;
                                if ((combinedParseLimitOffset > structuralParseLimitOffset) && (outliningNode.NestingDepth < minimumNestingDepthFound)) {
                                    nodeAtOutliningNodeActionStart = null;
                                    combinedParseLimitOffset = structuralParseLimitOffset;
                                    minimumNestingDepthFound = Int32.MaxValue;
                                }
                            }
                            else {
                                // Reopen the nodes that end at this offset
                                for (OutliningNode openNode = outliningNode; (!openNode.IsRoot) && (openNode.EndOffset == offset); openNode = openNode.ParentNode) {
                                    // As in the start case, nodes ending exactly here are reopened
                                    // and their ends and depths tracked.
                                    if (!openNode.IsOpen)
                                        outlining.Open(openNode);
                                    nodeAtOutliningNodeActionStart = openNode;
                                    combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, openNode.EndOffset);
                                    minimumNestingDepthFound = Math.Min(minimumNestingDepthFound, openNode.NestingDepth);
                                }
                            }
                            break;

                        case OutliningNodeAction.End: {
                            // An end token cannot begin a region, so a node that starts at this
                            // offset is removed before a node is closed.
                            if ((!outliningNode.IsRoot) && (outliningNode.StartOffset == offset)) {
                                // Remove the node that starts at this offset
                                structuralParseLimitOffset = Math.Max(structuralParseLimitOffset, outliningNode.EndOffset);
                                combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, structuralParseLimitOffset);
                                outliningNode = outlining.Remove(outliningNode, true);
                                indexPath.RemoveAt(0);
                                indexPath[0] = (int)indexPath[0] - 1;
                                if ((combinedParseLimitOffset > structuralParseLimitOffset) && (outliningNode.NestingDepth < minimumNestingDepthFound)) {
                                    nodeAtOutliningNodeActionStart = null;
                                    combinedParseLimitOffset = structuralParseLimitOffset;
                                    minimumNestingDepthFound = Int32.MaxValue;
                                }
                            }

                            // Navigate up to the node with a matching key
                            OutliningNode closeNode = outliningNode;
                            // A regular end climbs to the nearest ancestor with the same key; if
                            // none has it the search stops at the root.
                            while ((!closeNode.IsRoot) && (!isLanguageTransition) && (closeNode.ParseData.Key != outliningKey))
                                closeNode = closeNode.ParentNode;

                            // Language transitions close the nearest transition node
                            if (isLanguageTransition) {
                                // A language-transition end instead climbs to the nearest ancestor
                                // marked as a language transition.
                                while ((!closeNode.IsRoot) && (!closeNode.ParseData.IsLanguageTransition))
                                    closeNode = closeNode.ParentNode;
                            }

                            // When the search reaches the root nothing is closed, so an unmatched
                            // end is ignored.
                            if ((closeNode != null) && (!closeNode.IsRoot)) {
                                // A node that this pass just added or reopened does not extend the
                                // structural limit when closed, since its current end was set
                                // during this pass.
                                if (closeNode != nodeAtOutliningNodeActionStart)
                                    structuralParseLimitOffset = Math.Max(structuralParseLimitOffset, closeNode.EndOffset);
                                combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, structuralParseLimitOffset);

                                // Close the node
                                outlining.Close(closeNode, offset);

                                // Reopen the ancestor nodes that end at this offset
                                for (outliningNode = closeNode.ParentNode; (!outliningNode.IsRoot) && (outliningNode.EndOffset == offset); outliningNode = outliningNode.ParentNode) {
                                    // Closing at this offset can leave ancestors that end exactly
                                    // here, and these are reopened just as in the other cases.
                                    if (!outliningNode.IsOpen)
                                        outlining.Open(outliningNode);
                                    nodeAtOutliningNodeActionStart = outliningNode;
                                    combinedParseLimitOffset = Math.Max(combinedParseLimitOffset, outliningNode.EndOffset);
                                    minimumNestingDepthFound = Math.Min(minimumNestingDepthFound, outliningNode.NestingDepth);
                                }

                                // Move up a level to the node above the one just closed
                                outliningNode = closeNode.ParentNode;
                                // Moving the cursor up to the parent can drop it below the
                                // shallowest tracked depth, which resets the combined limit as
                                // elsewhere.
                                if ((combinedParseLimitOffset > structuralParseLimitOffset) && (outliningNode.NestingDepth < minimumNestingDepthFound)) {
                                    nodeAtOutliningNodeActionStart = null;
                                    combinedParseLimitOffset = structuralParseLimitOffset;
                                    minimumNestingDepthFound = Int32.MaxValue;
                                }
                                // The index path is rebuilt for the parent, using the closed
                                // node's position among its siblings.
                                outlining.BuildIndexPath(outliningNode, ref indexPath, closeNode.Index);
                            }
                            break;
                        }
                    }
                }
            }

            // The end takes the larger of the last parsed token's end and the widened end; with an
            // initial range of 0 to 50, an expanded node from 40 to 120 and a last token ending at
            // 60, the result is 0 to 120.
            return new Range(resultStartOffset, Math.Max(currentToken.EndOffset, resultEndOffset));
        }
    }

}
