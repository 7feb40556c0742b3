using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a collection of <see cref="LexicalMacro"/> objects.
	/// </summary>
	public class LexicalMacroCollection: KeyedLogicalTreeNodeCollection {

        /// <summary>
        /// Initializes a new instance of the <see cref="LexicalMacroCollection"/> class.
        /// </summary>
        public LexicalMacroCollection(): this(null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalMacroCollection"/> class.
		/// </summary>
		public LexicalMacroCollection(ILogicalTreeNode owner): base(owner) {}
		
		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="lexicalMacro">The <see cref="LexicalMacro"/> object to add to the collection.</param>
		/// <returns>The index on which the new item was inserted.</returns>
		public int Add(LexicalMacro lexicalMacro) {
			// Check for a pre-existing macro with the same key
			int index = IndexOf(lexicalMacro.Key);
			if (index != -1) {
				SetCore(index, lexicalMacro);
				return index;
			}
			return AddCore(lexicalMacro);
		}
		
		/// <summary>
		/// Removes all items from the collection.
		/// </summary>
		public void Clear() => ClearCore();
        
		/// <summary>
		/// Removes the specified <see cref="LexicalMacro"/> from the collection, if it exists.
		/// </summary>
		/// <param name="lexicalMacro">The <see cref="LexicalMacro"/> object to remove from the collection.</param>
		public void Remove(LexicalMacro lexicalMacro) => RemoveCore(lexicalMacro);
        
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">The index of the <see cref="LexicalMacro"/> object to remove from the collection.</param>
		public void RemoveAt(int index) => RemoveAtCore(index);

        /// <summary>
        /// Gets the item at a specific index in the collection.
        /// </summary>
        /// <value>A <see cref="LexicalMacro"/> value.</value>
        /// <remarks>Indexed properties are not CLS-compliant.</remarks>
        public LexicalMacro this[int index] => (LexicalMacro)InnerList[index];

        /// <summary>
        /// Gets a <see cref="LexicalMacro"/> given a key.
        /// </summary>
        /// <value>A <see cref="LexicalMacro"/> value.</value>
        public LexicalMacro this[string key] {
            get {
                // Check for a pre-existing key match
                int index = IndexOf(key);
                if (index != -1) return this[index];
                return null;
            }
        }
    }
}
