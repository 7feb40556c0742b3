// Stand-in for the maker's framework types QuaneniaSoftware.ComponentModel.ILogicalTreeNode, IKeyedLogicalTreeNode,
// LogicalTreeNodeBase, LogicalTreeNodeCollection and KeyedLogicalTreeNodeCollection, not in the tree; written from their callers in 001.
using System;
using System.Collections;

namespace QuaneniaSoftware.ComponentModel
{
	/// <summary>
	/// A node of a logical tree: it knows its parent and holds its children.
	/// </summary>
	public interface ILogicalTreeNode
	{
		ILogicalTreeNode Parent { get; set; }

		IList Children { get; }
	}

	/// <summary>
	/// A logical tree node that a keyed collection finds by its key.
	/// </summary>
	public interface IKeyedLogicalTreeNode : ILogicalTreeNode
	{
		string Key { get; }
	}

	/// <summary>
	/// Base of the logical tree nodes: keeps the parent and creates the children on first use.
	/// </summary>
	public abstract class LogicalTreeNodeBase : DisposableObject, ILogicalTreeNode
	{
		private ILogicalTreeNode parent;
		private IList children;

		ILogicalTreeNode ILogicalTreeNode.Parent
		{
			get { return this.parent; }
			set
			{
				if (this.parent != value)
				{
					this.parent = value;
					this.OnParentChanged();
				}
			}
		}

		IList ILogicalTreeNode.Children
		{
			get
			{
				if (this.children == null)
					this.children = this.CreateChildren();
				return this.children;
			}
		}

		protected virtual IList CreateChildren()
		{
			LogicalTreeNodeCollection children = new LogicalTreeNodeCollection(this);
			children.AutoAssignParent = true;
			return children;
		}

		protected virtual void OnParentChanged()
		{
		}
	}

	/// <summary>
	/// An ordered collection of logical tree nodes; when <see cref="AutoAssignParent"/> is set, it makes its owner the parent
	/// of each node it takes.
	/// </summary>
	public class LogicalTreeNodeCollection : IList
	{
		private ArrayList innerList = new ArrayList();
		private ILogicalTreeNode owner;
		private bool autoAssignParent;

		public LogicalTreeNodeCollection(ILogicalTreeNode owner)
		{
			this.owner = owner;
		}

		protected ArrayList InnerList
		{
			get { return this.innerList; }
		}

		protected ILogicalTreeNode OwnerCore
		{
			get { return this.owner; }
		}

		/// <summary>
		/// Gets or sets whether a node added to the collection gets the owner as its parent.
		/// </summary>
		public bool AutoAssignParent
		{
			get { return this.autoAssignParent; }
			set { this.autoAssignParent = value; }
		}

		public int Count
		{
			get { return this.innerList.Count; }
		}

		public object this[int index]
		{
			get { return this.innerList[index]; }
		}

		public bool Contains(ILogicalTreeNode node)
		{
			return this.innerList.Contains(node);
		}

		public int IndexOf(ILogicalTreeNode node)
		{
			return this.innerList.IndexOf(node);
		}

		public IEnumerator GetEnumerator()
		{
			return this.innerList.GetEnumerator();
		}

		protected int AddCore(object value)
		{
			int index = this.innerList.Count;
			this.InsertCore(index, value);
			return index;
		}

		protected virtual void InsertCore(int index, object value)
		{
			ILogicalTreeNode node = Check(value);
			this.innerList.Insert(index, node);
			this.Attach(node);
			this.OnObjectAdded(index, node);
		}

		protected virtual void SetCore(int index, object value)
		{
			ILogicalTreeNode node = Check(value);
			this.Detach((ILogicalTreeNode)this.innerList[index]);
			this.innerList[index] = node;
			this.Attach(node);
			this.OnObjectAdded(index, node);
		}

		protected void RemoveCore(object value)
		{
			int index = this.innerList.IndexOf(value);
			if (index != -1)
				this.RemoveAtCore(index);
		}

		protected virtual void RemoveAtCore(int index)
		{
			ILogicalTreeNode node = (ILogicalTreeNode)this.innerList[index];
			this.innerList.RemoveAt(index);
			this.Detach(node);
			this.OnObjectRemoved(index, node);
		}

