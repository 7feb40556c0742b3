using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text until the start of the next word.
	/// </summary>
	public class SelectToNextWordCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;

			int lineCount = context.Document.Lines.IndexOf(selection.EndOffset);
			if (context.Document.Lines[lineCount].IsEndOfLine(selection.EndOffset)) {
				if (lineCount < (context.Document.Lines.Count - 1))
					selection.SetEndOffset(context.Document.Lines[lineCount + 1].StartOffset);
				return;
			}

			TextStream textStream = context.Document.GetTextStream(selection.EndOffset);
			textStream.GoToNextWordStart();
			
			selection.SetEndOffset(textStream.Position);
		}

	}

}
