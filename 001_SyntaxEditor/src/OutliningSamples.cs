/*
 * Runs the OutliningNode API through a fixed set of hand-written scenarios. Each scenario creates
 * a new root for the passed document, makes a sequence of calls with integer offsets, and ends by
 * calling ValidateStructure on that root. SplitNode receives a node returned by an earlier
 * AddOpenNode, often after other nodes were opened, so reordering the calls changes which offsets
 * exist when each call runs. BuildNestedOutlines also uses RemoveNode and ReattachChildren, while
 * BuildRangedOutlines passes both offsets at once to AddNode. Neither method returns or stores the
 * roots it builds.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor;

internal class OutliningSamples
{
	/// <summary>
	/// Builds twenty scenarios, root1 through root20, and passes null as the second argument in
	/// every AddOpenNode call. A node gets its first offset from AddOpenNode and any later ones
	/// from SplitNode. Some nodes are never split, and node8a, node9a and node19a are split twice.
	/// </summary>
	internal static void BuildNestedOutlines(Document document)
	{
		// The pairs are 30–80, 40–70 and 50–60, and each lies inside the pair opened before it.
		// The splits run in the reverse of the opening order.
		OutliningNode root1 = new OutliningNode(document);
		OutliningNode node1a = OutliningNode.AddOpenNode(root1, null, 30);
		OutliningNode node1b = OutliningNode.AddOpenNode(root1, null, 40);
		OutliningNode node1c = OutliningNode.AddOpenNode(root1, null, 50);
		OutliningNode.SplitNode(node1c, 60);
		OutliningNode.SplitNode(node1b, 70);
		OutliningNode.SplitNode(node1a, 80);
		root1.ValidateStructure();

		// Gives pairs 30–70 and 40–55, with 50 opened inside 40–55 and never split.
		OutliningNode root2 = new OutliningNode(document);
		OutliningNode node2a = OutliningNode.AddOpenNode(root2, null, 30);
		OutliningNode node2b = OutliningNode.AddOpenNode(root2, null, 40);
		OutliningNode.AddOpenNode(root2, null, 50);
		OutliningNode.SplitNode(node2b, 55);
		OutliningNode.SplitNode(node2a, 70);
		root2.ValidateStructure();

		// Opens and splits each node before opening the next, giving side-by-side pairs 10–20 and
		// 30–40 and an unsplit 50. Scenarios 4 through 8 start from this same base.
		OutliningNode root3 = new OutliningNode(document);
		OutliningNode node3a = OutliningNode.AddOpenNode(root3, null, 10);
		OutliningNode.SplitNode(node3a, 20);
		OutliningNode node3b = OutliningNode.AddOpenNode(root3, null, 30);
		OutliningNode.SplitNode(node3b, 40);
		OutliningNode.AddOpenNode(root3, null, 50);
		root3.ValidateStructure();

		OutliningNode root4 = new OutliningNode(document);
		OutliningNode node4a = OutliningNode.AddOpenNode(root4, null, 10);
		OutliningNode.SplitNode(node4a, 20);
		OutliningNode node4b = OutliningNode.AddOpenNode(root4, null, 30);
		OutliningNode.SplitNode(node4b, 40);
		OutliningNode.AddOpenNode(root4, null, 50);
		// Opens 15 after the base is built, at an offset inside the finished 10–20 pair.
		OutliningNode.AddOpenNode(root4, null, 15);
		root4.ValidateStructure();

		OutliningNode root5 = new OutliningNode(document);
		OutliningNode node5a = OutliningNode.AddOpenNode(root5, null, 10);
		OutliningNode.SplitNode(node5a, 20);
		OutliningNode node5b = OutliningNode.AddOpenNode(root5, null, 30);
		OutliningNode.SplitNode(node5b, 40);
		OutliningNode.AddOpenNode(root5, null, 50);
		// Opens 25, which falls in the gap between the 10–20 and 30–40 pairs.
		OutliningNode.AddOpenNode(root5, null, 25);
		root5.ValidateStructure();

		OutliningNode root6 = new OutliningNode(document);
		OutliningNode node6a = OutliningNode.AddOpenNode(root6, null, 10);
		OutliningNode.SplitNode(node6a, 20);
		OutliningNode node6b = OutliningNode.AddOpenNode(root6, null, 30);
		OutliningNode.SplitNode(node6b, 40);
		OutliningNode.AddOpenNode(root6, null, 50);
		// Adds the pair 25–45, which encloses 30–40 and ends before the open 50.
		OutliningNode node6c = OutliningNode.AddOpenNode(root6, null, 25);
		OutliningNode.SplitNode(node6c, 45);
		root6.ValidateStructure();

		OutliningNode root7 = new OutliningNode(document);
		OutliningNode node7a = OutliningNode.AddOpenNode(root7, null, 10);
		OutliningNode.SplitNode(node7a, 20);
		OutliningNode node7b = OutliningNode.AddOpenNode(root7, null, 30);
		OutliningNode.SplitNode(node7b, 40);
		OutliningNode.AddOpenNode(root7, null, 50);
		OutliningNode node7c = OutliningNode.AddOpenNode(root7, null, 25);
		// Adds the pair 25–40, so two pairs share the end offset 40.
		OutliningNode.SplitNode(node7c, 40);
		root7.ValidateStructure();

		OutliningNode root8 = new OutliningNode(document);
		OutliningNode node8a = OutliningNode.AddOpenNode(root8, null, 10);
		OutliningNode.SplitNode(node8a, 20);
		OutliningNode node8b = OutliningNode.AddOpenNode(root8, null, 30);
		OutliningNode.SplitNode(node8b, 40);
		OutliningNode node8c = OutliningNode.AddOpenNode(root8, null, 50);
		// Splits node8a a second time, at 15, which is below its earlier second offset of 20. Then
		// 50 is split at 60.
		OutliningNode.SplitNode(node8a, 15);
		OutliningNode.SplitNode(node8c, 60);
		root8.ValidateStructure();

		OutliningNode root9 = new OutliningNode(document);
		OutliningNode node9a = OutliningNode.AddOpenNode(root9, null, 30);
		OutliningNode node9b = OutliningNode.AddOpenNode(root9, null, 40);
		OutliningNode node9c = OutliningNode.AddOpenNode(root9, null, 50);
		OutliningNode.SplitNode(node9c, 60);
		OutliningNode.SplitNode(node9b, 70);
		OutliningNode.SplitNode(node9a, 80);
		// Rebuilds the nested set 30–80, 40–70, 50–60, then splits node9a again at 35. That offset
		// lies between its own start of 30 and node9b's start of 40.
		OutliningNode.SplitNode(node9a, 35);
		root9.ValidateStructure();

		// Scenarios 10 and 11 build the same tree: the nested set plus a later 90–95 pair. They
		// differ only in the Boolean passed to RemoveNode for the 30–80 node.
		OutliningNode root10 = new OutliningNode(document);
		OutliningNode node10a = OutliningNode.AddOpenNode(root10, null, 30);
		OutliningNode node10b = OutliningNode.AddOpenNode(root10, null, 40);
		OutliningNode node10c = OutliningNode.AddOpenNode(root10, null, 50);
		OutliningNode.SplitNode(node10c, 60);
		OutliningNode.SplitNode(node10b, 70);
		OutliningNode.SplitNode(node10a, 80);
		OutliningNode node10d = OutliningNode.AddOpenNode(root10, null, 90);
		OutliningNode.SplitNode(node10d, 95);
		OutliningNode.RemoveNode(node10a, true);
		root10.ValidateStructure();

		OutliningNode root11 = new OutliningNode(document);
		OutliningNode node11a = OutliningNode.AddOpenNode(root11, null, 30);
		OutliningNode node11b = OutliningNode.AddOpenNode(root11, null, 40);
		OutliningNode node11c = OutliningNode.AddOpenNode(root11, null, 50);
		OutliningNode.SplitNode(node11c, 60);
		OutliningNode.SplitNode(node11b, 70);
		OutliningNode.SplitNode(node11a, 80);
		OutliningNode node11d = OutliningNode.AddOpenNode(root11, null, 90);
		OutliningNode.SplitNode(node11d, 95);
		OutliningNode.RemoveNode(node11a, false);
		root11.ValidateStructure();

		OutliningNode root12 = new OutliningNode(document);
		OutliningNode node12a = OutliningNode.AddOpenNode(root12, null, 30);
		OutliningNode node12b = OutliningNode.AddOpenNode(root12, null, 40);
		OutliningNode.SplitNode(node12b, 80);
		OutliningNode node12c = OutliningNode.AddOpenNode(root12, null, 50);
		OutliningNode.SplitNode(node12c, 70);
		// Splits node12a at 60 only after 40–80 and 50–70 exist, so its pair 30–60 starts before
		// both and ends inside both.
		OutliningNode.SplitNode(node12a, 60);
		root12.ValidateStructure();

		OutliningNode root13 = new OutliningNode(document);
		OutliningNode node13a = OutliningNode.AddOpenNode(root13, null, 30);
		OutliningNode node13b = OutliningNode.AddOpenNode(root13, null, 40);
		OutliningNode.SplitNode(node13b, 80);
		OutliningNode node13c = OutliningNode.AddOpenNode(root13, null, 50);
		OutliningNode.SplitNode(node13c, 70);
		// Matches the previous scenario except for the split at 45, which is inside 40–80 but
		// before 50–70 starts.
		OutliningNode.SplitNode(node13a, 45);
		root13.ValidateStructure();

		OutliningNode root14 = new OutliningNode(document);
		OutliningNode node14a = OutliningNode.AddOpenNode(root14, null, 30);
		OutliningNode node14b = OutliningNode.AddOpenNode(root14, null, 40);
		OutliningNode.SplitNode(node14b, 80);
		OutliningNode node14c = OutliningNode.AddOpenNode(root14, null, 50);
		OutliningNode node14d = OutliningNode.AddOpenNode(root14, null, 60);
		OutliningNode.SplitNode(node14d, 70);
		OutliningNode.SplitNode(node14c, 75);
		// Splits node14a at 40, the offset where node14b was opened, after 40–80, 60–70 and 50–75
		// are in place.
		OutliningNode.SplitNode(node14a, 40);
		root14.ValidateStructure();

		OutliningNode root15 = new OutliningNode(document);
		OutliningNode node15a = OutliningNode.AddOpenNode(root15, null, 50);
		OutliningNode.SplitNode(node15a, 60);
		OutliningNode node15b = OutliningNode.AddOpenNode(root15, null, 70);
		OutliningNode.SplitNode(node15b, 80);
		OutliningNode.AddOpenNode(root15, null, 95);
		// Opens nodes at 40 and 30 after higher offsets. The pair 40–90 spans both earlier pairs,
		// with the open 95 outside it. The pair 30–80 ends where 70–80 ends.
		OutliningNode node15c = OutliningNode.AddOpenNode(root15, null, 40);
		OutliningNode.SplitNode(node15c, 90);
		OutliningNode node15d = OutliningNode.AddOpenNode(root15, null, 30);
		OutliningNode.SplitNode(node15d, 80);
		root15.ValidateStructure();

		// Offsets arrive in falling order: 90–95, 50–60, an unsplit 40, 10–20, and then an unsplit
		// 45 between the open 40 and the 50–60 pair.
		OutliningNode root16 = new OutliningNode(document);
		OutliningNode node16a = OutliningNode.AddOpenNode(root16, null, 90);
		OutliningNode.SplitNode(node16a, 95);
		OutliningNode node16b = OutliningNode.AddOpenNode(root16, null, 50);
		OutliningNode.SplitNode(node16b, 60);
		OutliningNode.AddOpenNode(root16, null, 40);
		OutliningNode node16c = OutliningNode.AddOpenNode(root16, null, 10);
		OutliningNode.SplitNode(node16c, 20);
		OutliningNode.AddOpenNode(root16, null, 45);
		root16.ValidateStructure();

		// Opens node17a at 20 and splits it at 60 only after 30–40 and an unsplit 50 were added,
		// so 20–60 encloses them. The unsplit 10 and 90 sit outside it. Scenarios 18 and 19
		// rebuild this same tree.
		OutliningNode root17 = new OutliningNode(document);
		OutliningNode.AddOpenNode(root17, null, 10);
		OutliningNode node17a = OutliningNode.AddOpenNode(root17, null, 20);
		OutliningNode node17b = OutliningNode.AddOpenNode(root17, null, 30);
		OutliningNode.SplitNode(node17b, 40);
		OutliningNode.AddOpenNode(root17, null, 50);
		OutliningNode.SplitNode(node17a, 60);
		OutliningNode node17c = OutliningNode.AddOpenNode(root17, null, 70);
		OutliningNode.SplitNode(node17c, 80);
		OutliningNode.AddOpenNode(root17, null, 90);
		root17.ValidateStructure();

		OutliningNode root18 = new OutliningNode(document);
		OutliningNode.AddOpenNode(root18, null, 10);
		OutliningNode node18a = OutliningNode.AddOpenNode(root18, null, 20);
		OutliningNode node18b = OutliningNode.AddOpenNode(root18, null, 30);
		OutliningNode.SplitNode(node18b, 40);
		OutliningNode.AddOpenNode(root18, null, 50);
		OutliningNode.SplitNode(node18a, 60);
		OutliningNode node18c = OutliningNode.AddOpenNode(root18, null, 70);
		OutliningNode.SplitNode(node18c, 80);
		OutliningNode.AddOpenNode(root18, null, 90);
		// Calls ReattachChildren on node18a, the node whose 20–60 pair encloses other nodes.
		OutliningNode.ReattachChildren(node18a);
		root18.ValidateStructure();

		OutliningNode root19 = new OutliningNode(document);
		OutliningNode.AddOpenNode(root19, null, 10);
		OutliningNode node19a = OutliningNode.AddOpenNode(root19, null, 20);
		OutliningNode node19b = OutliningNode.AddOpenNode(root19, null, 30);
		OutliningNode.SplitNode(node19b, 40);
		OutliningNode.AddOpenNode(root19, null, 50);
		OutliningNode.SplitNode(node19a, 60);
		OutliningNode node19c = OutliningNode.AddOpenNode(root19, null, 70);
		OutliningNode.SplitNode(node19c, 80);
		OutliningNode.AddOpenNode(root19, null, 90);
		OutliningNode.ReattachChildren(node19a);
		// Splits node19a again at 60, its earlier split offset, after ReattachChildren has run on
		// it.
		OutliningNode.SplitNode(node19a, 60);
		root19.ValidateStructure();

		OutliningNode root20 = new OutliningNode(document);
		OutliningNode node20a = OutliningNode.AddOpenNode(root20, null, 10);
		OutliningNode.AddOpenNode(root20, null, 20);
		OutliningNode.SplitNode(node20a, 50);
		// Opens node20b at 50, the same offset as node20a's split. The unsplit 20 was opened
		// between node20a's opening and that split.
		OutliningNode node20b = OutliningNode.AddOpenNode(root20, null, 50);
		OutliningNode.SplitNode(node20b, 60);
		root20.ValidateStructure();
	}

	/// <summary>
	/// Builds five scenarios in which AddNode receives two offsets together, the smaller first,
	/// with null as the second argument in every call. Each scenario ends with ValidateStructure.
	/// </summary>
	internal static void BuildRangedOutlines(Document document)
	{
		OutliningNode root1 = new OutliningNode(document);
		// Each added pair encloses the one before it: 40–50, then 30–60, then 20–70.
		OutliningNode.AddNode(root1, null, 40, 50);
		OutliningNode.AddNode(root1, null, 30, 60);
		OutliningNode.AddNode(root1, null, 20, 70);
		root1.ValidateStructure();

		OutliningNode root2 = new OutliningNode(document);
		// Adds 10–60 last; it starts before 20–80, ends inside it, and encloses 30–50.
		OutliningNode.AddNode(root2, null, 20, 80);
		OutliningNode.AddNode(root2, null, 30, 50);
		OutliningNode.AddNode(root2, null, 10, 60);
		root2.ValidateStructure();

		OutliningNode root3 = new OutliningNode(document);
		// Adds 20–40, which starts before 30–50 and ends inside it, with both inside 10–80.
		OutliningNode.AddNode(root3, null, 10, 80);
		OutliningNode.AddNode(root3, null, 30, 50);
		OutliningNode.AddNode(root3, null, 20, 40);
		root3.ValidateStructure();

		OutliningNode root4 = new OutliningNode(document);
		// Adds 40–60, which overlaps 30–50 on the right, with both inside 20–80.
		OutliningNode.AddNode(root4, null, 20, 80);
		OutliningNode.AddNode(root4, null, 30, 50);
		OutliningNode.AddNode(root4, null, 40, 60);
		root4.ValidateStructure();

		OutliningNode root5 = new OutliningNode(document);
		// Places 30–40 and 50–60 side by side inside 20–80, then adds 70–90, which starts inside
		// 20–80 and ends past it.
		OutliningNode.AddNode(root5, null, 20, 80);
		OutliningNode.AddNode(root5, null, 30, 40);
		OutliningNode.AddNode(root5, null, 50, 60);
		OutliningNode.AddNode(root5, null, 70, 90);
		root5.ValidateStructure();
	}
}
