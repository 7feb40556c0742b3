/*
 * Keeps an ordered list of StringCount objects on CollectionBase in the same way, forwarding every
 * operation to the base List so that null items are rejected and positions are kept. It also holds
 * a typed enumerator that wraps the inner list's enumerator. That enumerator is reachable only
 * through a private method, so foreach from outside the class still gets CollectionBase's public
 * enumerator.
 */
using System;
using System.Collections;

namespace DralaLin.Utilities
{
    [Serializable]
    public class StringCounts : CollectionBase
    {
        #region Constructors

        public StringCounts()
            : base()
        { }


        public StringCounts(StringCounts value)
        {
            AddRange(value);
        }

        public StringCounts(StringCount[] value)
        {
            AddRange(value);
        }

        #endregion


        #region Indexer

        public StringCount this[int index]
        {
            get { return ((StringCount)(base.List[index])); }
            set { base.List[index] = value; }
        }
        #endregion


        public int Add(StringCount value)
        {
            return base.List.Add(value);
        }

        public void AddRange(StringCount[] value)
        {
            for (int i = 0; i < value.Length; i++)
                this.Add(value[i]);
        }

        /// <summary>
        /// Copies by index through the typed indexer, so each element is cast back to StringCount
        /// and validated again by Add.
        /// </summary>
        public void AddRange(StringCounts value)
        {
            for (int i = 0; i < value.Count; i++)
                this.Add(value[i]);
        }

        public bool Contains(StringCount value)
        {
            return base.List.Contains(value);
        }

        public void CopyTo(StringCount[] array, int index)
        {
            base.List.CopyTo(array, index);
        }

        public int IndexOf(StringCount value)
        {
            return base.List.IndexOf(value);
        }

        public void Insert(int index, StringCount value)
        {
            base.List.Insert(index, value);
        }

        private StringCountEnumerator GetEnumerator()
        {
            return new StringCountEnumerator(this);
        }

        public void Remove(StringCount value)
        {
            base.List.Remove(value);
        }

        #region Nested Enumerator

        private class StringCountEnumerator : IEnumerator
        {
            IEnumerator baseEnumerator;
            IEnumerable temp;

            public StringCountEnumerator(StringCounts mappings)
            {
                // The cast to IEnumerable makes the next call reach CollectionBase's enumerator.
                // Calling mappings.GetEnumerator() directly would bind to the private
                // StringCounts.GetEnumerator, which builds another StringCountEnumerator and
                // recurses without end.
                this.temp = (IEnumerable)(mappings);
                this.baseEnumerator = temp.GetEnumerator();
            }

            public StringCount Current
            {
                // Casts the inner list's current item; like any ArrayList enumerator, it throws
                // InvalidOperationException before the first MoveNext or after the end.
                get { return ((StringCount)(baseEnumerator.Current)); }
            }

            object IEnumerator.Current
            {
                get { return baseEnumerator.Current; }
            }

            /// <summary>
            /// Both the public and the explicit versions advance the same inner enumerator, so
            /// calls through either path move one shared position; a change to the collection makes
            /// this throw InvalidOperationException.
            /// </summary>
            public bool MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            bool IEnumerator.MoveNext()
            {
                return baseEnumerator.MoveNext();
            }

            public void Reset()
            {
                baseEnumerator.Reset();
            }

            void IEnumerator.Reset()
            {
                baseEnumerator.Reset();
            }
        }
        #endregion
    }
}
