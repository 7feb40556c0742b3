using System;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {
    /// <summary>
    /// Represents a collection of <see cref="LexicalState"/> objects.
    /// </summary>
    public class LexicalStateCollection : KeyedLogicalTreeNodeCollection {

        private SyntaxLanguage		language;
		private LexicalState		parentLexicalState;

        /// <summary>
        /// Creates a new instance of the <see cref="LexicalStateCollection"/> class.
        /// </summary>
        public LexicalStateCollection() : this(null, false) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LexicalStateCollection"/> class.
        /// </summary>
		/// <param name="owner">The <see cref="ILogicalTreeNode"/> that owns the <see cref="LexicalStateCollection"/> object.</param>
		public LexicalStateCollection(ILogicalTreeNode owner) : this(owner, false) {
        }

        /// <summary>
        /// Creates a new instance of the <see cref="LexicalStateCollection"/> class.
        /// </summary>
		/// <param name="owner">The <see cref="ILogicalTreeNode"/> that owns the <see cref="LexicalStateCollection"/> object.</param>
		/// <param name="autoAssignLogicalParent">Whether to automatically assign the logical parent.</param>
		internal LexicalStateCollection(ILogicalTreeNode owner, bool autoAssignLogicalParent) : base(owner) {
            this.AutoAssignParent = autoAssignLogicalParent;
		    language = owner as SyntaxLanguage;
		    parentLexicalState = owner as LexicalState;
		}

		/// <summary>
		/// Gets the parent <see cref="SyntaxLanguage"/>, if any.
		/// </summary>
		internal SyntaxLanguage Language {
            get { return language; }
		}

		/// <summary>
		/// Gets the parent <see cref="LexicalState"/>, if any.
		/// </summary>
		internal LexicalState ParentLexicalState { 
            get { return parentLexicalState; }
		}

		#region Public Methods/Functions

        /// <summary>
        /// Adds the specified <see cref="LexicalState"/>.
        /// </summary>
        /// <param name="lexicalState">A <see cref="LexicalState"/> to add.</param>
        /// <returns>An int value indicating the zero-based index where the <see cref="LexicalState"/> was added.</returns>
        public int Add(LexicalState lexicalState) {
            this.Insert(this.InnerList.Count, lexicalState);
            return this.IndexOf(lexicalState.Key);
        }

		/// <summary>
		/// Removes all <see cref="LexicalState"/> objects from the collection.
		/// </summary>
        public new void Clear() {
            // Let base class do the work of clearing
            base.ClearCore();
        }

		/// <summary>
		/// Inserts a new <see cref="LexicalState"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the <see cref="LexicalState"/> to insert.</param>
        /// <param name="lexicalState">A <see cref="LexicalState"/>.</param>
        public void Insert(int index, LexicalState lexicalState) {
            int existingIndex = this.IndexOf(lexicalState.Key);
            if (existingIndex != -1) {
                this.SetCore(existingIndex, lexicalState);
                return;
            }

            // Let base class do the work of inserting
            base.InsertCore(index, lexicalState);
        }

		/// <summary>
		/// Removes a <see cref="LexicalState"/>.
		/// </summary>
		/// <param name="lexicalState">The <see cref="LexicalState"/> to remove.</param>
        public void Remove(LexicalState lexicalState) {
            // Let base class do the work of removing
            base.RemoveCore(lexicalState);
        }

		/// <summary>
		/// Removes the <see cref="LexicalState"/> at the specified index.
		/// </summary>
		/// <param name="index">A zero-based index of the <see cref="LexicalState"/> to remove.</param>
        public void RemoveAt(int index) {
            // Let base class do the work of removing
            base.RemoveAtCore(index);
        }

		#endregion

        #region Public Properties/Indexer

        /// <summary>
        /// Gets the <see cref="LexicalState"/> associated with the specified zero-based index.
        /// </summary>
        public LexicalState this[int index] {
            get { return (LexicalState)this.InnerList[index]; }
        }

		/// <summary>
        /// Gets the <see cref="LexicalState"/> associated with the specified key.
		/// </summary>
		public LexicalState this[string key] {
			get {
				int index = this.IndexOf(key);
				if (index != -1)
                    return this[index];
				return null;
			}
		}
		#endregion
    }

}
