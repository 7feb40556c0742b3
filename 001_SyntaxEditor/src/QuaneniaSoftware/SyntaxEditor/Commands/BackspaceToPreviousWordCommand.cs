using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Deletes all text between the cursor and the beginning of the previous English word (or selection).</summary>
	public class BackspaceToPreviousWordCommand : EditCommand {

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Call Focus(), to allow commands to work when the current view doesn't have focus.
			context.Selection.View.Focus();

			if(context.Document.ReadOnly) return;

			Selection selection = context.Selection;
			if (selection.Length > 0) {
				context.Document.UndoableDelete(DocumentModificationType.Delete, selection.FirstOffset, selection.Length);
			}
			else {
				TextStream textStream = context.Document.GetTextStream(selection.EndOffset);
				textStream.GoToPreviousWordStart();
				int start = textStream.Position;
				context.Document.UndoableDelete(DocumentModificationType.Delete, start, selection.EndOffset - start);
			}
		}
	}
}
