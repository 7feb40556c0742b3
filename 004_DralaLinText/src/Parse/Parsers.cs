/*
 * Strongly typed list of Parser objects built on CollectionBase. Each member forwards to the inner
 * List and casts items to Parser, and a nested enumerator wraps the list's own enumerator in the
 * same way.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Parse {
	
	[Serializable]
	public class Parsers : CollectionBase {
		
		public Parsers() {
		}
		
		/// <summary>
		/// Copies references only, so both collections hold the same Parser objects.
		/// </summary>
		public Parsers(Parsers value) {
			this.AddRange(value);
		}
		
		public Parsers(Parser[] value) {
			this.AddRange(value);
		}

		public Parser this[int index] {
			get {
				return ((Parser)(List[index]));
			}
			set {
				List[index] = value;
			}
		}

		public int Add(Parser value) {
			return List.Add(value);
		}
		
		/// <summary>
		/// A null array throws NullReferenceException at value.Length; the items are appended in
		/// array order after any existing ones.
		/// </summary>
		public void AddRange(Parser[] value) {
			for(int i=0;(i < value.Length);i=(i + 1)) {
				this.Add(value[i]);
			}
		}
		
		public void AddRange(Parsers value)  {
			for(int i=0;(i < value.Count);i=(i + 1)) {
				this.Add(value[i]);
			}
		}
		
		public bool Contains(Parser value) {
			return List.Contains(value);
		}
		
		/// <summary>
		/// The target array needs room for Count elements from index onward, or the copy throws.
		/// </summary>
		public void CopyTo(Parser[] array, int index) {
			((System.Collections.ICollection)(List)).CopyTo(array, index);
		}
		
		public int IndexOf(Parser value) {
			return List.IndexOf(value);
		}
		
		public void Insert(int index, Parser value) {
			List.Insert(index, value);
		}

		/// <summary>
		/// Because it is private, foreach outside this class binds to the public enumerator
		/// inherited from CollectionBase.
		/// </summary>
		private ParserEnumerator GetEnumerator() {
			return new ParserEnumerator(this);
		}
		
		public void Remove(Parser value) {
			List.Remove(value);
		}
		
		private class ParserEnumerator : IEnumerator {
			
			private IEnumerator baseEnumerator;
			
			private IEnumerable temp;
			
			/// <summary>
			/// Wraps the collection's own enumerator; Current casts each item to Parser.
			/// </summary>
			public ParserEnumerator(Parsers mappings) {
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public Parser Current {
				get {
					return ((Parser)(baseEnumerator.Current));
				}
			}
			
			object IEnumerator.Current {
				get {
					return baseEnumerator.Current;
				}
			}
			
			public bool MoveNext() {
				return baseEnumerator.MoveNext();
			}
			
			bool IEnumerator.MoveNext() {
				return baseEnumerator.MoveNext();
			}
			
			public void Reset() { 
				baseEnumerator.Reset();
			}
			
			void IEnumerator.Reset() { 
				baseEnumerator.Reset();
			}
		}
	}
}
