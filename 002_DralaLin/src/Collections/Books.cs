/*
 * Keeps an ordered, index-addressed list of Book objects on top of CollectionBase, with each typed
 * member forwarding to the base List. Every insertion path, including both constructors and both
 * AddRange overloads, ends in base.List, whose validation throws ArgumentNullException for a null
 * element. A private nested enumerator wraps the base enumerator and casts each Current to Book.
 */
namespace DralaLin.Collections {
    using System.Collections;
    
    [System.Serializable()]
    public class Books : CollectionBase {
        
        public Books() {
        }

        /// <summary>
        /// Appends the other list's elements in their order; a null argument throws
        /// NullReferenceException when AddRange reads its Count.
        /// </summary>
        public Books(Books value) {
            this.AddRange(value);
        }

        public Books(Book[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Both accessors go through base.List, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException and assigning null throws ArgumentNullException.
        /// </summary>
        public Book this[int index] {
            get {
                return ((Book)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns the zero-based position of the new element, which is the old Count: with two
        /// books held, the third gets 2.
        /// </summary>
        public int Add(Book value) {
            return base.List.Add(value);
        }
        
        public void AddRange(Book[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(Books value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public bool Contains(Book value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Writes the elements into array starting at index; the array needs room for Count
        /// elements from there, or the base copy throws.
        /// </summary>
        public void CopyTo(Book[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(Book value) {
            return base.List.IndexOf(value);
        }
        
        public void Insert(int index, Book value) {
            base.List.Insert(index, value);
        }
        
        new private BookEnumerator GetEnumerator() {
            return new BookEnumerator(this);
        }
        
        /// <summary>
        /// Removes the first element matching by Equals; CollectionBase throws ArgumentException
        /// when no match is present.
        /// </summary>
        public void Remove(Book value) {
            base.List.Remove(value);
        }
        
        private class BookEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public BookEnumerator(Books mappings) {
                // The cast reaches CollectionBase's public GetEnumerator, not the private hiding
                // method, so constructing this enumerator does not recurse.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public Book Current {
                get {
                    return ((Book)(this.baseEnumerator.Current));
                }
            }
            
            object IEnumerator.Current {
                get {
                    return baseEnumerator.Current;
                }
            }
            
            public bool MoveNext() {
                return this.baseEnumerator.MoveNext();
            }
            
            bool IEnumerator.MoveNext() {
                return this.baseEnumerator.MoveNext();
            }
            
            public void Reset() {
                this.baseEnumerator.Reset();
            }
            
            void IEnumerator.Reset() {
                this.baseEnumerator.Reset();
            }
        }
    }
}