		protected virtual void ClearCore()
		{
			while (this.innerList.Count > 0)
				this.RemoveAtCore(this.innerList.Count - 1);
		}

		/// <summary>
		/// Called after a node has been added to the collection.
		/// </summary>
		protected virtual void OnObjectAdded(int index, ILogicalTreeNode value)
		{
		}

		/// <summary>
		/// Called after a node has been removed from the collection.
		/// </summary>
		protected virtual void OnObjectRemoved(int index, ILogicalTreeNode value)
		{
		}

		private static ILogicalTreeNode Check(object value)
		{
			ILogicalTreeNode node = value as ILogicalTreeNode;
			if (node == null)
				throw new ArgumentException("The value is not a logical tree node.", "value");
			return node;
		}

		private void Attach(ILogicalTreeNode node)
		{
			if (this.autoAssignParent && this.owner != null)
				node.Parent = this.owner;
		}

		private void Detach(ILogicalTreeNode node)
		{
			if (this.autoAssignParent && this.owner != null && node.Parent == this.owner)
				node.Parent = null;
		}

		#region IList

		bool IList.IsReadOnly
		{
			get { return false; }
		}

		bool IList.IsFixedSize
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return this.innerList[index]; }
			set { this.SetCore(index, value); }
		}

		int IList.Add(object value)
		{
			return this.AddCore(value);
		}

		void IList.Insert(int index, object value)
		{
			this.InsertCore(index, value);
		}

		void IList.Remove(object value)
		{
			this.RemoveCore(value);
		}

		void IList.RemoveAt(int index)
		{
			this.RemoveAtCore(index);
		}

		void IList.Clear()
		{
			this.ClearCore();
		}

		bool IList.Contains(object value)
		{
			return this.innerList.Contains(value);
		}

		int IList.IndexOf(object value)
		{
			return this.innerList.IndexOf(value);
		}

		bool ICollection.IsSynchronized
		{
			get { return false; }
		}

		object ICollection.SyncRoot
		{
			get { return this.innerList.SyncRoot; }
		}

		void ICollection.CopyTo(Array array, int index)
		{
			this.innerList.CopyTo(array, index);
		}

		#endregion
	}

	/// <summary>
	/// A logical tree node collection whose nodes are also found by their key.
	/// </summary>
	public class KeyedLogicalTreeNodeCollection : LogicalTreeNodeCollection
	{
		public KeyedLogicalTreeNodeCollection(ILogicalTreeNode owner) : base(owner)
		{
		}

		/// <summary>
		/// Gets whether a node may have an empty or null key.
		/// </summary>
		public virtual bool AllowEmptyKeys
		{
			get { return false; }
		}

		/// <summary>
		/// Gets whether two nodes may have the same key.
		/// </summary>
		public virtual bool AllowDuplicateKeys
		{
			get { return false; }
		}

		public object this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				return (index != -1) ? this.InnerList[index] : null;
			}
		}

		public bool Contains(string key)
		{
			return this.IndexOf(key) != -1;
		}

		public int IndexOf(string key)
		{
			for (int index = 0; index < this.InnerList.Count; index++)
			{
				if (((IKeyedLogicalTreeNode)this.InnerList[index]).Key == key)
					return index;
			}
			return -1;
		}

		protected override void InsertCore(int index, object value)
		{
			this.CheckKey(value, -1);
			base.InsertCore(index, value);
		}

		protected override void SetCore(int index, object value)
		{
			this.CheckKey(value, index);
			base.SetCore(index, value);
		}

		private void CheckKey(object value, int replacedIndex)
		{
			IKeyedLogicalTreeNode node = value as IKeyedLogicalTreeNode;
			if (node == null)
				throw new ArgumentException("The value is not a keyed logical tree node.", "value");
			if (node.Key == null)
				return; // a node keyed later is taken, as a new language's default lexical state
			if (node.Key.Length == 0)
			{
				if (!this.AllowEmptyKeys)
					throw new ArgumentException("The key of the node is empty.", "value");
			}
			else if (!this.AllowDuplicateKeys)
			{
				int index = this.IndexOf(node.Key);
				if (index != -1 && index != replacedIndex)
					throw new ArgumentException("A node with the key '" + node.Key + "' is already in the collection.", "value");
			}
		}
	}
}
