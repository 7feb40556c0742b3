internal struct TextSegment
{
	public TextSegment(int index, float left, float width)
	{
		this = new TextSegment(index, left, width, 1);
	}

	public TextSegment(int index, float left, float width, int characterCount)
	{
		this.index = index;
		this.left = left;
		this.width = width;
		this.characterCount = characterCount;
	}

	public bool IsWide
	{
		get
		{
			return this.characterCount > 1;
		}
	}

	public int Length
	{
		get
		{
			return this.characterCount;
		}
	}

	public int EndOffset
	{
		get
		{
			return this.index;
		}
	}

	public float Position
	{
		get
		{
			return this.left;
		}
	}

	public float Width
	{
		get
		{
			return this.width;
		}
	}

	public override string ToString()
	{
		int num = 10;
		return string.Concat(new object[]
		{
			Module.DecryptString("", num),
			this.index,
			Module.DecryptString("", num),
			this.left,
			Module.DecryptString("", num)
		});
	}

	private int characterCount;

	private float left;

	private int index;

	private float width;
}
