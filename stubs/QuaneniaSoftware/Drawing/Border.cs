// Stand-in for the maker's framework types QuaneniaSoftware.Drawing.Border, SimpleBorder and SimpleBorderStyle,
// not in the tree; written from their callers in 001.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.Drawing
{
	/// <summary>
	/// Base of the borders drawn around an area; raises <see cref="PropertyChanged"/> when a setting changes.
	/// </summary>
	public abstract class Border
	{
		public event EventHandler PropertyChanged;

		/// <summary>
		/// Gets the width in pixels that the border takes on each side.
		/// </summary>
		public abstract int GetBorderWidth();

		/// <summary>
		/// Draws the border inside the bounds.
		/// </summary>
		public abstract void Draw(Graphics graphics, Rectangle bounds);

		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}
	}

	/// <summary>
	/// The styles of a <see cref="SimpleBorder"/>.
	/// </summary>
	public enum SimpleBorderStyle
	{
		None,
		Solid,
		ThreeDInset,
		ThreeDOutset
	}

	/// <summary>
	/// A flat or three-dimensional border of one color.
	/// </summary>
	public class SimpleBorder : Border
	{
		private SimpleBorderStyle style;
		private Color color;

		public SimpleBorder(SimpleBorderStyle style, Color color)
		{
			this.style = style;
			this.color = color;
		}

		public SimpleBorderStyle Style
		{
			get { return this.style; }
			set
			{
				if (this.style != value)
				{
					this.style = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public Color Color
		{
			get { return this.color; }
			set
			{
				if (this.color != value)
				{
					this.color = value;
					this.OnPropertyChanged(EventArgs.Empty);
				}
			}
		}

		public override int GetBorderWidth()
		{
			switch (this.style)
			{
				case SimpleBorderStyle.None:
					return 0;
				case SimpleBorderStyle.Solid:
					return 1;
				default:
					return 2;
			}
		}

		public override void Draw(Graphics graphics, Rectangle bounds)
		{
			switch (this.style)
			{
				case SimpleBorderStyle.Solid:
					using (Pen pen = new Pen(this.color))
						graphics.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
					break;
				case SimpleBorderStyle.ThreeDInset:
					ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Sunken);
					break;
				case SimpleBorderStyle.ThreeDOutset:
					ControlPaint.DrawBorder3D(graphics, bounds, Border3DStyle.Raised);
					break;
			}
		}

		public override bool Equals(object obj)
		{
			SimpleBorder border = obj as SimpleBorder;
			return border != null && border.style == this.style && border.color == this.color;
		}

		public override int GetHashCode()
		{
			return this.color.GetHashCode() ^ (int)this.style;
		}
	}
}
