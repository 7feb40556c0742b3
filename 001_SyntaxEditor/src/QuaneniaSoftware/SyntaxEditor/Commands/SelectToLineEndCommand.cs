using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text to the end of the line.
	/// </summary>
	public class SelectToLineEndCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			int index = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (index == (selection.View.DisplayLines.Count - 1))
				selection.SetEndOffset(context.Document.Length);
			else {
				DisplayLine displayLine = selection.View.DisplayLines[index];
				selection.SetEndOffset(displayLine.EndOffset + ((displayLine.HasHardLineBreak) ? 0 : 1));
			}
		}

	}

}
