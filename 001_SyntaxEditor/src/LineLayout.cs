using System.Collections;

internal class LineLayout
{
	internal LineLayout(int startOffset, int tabSize)
	{
		this.startOffset = startOffset;
		this.tabSize = tabSize;
		this.segments = new ArrayList();
	}

	public void AddSegment(char c, TextSegment segment)
	{
		if (c == '\t')
		{
			if (this.textStartIndex == int.MaxValue)
			{
				this.column += this.tabSize - this.column % this.tabSize;
			}
		}
		else if (c == ' ')
		{
			if (this.textStartIndex == int.MaxValue)
			{
				this.column++;
			}
		}
		else if (this.textStartIndex == int.MaxValue)
		{
			this.textStartIndex = this.segments.Count;
		}
		this.segments.Add(segment);
	}

	public int FindIndexByEnd(float offset)
	{
		int low = 0;
		int high = this.SegmentCount - 1;
		if (low == high)
		{
			return low;
		}
		if (offset <= 0f || high == -1)
		{
			return 0;
		}
		if (offset >= this[high].EndOffset)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (offset < this[mid].EndOffset)
			{
				high = mid - 1;
			}
			else if (offset > this[mid].EndOffset)
			{
				low = mid + 1;
			}
			else
			{
				return mid;
			}
		}
		if (this[low].EndOffset > offset)
		{
			return low - 1;
		}
		return low;
	}

	public int FindNearestIndex(float x)
	{
		int low = 0;
		int high = this.SegmentCount - 1;
		if (low == high)
		{
			return low;
		}
		if (x <= 0f || high == -1)
		{
			return 0;
		}
		if (x >= this[high].Position + this[high].Width / 2f)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			float center = this[mid].Position + this[mid].Width / 2f;
			if (x < center)
			{
				high = mid - 1;
			}
			else if (x > center)
			{
				low = mid + 1;
			}
			else
			{
				return mid;
			}
		}
		if (this[low].Position + this[low].Width / 2f < x)
		{
			return low + 1;
		}
		return low;
	}

	public int FindIndexAtX(float x)
	{
		int low = 0;
		int high = this.SegmentCount - 1;
		if (low == high)
		{
			return low;
		}
		if (x <= 0f || high == -1)
		{
			return 0;
		}
		if (x >= this[high].Position)
		{
			return high;
		}
		while (low < high)
		{
			int mid = (high + low) / 2;
			if (x < this[mid].Position)
			{
				high = mid - 1;
			}
			else if (x > this[mid].Position)
			{
				low = mid + 1;
			}
			else
			{
				return mid;
			}
		}
		if (this[low].Position > x)
		{
			return low - 1;
		}
		return low;
	}

	public float Width
	{
		get
		{
			if (this.segments.Count == 0)
			{
				return 0f;
			}
			return this[this.segments.Count - 1].Position;
		}
	}

	public int EndOffset
	{
		get
		{
			if (this.segments.Count == 0)
			{
				return this.startOffset;
			}
			return this[this.segments.Count - 1].EndOffset;
		}
	}

	public int LastSegmentIndex
	{
		get
		{
			if (this.textStartIndex == int.MaxValue)
			{
				this.textStartIndex = this.SegmentCount - 1;
			}
			return this.textStartIndex;
		}
	}

	public int StartOffset
	{
		get
		{
			return this.startOffset;
		}
	}

	public int SegmentCount
	{
		get
		{
			return this.segments.Count;
		}
	}

	public int TabStopCount
	{
		get
		{
			return this.column / this.tabSize;
		}
	}

	public TextSegment this[int index]
	{
		get
		{
			return (TextSegment)this.segments[index];
		}
	}

	public int Column
	{
		get
		{
			return this.column;
		}
	}

	private int textStartIndex = int.MaxValue;

	private ArrayList segments;

	private int startOffset;

	private int tabSize;

	private int column;
}
