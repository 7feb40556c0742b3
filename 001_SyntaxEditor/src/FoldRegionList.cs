using System.Collections;

internal class FoldRegionList : ReadOnlyCollectionBase
{
	internal FoldRegionList(int startLine)
	{
		this.Add(new FoldRegion(startLine));
	}

	internal void Add(FoldRegion region)
	{
		this.InnerList.Add(region);
	}

	internal void ShiftLinesFrom(int startIndex, int offset)
	{
		for (int i = startIndex; i < this.Count; i++)
		{
			FoldRegion region = this[i];
			region.StartLine = region.StartLine + offset;
		}
	}

	internal void Clear()
	{
		this.InnerList.Clear();
	}

	internal int FindIndexByLine(int line)
	{
		int low = 0;
		int high = this.Count - 1;
		if (low == high)
		{
			return low;
		}
		if (line <= 0)
		{
			return 0;
		}
		if (line >= this[high].StartLine)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (line >= this[mid].StartLine)
			{
				if (line <= this[mid].StartLine)
				{
					return mid;
				}
				low = mid + 1;
			}
			else
			{
				high = mid - 1;
			}
		}
		if (this[low].StartLine > line)
		{
			return low - 1;
		}
		return low;
	}

	internal void RemoveAt(int index)
	{
		this.InnerList.RemoveAt(index);
	}

	internal FoldRegion this[int index]
	{
		get
		{
			return (FoldRegion)this.InnerList[index];
		}
	}
}
