/*
 * Keeps a list of characters on top of CollectionBase, which stores each char boxed as an object;
 * the typed indexer unboxes it again. Add, Insert, Remove, Contains and IndexOf all pass through
 * the base list, so lookups compare boxed chars by value. Both copy constructors and both range
 * adds append one element at a time through the typed Add, in source order. A private enumerator
 * class wraps the base enumerator and casts each item back to char.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// A typed Collection of Characters.
	/// </summary>
	[Serializable()]
	public class Characters : CollectionBase
	{
		/// <summary>
		/// Class constructor.
		/// </summary>
		public Characters() : base() 
		{}

		/// <summary>
		/// Class constructor which initializes with a copy of another Collection.
		/// </summary>
		/// <param name="value">Collection to copy.</param>
		public Characters(Characters value) : base() 
		{
			// A null argument throws when AddRange reads its Count.
			this.AddRange(value);
		}

		/// <summary>
		/// Class constructor which intitalizes with an array of Characters.
		/// </summary>
		/// <param name="value">Array to copy.</param>
		public Characters(char[] value) : base() 
		{
			this.AddRange(value);
		}

		/// <summary>
		/// A typed indexer to address data in an Collection.
		/// </summary>
		public char this[int index]
		{
			get
			{
				// Unboxes the stored object; an index outside 0 to Count-1 throws.
				return (char)base.List[index];
			}
			set
			{
				base.List[index] = value;
			}
		}

		/// <summary>
		/// Add an Character to the Collection.
		/// </summary>
		/// <param name="value">Character to add.</param>
		/// <returns></returns>
		public int Add(char value)
		{
			return base.List.Add(value);
		}

		/// <summary>
		/// Add an array of Characters to the Collection using the typed method.
		/// </summary>
		/// <param name="value">Characters to add.</param>
		public void AddRange(char[] value) 
		{
			for (int i = 0; i < value.Length; i++) 
			{
				Add(value[i]);
			}
		}

		/// <summary>
		/// Add a Characters Collection to the Collection using the typed method.
		/// </summary>
		/// <param name="value">Characters to add.</param>
		public void AddRange(Characters value) 
		{
			for (int i = 0; i < value.Count; i++) 
			{
				Add(value[i]);
			}
		}

		/// <summary>
		/// Determine whether the Collection contains a specific element.
		/// </summary>
		/// <param name="value">Character to check.</param>
		/// <returns></returns>
		public bool Contains(char value) 
		{
			// Boxed chars compare by value, so Contains('a') finds any stored 'a'.
			return base.List.Contains(value);
		}

		/// <summary>
		/// Copy the Characters Collection to an array starting at specified index.
		/// </summary>
		/// <param name="array">Collection to copy.</param>
		/// <param name="index">Index to start in the destination array.</param>
		public void CopyTo(char[] array, int index) 
		{
			base.List.CopyTo(array, index);
		}

		/// <summary>
		/// Find the index of an Character in the Collection;
		/// </summary>
		/// <param name="value">Character to check.</param>
		/// <returns></returns>
		public int IndexOf(char value) 
		{
			// Returns the position of the first equal character, or -1 when there is none.
			return base.List.IndexOf(value);
		}

		/// <summary>
		/// Insert an Character into the Collection at a specified index.
		/// </summary>
		/// <param name="index">Index to specify.</param>
		/// <param name="value">Character to insert.</param>
		public void Insert(int index, char value) 
		{
			base.List.Insert(index, value);
		}

		/// <summary>
		/// Retrieve a typed enumerator for the Characters Collection.
		/// </summary>
		/// <returns></returns>
		private charEnumerator GetEnumerator() 
		{
			// The typed enumerator is private, so foreach from outside the class uses
			// CollectionBase's untyped one.
			return new charEnumerator(this);
		}

		/// <summary>
		/// Delete an Character from the Collection.
		/// </summary>
		/// <param name="value"></param>
		public void Remove(char value) 
		{
			// Removes only the first equal character; for "aba", Remove('a') leaves "ba".
			base.List.Remove(value);
		}

		private class charEnumerator : IEnumerator
		{
			System.Collections.IEnumerator baseEnumerator;
			System.Collections.IEnumerable temp;
        
			public charEnumerator(Characters mappings)
			{
				this.temp = mappings;
				// Calling through IEnumerable reaches CollectionBase's public enumerator, not the
				// private typed GetEnumerator, so the wrapper does not create itself again.
				baseEnumerator = temp.GetEnumerator();
			}

			/// <summary>
			/// Casts the current boxed item back to char; read before MoveNext or after the end,
			/// the base enumerator throws.
			/// </summary>
			public char Current { get { return (char) baseEnumerator.Current; } }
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
