namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="LexicalScope"/> objects.
	/// </summary>
	public class LexicalScopeCollection : QuaneniaSoftware.ComponentModel.LogicalTreeNodeCollection
	{
		/// <summary>
		/// Initializes a new instance of the <c>LexicalScopeCollection</c> class.
		/// </summary>
		public LexicalScopeCollection() : this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>LexicalScopeCollection</c> class.
		/// </summary>
		/// <param name="owner">The owner of this collection.</param>
		public LexicalScopeCollection(QuaneniaSoftware.ComponentModel.ILogicalTreeNode owner) : base(owner)
		{
		}

		/// <summary>
		/// Adds a <see cref="LexicalScope"/> to the end of the collection.
		/// </summary>
		/// <param name="lexicalScope">The <see cref="LexicalScope"/> to be added to the end of the collection.</param>
		/// <returns>The collection index where the item was added; otherwise, <c>AddFailed</c>.</returns>
		public int Add(QuaneniaSoftware.SyntaxEditor.LexicalScope lexicalScope)
		{
			return base.AddCore(lexicalScope);
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			base.ClearCore();
		}

		/// <summary>
		/// Inserts a <see cref="LexicalScope"/> into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the item should be inserted.</param>
		/// <param name="lexicalScope">The <see cref="LexicalScope"/> that should be inserted into the collection.</param>
		public void Insert(int index, QuaneniaSoftware.SyntaxEditor.LexicalScope lexicalScope)
		{
			base.InsertCore(index, lexicalScope);
		}

		/// <summary>
		/// Gets the owning <see cref="LexicalState"/>.
		/// </summary>
		public QuaneniaSoftware.SyntaxEditor.LexicalState LexicalState
		{
			get
			{
				return this.OwnerCore as QuaneniaSoftware.SyntaxEditor.LexicalState;
			}
		}

		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="lexicalScope">The <see cref="LexicalScope"/> to be removed from the collection.</param>
		public void Remove(QuaneniaSoftware.SyntaxEditor.LexicalScope lexicalScope)
		{
			base.RemoveCore(lexicalScope);
		}

		/// <summary>
		/// Removes the item in the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the item that should be removed.</param>
		public void RemoveAt(int index)
		{
			base.RemoveAtCore(index);
		}

		/// <summary>
		/// Gets the <see cref="LexicalScope"/> at the specified index.
		/// </summary>
		public QuaneniaSoftware.SyntaxEditor.LexicalScope this[int index]
		{
			get
			{
				return (QuaneniaSoftware.SyntaxEditor.LexicalScope)this.InnerList[index];
			}
		}
	}
}
