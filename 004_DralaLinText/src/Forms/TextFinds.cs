/*
 * Keeps an ordered, serializable list of TextFind records on top of CollectionBase. Typed wrappers
 * cast to and from the base list, and the copy constructors append each item of the source in
 * order.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Forms {
	/// <summary>
	/// Summary description for TextFinds.
	/// </summary>
	[Serializable()]
	public class TextFinds : CollectionBase {
		public TextFinds() {}

		public TextFinds(TextFinds value) {
			this.AddRange(value);
		}

		public TextFinds(TextFind[] value) {
			this.AddRange(value);
		}

		public TextFind this[int index] {
			get {return ((TextFind)(List[index]));}
			set {List[index] = value;}
		}

		public int Add(TextFind value) {
			return List.Add(value);
		}

		/// <summary>
		/// A null argument throws when its Length is read. Items go through Add one by one, so
		/// their order is kept.
		/// </summary>
		public void AddRange(TextFind[] value) {
			for (int i = 0; i < value.Length; i++) {
				this.Add(value[i]);
			}
		}

		public void AddRange(TextFinds value) {
			for (int i = 0; i < value.Count; i++) {
				this.Add(value[i]);
			}
		}

		/// <summary>
		/// Matches by reference, since TextFind does not override Equals, so a separately built
		/// record with the same values is not found.
		/// </summary>
		public bool Contains(TextFind value) {
			return List.Contains(value);
		}

		public void CopyTo(TextFind[] array, int index) {
			List.CopyTo(array, index);
		}

		public int IndexOf(TextFind value) {
			return List.IndexOf(value);
		}

		public void Insert(int index, TextFind value) {
			List.Insert(index, value);
		}

		public void Remove(TextFind value) {
			List.Remove(value);
		}
	}
}
