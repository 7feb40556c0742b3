using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Represents context information used when executing <see cref="EditCommand"/>s.</summary>
	public class EditCommandContext {

		private Selection selection;
		private bool isFromKeyTyping;

		/// <summary>Initializes a new instance of the <see cref="EditCommandContext"/> class.</summary>
		/// <param name="selection">An owning <see cref="Selection"/>.</param>
		/// <param name="isFromKeyTyping">Whether the command is from typing a key.</param>
		public EditCommandContext(Selection selection, bool isFromKeyTyping) {
			this.selection = selection;
			this.isFromKeyTyping = isFromKeyTyping;
		}

		/// <summary>Gets the <see cref="Document"/> instance that owns the active <see cref="EditorView"/> instance.</summary>
		/// <value>The <see cref="Document"/> instance that owns the active <see cref="EditorView"/> instance.</value>
		public Document Document {
			get { return this.selection.View.SyntaxEditor.Document; }
		}

		/// <summary>Gets whether the <see cref="EditCommand"/> originated from a keyboard command mapping.</summary>
		/// <value>
		///   <b>true</b> if the <see cref="EditCommand"/> is from a keyboard command mapping; otherwise, <b>false</b>.
		/// </value>
		public bool IsFromKeyTyping {
			get { return this.isFromKeyTyping; }
		}

		/// <summary>Gets the current <see cref="Selection"/> instance for the active <see cref="EditorView"/> instance.</summary>
		/// <value>The current <see cref="Selection"/> instance for the active <see cref="EditorView"/> instance.</value>
		public Selection Selection {
			get { return this.selection; }
		}

		/// <summary>Gets the owning <see cref="SyntaxEditor"/>.</summary>
		/// <value>The owning <see cref="SyntaxEditor"/>.</value>
		public SyntaxEditor SyntaxEditor {
			get { return this.selection.View.SyntaxEditor; }
		}

		/// <summary>Gets the active <see cref="EditorView"/> instance.</summary>
		/// <value>The active <see cref="EditorView"/> instance.</value>
		public EditorView View {
			get { return this.selection.View; }
		}
	}
}
