using QuaneniaSoftware.SyntaxEditor;

internal class FoldRegion
{
	internal FoldRegion(int startLine)
	{
		this.startLine = startLine;
	}

	internal bool IsCollapsed
	{
		get
		{
			return this.isCollapsed;
		}
		set
		{
			this.isCollapsed = value;
		}
	}

	internal int Level
	{
		get
		{
			return this.level;
		}
		set
		{
			this.level = value;
		}
	}

	internal OutliningNode Node
	{
		get
		{
			return this.node;
		}
		set
		{
			this.node = value;
		}
	}

	internal int StartLine
	{
		get
		{
			return this.startLine;
		}
		set
		{
			this.startLine = value;
		}
	}

	internal bool IsVisible
	{
		get
		{
			return this.isVisible;
		}
		set
		{
			this.isVisible = value;
		}
	}

	private int startLine;

	private OutliningNode node;

	private int level;

	private bool isCollapsed = false;

	private bool isVisible = true;
}
