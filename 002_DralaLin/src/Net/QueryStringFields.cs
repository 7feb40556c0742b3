/*
 * Keeps an ordered list of QueryStringField name/value pairs on top of CollectionBase, with each
 * typed member forwarding to the base List. Fields are looked up only by position or by Equals,
 * not by name, and duplicate names are kept side by side. Constructors and both AddRange overloads
 * add fields one at a time in source order, and CollectionBase validation throws
 * ArgumentNullException for nulls. A private nested enumerator wraps the base enumerator and casts
 * each Current back to QueryStringField.
 */
namespace DralaLin.Net {
    using System.Collections;
    
    [System.Serializable()]
    public class QueryStringFields : CollectionBase {
        
        public QueryStringFields() {
        }

        /// <summary>
        /// Appends the other list's fields in order; a null argument throws NullReferenceException
        /// when AddRange reads its Count.
        /// </summary>
        public QueryStringFields(QueryStringFields value) {
            this.AddRange(value);
        }

        public QueryStringFields(QueryStringField[] value) {
            this.AddRange(value);
        }
        
        /// <summary>
        /// Position-based only; an index outside 0 to Count-1 throws ArgumentOutOfRangeException,
        /// and assigning null throws ArgumentNullException.
        /// </summary>
        public QueryStringField this[int index] {
            get {
                return ((QueryStringField)(base.List[index]));
            }
            set {
                base.List[index] = value;
            }
        }
        
        /// <summary>
        /// Returns the new field's index, the Count before the call: adding a second field returns
        /// 1.
        /// </summary>
        public int Add(QueryStringField value) {
            return base.List.Add(value);
        }
        
        public void AddRange(QueryStringField[] value) {
            for (int i = 0; (i < value.Length); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        public void AddRange(QueryStringFields value) {
            for (int i = 0; (i < value.Count); i = (i + 1)) {
                this.Add(value[i]);
            }
        }
        
        /// <summary>
        /// Uses Equals on the field object, so a different field with the same name and value does
        /// not count as contained.
        /// </summary>
        public bool Contains(QueryStringField value) {
            return base.List.Contains(value);
        }
        
        /// <summary>
        /// Copies into array from index onward; the array must leave room for Count fields.
        /// </summary>
        public void CopyTo(QueryStringField[] array, int index) {
            ((ICollection)(this.List)).CopyTo((System.Array)(array), index);
        }
        
        public int IndexOf(QueryStringField value) {
            return base.List.IndexOf(value);
        }
        
        public void Insert(int index, QueryStringField value) {
            base.List.Insert(index, value);
        }
        
        new private QueryStringFieldEnumerator GetEnumerator() {
            return new QueryStringFieldEnumerator(this);
        }
        
        /// <summary>
        /// Matches by Equals; CollectionBase throws ArgumentException when the field is not in the
        /// list.
        /// </summary>
        public void Remove(QueryStringField value) {
            base.List.Remove(value);
        }
        
        private class QueryStringFieldEnumerator : System.Collections.IEnumerator {
            
            private System.Collections.IEnumerator baseEnumerator;
            
            private IEnumerable temp;
            
            public QueryStringFieldEnumerator(QueryStringFields mappings) {
                // The cast reaches CollectionBase's GetEnumerator, not the private method above,
                // so creating this enumerator does not recurse.
                this.temp = ((IEnumerable)(mappings));
                this.baseEnumerator = this.temp.GetEnumerator();
            }
            
            public QueryStringField Current {
                get {
                    return ((QueryStringField)(this.baseEnumerator.Current));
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
