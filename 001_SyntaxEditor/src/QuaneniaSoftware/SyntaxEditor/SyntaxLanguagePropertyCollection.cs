using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="SyntaxLanguageProperty"/> objects.
	/// </summary>
	public class SyntaxLanguagePropertyCollection : KeyedLogicalTreeNodeCollection
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguagePropertyCollection"/> class.
		/// </summary>
		public SyntaxLanguagePropertyCollection()
			: this(null)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxLanguagePropertyCollection"/> class.
		/// </summary>
		/// <param name="owner">An <see cref="ILogicalTreeNode"/> that is the owner of the collection.</param>
		public SyntaxLanguagePropertyCollection(ILogicalTreeNode owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Adds a new <see cref="SyntaxLanguageProperty"/> to the collection.
		/// </summary>
		/// <param name="property">The <see cref="SyntaxLanguageProperty"/> to add.</param>
		/// <returns>The index of the property.</returns>
		public int Add(SyntaxLanguageProperty property)
		{
			return base.AddCore(property);
		}
		
		/// <summary>
		/// Clears all items in the collection.
		/// </summary>
		public void Clear()
		{
			base.ClearCore();
		}

		/// <summary>
		/// Removes the specified <see cref="SyntaxLanguageProperty"/>.
		/// </summary>
		/// <param name="property">The <see cref="SyntaxLanguageProperty"/> to remove.</param>
		public void Remove(SyntaxLanguageProperty property)
		{
			base.RemoveCore(property);
		}

		/// <summary>
		/// Gets the language property at the specified index.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguageProperty"/> at the specified index.</value>
		public SyntaxLanguageProperty this[int index] 
		{
			get { return (SyntaxLanguageProperty)InnerList[index]; } 
		}
		
		/// <summary>
		/// Gets the language property with the specified key.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguageProperty"/> with the specified key.</value>
		public SyntaxLanguageProperty this[string key] 
		{
			get 
			{ 
				int index = IndexOf(key);
				if (index != -1) 
					return this[index]; 
				return null;
			} 
		}

	}
}
