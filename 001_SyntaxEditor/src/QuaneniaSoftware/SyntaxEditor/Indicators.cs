/*
 * Defines margin indicators. LineIndicator ties an indicator to a single DocumentLine, keeps it in
 * that line's sorted indicator list so it moves with the line, and raises added and removed
 * notifications on the document. BookmarkIndicator is a line indicator that draws a filled square
 * glyph. BreakpointIndicator is a span indicator that draws a round glyph with a gradient fill
 * when enabled and supplies a highlighting style for the marked text. Each kind has a static,
 * settable default priority: 10 for bookmarks and 20 for breakpoints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	public class BookmarkIndicator : LineIndicator
	{
		/// <summary>
		/// Shared by all bookmarks; a change affects only indicators created later with the
		/// parameterless constructor.
		/// </summary>
		private static int defaultDisplayPriority;

		// Fields
		private Color backColor;
		private Color foreColor;

		// Constructors
		static BookmarkIndicator()
		{
			BookmarkIndicator.defaultDisplayPriority = 10;
		}
		public BookmarkIndicator() : this(DefaultName, DefaultDisplayPriority, Color.FromArgb(82, 119, 193), Color.FromArgb(157, 187, 243))
		{ // No actions available

		}
		public BookmarkIndicator(string name, int displayPriority, Color foreColor, Color backColor) : base(name, displayPriority)
		{
			this.backColor = backColor;
			this.foreColor = foreColor;
		}

		// Properties
		public static int DefaultDisplayPriority
		{
			get => BookmarkIndicator.defaultDisplayPriority;
			set => BookmarkIndicator.defaultDisplayPriority = value;
		}

		public static string DefaultName => "M\u067d\u075a\u06c4`\u05F5\u06cc\u0514z\u05F7\u0771Q\u06c3\u0512";

		// Methods
		protected internal override void DrawGlyph(Graphics g, Rectangle bounds)
		{
			// Sizing example: for 16x14 bounds, size = min(13, 12) = 12, giving offsets (16-12)/2
			// = 2 and (14-12)/2 = 1. Width and height are size-1 because DrawRectangle draws its
			// outline one pixel past the given width and height.
			int size = Math.Min(bounds.Width - 3, bounds.Height - 2);
			Rectangle glyphBounds = new Rectangle(bounds.Left + (bounds.Width - size) / 2, bounds.Top + (bounds.Height - size) / 2, size - 1, size - 1);

			SolidBrush brush = new SolidBrush(this.backColor);
			g.FillRectangle(brush, glyphBounds);
			brush.Dispose();

			Pen pen = new Pen(this.foreColor);
			g.DrawRectangle(pen, glyphBounds);
			pen.Dispose();
		}
	}

	public class BreakpointIndicator : SpanIndicator
	{
		private static int defaultDisplayPriority;

		// Fields
		private HighlightingStyle highlightingStyle;
		private bool enabled = true;

		// Constructors
		static BreakpointIndicator()
		{
			BreakpointIndicator.defaultDisplayPriority = 20;
		}
		public BreakpointIndicator() : this(DefaultName, DefaultDisplayPriority, Color.White, Color.Maroon)
		{
		}
		public BreakpointIndicator(string name, int displayPriority, Color foreColor, Color backColor) : base(name, displayPriority, true, IndicatorMarks.StyleAssignment)
		{
			// The style keeps the fore and back colors; DrawGlyph also uses its BackColor for the
			// circle.
			this.highlightingStyle = new HighlightingStyle("r\u05F2\u051e\u06c2|\u05deg", "O\u075e\u06c2\u0514`\u05F5\u50e2", foreColor, backColor, false, false, false);
		}

		// Methods
		protected internal override void DrawGlyph(Graphics g, Rectangle bounds)
		{
			int size = Math.Min(bounds.Width - 3, bounds.Height - 2);

			// Same centering as the bookmark glyph, but the full size is used because an ellipse
			// has no extra outline pixel.
			Rectangle glyphBounds = new Rectangle(bounds.Left + (bounds.Width - size) / 2, bounds.Top + (bounds.Height - size) / 2, size, size);

			// The smoothing mode is saved and restored so later drawing on the shared Graphics is
			// unaffected.
			SmoothingMode oldMode = g.SmoothingMode;
			g.SmoothingMode = SmoothingMode.AntiAlias;

			Pen pen = new Pen(this.highlightingStyle.BackColor);
			g.DrawEllipse(pen, glyphBounds);
			pen.Dispose();

			// A disabled breakpoint shows only the outline circle.
			if (this.enabled)
			{
				GraphicsPath path = new GraphicsPath();
				path.AddEllipse(glyphBounds);

				// A path gradient brush paints only inside its path, so filling the bounding
				// rectangle gives a round fill. The center is lighter, and placing it a third of
				// the way in from the top-left shifts the highlight there.
				PathGradientBrush brush = new PathGradientBrush(path);
				brush.CenterColor = QuaneniaSoftware.Drawing.UIColor.FromMix(ControlPaint.Light(this.highlightingStyle.BackColor), Color.White, 0.7F).ToColor();
				brush.SurroundColors = new Color[] {QuaneniaSoftware.Drawing.UIColor.FromMix(this.highlightingStyle.BackColor, Color.White, .2F).ToColor()};
				brush.CenterPoint = new PointF(glyphBounds.X + (glyphBounds.Width / 3), glyphBounds.Y + (glyphBounds.Height / 3));

				g.FillRectangle(brush, glyphBounds);

				brush.Dispose();
				path.Dispose();
			}

			g.SmoothingMode = oldMode;
		}

		/// <summary>
		/// Breakpoints draw no marks; their text is shown through the highlighting style.
		/// </summary>
		protected internal override void DrawMarks(Graphics g, Rectangle bounds)
		{ // No actions available

		}
		protected internal override HighlightingStyle GetHighlightingStyle() => this.highlightingStyle;

		// Properties
		public static int DefaultDisplayPriority
		{
			get => BreakpointIndicator.defaultDisplayPriority;
			set => BreakpointIndicator.defaultDisplayPriority = value;
		}

		public static string DefaultName => "u\u05f3\u0773\u70e4j\u05F9\u06c2";

		public bool Enabled
		{
			get => this.enabled;
			set => this.enabled = value;
		}
	}

	/// <summary>
	/// Bound to at most one line at a time; while unbound, members that read the line cannot be
	/// used.
	/// </summary>
	public abstract class LineIndicator : Indicator
	{
		// Fields
		private DocumentLine line;

		// Constructors
		protected LineIndicator(string name, int displayPriority) : base(name, displayPriority, true, QuaneniaSoftware.SyntaxEditor.IndicatorMarks.None)
		{ // No actions available

		}

		// Methods
		internal void Bind(DocumentLine line)
		{
			// Binding an already bound indicator throws; Unbind must come first.
			if (this.IsBound) throw new ApplicationException("\u00FE" + this.Name + " \u00fe");

			// Associate with line
			this.line = line;

			// Bind lines and indicators so that indicators are autoscrolled with the document
			line.Indicators.InsertSorted(this);

			// Notifications are raised after the indicator is inserted, so handlers find it
			// already on its line.
			IndicatorEventArgs e = new IndicatorEventArgs(this);
			this.OnAdded(e);
			line.Document.RaiseIndicatorAdded(e);
		}

		internal bool IsBound => !(this.line == null);

		internal void MoveToLine(DocumentLine line)
		{
			// Returns before the bound check, so moving to the current line is a no-op. A move
			// raises no added or removed notifications.
			if (line == this.line)
				return;

			// Indicator cannot be moved since it is not bound
			if (!this.IsBound)
			{ throw new ApplicationException("\u00FE" + this.Name + " \u00fe"); }

			// Unbind from current line
			this.line.Indicators.RemoveAndRefreshFlags(this);

			// Link to the new line
			this.line = line;

			// Bind lines and indicators so that indicators are autoscrolled with the document
			this.line.Indicators.InsertSorted(this);
		}

		internal void Unbind()
		{
			// Removed notifications are raised before the line link is cleared, so handlers can
			// still reach the line and document.
			if (!this.IsBound) throw new ApplicationException("\u00FE" + this.Name + " \u00fe");

			IndicatorEventArgs e = new IndicatorEventArgs(this);
			OnRemoved(e);
			this.line.Document.RaiseIndicatorRemoved(e);

			// Unbind lines and indicators so that indicators are autoscrolled with the document
			this.line.Indicators.RemoveAndRefreshFlags(this);

			// Remove line link
			this.line = null;
		}

		/// <summary>
		/// Sealed: line indicators never draw marks and never highlight text.
		/// </summary>
		protected internal sealed override void DrawMarks(Graphics g, Rectangle bounds)
		{
		}

		protected internal sealed override HighlightingStyle GetHighlightingStyle()
		{
			// No highlighting
			return null;
		}

		// Properties
		public int LineIndex => this.line.Document.Lines.IndexOfLine(this.line);

		// Methods
		public override string ToString() => "\u00FEn M66\u00fe" + string.Format(" at line index \u00FE", this.Name, this.LineIndex) + " \u00be";
	}
}
