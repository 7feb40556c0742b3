/*
 * Keeps an ordered list of Url objects on top of CollectionBase, with each typed member forwarding
 * to the base List. Constructors and both AddRange overloads add elements one at a time in order
 * through Add. CollectionBase validation throws ArgumentNullException for null elements. A private
 * nested enumerator wraps the base enumerator and casts each item to Url.
 */
namespace DralaLin.Net {
    using System.Collections;
    
    [System.Serializable()]
    public class Urls : CollectionBase {
        
        public Urls() {
        }

        public Urls(Urls value) {
            this.AddRange(value);
        }

        /// <summary>
        /// A null array throws NullReferenceException when AddRange reads its Length.
        /// </summary>
        public Urls(Url[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Both accessors use base.List, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Url this[int index] {
            get {
                return ((Url)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns the new element's position, the old Count: with one url held, the next gets 1.
        /// </summary>
        public int Add(Url value) {
            return base.List.Add(value);
        }
        
        public void AddRange(Url[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(Urls value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public bool Contains(Url value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Writes into array starting at index; too little room from there makes the base copy
        /// throw.
        /// </summary>
        public void CopyTo(Url[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(Url value) {
            return base.List.IndexOf(value);
        }
        
        /// <summary>
        /// Index may be 0 to Count; later elements shift up by one.
        /// </summary>
        public void Insert(int index, Url value) {
            base.List.Insert(index, value);
        }
        
        new private UrlEnumerator GetEnumerator() {
            return new UrlEnumerator(this);
        }
        
        /// <summary>
        /// Removes the first url equal by Equals; CollectionBase throws ArgumentException when it
        /// is absent.
        /// </summary>
        public void Remove(Url value) {
            base.List.Remove(value);
        }
        
        private class UrlEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public UrlEnumerator(Urls mappings) {
                // The cast calls CollectionBase's own GetEnumerator, not the private hiding
                // method, so there is no recursion.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public Url Current {
                get {
                    return ((Url)(this.baseEnumerator.Current));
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
