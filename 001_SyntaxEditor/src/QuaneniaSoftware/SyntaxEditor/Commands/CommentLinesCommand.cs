using System;
using System.Xml;
using QuaneniaSoftware.Collections;
using QuaneniaSoftware.WinUICore.Resources;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Comments out the current lines of a selection, adding the specified comment text to the beginning of each line in the selection.</summary>
	public class CommentLinesCommand : EditCommand {

		private string commentText;

		/// <summary>Initializes a new instance of the <see cref="CommentLinesCommand"/> class.</summary>
		public CommentLinesCommand() {
		}

		/// <summary>Initializes a new instance of the <see cref="CommentLinesCommand"/> class.</summary>
		/// <param name="commentText">The text to begin each comment line.</param>
		public CommentLinesCommand(string commentText) {
			this.commentText = commentText;
		}

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Call Focus(), to allow commands to work when the current view doesn't have focus.
			context.Selection.View.Focus();

			if (commentText == null) return;

			if(context.Document.ReadOnly) return;

			// Create initial selection positions
			Selection selection = context.Selection;
			int firstLineIndex = selection.FirstPosition.Line;
			// Special case: Exclude the last line when the selection ends at its start
			int lastLineIndex = selection.LastPosition.Line;
			if (lastLineIndex > 0) {
				if (selection.LastPosition.Character == 0)
					lastLineIndex --;
			}

			// Special case: Need to set the selection to extend to end of line
			try {
				selection.SuspendEvents();

				// Update the selection
				int lastOffset;
				if (lastLineIndex >= context.Document.Lines.Count - 1) {
					lastOffset = 0;
				} 
				else {
					lastOffset = 1;
				}
				selection.SetRange(
					context.Document.Lines[firstLineIndex].StartOffset, 
					(context.Document.Lines[lastLineIndex].EndOffset + lastOffset)
					);

				// Insert the text to the beginning of each selected line
				string textToInsert = context.View.SelectedText;
				textToInsert = this.commentText + textToInsert;
				textToInsert = textToInsert.Replace("\n", "\n" + this.commentText);
				if (textToInsert.IndexOf('\n') != -1) {
					if (selection.EndOffset != context.Document.Length)
						// Special case: Do not comment the line following the selection
						textToInsert = textToInsert.Substring(0, textToInsert.Length - this.commentText.Length);
				}
				context.View.InsertUndoable(DocumentModificationType.CommentLines, textToInsert);

				// Set the selection
				selection.SetRange(
					context.Document.Lines[firstLineIndex].StartOffset, 
					selection.LastOffset
					);
			}
			finally {
				selection.EndSuspendEvents();
			}
		}

		/// <summary>Reads seriailzed state from an <see cref="XmlReader"/>.</summary>
		/// <param name="reader">An <see cref="XmlReader"/> used as the source.</param>
		public override void ReadFromXml(XmlReader reader) {
			this.commentText = reader.GetAttribute("commentText");
		}

		/// <summary>Writes seriailzed state to an <see cref="XmlWriter"/>.</summary>
		/// <param name="writer">An <see cref="XmlWriter"/> used as the destination.</param>
		public override void WriteToXml(XmlWriter writer) {
			writer.WriteAttributeString("commentText", this.commentText);
		}
	}
}
