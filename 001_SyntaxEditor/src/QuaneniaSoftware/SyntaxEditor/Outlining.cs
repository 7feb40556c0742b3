namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Collections;
	using System.ComponentModel;

	/// <summary>
	/// Represents the root outlining node of an open document.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	public class Outlining {
		#region Member Variables

		private Document document;
		private OutliningMode outliningMode = OutliningMode.None;

		private OutliningNode rootNode;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="Outlining"/> class.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> for the <see cref="Outlining"/>.</param>
		internal Outlining(Document document) {
			this.document = document;
			
			this.rootNode = new OutliningNode(document);
		}
		#endregion

		#region Methods

		internal void BuildIndexPath(OutliningNode node, ref ArrayList tree, int firstIndex) {
			tree.Clear();
			tree.Add(firstIndex);
			while (true) {
				// If root node exit while
				if (node.IsRoot) return;
				// Add node position in its parent to the tree
				tree.Add(node.Index);
				// Navigate to parent node and continue while
				node = node.ParentNode;
			}
		}
		
		internal ArrayList GetNodesInRange(int startOffset, int length, bool expanded) {
			OutliningNode child = rootNode.FindNodeRecursive(startOffset);
			if (child == null) {
				child = rootNode.FindNextNode(startOffset);
				if (child == null) return null;
			
				if (child.StartOffset >= (startOffset + length))
					return null;
			}
			
			ArrayList list = new ArrayList();
			int offset = startOffset;
			while (child != null) {
				if (child.StartOffset >= (startOffset + length)) break;
				if ((child.StartOffset >= startOffset) && (child.Expanded == expanded))
					list.Add(child);
				offset = Math.Max(offset, (child.Expanded ? child.StartOffset : child.EndOffset)) + 1;
				child = child.FindNextNode(offset);
			}

			return list;
		}
		
		internal void GetNodePath(int offset, out OutliningNode node, out ArrayList tree) {
			tree = new ArrayList();

			// Find the node at offset recursively
			node = rootNode.FindNodeRecursive(offset);
			
			if (node == null)
				node = rootNode;

			if (node.Count > 0)
				// Retrieve outlining node tree
				BuildIndexPath(node, ref tree, node.FindChildIndex(offset));
			else
				BuildIndexPath(node, ref tree, -1);
		}

		internal bool IsRangeCollapsed(int offset, int length) {
			OutliningNode offsetNode = rootNode.FindNodeRecursive(offset);
			while (offsetNode != null) {
				if (!offsetNode.Expanded) return false;
				offsetNode = offsetNode.ParentNode;
			}
			
			// Test length
			OutliningNode lengthNode = rootNode.FindNodeRecursive(offset + length);
			while (lengthNode != null) {
				if (!lengthNode.Expanded) return false;
				lengthNode = lengthNode.ParentNode;
			}

			return true;
		}

		// Walks the outlining tree to the specified offset and gets the indicators for that offset
		internal void ComputeIndicators(int offset, ref OutliningNode node, ref ArrayList tree, ref OutliningNodeFlags stateFlags) {
			// Mark the end of the current node
			if ((offset == node.EndOffset) && ((!node.IsOpen) || (node.ParentNode != null))) {
				if ((node.ParseData == null) || (node.ParseData.IndicatorVisible))
					stateFlags |= OutliningNodeFlags.NodeEnd;
				if ((!node.IsRoot) && (node.ParentNode.IsRoot))
					stateFlags |= OutliningNodeFlags.RootLevel;
			}

			int childIndex = (int)tree[0] + 1;
			if (childIndex >= node.Count) {
				if (node.Contains(offset)) return;

				// Navigate up to the first parent node that contains the offset
				while (!node.IsRoot) {
					tree.RemoveAt(0);
					node = node.ParentNode;
					if (node.IsRoot)
						stateFlags |= OutliningNodeFlags.RootLevel;
					else
						stateFlags &= ~OutliningNodeFlags.RootLevel;
					if (node.Contains(offset)) break;
				}

				// Mark the end of the parent node
				if ((offset == node.EndOffset) && ((!node.IsOpen) || (node.ParentNode != null))) {
					if ((node.ParseData == null) || (node.ParseData.IndicatorVisible))
						stateFlags |= OutliningNodeFlags.NodeEnd;
					if ((!node.IsRoot) && (node.ParentNode.IsRoot))
						stateFlags |= OutliningNodeFlags.RootLevel;
				}

				childIndex = (int)tree[0] + 1;
				if (childIndex >= node.Count) return;
			}

			if (!node[childIndex].Contains(offset)) return;

			// Navigate to the child node
			tree[0] = childIndex;
			tree.Insert(0, -1);
			node = node[childIndex];
			if (node.ParentNode.IsRoot)
				stateFlags |= OutliningNodeFlags.RootLevel;
			else
				stateFlags &= ~OutliningNodeFlags.RootLevel;

			if ((node.ParseData != null) && (!node.ParseData.IndicatorVisible)) return;

			if (node.Expanded)
				stateFlags |= OutliningNodeFlags.ExpandedNodeStart;
			else
				stateFlags |= OutliningNodeFlags.CollapsedNodeStart;
		}

		/// <summary>
		/// Adds an outlining node to the document.
		/// </summary>
		/// <param name="parseData">The <see cref="IOutliningNodeParseData"/> containing data associated with the node being added.</param>
		/// <param name="startOffset">The initial position where the node should start.</param>
		/// <param name="endOffset">The expired position where the node should end.</param>
		/// <returns>The <see cref="OutliningNode"/> representing the node that was added.</returns>
		/// <exception cref="ApplicationException">The outlining mode is not <see cref="OutliningMode.Manual"/>.</exception>
		public OutliningNode Add(IOutliningNodeParseData parseData, int startOffset, int endOffset) {
			if (this.outliningMode != OutliningMode.Manual)
				throw new ApplicationException("IOutliningNodeParseData objects can only be added with a start offset in the Automatic outlining mode.");

			if (startOffset < endOffset)
				return OutliningNode.AddNode(rootNode, parseData, startOffset, endOffset);
			
			return null;
		}

		/// <summary>
		/// Adds an outlining node to the document.
		/// </summary>
		/// <param name="parseData">The <see cref="IOutliningNodeParseData"/> containing data associated with the node being added.</param>
		/// <param name="startOffset">The initial position where the node should start.</param>
		/// <returns>The <see cref="OutliningNode"/> representing the node that was added.</returns>
		/// <exception cref="ApplicationException">The outlining mode is not <see cref="OutliningMode.Automatic"/>.</exception>
		/// <remarks>
		/// Use this method when you need to start a node during an incremental parse but when the end is not yet known, you should call <see cref="O:QuaneniaSoftware.SyntaxEditor.Outlining.Close"/> later to set the end offset.
		/// </remarks>
		public OutliningNode Add(IOutliningNodeParseData parseData, int startOffset) {
			if (this.outliningMode == OutliningMode.Automatic)
				return OutliningNode.AddOpenNode(rootNode, parseData, startOffset);
			else
				throw new ApplicationException("IOutliningNodeParseData objects can only be added without an end offset in the Automatic outlining mode.");
		}
		#endregion		
		
		#region Clear
		/// <summary>
		/// Clears all the <see cref="OutliningNode"/> objects from the document.
		/// </summary>
		public void Clear() {
			OutliningNode.ClearChildrenOf(rootNode);

			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Selection2));
			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Text2 | EditorChangeKind.Display));
		}
		#endregion
		#region Close

		/// <summary>
		/// Closes an <see cref="OutliningNode"/> that was started with no end offset.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> to close.</param>
		/// <param name="endOffset">The expired position where the node should end.</param>
		/// <exception cref="ApplicationException">The outlining mode is not <see cref="OutliningMode.Automatic"/>.</exception>
		/// <remarks>
		/// Use this method during an incremental parse to set the end offset of a node that was added without an end offset using a method like <see cref="O:QuaneniaSoftware.SyntaxEditor.Outlining.Add"/>.
		/// </remarks>
		public void Close(OutliningNode node, int endOffset) {
			if (this.outliningMode == OutliningMode.Automatic)
				OutliningNode.SplitNode(node, endOffset);
			else
				throw new ApplicationException("An OutliningNode can only be closed in the Automatic outlining mode.");
		}
		#endregion
		#region EnsureVisible

		/// <summary>
		/// Ensures that the area of the document between the specified start and end offsets is visible.
		/// </summary>
		/// <param name="startOffset">The position of the start of the region to ensure visible.</param>
		/// <param name="endOffset">The position of the end of the region to ensure visible.</param>
		/// <remarks>
		/// Any outlining nodes containing portions of the specified region are expanded to ensure visibility.
		/// </remarks>
		public void EnsureVisible(int startOffset, int endOffset) {
			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.PaintSuspended));
			OutliningNode node = rootNode.FindNodeRecursive(startOffset);
			while (node != null) {
				if (!node.Expanded)
					node.Expanded = true;
				node = node.ParentNode;
			}
			
			if (startOffset != endOffset) node = rootNode.FindNodeRecursive(endOffset);
			while (node != null) {
				if (!node.Expanded)
					node.Expanded = true;
				node = node.ParentNode;
			}
			document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.PaintResumed));
		}
		#endregion

		#region Properties
		#region Mode
		/// <summary>
		/// Gets or sets the <see cref="OutliningMode"/>.
		/// </summary>
		/// <value>The <see cref="OutliningMode"/> that should be enabled.  The default value is <see cref="OutliningMode.None"/>.</value>
		[
		Category("Behavior"),
		DefaultValue(OutliningMode.None),
		Description("The outlining mode that should be enabled."),
		]
		public OutliningMode Mode {
			get {
				return outliningMode;
			}
			set {
				if (this.outliningMode != value) {
					this.outliningMode = value;
					if (outliningMode == OutliningMode.Automatic) {
						document.Reparse();
					}
					else {
						Clear();
					}
				}
			}
		}
		#endregion
		#region Open

		/// <summary>
		/// Opens an <see cref="OutliningNode"/> that was closed during an incremental parse.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> to open.</param>
		/// <exception cref="ApplicationException">The outlining mode is not <see cref="OutliningMode.Automatic"/>.</exception>
		public void Open(OutliningNode node) {
			if (this.outliningMode == OutliningMode.Automatic)
				OutliningNode.ReattachChildren(node);
			else
				throw new ApplicationException("An OutliningNode can only be opened in the Automatic outlining mode.");
		}
		#endregion
		#region Remove

		/// <summary>
		/// Removes the specified outlining node from the document.
		/// </summary>
		/// <param name="node">The <see cref="OutliningNode"/> that should be removed from the document.</param>
		/// <param name="keepDescendants">If <see langword="true"/>, any descendants of the specified node are kept and become children of the specified node's parent; if <see langword="false"/>, all descendants of this node are removed when the specified node is removed.</param>
		public OutliningNode Remove(OutliningNode node, bool keepDescendants) {
			return OutliningNode.RemoveNode(node, keepDescendants);
		}
		#endregion
		#region RootNode
		/// <summary>
		/// Gets the root <see cref="OutliningNode"/> of the outlining tree.
		/// </summary>
		/// <value>
		/// The <see cref="OutliningNode"/> that represents the root outlining node.
		/// </value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		]
		public OutliningNode RootNode {
			get {
				return this.rootNode;
			}
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// Specifies what an offset holds in the outlining tree.
	/// </summary>
	[Flags]
	internal enum OutliningNodeFlags {
		None = 0,
		RootLevel = 0x1,
		NodeEnd = 0x2,
		ExpandedNodeStart = 0x4,
		CollapsedNodeStart = 0x8
	}
}
