using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides data for the <see cref="EditorView.MouseDown"/>, <see cref="EditorView.MouseUp"/>, and <see cref="EditorView.MouseMove"/> events when a token is involved.
	/// </summary>
	public class TokenMouseEventArgs : MouseEventArgs {
		private bool cancel;
		private bool collapsedNode;
		private bool resetClickCount;
		private Token token;
		private string toolTipText;

		/// <summary>
		/// Initializes a new instance of the <see cref="TokenMouseEventArgs"/> class.
		/// </summary>
		internal TokenMouseEventArgs(Token token, bool collapsedNode, MouseButtons button, int clicks, int x, int y, int delta)
		 : base(button, clicks, x, y, delta) {
			 this.token = token;
			 this.collapsedNode = collapsedNode;
		}
		/// <summary>
		/// Gets or sets a value indicating if the event should be cancelled and not appear in the view.
		/// </summary>
		/// <remarks>This property will not prevent the related event from being passed to the document.</remarks>
		public bool Cancel {
			get {
				return this.cancel;
			}
			set {
				this.cancel = value;
			}
		}
		/// <summary>
		/// Returns a value indicating if the mouse is over a collapsed language node.
		/// </summary>
		public bool IsCollapsedNode {
			get {
				return this.collapsedNode;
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
		/// Gets the <see cref="Token"/> found at the mouse's position.
		/// </summary>
		/// <remarks>If no <see cref="Token"/> was found, this value will be <see langword="null"/>.</remarks>
		public Token Token {
			get {
				return this.token;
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

	}

}
