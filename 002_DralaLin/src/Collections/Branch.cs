/*
 * Builds a tree of named nodes, each holding child nodes, leaves and a link back to its parent.
 * Parse turns a backslash-separated path into a single chain of nodes, and ToString climbs the
 * parent links to rebuild the path.
 */
namespace DralaLin.Collections {
	using System;
	
	/// <summary>
	/// A tree and branch structure similar to a directory path.
	/// </summary>
	public class Branch {
		private Branches branches;
		private Leaves leaves;
		private string name;
		private Branch parent = null;
		public Branch() {
			branches = new Branches();
			leaves = new Leaves();
		}
		public Branch(string name): this() {
			this.name = name;
		}
		public Branch(Branch parent): this() {
			this.parent = parent;
		}
		/// <summary>
		/// Only sets the back-link; the caller must also add the node to parent.Branches, as Parse
		/// does.
		/// </summary>
		public Branch(string name, Branch parent): this(parent) {
			this.name = name;
		}
		public Branches Branches {
			get {return branches;}
			set {branches = value;}
		}
		public Leaves Leaves {
			get {return leaves;}
			set {leaves = value;}
		}
		public string Name {
			get {return name;}
			set {name = value;}
		}
		public Branch Parent {
			get {return parent;}
			set {parent = value;}
		}
		/// <summary>
		/// parses a full tree path or unc into a branch and builds the child tree and branches.
		/// </summary>
		/// <param name="tree">The path in a directory like tree format.</param>
		/// <returns>The branch structure from the specified tree.</returns>
		public static Branch Parse(string tree) {
			// Split always yields at least one piece, so root is never null: "a\b\c" gives root a,
			// child b, grandchild c, and the root is returned. A null tree throws
			// NullReferenceException.
			string[] banches = tree.Split('\\');
			Branch root = null;
			Branch parent = null;
			Branch branch = null;
			
			foreach (string branchName in banches) {
				if (root == null) {
					root = new Branch(branchName);
					parent = root;
				} else {
					branch = new Branch(branchName, parent);
					parent.Branches.Add(branch);
					parent = branch;
				}
			}
			return root;
		}
		/// <summary>
		/// Gets the complete directory like tree path.
		/// </summary>
		/// <returns>The full path for this branch in the tree.</returns>
		public override string ToString() {
			string tree = name;
			Branch parent = this.parent;
			
			while (parent != null) {
				// For c in that chain the loop prepends b, then a, giving "a\b\c" again.
				tree = parent.Name + @"\" + tree;
				parent = parent.Parent;
			}
			return tree;
		}
	}
}
