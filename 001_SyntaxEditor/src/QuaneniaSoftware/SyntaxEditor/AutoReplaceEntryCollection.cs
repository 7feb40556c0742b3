using System;
using System.Collections;
using QuaneniaSoftware.Text;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a collection of <see cref="AutoReplaceEntry"/>s.
	/// </summary>
	public class AutoReplaceEntryCollection : ReadOnlyCollectionBase {

		private bool	caseSensitive = false;


		/// <summary>
		/// Initializes a new instance of the <see cref="AutoReplaceEntryCollection"/> class.
		/// </summary>
		public AutoReplaceEntryCollection() : base() {}


		/// <summary>
		/// Finds the auto replace entry that matches the text before the specified offset.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to examine.</param>
		/// <param name="offset">The offset after which the trigger character was typed.</param>
		/// <param name="autoReplaceTriggerChar">The character that triggered the auto replace.</param>
		/// <returns>The <see cref="AutoReplaceEventArgs"/> for the entry found or <see langword="null"/>.</returns>
		internal AutoReplaceEventArgs CreateAutoReplaceArgs(Document document, int offset, char autoReplaceTriggerChar) {
			if (offset <= 0) return null;

			CharClass wordCharClass = CharClass.Word;
			if (wordCharClass.Contains(autoReplaceTriggerChar)) return null;
			
			Hashtable longestTextHash = new Hashtable();
			
			TextStream stream = document.GetTextStream(offset);
			int longestTextLen = this.InternalGetTextBeforeCurrent(stream, longestTextHash, -1, wordCharClass);
			if (longestTextLen == -1) return null;

			bool noMoreText = false;
			foreach (AutoReplaceEntry autoReplaceEntry in this) {
				while ((!noMoreText) && (autoReplaceEntry.FindText.Length > longestTextLen)) {
					int textLen = this.InternalGetTextBeforeCurrent(stream, longestTextHash, longestTextLen, wordCharClass);
					noMoreText = (textLen == -1);
					if (!noMoreText)
						longestTextLen = textLen;
				}
				string textBefore = longestTextHash[autoReplaceEntry.FindText.Length] as string;
				if (textBefore == null) continue;
				if (!this.caseSensitive) {
					if (textBefore.ToLower() != autoReplaceEntry.FindText.ToLower())
						continue;
				}
				else if (textBefore != autoReplaceEntry.FindText)
					continue;

				return new AutoReplaceEventArgs(autoReplaceEntry, offset - textBefore.Length, textBefore.Length);
			}
			
			return null;
		}
		
		/// <summary>
		/// Gets the text before the current word position.
		/// </summary>
		private int InternalGetTextBeforeCurrent(TextStream stream, Hashtable longestTextHash, int currentValue, CharClass wordCharClass) {
			if (stream.Position == 0) return -1;	// Start of document

			if (stream.PeekReverse() == '\n') return -1;	// Start of line

			int endPos = stream.Position;
			if (!wordCharClass.Contains(stream.PeekReverse()))
				stream.ReadReverse();

			while (stream.Position > 0) {
				if (stream.PeekReverse() == '\n') break;
				if (wordCharClass.Contains(stream.PeekReverse()))
					stream.ReadReverse();
				else break;
			}
			
			string textBefore = stream.GetText(stream.Position, endPos - stream.Position);
			if (currentValue != -1)
				textBefore += (string)longestTextHash[currentValue];
			
			currentValue = textBefore.Length;
			longestTextHash[currentValue] = textBefore;
			
			return currentValue;
		}

		private int GetIndexOf(string text) {
			int index = 0;
			while (index < this.InnerList.Count) {
				if (this[index].FindText == text) return index;
				++index;
			}
			return -1;
		}

		private string GetReversedString(string text) {
			string result = string.Empty;
			foreach (char ch in text)
				result = ch + result;
			return result;
		}


		/// <summary>
		/// Adds an element with the provided key and value to the <see cref="AutoReplaceEntryCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="AutoReplaceEntry"/> to add.</param>
		/// <returns>The index of the entry that was just added.</returns>
		public int Add(AutoReplaceEntry item) {
			int index = this.GetIndexOf(item.FindText);
			if (index != -1) {
				// Replace existing item if found
				this.InnerList[index] = item;
				return index;
			}
			else index = 0;
			
			while (index < this.InnerList.Count) {
				if (item.FindText.CompareTo(this[index].FindText) < 0) {
					this.InnerList.Insert(index, item);
					return index;
				}
				++index;
			}
			return this.InnerList.Add(item);
		}
		
		/// <summary>
		/// Adds the specified <see cref="AutoReplaceEntry"/> objects.
		/// </summary>
		/// <param name="items">An array of <see cref="AutoReplaceEntry"/> objects to add.</param>
		public void AddRange(AutoReplaceEntry[] items) {
			foreach (AutoReplaceEntry item in items)
				this.Add(item);
		}

		/// <summary>
		/// Gets or sets a value indicating if the entries are case-sensitive.
		/// </summary>
		/// <value>A value indicating if the entries are case-sensitive.</value>
		public bool CaseSensitive {
			get { return this.caseSensitive; }
			set {
				if (this.caseSensitive == value) return;
				this.caseSensitive = value;
			}
		}
		
		/// <summary>
		/// Removes all elements from the <see cref="AutoReplaceEntryCollection"/>.
		/// </summary>
		public void Clear() {
			this.InnerList.Clear();
		}

		/// <summary>
		/// Determines whether an element is in the <see cref="AutoReplaceEntryCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="AutoReplaceEntry"/> to locate in the <see cref="AutoReplaceEntryCollection"/>.</param>
		/// <returns>
		/// <see langword="true"/> if the <see cref="AutoReplaceEntry"/> is found in the <see cref="AutoReplaceEntryCollection"/>;
		/// otherwise, <see langword="false"/>.
		/// </returns>
		public bool Contains(AutoReplaceEntry item) {
			return base.InnerList.Contains(item);
		}
		
		/// <summary>
		/// Searches for the specified <see cref="AutoReplaceEntry"/> and returns the zero-based index of the first occurrence within the <see cref="AutoReplaceEntryCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="AutoReplaceEntry"/> to locate in the <see cref="AutoReplaceEntryCollection"/>.</param>
		/// <returns>The zero-based index of the first occurrence of <see cref="AutoReplaceEntry"/> within the entire <see cref="AutoReplaceEntryCollection"/>, if found; otherwise, -1.</returns>
		public int IndexOf(AutoReplaceEntry item) {
			return base.InnerList.IndexOf(item);
		}
		
		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="AutoReplaceEntryCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="AutoReplaceEntry"/> to remove from the <see cref="AutoReplaceEntryCollection"/>.</param>
		public void Remove(AutoReplaceEntry item) {
			base.InnerList.Remove(item);
		}


		/// <summary>
		/// Gets the element at the specified index.
		/// </summary>
		public AutoReplaceEntry this[int index] {
			get { return (AutoReplaceEntry)(base.InnerList[index]); }
		}

	}

}
