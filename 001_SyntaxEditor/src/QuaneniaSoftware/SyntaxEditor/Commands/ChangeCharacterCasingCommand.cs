using System;
using System.Windows.Forms;
using QuaneniaSoftware.Collections;
using QuaneniaSoftware.WinUICore.Resources;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Changes the case of a selection.</summary>
	public class ChangeCharacterCasingCommand : EditCommand {

		private CharacterCasing characterCasing;

		/// <summary>Initializes a new instance of the <see cref="ChangeCharacterCasingCommand"/> class.</summary>
		/// <param name="casing">A <see cref="CharacterCasing"/> representing the new casing.</param>
		public ChangeCharacterCasingCommand(CharacterCasing casing) {
			this.characterCasing = casing;
		}

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Call Focus(), to allow commands to work when the current view doesn't have focus.
			context.Selection.View.Focus();

			if(context.Document.ReadOnly) return;

			// Change the case of the next character when there is no selection
			bool originalHadSelection = false;
			if (context.Selection.Length == 0) {
				if (context.Selection.EndOffset == context.Document.Length)
					return;
				InsertText(context, context.Selection.EndOffset, 1, originalHadSelection);
				return;
			}

			// Change the case of the selected text
			else {
				originalHadSelection = true;
				InsertText(context, context.Selection.FirstOffset, context.Selection.Length, originalHadSelection);
			}
		}

		/// <summary>
		/// Replaces text at a specific location with its case-changed form.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		/// <param name="offset">An <see cref="int"/> offset into the document denoting where to insert the selection.</param>
		/// <param name="length">An <see cref="int"/> denoting the text length to remove.</param>
		/// <param name="reselect">Whether to select the changed text afterwards.</param>
		private void InsertText(EditCommandContext context, int offset, int length, bool reselect) {
			string text;

			switch(this.characterCasing) {
				case CharacterCasing.Upper:
					text = context.Document.GetSubstring(offset, length);
					text = text.ToUpper();
					break;
				case CharacterCasing.Lower:
					text = context.Document.GetSubstring(offset, length);
					text = text.ToLower();
					break;
				default:
					return;
			}

			try {
				context.Selection.SuspendEvents();
				context.Document.UndoableInsert(DocumentModificationType.ChangeCase, offset, length, text);
				if (reselect)
					context.Selection.SetRange(offset, offset + length);
			}
			finally {
				context.Selection.EndSuspendEvents();
			}
		}
	}
}
