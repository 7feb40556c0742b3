/*
 * Strongly typed list of Token objects built on CollectionBase. Each member forwards to the inner
 * List and casts items to Token; ToString joins the token texts.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Parse {
	[Serializable()]
	public class Tokens : CollectionBase {
		
		public Tokens() {
		}
		
		/// <summary>
		/// Copies references only, so both collections hold the same Token objects.
		/// </summary>
		public Tokens(Tokens value) {
			this.AddRange(value);
		}
		
		public Tokens(Token[] value) {
			this.AddRange(value);
		}

		public Token this[int index] {
			get {
				return ((Token)(List[index]));
			}
			set {
				List[index] = value;
			}
		}

		public int Add(Token value) {
			return List.Add(value);
		}
		
		/// <summary>
		/// A null array throws NullReferenceException at value.Length; the items are appended in
		/// order.
		/// </summary>
		public void AddRange(Token[] value) {
			for(int i=0;(i < value.Length);i=(i + 1)) {
				this.Add(value[i]);
			}
		}
		
		public void AddRange(Tokens value)  {
			for(int i=0;(i < value.Count);i=(i + 1)) {
				this.Add(value[i]);
			}
		}
		
		/// <summary>
		/// Token does not override Equals here, so this tests reference identity; TokenEquals is
		/// the field-by-field comparison.
		/// </summary>
		public bool Contains(Token value) {
			return List.Contains(value);
		}
		
		public void CopyTo(Token[] array, int index) {
			((System.Collections.ICollection)(List)).CopyTo(array, index);
		}
		
		public int IndexOf(Token value) {
			return List.IndexOf(value);
		}
		
		public void Insert(int index, Token value) {
			List.Insert(index, value);
		}

		private TokenEnumerator GetEnumerator() {
			return new TokenEnumerator(this);
		}
		
		/// <summary>
		/// Removes the first occurrence of this exact object.
		/// </summary>
		public void Remove(Token value) {
			List.Remove(value);
		}
		
		/// <summary>
		/// Tokens 'a', ' ' and 'b' give 'a b'; an empty list gives an empty string.
		/// </summary>
		public override string ToString()
		{
			string ret=string.Empty;
			foreach(Token t in this.List)
            {
                ret+=t.Text;
            }
			return ret;
		}
		
		/// <summary>
		/// Wraps the collection's own enumerator; Current casts each item to Token.
		/// </summary>
		private class TokenEnumerator : IEnumerator {
			
			private IEnumerator baseEnumerator;
			
			private IEnumerable temp;
			
			public TokenEnumerator(Tokens mappings) {
				this.temp = ((IEnumerable)(mappings));
				this.baseEnumerator = temp.GetEnumerator();
			}
			
			public Token Current {
				get {
					return ((Token)(baseEnumerator.Current));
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
