using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Deletes text following the cursor or, if there is a selection, deletes the selection.</summary>
	public class DeleteCommand : EditCommand {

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
				if (selection.LastOffset != context.Document.Length)
					context.Document.UndoableDelete(DocumentModificationType.Delete, selection.LastOffset, 1);
			}
		}
	}
}
