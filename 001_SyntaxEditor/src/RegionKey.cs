using System;

[Serializable]
internal class RegionKey
{
	internal RegionKey(int startLine, int endLine)
	{
		this.key = Guid.NewGuid();
		this.startLine = startLine;
		this.endLine = endLine;
	}

	internal Guid Key
	{
		get
		{
			return this.key;
		}
	}

	internal int EndLine
	{
		get
		{
			return this.endLine;
		}
	}

	internal int StartLine
	{
		get
		{
			return this.startLine;
		}
	}

	private Guid key;

	private int endLine;

	private int startLine;
}
