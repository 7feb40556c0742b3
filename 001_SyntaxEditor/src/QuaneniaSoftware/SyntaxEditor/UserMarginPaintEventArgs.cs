using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides paint event data for the <see cref="EditorView.UserMarginPaint" /> event.
	/// </summary>
	public class UserMarginPaintEventArgs : PaintEventArgs {
		private Rectangle rectLine;
		private int displayLineIndex;
		private QuaneniaSoftware.Drawing.Range documentLineRange;
		private int documentLineIndex;
		private Font font;
		private Color foreColor;
		private string text;
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserMarginPaintEventArgs"/> class.
		/// </summary>
		internal UserMarginPaintEventArgs(Graphics graphics, Rectangle clipRect, EditorView view, int documentLineIndex, QuaneniaSoftware.Drawing.Range documentLineRange, int displayLineIndex, Rectangle rectLine, Font font, Color foreColor) : base(graphics, clipRect) {
			this.view = view;
			this.documentLineIndex = documentLineIndex;
			this.documentLineRange = documentLineRange;
			this.displayLineIndex = displayLineIndex;
			this.rectLine = rectLine;
			this.font = font;
			this.foreColor = foreColor;
		}
		/// <summary>
		/// Gets the display rectangle of the display line that is being processed.
		/// </summary>
		public Rectangle DisplayLineBounds {
			get {
				return rectLine;
			}
		}
		/// <summary>
		/// Gets the index of the display line that is being processed.
		/// </summary>
		public int DisplayLineIndex {
			get {
				return displayLineIndex;
			}
		}
		/// <summary>
		/// Gets the document line's display line index <see cref="Range" />.
		/// </summary>
		public QuaneniaSoftware.Drawing.Range DocumentLineDisplayLineIndexRange {
			get {
				return documentLineRange;
			}
		}
		/// <summary>
		/// Gets the index of the document line.
		/// </summary>
		public int DocumentLineIndex {
			get {
				return documentLineIndex;
			}
		}
		/// <summary>
		/// Returns a value indicating if the display line is the first display line for the document line.
		/// </summary>
		public bool IsFirstDisplayLineForDocumentLine {
			get {
				return (displayLineIndex == documentLineRange.Min);
			}
		}
		/// <summary>
		/// Returns a value indicating if the display line is the last display line for the document line.
		/// </summary>
		public bool IsLastDisplayLineForDocumentLine {
			get {
				return (displayLineIndex == documentLineRange.Max);
			}
		}
		/// <summary>
		/// Gets or sets the <see cref="T:Font" /> to use.
		/// </summary>
		public Font Font {
			get {
				return this.font;
			}
			set {
				this.font = value;
			}
		}
		/// <summary>
		/// Gets or sets the fore <see cref="Color" /> to use.
		/// </summary>
		public Color ForeColor {
			get {
				return this.foreColor;
			}
			set {
				this.foreColor = value;
			}
		}
		/// <summary>
		/// Gets or sets the text to be displayed.
		/// </summary>
		public string Text {
			get {
				return this.text;
			}
			set {
				this.text = value;
			}
		}
		/// <summary>
		/// Gets the <see cref="EditorView"/> that created this instance.
		/// </summary>
		public EditorView View {
			get {
				return view;
			}
		}

	}

}
