/*
 * Keeps an ordered list of Combination objects on top of CollectionBase, storing references rather
 * than copies. The typed members cast to and from the base list, and every bulk operation adds one
 * element at a time through Add, in source order. Membership, search and removal rely on
 * Combination.Equals, which matches on text. As a result, Contains, IndexOf and Remove treat two
 * distinct Combinations with the same text as the same entry.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// A typed Collection of Combinations.
	/// </summary>
	[ Serializable() ]
	public class Combinations : CollectionBase
	{
		/// <summary>
		/// Class constructor.
		/// </summary>
		public Combinations() : base() 
		{}

		/// <summary>
		/// Class constructor which initializes with a copy of another collection.
		/// </summary>
		/// <param name="value">Collection to copy.</param>
		public Combinations(Combinations value) : base() 
		{
			// Only the references are copied, so both collections then share the same Combination
			// objects; a null argument throws when its Count is read.
			this.AddRange(value);
		}

		/// <summary>
		/// Class constructor which initializes with an array.
		/// </summary>
		/// <param name="value">Array to copy.</param>
		public Combinations(Combination[] value) : base() 
		{
			this.AddRange(value);
		}

		/// <summary>
		/// A typed indexer to address data in a collection.
		/// </summary>
		public Combination this[int index]
		{
			get
			{
				return (Combination) base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		/// <summary>
		/// Add a Combination to the collection.
		/// </summary>
		/// <param name="value">Combination to add.</param>
		/// <returns></returns>
		public int Add(Combination value)
		{
			// CollectionBase rejects a null value, so Add(null) throws.
			return base.List.Add(value);
		}

		/// <summary>
		/// Add an array of Combinations to the collection using the typed method.
		/// </summary>
		/// <param name="value">Combinations to add.</param>
		public void AddRange(Combination[] value) 
		{
			for (int i = 0; i < value.Length; i++) 
			{
				// A null element throws partway through, leaving the elements before it already
				// added.
				Add(value[i]);
			}
		}

		/// <summary>
		/// Add a Combinations collection to the collection using the typed method.
		/// </summary>
		/// <param name="value">Combinations to add.</param>
		public void AddRange(Combinations value) 
		{
			for (int i = 0; i < value.Count; i++) 
			{
				Add(value[i]);
			}
		}

		/// <summary>
		/// Determine whether the collection contains a specific element.
		/// </summary>
		/// <param name="value">Combination to check.</param>
		/// <returns></returns>
		public bool Contains(Combination value) 
		{
			// True for any stored Combination whose text equals value's, not only for the same
			// instance.
			return base.List.Contains(value);
		}

		/// <summary>
		/// Copy the Combinations collection to an array, starting at specified index.
		/// </summary>
		/// <param name="array">Collection to copy.</param>
		/// <param name="index">Index to start in the destination array.</param>
		public void CopyTo(Combination[] array, int index) 
		{
			base.List.CopyTo(array, index);
		}

		/// <summary>
		/// Find the index of a Combination in the collection.
		/// </summary>
		/// <param name="value">Combination to check.</param>
		/// <returns></returns>
		public int IndexOf(Combination value) 
		{
			// Returns the first index whose Combination compares equal by text, or -1 when none
			// does.
			return base.List.IndexOf(value);
		}

		/// <summary>
		/// Insert a Combination into the collection at a specified index.
		/// </summary>
		/// <param name="index">Index to specify.</param>
		/// <param name="value">Combination to insert.</param>
		public void Insert(int index, Combination value) 
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Retrieve a typed enumerator for the Combinations collection.
		/// </summary>
		/// <returns></returns>
		private CombinationEnumerator GetEnumerator() 
		{
			return new CombinationEnumerator(this);
		}

		/// <summary>
		/// Delete a Combination from the collection.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(Combination value) 
		{
			// Removes the first Combination that is equal by text to value, which may be a
			// different instance from the one passed.
			base.List.Remove(value);
		}

		private class CombinationEnumerator : IEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			System.Collections.IEnumerable temp;
        
			public CombinationEnumerator(Combinations mappings)
			{
				this.temp = mappings;
				// Going through IEnumerable reaches CollectionBase's enumerator, not the private
				// typed one, so the wrapper does not build itself recursively.
				baseEnumerator = temp.GetEnumerator();
			}

			public Combination Current{ get { return (Combination) baseEnumerator.Current; } }
			object IEnumerator.Current { get { return baseEnumerator.Current; } }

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
	}
}
