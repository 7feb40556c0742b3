// Stand-in for the maker's framework types QuaneniaSoftware.MarkupLabel.MarkupLabel, MarkupElement and the DownloadImage and
// LinkClick event arguments and handlers, not in the tree; written from their callers in 001.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.MarkupLabel
{
	/// <summary>
	/// An element of the markup: a link (<c>a href</c>) or an image (<c>img src</c>).
	/// </summary>
	public class MarkupElement
	{
		private string name;
		private string href;
		private string src;

		public MarkupElement(string name, string href, string src)
		{
			this.name = name;
			this.href = href;
			this.src = src;
		}

		public string Name
		{
			get { return this.name; }
		}

		public string HRef
		{
			get { return this.href; }
		}

		public string Src
		{
			get { return this.src; }
		}
	}

	public class MarkupLabelDownloadImageEventArgs : EventArgs
	{
		private MarkupElement element;
		private Image image;

		public MarkupLabelDownloadImageEventArgs(MarkupElement element)
		{
			this.element = element;
		}

		public MarkupElement Element
		{
			get { return this.element; }
		}

		/// <summary>
		/// Gets or sets the image to show for the element.
		/// </summary>
		public Image Image
		{
			get { return this.image; }
			set { this.image = value; }
		}
	}

	public delegate void MarkupLabelDownloadImageEventHandler(object sender, MarkupLabelDownloadImageEventArgs e);

	public class MarkupLabelLinkClickEventArgs : EventArgs
	{
		private MarkupElement element;

		public MarkupLabelLinkClickEventArgs(MarkupElement element)
		{
			this.element = element;
		}

		public MarkupElement Element
		{
			get { return this.element; }
		}
	}

	public delegate void MarkupLabelLinkClickEventHandler(object sender, MarkupLabelLinkClickEventArgs e);

	/// <summary>
	/// A label that shows a light HTML-like markup: <c>b</c>, <c>i</c>, <c>u</c>, <c>span style="color: …"</c>, <c>a href</c>,
	/// <c>img src</c> (its image is asked for through <see cref="DownloadImage"/>), <c>br</c> and character entities;
	/// it wraps words at <see cref="MaxWidth"/> and raises <see cref="LinkClick"/> when a link is clicked.
	/// </summary>
	public class MarkupLabel : Control
	{
		private int maxWidth;
		private ArrayList pieces;
		private Hashtable fonts = new Hashtable();
		private ArrayList boxes = new ArrayList();
		private int layoutWidth = -1;
		private Size layoutSize;

		public event MarkupLabelDownloadImageEventHandler DownloadImage;

		public event MarkupLabelLinkClickEventHandler LinkClick;

		public MarkupLabel()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
			this.SetStyle(ControlStyles.Selectable, false);
		}

		/// <summary>
		/// Gets or sets the width at which the text wraps; 0 for none.
		/// </summary>
		public int MaxWidth
		{
			get { return this.maxWidth; }
			set
			{
				this.maxWidth = value;
				this.layoutWidth = -1;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Returns the size the markup takes when wrapped at <see cref="MaxWidth"/>.
		/// </summary>
		public Size GetPreferredSize()
		{
			this.Layout(this.maxWidth > 0 ? this.maxWidth : int.MaxValue);
			return this.layoutSize;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			this.Reset();
			base.OnTextChanged(e);
			this.Invalidate();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			this.Reset();
			base.OnFontChanged(e);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				this.Reset();
			base.Dispose(disposing);
		}

		private void Reset()
		{
			this.pieces = null;
			this.layoutWidth = -1;
			this.boxes.Clear();
			foreach (Font font in this.fonts.Values)
				font.Dispose();
			this.fonts.Clear();
		}

		private Font GetFont(FontStyle style)
		{
			Font font = (Font)this.fonts[style];
			if (font == null)
			{
				font = new Font(this.Font, style);
				this.fonts[style] = font;
			}
			return font;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(this.BackColor);
			this.Layout(this.ClientSize.Width);
			foreach (Box box in this.boxes)
			{
				Piece piece = box.Piece;
				if (piece.BackColor != Color.Empty)
				{
					using (SolidBrush brush = new SolidBrush(piece.BackColor))
						e.Graphics.FillRectangle(brush, box.Bounds);
				}
				if (piece.Image != null)
					e.Graphics.DrawImage(piece.Image, box.Bounds.Location);
				else
					TextRenderer.DrawText(e.Graphics, piece.Text, piece.Font, box.Bounds.Location, piece.ForeColor != Color.Empty ? piece.ForeColor : this.ForeColor, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
			}
			base.OnPaint(e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			Box box = this.GetBoxAt(e.Location);
			this.Cursor = (box != null && box.Piece.Link != null) ? Cursors.Hand : Cursors.Default;
		}

		protected override void OnMouseClick(MouseEventArgs e)
		{
			base.OnMouseClick(e);
			Box box = this.GetBoxAt(e.Location);
			if (box != null && box.Piece.Link != null && this.LinkClick != null)
				this.LinkClick(this, new MarkupLabelLinkClickEventArgs(box.Piece.Link));
		}

		private Box GetBoxAt(Point point)
		{
			foreach (Box box in this.boxes)
			{
				if (box.Bounds.Contains(point))
					return box;
			}
			return null;
		}

		// Places the pieces in lines no wider than the width, breaking between words.
		private void Layout(int width)
		{
			if (this.pieces == null)
				this.pieces = this.Parse(this.Text ?? string.Empty);
			else if (width == this.layoutWidth)
				return;
			this.layoutWidth = width;
			this.boxes.Clear();
			ArrayList line = new ArrayList();
			int x = 0, y = 0, lineHeight = this.Font.Height, right = 0;
			foreach (Piece piece in this.pieces)
			{
				if (piece.IsBreak)
				{
					y += this.PlaceLine(line, y, lineHeight);
					x = 0;
					lineHeight = this.Font.Height;
					continue;
				}
				Size size = (piece.Image != null) ? piece.Image.Size : TextRenderer.MeasureText(piece.Text, piece.Font, new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
				if (x > 0 && x + size.Width > width && piece.Text != " ")
				{
					y += this.PlaceLine(line, y, lineHeight);
					x = 0;
					lineHeight = this.Font.Height;
				}
				if (x == 0 && piece.Text == " ")
					continue;
				line.Add(new Box(piece, new Rectangle(x, 0, size.Width, size.Height)));
				x += size.Width;
				right = Math.Max(right, x);
				lineHeight = Math.Max(lineHeight, size.Height);
			}
			y += this.PlaceLine(line, y, lineHeight);
			this.layoutSize = new Size(right, y);
		}

		private int PlaceLine(ArrayList line, int top, int height)
		{
			foreach (Box box in line)
			{
				box.Bounds.Y = top + height - box.Bounds.Height;
				this.boxes.Add(box);
			}
			line.Clear();
			return height;
		}

		// Splits the markup into words, spaces, images and line breaks, each with its style.
		private ArrayList Parse(string markup)
		{
			ArrayList result = new ArrayList();
			Stack styles = new Stack();
			Style style = new Style(this.Font.Style, Color.Empty, Color.Empty, null);
			StringBuilder word = new StringBuilder();
			int index = 0;
			while (index < markup.Length)
			{
				char c = markup[index];
				if (c == '<')
				{
					int end = markup.IndexOf('>', index);
					if (end == -1)
						end = markup.Length - 1;
					this.Flush(word, style, result);
					string tag = markup.Substring(index + 1, Math.Max(0, end - index - 1)).Trim();
					index = end + 1;
					bool closing = tag.StartsWith("/");
					string name = tag.TrimStart('/').Split(' ', '\t', '/')[0].ToLowerInvariant();
					if (name == "br")
						result.Add(Piece.Break);
					else if (name == "img" && !closing)
						result.Add(this.CreateImage(new MarkupElement(name, null, GetAttribute(tag, "src")), style));
					else if (closing)
					{
						if (styles.Count > 0)
							style = (Style)styles.Pop();
					}
					else if (!tag.EndsWith("/"))
					{
						styles.Push(style);
						style = style.Apply(name, tag, new MarkupElement(name, GetAttribute(tag, "href"), null));
					}
					continue;
				}
				if (c == '&')
				{
					int end = markup.IndexOf(';', index);
					if (end != -1 && end - index <= 10)
					{
						word.Append(DecodeEntity(markup.Substring(index + 1, end - index - 1)));
						index = end + 1;
						continue;
					}
				}
				if (c == '\n')
				{
					this.Flush(word, style, result);
					result.Add(Piece.Break);
				}
				else if (c == ' ')
				{
					this.Flush(word, style, result);
					word.Append(' ');
					this.Flush(word, style, result);
				}
				else if (c != '\r')
					word.Append(c);
				index++;
			}
			this.Flush(word, style, result);
			return result;
		}

		private void Flush(StringBuilder word, Style style, ArrayList result)
		{
			if (word.Length == 0)
				return;
			result.Add(new Piece(word.ToString(), this.GetFont(style.FontStyle), style, null));
			word.Length = 0;
		}

		private Piece CreateImage(MarkupElement element, Style style)
		{
			MarkupLabelDownloadImageEventArgs e = new MarkupLabelDownloadImageEventArgs(element);
			if (this.DownloadImage != null)
				this.DownloadImage(this, e);
			return new Piece(e.Image != null ? string.Empty : " ", this.Font, style, e.Image);
		}

		private static string GetAttribute(string tag, string name)
		{
			int index = tag.IndexOf(name + "=", StringComparison.OrdinalIgnoreCase);
			if (index == -1)
				return null;
			index += name.Length + 1;
			if (index >= tag.Length)
				return string.Empty;
			char quote = tag[index];
			if (quote == '"' || quote == '\'')
			{
				int end = tag.IndexOf(quote, index + 1);
				return tag.Substring(index + 1, (end == -1 ? tag.Length : end) - index - 1);
			}
			int stop = tag.IndexOfAny(new char[] { ' ', '/', '\t' }, index);
			return tag.Substring(index, (stop == -1 ? tag.Length : stop) - index);
		}

		private static string DecodeEntity(string entity)
		{
			switch (entity)
			{
				case "lt": return "<";
				case "gt": return ">";
				case "amp": return "&";
				case "quot": return "\"";
				case "apos": return "'";
				case "nbsp": return "\u00a0";
			}
			int code;
			if (entity.StartsWith("#x", StringComparison.OrdinalIgnoreCase) && int.TryParse(entity.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
				return ((char)code).ToString();
			if (entity.StartsWith("#") && int.TryParse(entity.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
				return ((char)code).ToString();
			return "&" + entity + ";";
		}

		private sealed class Style
		{
			public readonly FontStyle FontStyle;
			public readonly Color ForeColor;
			public readonly Color BackColor;
			public readonly MarkupElement Link;

			public Style(FontStyle fontStyle, Color foreColor, Color backColor, MarkupElement link)
			{
				this.FontStyle = fontStyle;
				this.ForeColor = foreColor;
				this.BackColor = backColor;
				this.Link = link;
			}

			public Style Apply(string name, string tag, MarkupElement element)
			{
				FontStyle fontStyle = this.FontStyle;
				Color foreColor = this.ForeColor, backColor = this.BackColor;
				MarkupElement link = this.Link;
				switch (name)
				{
					case "b": case "strong": fontStyle |= FontStyle.Bold; break;
					case "i": case "em": fontStyle |= FontStyle.Italic; break;
					case "u": fontStyle |= FontStyle.Underline; break;
					case "a":
						link = element;
						fontStyle |= FontStyle.Underline;
						foreColor = SystemColors.HotTrack;
						break;
				}
				string styleText = GetAttribute(tag, "style");
				int colorIndex = (styleText != null) ? styleText.IndexOf("color:", StringComparison.OrdinalIgnoreCase) : -1;
				if (colorIndex != -1)
				{
					string value = styleText.Substring(colorIndex + 6).Split(';')[0].Trim();
					ReadColor(value, ref fontStyle, ref foreColor, ref backColor);
				}
				return new Style(fontStyle, foreColor, backColor, link);
			}

			// A web color, or the editor's style text: "/RRGGBB+" back color, "|RRGGBB|" fore color, "*" bold, "~i" italic, "_" underline.
			private static void ReadColor(string value, ref FontStyle fontStyle, ref Color foreColor, ref Color backColor)
			{
				if (value.IndexOfAny(new char[] { '/', '|', '*', '~', '_' }) == -1 || value.StartsWith("#"))
				{
					try
					{
						foreColor = UIColor.FromWebColor(value).ToColor();
					}
					catch (FormatException)
					{
					}
					return;
				}
				int start = value.IndexOf('/');
				if (start != -1 && value.IndexOf('+', start) == start + 7)
					backColor = UIColor.FromWebColor("#" + value.Substring(start + 1, 6)).ToColor();
				start = value.IndexOf('|');
				if (start != -1 && value.IndexOf('|', start + 1) == start + 7)
					foreColor = UIColor.FromWebColor("#" + value.Substring(start + 1, 6)).ToColor();
				if (value.IndexOf('*') != -1)
					fontStyle |= FontStyle.Bold;
				if (value.IndexOf("~i") != -1)
					fontStyle |= FontStyle.Italic;
				if (value.IndexOf('_') != -1)
					fontStyle |= FontStyle.Underline;
			}
		}

		private sealed class Piece
		{
			public static readonly Piece Break = new Piece(null, null, null, null);
			public readonly string Text;
			public readonly Font Font;
			public readonly Color ForeColor;
			public readonly Color BackColor;
			public readonly MarkupElement Link;
			public readonly Image Image;

			public Piece(string text, Font font, Style style, Image image)
			{
				this.Text = text;
				this.Font = font;
				this.Image = image;
				if (style != null)
				{
					this.ForeColor = style.ForeColor;
					this.BackColor = style.BackColor;
					this.Link = style.Link;
				}
			}

			public bool IsBreak
			{
				get { return this.Text == null; }
			}
		}

		private sealed class Box
		{
			public readonly Piece Piece;
			public Rectangle Bounds;

			public Box(Piece piece, Rectangle bounds)
			{
				this.Piece = piece;
				this.Bounds = bounds;
			}
		}
	}
}
