using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides mouse event data for the <see cref="EditorView.UserMarginMouseDown" />, <see cref="EditorView.UserMarginMouseUp" />, and <see cref="EditorView.UserMarginMouseMove" /> events.
	/// </summary>
	public class UserMarginMouseEventArgs : MouseEventArgs {
		private bool cancel;
		private Rectangle rectLine;
		private int lineIndex;
		private bool resetClickCount;
		private string toolTipText;
		private EditorView view;

		/// <summary>
		/// Initializes a new instance of the <see cref="UserMarginMouseEventArgs"/> class.
		/// </summary>
		internal UserMarginMouseEventArgs(EditorView view, int lineIndex, Rectangle rectLine, MouseButtons button, int clicks, int x, int y, int delta) : base(button, clicks, x, y, delta) {
			this.view = view;
			this.lineIndex = lineIndex;
			this.rectLine = rectLine;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the event should be canceled.
		/// </summary>
		public bool Cancel {
			get {
				return this.cancel;
			}
			set {
				this.cancel = value;
			}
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
				return lineIndex;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating if the click count of the <see cref="MouseDown" /> event should be reset.
		/// </summary>
		public bool ResetClickCount {
			get {
				return this.resetClickCount;
			}
			set {
				this.resetClickCount = value;
			}
		}
		/// <summary>
		/// Gets or sets the tool tip text to display.
		/// </summary>
		public string ToolTipText {
			get {
				return this.toolTipText;
			}
			set {
				this.toolTipText = value;
			}
		}
		/// <summary>
		/// Gets the <see cref="EditorView"/> that created this instance.
		/// </summary>
		public EditorView View {
			get {
				return this.view;
			}
		}

	}

}
