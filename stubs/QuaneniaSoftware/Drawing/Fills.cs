// Stand-in for the maker's framework types QuaneniaSoftware.Drawing.IBackgroundFill, BackgroundFill and SolidColorBackgroundFill,
// not in the tree; written from their callers in 001.
using System;
using System.Drawing;

namespace QuaneniaSoftware.Drawing
{
	/// <summary>
	/// Something that fills the background of an area.
	/// </summary>
	public interface IBackgroundFill
	{
		void Draw(Graphics graphics, Rectangle bounds);
	}

	/// <summary>
	/// Base of the background fills; raises <see cref="PropertyChanged"/> when a setting changes.
	/// </summary>
	public abstract class BackgroundFill : IBackgroundFill
	{
		public event EventHandler PropertyChanged;

		public abstract void Draw(Graphics graphics, Rectangle bounds);

		protected virtual void OnPropertyChanged(EventArgs e)
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, e);
		}
	}

	/// <summary>
	/// Fills an area with one color.
	/// </summary>
	public class SolidColorBackgroundFill : BackgroundFill
	{
		private Color color;

		public SolidColorBackgroundFill(Color color)
		{
			this.color = color;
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

		public override void Draw(Graphics graphics, Rectangle bounds)
		{
			using (SolidBrush brush = new SolidBrush(this.color))
				graphics.FillRectangle(brush, bounds);
		}

		public override bool Equals(object obj)
		{
			SolidColorBackgroundFill fill = obj as SolidColorBackgroundFill;
			return fill != null && fill.color == this.color;
		}

		public override int GetHashCode()
		{
			return this.color.GetHashCode();
		}
	}
}
