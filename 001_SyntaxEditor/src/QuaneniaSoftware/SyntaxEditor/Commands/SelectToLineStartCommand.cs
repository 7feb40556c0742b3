using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text from the cursor to the start of the line.
	/// </summary>
	public class SelectToLineStartCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			int index = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			int startOffset = selection.View.DisplayLines.GetFirstNonWhitespaceOffset(index);
			if (selection.EndOffset != startOffset)
				selection.SetEndOffset(startOffset);
			else selection.SetEndOffset(selection.View.DisplayLines[index].StartOffset);
		}

	}

}
