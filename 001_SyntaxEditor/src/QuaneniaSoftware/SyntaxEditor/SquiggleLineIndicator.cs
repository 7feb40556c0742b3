using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class SquiggleLineIndicator : SpanIndicator
	{
		private Color color;

		public SquiggleLineIndicator(string name, int displayPriority, Color color) : base(name, displayPriority, false, IndicatorMarks.Adornments)
		{
			this.color = color;
		}

		protected internal override void DrawMarks(Graphics g, Rectangle bounds)
		{
			int segmentCount = bounds.Width / 4;
			int segment = 0;
			Pen pen = new Pen(color);
			while (segment < segmentCount)
			{
				g.DrawLines(pen, new Point[]
				{
					new Point(bounds.Left + segment * 4, bounds.Bottom - 2),
					new Point(bounds.Left + segment * 4 + 1, bounds.Bottom - 3),
					new Point(bounds.Left + segment * 4 + 3, bounds.Bottom - 1)
				});
				segment++;
			}
			pen.Dispose();
		}
	}
}
