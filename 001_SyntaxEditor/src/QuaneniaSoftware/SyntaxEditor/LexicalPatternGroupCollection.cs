using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="LexicalPatternGroup"/> objects.
	/// </summary>
	public class LexicalPatternGroupCollection : QuaneniaSoftware.ComponentModel.KeyedLogicalTreeNodeCollection
	{
		/// <summary>
		/// Initializes a new instance of the <c>LexicalPatternGroupCollection</c> class.
		/// </summary>
		public LexicalPatternGroupCollection() : this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <c>LexicalPatternGroupCollection</c> class.
		/// </summary>
		/// <param name="owner">The owner of this collection.</param>
		public LexicalPatternGroupCollection(QuaneniaSoftware.ComponentModel.ILogicalTreeNode owner) : base(owner)
		{
		}

		/// <summary>
		/// Adds a <see cref="LexicalPatternGroup"/> to the end of the collection.
		/// </summary>
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to be added to the end of the collection.</param>
		/// <returns>The collection index where the item was added; otherwise, <c>AddFailed</c>.</returns>
		public int Add(QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup lexicalPatternGroup)
		{
			return base.AddCore(lexicalPatternGroup);
		}

		/// <summary>
		/// Gets whether several groups may have the same key (the plain-text language gives all its groups one key).
		/// </summary>
		public override bool AllowDuplicateKeys
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets whether empty keys are allowed within the collection.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear()
		{
			base.ClearCore();
		}

		/// <summary>
		/// Inserts a <see cref="LexicalPatternGroup"/> into the collection at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which the item should be inserted.</param>
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> that should be inserted into the collection.</param>
		public void Insert(int index, QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup lexicalPatternGroup)
		{
			base.InsertCore(index, lexicalPatternGroup);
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
		/// <param name="lexicalPatternGroup">The <see cref="LexicalPatternGroup"/> to be removed from the collection.</param>
		public void Remove(QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup lexicalPatternGroup)
		{
			base.RemoveCore(lexicalPatternGroup);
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
		/// Gets the <see cref="LexicalPatternGroup"/> at the specified index.
		/// </summary>
		public QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup this[int index]
		{
			get
			{
				return (QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup)this.InnerList[index];
			}
		}

		/// <summary>
		/// Gets the <see cref="LexicalPatternGroup"/> with the specified key.
		/// </summary>
		/// <value>The key that is used to identify the item to get.</value>
		public QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup this[string key]
		{
			get
			{
				int index = this.IndexOf(key);
				if (index != -1) return this[index];
				return null;
			}
		}
	}
}
