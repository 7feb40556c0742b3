using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides arguments for the <see cref="EditorView.SmartIndent"/> event.
	/// </summary>
	public class SmartIndentEventArgs : System.EventArgs {

		private int indentAmount;
		private bool performIndent = false;

		/// <summary>
		/// Initializes a new instance of the <see cref="SmartIndentEventArgs"/> class.
		/// </summary>
		public SmartIndentEventArgs() {
		}
		/// <summary>
		/// Gets or sets the amount of indenting to perform.
		/// </summary>
		public int IndentAmount {
			get {
				return this.indentAmount;
			}
			set {
				this.indentAmount = value;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating if the indent should be performed.
		/// </summary>
		public bool PerformIndent {
			get {
				return this.performIndent;
			}
			set {
				this.performIndent = value;
			}
		}

	}

}
