/*
 * Keeps an ordered list of Branch nodes on CollectionBase; a Branch uses it for its child nodes.
 * Each typed member forwards to the base List, whose validation throws ArgumentNullException for
 * null elements, and the constructors and AddRange overloads add elements one at a time in source
 * order. A private nested enumerator wraps the base enumerator and casts each item back to Branch.
 */
namespace DralaLin.Collections {
    using System.Collections;
    
    [System.Serializable()]
    public class Branches : CollectionBase {
        
        public Branches() {
        }

        /// <summary>
        /// Copies another list's elements in order; the nodes themselves are shared, so their
        /// Parent links still point where they did.
        /// </summary>
        public Branches(Branches value) {
            this.AddRange(value);
        }

        public Branches(Branch[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Reads and writes go through base.List, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Branch this[int index] {
            get {
                return ((Branch)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns the new element's index, equal to the Count before the call, e.g. 0 for the
        /// first child.
        /// </summary>
        public int Add(Branch value) {
            return base.List.Add(value);
        }
        
        public void AddRange(Branch[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(Branches value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public bool Contains(Branch value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Fills array from position index onward; too small an array makes the base copy throw.
        /// </summary>
        public void CopyTo(Branch[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(Branch value) {
            return base.List.IndexOf(value);
        }
        
        public void Insert(int index, Branch value) {
            base.List.Insert(index, value);
        }
        
        new private BranchEnumerator GetEnumerator() {
            return new BranchEnumerator(this);
        }
        
        /// <summary>
        /// Matches by Equals; CollectionBase throws ArgumentException when the node is not in the
        /// list.
        /// </summary>
        public void Remove(Branch value) {
            base.List.Remove(value);
        }
        
        private class BranchEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public BranchEnumerator(Branches mappings) {
                // The IEnumerable cast selects CollectionBase's GetEnumerator, not the private
                // method above, so there is no recursion.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public Branch Current {
                get {
                    return ((Branch)(this.baseEnumerator.Current));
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
