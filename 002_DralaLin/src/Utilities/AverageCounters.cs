/*
 * Keeps an ordered list of AverageCounter objects on top of CollectionBase, forwarding every add,
 * insert, set, lookup and removal to the base List wrapper. That wrapper validates each item and
 * rejects null before it touches the inner ArrayList, so the typed members here only add the cast
 * on the way out.
 */
using System;
using System.Collections;

namespace DralaLin.Utilities
{
    [Serializable]
    public class AverageCounters : CollectionBase
    {
        #region Constructors

        public AverageCounters()
            : base()
        { }


        public AverageCounters(AverageCounters value)
        {
            AddRange(value);
        }

        public AverageCounters(AverageCounter[] value)
        {
            AddRange(value);
        }

        #endregion


        #region Indexer

        public AverageCounter this[int index]
        {
            get { return ((AverageCounter)(base.List[index])); }
            set { base.List[index] = value; }
        }
        #endregion


        public int Add(AverageCounter value)
        {
            return base.List.Add(value);
        }

        /// <summary>
        /// Adds each element through Add in array order, so the items keep their order and come
        /// after any existing ones; a null array throws NullReferenceException at value.Length.
        /// </summary>
        public void AddRange(AverageCounter[] value)
        {
            for (int i = 0; i < value.Length; i++)
                this.Add(value[i]);
        }

        public void AddRange(AverageCounters value)
        {
            for (int i = 0; i < value.Count; i++)
                this.Add(value[i]);
        }

        public bool Contains(AverageCounter value)
        {
            return base.List.Contains(value);
        }

        public void CopyTo(AverageCounter[] array, int index)
        {
            base.List.CopyTo(array, index);
        }

        public int IndexOf(AverageCounter value)
        {
            return base.List.IndexOf(value);
        }

        public void Insert(int index, AverageCounter value)
        {
            base.List.Insert(index, value);
        }

        /// <summary>
        /// Finds the item with Equals and removes only its first occurrence; CollectionBase throws
        /// ArgumentException when the item is not present.
        /// </summary>
        public void Remove(AverageCounter value)
        {
            base.List.Remove(value);
        }
    }
}
