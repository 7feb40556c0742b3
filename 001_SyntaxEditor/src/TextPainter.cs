using System.Drawing;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;

internal class TextPainter : DisposableObject
{
	internal TextPainter(Graphics graphics, HighlightingStyle highlightingStyle, Font font, StringFormat stringFormat)
	{
		this.style = highlightingStyle;
		this.charWidths = new float[CacheSize];
		for (int i = 0; i < CacheSize; i++)
		{
			this.charWidths[i] = graphics.MeasureString(((char)i).ToString(), font, 1024, stringFormat).Width;
		}
		this.backBrush = new SolidBrush(highlightingStyle.BackColor);
		this.foreBrush = new SolidBrush(highlightingStyle.ForeColor);
	}

	internal Brush BackBrush
	{
		get
		{
			return this.backBrush;
		}
	}

	internal Brush ForeBrush
	{
		get
		{
			return this.foreBrush;
		}
	}

	internal float GetCharWidth(char c)
	{
		return this.charWidths[c];
	}

	internal HighlightingStyle Style
	{
		get
		{
			return this.style;
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.backBrush != null)
			{
				this.backBrush.Dispose();
				this.backBrush = null;
			}
			if (this.foreBrush != null)
			{
				this.foreBrush.Dispose();
				this.foreBrush = null;
			}
			this.style = null;
		}
		base.Dispose(disposing);
	}

	private HighlightingStyle style;

	private Brush foreBrush;

	private Brush backBrush;

	private float[] charWidths;

	internal const int CacheSize = 256;
}
