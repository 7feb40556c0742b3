/*
 * Keeps an ordered list of Leaf objects on CollectionBase; a Branch uses it for its leaves. Each
 * typed member forwards to the base List, and CollectionBase validation throws
 * ArgumentNullException for null elements. Constructors and AddRange overloads add elements one at
 * a time through Add. A private nested enumerator wraps the base enumerator and casts each item to
 * Leaf.
 */
namespace DralaLin.Collections {
    using System.Collections;
    
    [System.Serializable()]
    public class Leaves : CollectionBase {
        
        public Leaves() {
        }

        public Leaves(Leaves value) {
            this.AddRange(value);
        }

        /// <summary>
        /// A null array throws NullReferenceException when AddRange reads its Length; null entries
        /// inside it stop the copy with ArgumentNullException.
        /// </summary>
        public Leaves(Leaf[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Both accessors use base.List, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Leaf this[int index] {
            get {
                return ((Leaf)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns the index the leaf was stored at, the prior Count: with three leaves held, the
        /// new one gets 3.
        /// </summary>
        public int Add(Leaf value) {
            return base.List.Add(value);
        }
        
        public void AddRange(Leaf[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(Leaves value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public bool Contains(Leaf value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Copies into array beginning at index; the array must hold Count elements from there.
        /// </summary>
        public void CopyTo(Leaf[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(Leaf value) {
            return base.List.IndexOf(value);
        }
        
        /// <summary>
        /// Index may range from 0 to Count inclusive, and Count appends; later elements shift up by
        /// one.
        /// </summary>
        public void Insert(int index, Leaf value) {
            base.List.Insert(index, value);
        }
        
        new private LeafEnumerator GetEnumerator() {
            return new LeafEnumerator(this);
        }
        
        /// <summary>
        /// Uses Equals to find the leaf; CollectionBase throws ArgumentException if it is absent.
        /// </summary>
        public void Remove(Leaf value) {
            base.List.Remove(value);
        }
        
        private class LeafEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public LeafEnumerator(Leaves mappings) {
                // The IEnumerable cast calls CollectionBase's own enumerator rather than the
                // hiding method above, so this does not recurse.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public Leaf Current {
                get {
                    return ((Leaf)(this.baseEnumerator.Current));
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
