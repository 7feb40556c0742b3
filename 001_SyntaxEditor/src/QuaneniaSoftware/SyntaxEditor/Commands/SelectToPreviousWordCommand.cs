using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text until the start of the previous word.
	/// </summary>
	public class SelectToPreviousWordCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			
			int lineIndex = context.Document.Lines.IndexOf(selection.EndOffset);
			if (context.Document.Lines[lineIndex].IsStartOfLine(selection.EndOffset)) {
				if (lineIndex > 0)
					selection.SetEndOffset(context.Document.Lines[lineIndex - 1].EndOffset);
				return;
			}

			TextStream textStream = context.Document.GetTextStream(selection.EndOffset);
			textStream.GoToPreviousWordStart();

			selection.SetEndOffset(textStream.Position);
		}

	}

}
