using System.Text;
using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Deletes all horizontal whitespace at the current location or, if there is a selection, deletes all horizontal whitespace in the selection.</summary>
	/// <remarks>This command will remove all spaces and tabs surrounding the caret or within the selection.</remarks>
	public class DeleteHorizontalWhitespaceCommand : EditCommand {

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Call Focus(), to allow commands to work when the current view doesn't have focus.
			context.Selection.View.Focus();

			if(context.Document.ReadOnly) return;

			Selection selection = context.Selection;
			int start = selection.FirstOffset;
			int end = selection.LastOffset;
			if (selection.Length == 0) {
				// Adjust the range to surround the entire whitespace block around the caret
				bool touchesLineEnd = false;
				bool done;

				// Find previous whitespace
				int offset = selection.EndOffset;
				do {
					if (offset > 0) {
						done = false;
						switch(context.Document[--offset]) {
							case ' ':
							case '\t':
								start--;
								break;
							case '\n':
								touchesLineEnd = true;
								done = true;
								break;
							default:
								done = true;
								break;
						}
					}
					else
						done = true;
				} while (!done);

				// Find next whitespace
				offset = end;
				do {
					if (offset < context.Document.Length) {
						done = false;
						switch(context.Document[offset++]) {
							case '\t':
							case ' ':
								end++;
								break;
							case '\n':
								touchesLineEnd = true;
								done = true;
								break;
							default:
								done = true;
								break;
						}
					}
					else
						done = true;
				} while (!done);

				// Delete, or replace when the whitespace is between text
				if (start != end) {
					if (touchesLineEnd)
						context.Document.UndoableDelete(DocumentModificationType.Delete, start, end - start);
					else
						context.Document.UndoableInsert(DocumentModificationType.Delete, start, end - start, "");
				}
				return;
			}

			// Build the selected text with whitespace runs collapsed, and leading and trailing whitespace removed
			TextStream textStream = context.Document.GetTextStream(start);
			StringBuilder sb = new StringBuilder();
			bool pendingWhitespace = false;
			bool lineHasText = false;

			char c;
			while (textStream.Position < end) {
				c = textStream.Read();
				switch(c) {
					case ' ':
					case '\t':
						pendingWhitespace = true;
						break;
					case '\n':
						pendingWhitespace = false;
						lineHasText = false;
						sb.Append(c);
						break;
					default:
						if ((lineHasText) && (pendingWhitespace))
							sb.Append(' ');
						lineHasText = true;
						sb.Append(c);
						pendingWhitespace = false;
						break;
				}
			}

			try {
				selection.SuspendEvents();

				// Set the selection to wrap all of the whitespace
				selection.SetRange(start, end);

				// Replace
				context.View.InsertUndoable(DocumentModificationType.Delete, sb.ToString());

				// Restore the selection
				selection.SetRange(selection.EndOffset - sb.ToString().Length, selection.EndOffset);
			}
			finally {
				selection.EndSuspendEvents();
			}
		}
	}
}
