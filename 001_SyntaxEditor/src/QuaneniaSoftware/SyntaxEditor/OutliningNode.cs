using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor {

    /// <summary>
    /// Represents an outlining (or "folding") node in a parsed document.
    /// </summary>
    /// <remarks>The <see cref="OutliningNode"/> class is used in a "containment" relationship to provide a hierarchical tree structure of nodes and appropriate visual representation.</remarks>
    public class OutliningNode: IComparable, IEnumerable {
        internal const string EllipsisText = "...";
        private const int openEndOffset = -1;

        private ArrayList				childNodeList;		// A collection of outlining nodes
        private string					collapsedText;		// An override text to display as the node is collapsed
        private Document				document;			// The document
        private OutliningNode			parentNode;			// The parent outlining node
        private IOutliningNodeParseData parseData;			// The parse data (for example, a collapsible region is stored as a "key" that specifies the text to be used to display of the "blurb")

        private int						endOffset = openEndOffset;		// The ending offset of the outlining region; -1 when open
        private bool					expanded = true;	// Determines whether the node is expanded or not
        private int						index = 0;			// The index of the outlining node in the collection of child nodes
        private int						startOffset = 0;	// The starting offset of the outlining region

        internal OutliningNode(Document document): this(document, null, -1, openEndOffset) {}
        private OutliningNode(Document document, IOutliningNodeParseData parseData, int startOffset, int endOffset) {
			
			// Save document
			this.document = document;

			// Assign inner variables
			this.parseData					= parseData;
			this.startOffset				= startOffset;
            this.endOffset					  = endOffset;

            childNodeList = new ArrayList(0);
        }

		/// <summary>
		/// Adds an open <see cref="OutliningNode"/> to an existing <see cref="OutliningNode"/>'s child node collection.
		/// </summary>
		internal static OutliningNode AddOpenNode(OutliningNode rootNode, IOutliningNodeParseData parseData, int startOffset) {
			
			// Remove any nodes that start or end at the offset
			rootNode.RemoveNodesAt(startOffset);

            // Create the new node
            OutliningNode newNode = new OutliningNode(rootNode.Document, parseData, startOffset, openEndOffset);

            // Get the parent node
            OutliningNode lastNode = rootNode.FindNodeRecursive(startOffset);

            int insertIndex = (lastNode != null) ? lastNode.InnerAdd(newNode, true) : rootNode.InnerAdd(newNode, true);
            insertIndex++;

            // Move any nodes that it contains into the new node
            while ((insertIndex < newNode.ParentNode.Count) && (newNode.Contains(newNode.ParentNode[insertIndex].StartOffset, newNode.ParentNode[insertIndex].EndOffset))) newNode.ParentNode[insertIndex].InnerMoveTo(newNode);

            // Return the new outlining node
			return newNode;
		}

		/// <summary>
		/// Adds an <see cref="OutliningNode"/> to an existing <see cref="OutliningNode"/>'s child node collection.
		/// </summary>
		internal static OutliningNode AddNode(OutliningNode rootNode, IOutliningNodeParseData parseData, int startOffset, int endOffset) {
			
			// Validate the offsets
			if ((endOffset != openEndOffset) && (startOffset >= endOffset)) throw new ApplicationException("\"startOffset\" must be less than \"endOffset\"");
			
			// Remove any nodes that start or end at the offset
			rootNode.RemoveNodesAt(startOffset);

            // Create the new node
            OutliningNode newNode = new OutliningNode(rootNode.Document, parseData, startOffset, endOffset);

            // Get the parent node
            OutliningNode lastNode = rootNode.FindNodeRecursive(startOffset);

            if (lastNode != null) {
                // Walk up the chain and remove any ancestors that end before the new node
                OutliningNode parentNode = lastNode;
                while (!parentNode.IsRoot) {
                    if (parentNode.EndOffset >= endOffset) {
                        parentNode = parentNode.ParentNode;
                        continue;
                    }

                    OutliningNode outerNode = parentNode.ParentNode;
                    outerNode.InnerRemove(parentNode, outerNode);
                    parentNode = outerNode;
                }

                // Get the parent node again
                lastNode = rootNode.FindNodeRecursive(startOffset);
            }

            int insertIndex = (lastNode != null) ? lastNode.InnerAdd(newNode, true) : rootNode.InnerAdd(newNode, true);
            insertIndex++;

            // Move any nodes that it contains into the new node
            while ((insertIndex < newNode.ParentNode.Count) && (newNode.Contains(newNode.ParentNode[insertIndex].StartOffset))) {
                if (newNode.Contains(newNode.ParentNode[insertIndex].EndOffset)) {
                    newNode.ParentNode[insertIndex].InnerMoveTo(newNode);
                }
                else {
                    newNode.ParentNode.InnerRemove(newNode.ParentNode[insertIndex], newNode.ParentNode);
                }
            }

			return newNode;
		}

		/// <summary>
		/// Removes all child nodes of the specified outlining node.
		/// </summary>
		internal static void ClearChildrenOf(OutliningNode rootNode) {
			rootNode.InnerRemoveAllDescendants();
		}

		/// <summary>
		/// Closes the specified node at the offset and moves its child nodes after the offset to its parent node.
		/// </summary>
		internal static void SplitNode(OutliningNode node, int offset) {

			if (node.IsRoot) return;

			// The starting offset must be less than the specified offset
			if (node.StartOffset >= offset) throw new ApplicationException("Node.StartOffset must be less than the specified offset");

			// Move the child nodes after the offset to the parent node
			node.InnerMoveChildNodes(node.ParentNode, offset);
			node.InnerSetEndOffset(offset);
		}
		
		/// <summary>
		/// Opens the specified <see cref="OutliningNode"/> and moves the following sibling nodes into it.
		/// </summary>
		internal static void ReattachChildren(OutliningNode node) {

			if (node.IsRoot) return;

			// If the node isn't open, then get nodes affected by the change
			if (!node.IsOpen) {
				node.InnerSetEndOffset(openEndOffset);
				int parentIndex = node.Index + 1;

				// Move any following sibling nodes into this node
				while (parentIndex < node.ParentNode.Count) {
					OutliningNode curNode = node.ParentNode[parentIndex];
					OutliningNode foundNode = node.FindNodeRecursive(curNode.StartOffset);
					if (foundNode != null) {
						curNode.InnerMoveTo(foundNode);
					}
					else {
						curNode.InnerMoveTo(node);
					}
				}
			}
		}

		/// <summary>
		/// Removes the specified node from its parent node.
		/// </summary>
		internal static OutliningNode RemoveNode(OutliningNode node, bool keepChildren) {
			// Determine if the root node
			if (node.IsRoot) return null;

			// Remove from the parent node
			OutliningNode parentNode = node.ParentNode;
			parentNode.InnerRemove(node, (keepChildren) ? parentNode : null);

			return parentNode;
		}

        int IComparable.CompareTo(object obj) {
            int offsetToCompare = (obj is int) ? (int) obj : ((OutliningNode) obj).StartOffset;
            if (this.StartOffset > offsetToCompare)
                return 1;
            if (this.StartOffset < offsetToCompare)
                return -1;
            return 0;
        }

		int InnerAdd(
			OutliningNode node,
			bool updateIndexes)
		{
			node.parentNode = this;
			if (childNodeList.Count != 0) {

				// Insert the node at the correct location
				int insertIndex = childNodeList.BinarySearch(node);
				if (insertIndex >= 0) {
					return insertIndex;
				}
				else {
					insertIndex = ~insertIndex;
					node.InnerSetIndex(insertIndex);
					childNodeList.Insert(insertIndex, node);
					if (updateIndexes) {

						// Shift the indexes of the following nodes
						this.InnerIndexsUpdate(insertIndex + 1, 1);
					}
					return insertIndex;
				}
			}
			else {
				node.InnerSetIndex(childNodeList.Count);
				return childNodeList.Add(node);
			}
		}
		
		/// <summary>
		/// Gets the index of the child node starting at the specified offset, or else the index of the last child node starting before it.
		/// </summary>
		internal int FindChildIndex(int offset) {
			int childIndex = childNodeList.BinarySearch(offset);
			return (childIndex < 0) ? ~childIndex - 1 : childIndex;
		}
		
		/// <summary>
		/// Updates the indexes of the specified items.
		/// </summary>
		void InnerIndexsUpdate(
			int startIndex,
			int amount)
		{
			for (int index = startIndex; index < Count; index++)
				this[index].InnerSetIndex(this[index].Index + amount);
		}

		void InnerRemoveAllDescendants()
		{
			childNodeList.Clear();
		}

		void InnerMoveChildNodes(
			OutliningNode newParent,
			int offset)
		{
			// Move any child nodes after the offset to the new parent node
			for (int nodeIndex = this.Count - 1; nodeIndex >= 0; nodeIndex--) {
				OutliningNode childNode = this[nodeIndex];
				if (childNode.StartOffset > offset) childNode.InnerMoveTo(newParent);
				else if (childNode.StartOffset == offset) this.InnerRemove(childNode, newParent);
				else if (childNode.EndOffset < offset) return;
				else {
					// The child node spans the offset
					childNode.InnerMoveChildNodes(newParent, offset);
					childNode.InnerSetEndOffset(openEndOffset);
				}
			}
		}

        void InnerCollapseDescendants(string key) {
			foreach (OutliningNode node in this) {

				// Collapse all nodes or the nodes with a matching key
				if (key == null) node.Expanded = false;
				else if ((node.ParseData != null) && (node.ParseData.Key == key)) node.Expanded = false;

				node.InnerCollapseDescendants(key);
            }
        }

        // Returns true if the structure of the node tree is inconsistent
		internal bool ValidateStructure() {
			bool returnValue = false;

            if (this.StartOffset >= this.EndOffset)	returnValue = true;

			for (int loop = 0; loop < childNodeList.Count; loop++) {
				OutliningNode childNode = this[loop];

				// Check to see if the child node belongs to this node
				if (childNode.Index != loop) returnValue = true;
				if (childNode.StartOffset <= this.StartOffset) returnValue = true;
				if (childNode.EndOffset > this.EndOffset) returnValue = true;

				// Check to see if child nodes overlap
				if ((loop > 0) && (childNode.StartOffset < this[loop - 1].EndOffset)) returnValue = true;

				// Process the child node
				returnValue |= childNode.ValidateStructure();
			}

			return returnValue;
        }

        // Finds the next node that starts at or after the specified offset
        internal OutliningNode FindNextNode(int offset) {
            if (Contains(offset)) {
                int childIndex = FindChildIndex(offset);
                if (childIndex < 0) childIndex = 0;
                for (; childIndex < Count; childIndex++) {
                    if (this[childIndex].StartOffset >= offset) return this[childIndex];
                }
            }

            // Look at the following siblings of this node and its ancestors
            OutliningNode curNode = this;
            while (!curNode.IsRoot) {
                int nodeIndex = curNode.Index;
                if ((nodeIndex < curNode.ParentNode.Count - 1) && (curNode.ParentNode[nodeIndex + 1].StartOffset >= offset)) return curNode.ParentNode[nodeIndex + 1];
                curNode = curNode.ParentNode;
            }
            return null;
        }

        internal string GetCollapsedText() {
            if (this.collapsedText == null) return EllipsisText;
            return (this.collapsedText.Length == 0) ? EllipsisText : this.collapsedText;
        }

        void InnerUpdateIndexes() {
            for (int loop = 0; loop < Count; loop++)
                this[loop].InnerSetIndex(loop);
        }

        void InnerRemove(OutliningNode node, OutliningNode newParent) {
            if (node.ParentNode != this) return;

            int nodeIndex = node.Index;
            if (newParent == null) {
                // Discard the node along with its child nodes
                node.InnerRemoveAllDescendants();
                childNodeList.Remove(node);
                node.parentNode = null;
                this.InnerIndexsUpdate(nodeIndex, -1);
                return;
            }

            childNodeList.Remove(node);
            node.parentNode = null;

            // Detach only the node and keep its child nodes
            if (newParent == node) {
                this.InnerIndexsUpdate(nodeIndex, -1);
                return;
            }

            // Move the child nodes to the new parent node
            for (int loop = 0; loop < node.Count; loop++) {
                node[loop].InnerSetIndex(nodeIndex + loop);
                newParent.InnerAdd(node[loop], false);
            }
            newParent.InnerUpdateIndexes();
        }

        void RemoveNodesAt(int offset) {
            OutliningNode node = FindNodeRecursive(offset);
            if (node == null) return;

            // Remove the nodes that start or end at the offset, walking up the chain
            OutliningNode parentNode = node.ParentNode;
            while (parentNode != null) {
                if ((node.StartOffset != offset) && (node.EndOffset != offset)) return;
                parentNode.InnerRemove(node, parentNode);
                node = parentNode;
                parentNode = node.ParentNode;
            }
        }

        void InnerSetEndOffset(int value) => endOffset = value;
        internal void SetExpanded(bool value) => expanded = value;
        void InnerSetIndex(int value) => index = value;

        void InnerMoveTo(OutliningNode newParent) {
            this.parentNode.InnerRemove(this, this);
            newParent.InnerAdd(this, true);
        }

        internal bool ApplyRemoval(int offset, int length) {
			
			if (!this.IsRoot) {
				// Update the offsets
				switch (document.Outlining.Mode) {
					case OutliningMode.Manual:
					case OutliningMode.Automatic:
						if (offset > StartOffset) {
							if (offset <= EndOffset) {
								if (offset + length - 1 > EndOffset) {

									// The removal extends past the end of the node
									if (!IsOpen) {
										this.endOffset -= EndOffset - offset;

										if (this.endOffset - this.startOffset < 1) {
											this.parentNode.InnerRemove(this, null);
											return true;
										}
									}
								}
								else if (!IsOpen) {
									this.endOffset -= length;

									if (this.endOffset - this.startOffset < 1) {
										this.parentNode.InnerRemove(this, null);
										return true;
									}
								}
							}
						}
						else if (offset + length > StartOffset) {

							// The removal overlaps the start of the node
							if (offset + length > EndOffset) {
								this.parentNode.InnerRemove(this, null);
								return true;
							}

							if (!IsOpen) {
								this.endOffset -= length;
								this.startOffset = offset;

								if (this.endOffset - this.startOffset < 1) {
									this.parentNode.InnerRemove(this, null);
									return true;
								}
							}
							this.startOffset = offset;
						}
						else {
							// The removal is before the node
							this.startOffset -= length;
							if (!IsOpen) this.endOffset -= length;
						}
						break;
				}

				// Make sure that the node still fits in its parent node
				if (StartOffset >= ParentNode.EndOffset) {
					this.parentNode.InnerRemove(this, null);
					return true;
				}
				if (EndOffset > ParentNode.EndOffset) this.endOffset = openEndOffset;
			}

			// Update any child nodes
			for (int loop = 0; loop < Count; ) {
				if (!this[loop].ApplyRemoval(offset, length)) loop++;
			}
			return false;
        }
		
		/// <summary>
		/// Updates the offsets of the node and its child nodes after text is inserted.
		/// </summary>
		internal void ApplyInsertion(int offset, int length) {
			if (!this.IsRoot) {
				if (offset > StartOffset) {
					if ((!IsOpen) && (offset <= EndOffset))
						this.endOffset += length;
				}
				else {
					this.startOffset += length;
					if (!IsOpen) this.endOffset += length;
				}
			}
				
			// Update any child nodes
			for (int loop = 0; loop < Count; loop++)
				this[loop].ApplyInsertion(offset, length);
		}

        ///<summary>
        /// Collapses all descendents of the node.
        ///</summary>
        public void CollapseDescendants() => CollapseDescendants(null);

        ///<summary>
        /// Collapses the descendents of the node that have the specified key.
        ///</summary>
		///<param name="key">The key of the nodes to collapse, or a null reference to collapse all descendents.</param>
		public void CollapseDescendants(string key) {

			// Indicate that a significant change has begun
			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.BeginSignificantChange));

			// Nested nodes should be collapsed
			InnerCollapseDescendants(key);
			
			// Indicate that the change has ended
			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.EndSignificantChange));
		}
		
		/// <summary>
		/// Gets or sets the text of the collapsed outlining node.
		/// </summary>
		/// <value>A <see cref="string"/> value.</value>
		public string CollapsedText {
			get => collapsedText;
            set => collapsedText = value;
		}
		
		/// <summary>
		/// Determines if the specified offset falls within the node.
		/// </summary>
        public bool Contains(int offset) => (this.StartOffset <= offset) && (this.EndOffset >= offset);

		/// <summary>
		/// Determines if a specified text region is contained within this outlining node.
		/// </summary>
        public bool Contains(int startOffset, int endOffset) => (this.StartOffset <= startOffset) && (this.EndOffset >= endOffset);

		/// <summary>
		/// Gets the number of child nodes contained in the outlining node.
		/// </summary>
		/// <value>An <see cref="int"/> value.</value>
		public int Count => childNodeList.Count;

		/// <summary>
		/// Gets the <see cref="Document"/> this instance is associated with.
		/// </summary>
		/// <value>A <see cref="Document"/> object.</value>
		public Document Document => document;

        /// <summary>
        /// Gets the ending offset of the node.
        /// </summary>
        /// <value>An <see cref="int"/> value.</value>
        public int EndOffset => this.IsOpen ? ((this.IsRoot) ? this.Document.Length : this.ParentNode.EndOffset) : this.endOffset;

        ///<summary>
        /// Expands all descendents of the node.
        ///</summary>
		public void ExpandDescendants() {
			foreach (OutliningNode node in this) {
				node.Expanded = true;
				node.ExpandDescendants();
			}
		}
		
		/// <summary>
		/// Gets or sets value indicating whether the outlining node is expanded or not.
		/// </summary>
		/// <value>A <see cref="bool"/> value.</value>
		public bool Expanded {
			get => expanded;
            set {

				// The root node can't be changed
				if (this.IsRoot) return;
				
				// Notify the parser before the node is collapsed
                if ((!value) && (document.Language != null) && (document.Language.SemanticParser != null)) document.Language.SemanticParser.UpdateOutliningNodeText(this);

                if (this.expanded == value)
					return;

                // Set the property and raise the event
                this.expanded = value;
				document.RaiseOutliningNodeExpandedChanged(new OutliningNodeEventArgs(this));
            }
        }

		/// <summary>
		/// Finds the child <see cref="OutliningNode"/> that contains the specified offset using a binary search algorithm.
		/// </summary>
		/// <returns>The child <see cref="OutliningNode"/> that contains the specified offset, if one exists; otherwise a null reference (<b>Nothing</b> in Visual Basic).</returns>
		public OutliningNode FindNode(int offset) {
			
			// Use a binary search
			int left = 0;
			int mid;
			int right = Count - 1;
			while (left <= right) {
				mid = (right + left) / 2;
				if (this[mid].Contains(offset)) {
					return this[mid];
				}
				else if (offset < this[mid].StartOffset) {
					// Look at the left
					right = mid - 1;
				}
				else {
					// Look at the right
					left = mid + 1;
				}
			}

			return null;
		}
				
		/// <summary>
		/// Gets the outlining node containing the specified offset, if it exists.
		/// </summary>
		/// <param name="offset">The 0-based text offset in the document.</param>
        /// <returns>A <see cref="OutliningNode"/> object; otherwise a null reference (<b>Nothing</b> in Visual Basic).</returns>
		public OutliningNode FindNodeRecursive(int offset) {
            OutliningNode childNode = FindNode(offset);

            if (childNode != null) {
                OutliningNode childChildNode = childNode.FindNodeRecursive(offset);
                if (childChildNode != null) return childChildNode;
                return childNode;
            }

            return null;
		}

		/// <summary>
		/// Returns the first common ancestor <see cref="OutliningNode"/> of this outlining node and the specified outlining node, if one exists.
		/// </summary>
		/// <param name="node">An <see cref="OutliningNode"/> used to find the first common ancestor.</param>
        /// <returns>The first common ancestor <see cref="OutliningNode"/> of this node and the specified node, if one exists; otherwise a null reference (<b>Nothing</b> in Visual Basic).</returns>
        public OutliningNode GetCommonAncestor(OutliningNode node) {
            if (node.IsRoot) return null;

            if (this.IsRoot) return null;
            if (node == this) return node;

            if (IsAncestorOf(node)) return this;
            else if (IsDescendantOf(node)) return node;
            else {
                OutliningNode ancestorNode = node;
                while (!ancestorNode.IsRoot) {
                    if (ancestorNode.ParentNode.IsAncestorOf(this)) return ancestorNode.ParentNode;
                    ancestorNode = ancestorNode.ParentNode;
                }
            }
            return null;
		}

		/// <summary>
		/// Returns an enumerator that can be used to iterate through the child collection.
		/// </summary>
		public virtual IEnumerator GetEnumerator() => childNodeList.GetEnumerator();
		
		/// <summary>
		/// Gets a value indicating whether the outlining node has any ancestors.
		/// </summary>
		/// <value><b>true</b> if the outlining node has ancestors; otherwise, <b>false</b>.</value>
		public bool HasAncestors => (ParentNode == null) ? false : !ParentNode.IsRoot;
		
		/// <summary>
		/// Gets a value indicating whether the outlining node has any ancestors that are collapsed.
		/// </summary>
		/// <value><b>true</b> if the outlining node has ancestors that are collapsed; otherwise, <b>false</b>.</value>
		public bool HasCollapsedAncestors {
            get {
				// Get the first collapsed ancestor
                OutliningNode curNode = ParentNode;
                while (!curNode.IsRoot) {
                    if (!curNode.Expanded) return true;
					curNode = curNode.ParentNode;
				}
				
				// Return false because either this node has no ancestors or no ancestors were collapsed
				return false;
			}
		}

		/// <summary>
		/// Gets the index of the outlining node within the parent node's collection.
		/// </summary>
        /// <value>The index of the outlining node within the parent node's collection.</value>
        /// <remarks>The index is zero-based.</remarks>
		public int Index => index;

		/// <summary>
		/// Determines if this node is an ancestor of the specified outlining node.
		/// </summary>
		/// <param name="node">An <see cref="OutliningNode"/> to compare to this outlining node.</param>
        /// <returns>Returns <b>true</b> if this node is an ancestor of the specified outlining node;<br />otherwise, <b>false</b>.</returns>
		public bool IsAncestorOf(OutliningNode node) {
			
			if (node.IsRoot) return false;

            // Determine if the parent node is this node
            OutliningNode parentNode = node;
            do {
				if (parentNode.IsRoot) return false;
                parentNode = parentNode.ParentNode;
            } while (parentNode != this);

			return true;
		}

		/// <summary>
		/// Determines if this node is a descendant of the specified outlining node.
		/// </summary>
		/// <param name="node">An <see cref="OutliningNode"/> to compare to this outlining node.</param>
        /// <returns>Returns <b>true</b> if this node is a descendant of the specified outlining node;<br />otherwise, <b>false</b>.</returns>
        public bool IsDescendantOf(OutliningNode node) => node.IsAncestorOf(this);
        
		/// <summary>
		/// Gets a value indicating whether the end offset of the outlining node is open or not.
		/// </summary>
		/// <value>A <see cref="bool"/> value.</value>
        public bool IsOpen => endOffset == openEndOffset;

		/// <summary>
		/// Gets a value indicating whether this node is a root node.
		/// </summary>
        /// <value><b>true</b> if this node is a root node; otherwise, <b>false</b>.</value>
        public bool IsRoot => parentNode == null;

		/// <summary>
		/// Gets the number of levels needed to reach the root node.
		/// </summary>
		/// <value>An <see cref="int"/> value.</value>
        public int NestingDepth {
            get {
                int counter = 0;
				OutliningNode curNode = this;
				while (!curNode.IsRoot) {
					curNode = curNode.ParentNode;
					counter++;
				}
				return counter;
            }
        }

		/// <summary>
		/// Gets the parent node.
		/// </summary>
		/// <value>An <see cref="OutliningNode"/> object.</value>
		public OutliningNode ParentNode => parentNode;

		/// <summary>
		/// Gets a reference to the parse data for the outlining node.
		/// </summary>
		/// <value>An <see cref="IOutliningNodeParseData"/> object.</value>
		public IOutliningNodeParseData ParseData {
            get => parseData;
            set => parseData = value;
        }

		/// <summary>
		/// Gets the starting offset of the node.
		/// </summary>
		/// <value>An <see cref="int"/> value.</value>
		public int StartOffset => startOffset;

		/// <summary>
		/// The text of the outlining node.
		/// </summary>
		/// <value>A <see cref="string"/> value.</value>
		public string Text =>
            IsOpen ? document.GetSubstring(StartOffset, EndOffset - StartOffset) : document.GetSubstring(StartOffset, (EndOffset - StartOffset) + 1);

		/// <summary>
		/// Returns the <see cref="OutliningNode"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the child node to get.</param>
		/// <value>A <see cref="OutliningNode"/> object.</value>
		/// <remarks>Indexed properties are not CLS-compliant.</remarks>
		public OutliningNode this[int index] => (OutliningNode) childNodeList[index];

        /// <summary>
        /// Toggles the state of the <see cref="OutliningNode"/> object.
        /// </summary>
		public void ToggleExpansion() => Expanded = !Expanded;

        ///<summary>
        /// Returns a <see cref="String"/> that represents this object.
        ///</summary>
        public override string ToString() => $"{{{StartOffset},{EndOffset}}} {IsOpen}, '{(ParseData != null ? ParseData.ToString() : "")}'";
    }

	/// <summary>
	/// Contains the event arguments for an outlining node event.
	/// </summary>
	public class OutliningNodeEventArgs: EventArgs {

		private OutliningNode outliningNode;

		/// <summary>
		/// Initializes a new instance of the <see cref="OutliningNodeEventArgs"/> class.
		/// </summary>
		/// <param name="outliningNode">The <see cref="OutliningNode"/> that began the event.</param>
		public OutliningNodeEventArgs(OutliningNode outliningNode) => this.outliningNode = outliningNode;

		/// <summary>
		/// Gets a reference to the outlining node that began the event.
		/// </summary>
		public OutliningNode OutliningNode => outliningNode;

        ///<summary>
        /// Returns a <see cref="String"/> that represents this object.
        ///</summary>
        public override string ToString() => $"[OutliningNode: outliningNode={outliningNode}]";
    }
}
