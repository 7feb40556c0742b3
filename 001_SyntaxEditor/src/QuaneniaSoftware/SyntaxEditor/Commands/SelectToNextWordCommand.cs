using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text until the start of the next word.
	/// </summary>
	public class SelectToNextWordCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;

			int lineIndex = context.Document.Lines.IndexOf(selection.EndOffset);
			if (context.Document.Lines[lineIndex].IsEndOfLine(selection.EndOffset)) {
				if (lineIndex < (context.Document.Lines.Count - 1))
					selection.SetEndOffset(context.Document.Lines[lineIndex + 1].StartOffset);
				return;
			}

			TextStream textStream = context.Document.GetTextStream(selection.EndOffset);
			textStream.GoToNextWordStart();
			
			selection.SetEndOffset(textStream.Position);
		}

	}

}
