/*
 * Keeps an ordered list of Page objects on top of CollectionBase, with each typed member
 * forwarding to the base List. All insertion paths, including both constructors and AddRange
 * overloads, end in base.List, which throws ArgumentNullException for null elements. A private
 * nested enumerator wraps the base enumerator and casts each Current to Page.
 */
namespace DralaLin.Collections {
    using System.Collections;
    
    [System.Serializable()]
    public class Pages : CollectionBase {
        
        public Pages() {
        }

        /// <summary>
        /// Appends the other list's pages in order; a null argument throws NullReferenceException
        /// when its Count is read.
        /// </summary>
        public Pages(Pages value) {
            this.AddRange(value);
        }

        public Pages(Page[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Get and set both go through base.List, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Page this[int index] {
            get {
                return ((Page)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns where the page landed, the old Count: with five pages held, the new one is at 5.
        /// </summary>
        public int Add(Page value) {
            return base.List.Add(value);
        }
        
        public void AddRange(Page[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(Pages value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public bool Contains(Page value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Writes all pages into array from index onward; an array lacking that room makes the base
        /// copy throw.
        /// </summary>
        public void CopyTo(Page[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(Page value) {
            return base.List.IndexOf(value);
        }
        
        /// <summary>
        /// Accepts an index from 0 to Count; inserting shifts later pages up by one position.
        /// </summary>
        public void Insert(int index, Page value) {
            base.List.Insert(index, value);
        }
        
        new private PageEnumerator GetEnumerator() {
            return new PageEnumerator(this);
        }
        
        /// <summary>
        /// Removes the first page equal by Equals; CollectionBase throws ArgumentException when
        /// none matches.
        /// </summary>
        public void Remove(Page value) {
            base.List.Remove(value);
        }
        
        private class PageEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public PageEnumerator(Pages mappings) {
                // The cast picks CollectionBase's GetEnumerator, not the private hiding one, so
                // the wrapper does not call itself.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public Page Current {
                get {
                    return ((Page)(this.baseEnumerator.Current));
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
