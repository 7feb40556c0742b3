using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides data for the <see cref="SyntaxEditor.Split"/> event.
	/// </summary>
	public class SyntaxEditorSplitEventArgs : System.EventArgs {
		private Orientation splitOrientation;
		/// <summary>
		/// Initializes a new instance of the <see cref="SyntaxEditorSplitEventArgs"/> class.
		/// </summary>
		/// <param name="splitOrientation">The <see cref="Orientation" /> of the split.</param>
		public SyntaxEditorSplitEventArgs(Orientation splitOrientation) {
			this.splitOrientation = splitOrientation;
		}
		/// <summary>
		/// Gets the <see cref="Orientation" /> of the split.
		/// </summary>
		public Orientation SplitOrientation {
			get {
				return splitOrientation;
			}
		}
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString() {
			return string.Format("[SplitOrientation = {0}]", this.splitOrientation);
		}
	}

}
