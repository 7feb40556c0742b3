using System;
using System.Collections;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a collection of <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> instances.
	/// A <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> represents has text data, markers, and even user-defined data.
	/// </summary>
	public class DocumentLineCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> in which the line resides.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> in which the line resides.</value>
		public Document Document
		{
			get
			{
				return this.document;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> at the specified index.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> at the specified index.</value>
		public DocumentLine this[int index]
		{
			get
			{
				return (DocumentLine)base.InnerList[index];
			}
		}

		/// <summary>
		/// Initializes a new <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLineCollection" /> instance.
		/// </summary>
		/// <param name="document">The <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> to which the collection belongs.</param>
		internal DocumentLineCollection(Document document)
		{
			this.document = document;
			this.Reset();
		}

		/// <summary>
		/// Updates the indexes and offsets of all line instances after the given index.
		/// </summary>
		/// <param name="index">The starting index.</param>
		/// <param name="indexDelta">The index delta.</param>
		/// <param name="offsetDelta">The offset delta.</param>
		internal void ShiftFrom(int index, int indexDelta, int offsetDelta)
		{
			int count = base.Count;
			for (int i = index; i < count; i++)
			{
				this[i].Reposition(this[i].Index + indexDelta, this[i].StartOffset + offsetDelta);
			}
		}

		/// <summary>
		/// Clears the collection and adds an empty line.
		/// </summary>
		internal void Reset()
		{
			base.InnerList.Clear();
			this.InsertLine(0, 0);
		}

		/// <summary>
		/// Returns the index of a specific line.
		/// </summary>
		/// <param name="line">The <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> for which to search.</param>
		/// <returns>The index of a specific line.</returns>
		internal int IndexOfLine(DocumentLine line)
		{
			return base.InnerList.IndexOf(line);
		}

		/// <summary>
		/// Adds a line in the collection.
		/// </summary>
		/// <param name="lineIndex">The index at which to add the line.</param>
		/// <param name="lineStartOffset">The offset of the start of the line.</param>
		/// <returns>The <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> that was created.</returns>
		internal DocumentLine InsertLine(int lineIndex, int lineStartOffset)
		{
			DocumentLine documentLine = new DocumentLine(this, lineIndex, lineStartOffset);
			base.InnerList.Insert(lineIndex, documentLine);
			return documentLine;
		}

		/// <summary>
		/// Removes a line in the collection.
		/// </summary>
		/// <param name="lineIndex">The index at which to remove the line.</param>
		internal void RemoveLineAt(int lineIndex)
		{
			base.InnerList.RemoveAt(lineIndex);
		}

		/// <summary>
		/// Returns the index of the line the given offset falls on.
		/// </summary>
		/// <param name="offset">The offset to test.</param>
		/// <returns>The index of the line the given offset falls on.</returns>
		/// <remarks>This method uses a binary search algorithm.</remarks>
		public int IndexOf(int offset)
		{
			int low = 0;
			int high = base.Count - 1;
			int stepBack;
			int middle;
			if (low == high)
			{
				return low;
			}
			if (offset <= 0)
			{
				return 0;
			}
			if (high == -1)
			{
				return 0;
			}
			if (offset >= this[high].StartOffset)
			{
				return high;
			}
			while (true)
			{
				if (low < high)
				{
					middle = (high + low) / 2;
					if (offset < this[middle].StartOffset)
					{
						high = middle - 1;
					}
					else
					{
						if (offset <= this[middle].StartOffset)
						{
							break;
						}
						low = middle + 1;
					}
				}
				else
				{
					if (this[low].StartOffset <= offset)
					{
						stepBack = 0;
					}
					else
					{
						stepBack = 1;
					}
					return low - stepBack;
				}
			}
			return middle;
		}

		private Document document;
	}
}
