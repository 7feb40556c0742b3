namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.Collections;

    public class ColumnGuideCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnGuideCollection"/> class.
		/// </summary>
		public ColumnGuideCollection()
		{
		}

		/// <summary>
		/// Adds the specified string to the end of the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		/// <param name="item">A <see cref="ColumnGuide"/> to be added to the end of the <see cref="ColumnGuideCollection"/>. The value can be a null reference (Nothing in Visual Basic).</param>
		/// <returns>The <see cref="ColumnGuideCollection"/> index at which the value has been added.</returns>
		public int Add(ColumnGuide item)
		{
			return this.InnerList.Add(item);
		}

		/// <summary>
		/// Adds a set of <see cref="ColumnGuide"/> objects to the end of the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		/// <param name="items">An array of type <see cref="ColumnGuide"/> containing the objects to add to the collection. The array itself can not be a null reference (Nothing in Visual Basic), but it can contain elements that are null references.</param>
		public void AddRange(ColumnGuide[] items)
		{
			foreach (ColumnGuide item in items)
				this.Add(item);
		}

		/// <summary>
		/// Removes all objects from the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		public void Clear()
		{
			this.InnerList.Clear();
		}

		/// <summary>
		/// Determines whether a specified <see cref="ColumnGuide"/> is in the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="ColumnGuide"/> to locate in the <see cref="ColumnGuideCollection"/>. The value can be a null reference (Nothing in Visual Basic).</param>
		/// <returns><b>true</b> if the value is found in the <see cref="ColumnGuideCollection"/>; otherwise, <b>false</b>.</returns>
		public bool Contains(ColumnGuide item)
		{
			return this.InnerList.Contains(item);
		}

		/// <summary>
		/// Copies the <see cref="ColumnGuideCollection"/> values to a one-dimensional Array instance at the specified index.
		/// </summary>
		/// <param name="array">The one-dimensional <see cref="Array"/> that is the destination of the values copied from <see cref="ColumnGuideCollection"/>. The <b>Array</b> must have zero-based indexing.</param>
		/// <param name="startIndex">The zero-based index in <i>array</i> at which copying begins.</param>
		public void CopyTo(System.Array array, int startIndex)
		{
			for (int i = 0; i < this.Count; i++)
				array.SetValue(this[i], startIndex + i);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a value in a one-dimensional Array or in a portion of the array.
		/// </summary>
		/// <param name="item">The <see cref="ColumnGuide"/> to locate in the <see cref="ColumnGuideCollection"/>. The value can be a null reference (Nothing in Visual Basic).</param>
		/// <returns>The zero-based index of the first occurrence of value within the entire <see cref="ColumnGuideCollection"/>, if found; otherwise, -1.</returns>
		public int IndexOf(ColumnGuide item)
		{
			return this.InnerList.IndexOf(item);
		}

		/// <summary>
		/// Inserts an <see cref="ColumnGuide"/> into the <see cref="ColumnGuideCollection"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which value should be inserted.</param>
		/// <param name="item">The <see cref="ColumnGuide"/> to insert. The value can be a null reference (Nothing in Visual Basic).</param>
		public void Insert(int index, ColumnGuide item)
		{
			this.InnerList.Insert(index, item);
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		/// <param name="item">The <see cref="ColumnGuide"/> to remove from the <see cref="ColumnGuideCollection"/>. The value can be a null reference (Nothing in Visual Basic).</param>
		public void Remove(ColumnGuide item)
		{
			this.InnerList.Remove(item);
		}

		/// <summary>
		/// Removes the element at the specified index of the <see cref="ColumnGuideCollection"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the element to remove.</param>
		public void RemoveAt(int index)
		{
			this.InnerList.RemoveAt(index);
		}

		/// <summary>
		/// Gets the <see cref="ColumnGuide"/> at the specified index.
		/// </summary>
		/// <value>The <see cref="ColumnGuide"/> at the specified index.</value>
		public ColumnGuide this[int index]
		{
			get
			{
				return (ColumnGuide)this.InnerList[index];
			}
		}
	}
}
