// Stand-in for the maker's framework type QuaneniaSoftware.Drawing.DrawingHelper, not in the tree; written from its callers in 001.
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace QuaneniaSoftware.Drawing
{
	/// <summary>
	/// Helpers for drawing text and images with GDI+.
	/// </summary>
	public static class DrawingHelper
	{
		/// <summary>
		/// Creates a string format; the caller disposes it.
		/// </summary>
		public static StringFormat GetStringFormat(StringAlignment alignment, StringAlignment lineAlignment, StringTrimming trimming, bool wrap, bool showHotkeyPrefix)
		{
			StringFormat format = new StringFormat();
			format.Alignment = alignment;
			format.LineAlignment = lineAlignment;
			format.Trimming = trimming;
			if (!wrap)
				format.FormatFlags |= StringFormatFlags.NoWrap;
			format.HotkeyPrefix = showHotkeyPrefix ? System.Drawing.Text.HotkeyPrefix.Show : System.Drawing.Text.HotkeyPrefix.None;
			return format;
		}

		/// <summary>
		/// Measures a text, rounded up to whole pixels.
		/// </summary>
		public static Size MeasureString(Graphics graphics, string text, Font font, StringFormat format)
		{
			return Size.Ceiling(graphics.MeasureString(text, font, new PointF(0, 0), format));
		}

		public static void DrawString(Graphics graphics, string text, Font font, Color color, Rectangle bounds, StringFormat format)
		{
			using (SolidBrush brush = new SolidBrush(color))
				graphics.DrawString(text, font, brush, bounds, format);
		}

		/// <summary>
		/// Draws an image at a point, with an opacity from 0 to 1, rotated or flipped.
		/// </summary>
		public static void DrawImage(Graphics graphics, Image image, int x, int y, float opacity, RotateFlipType rotateFlip)
		{
			if (image == null)
				return;
			using (Image copy = (Image)image.Clone())
			{
				copy.RotateFlip(rotateFlip);
				ColorMatrix matrix = new ColorMatrix();
				matrix.Matrix33 = Math.Max(0f, Math.Min(1f, opacity));
				using (ImageAttributes attributes = new ImageAttributes())
				{
					attributes.SetColorMatrix(matrix);
					graphics.DrawImage(copy, new Rectangle(x, y, copy.Width, copy.Height), 0, 0, copy.Width, copy.Height, GraphicsUnit.Pixel, attributes);
				}
			}
		}
	}
}
