using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text to the bottom visible display line.
	/// </summary>
	public class SelectToVisibleBottomCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			int index = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			int destIndex = Math.Min(selection.View.DisplayLines.Count - 1, selection.View.FirstVisibleDisplayLineIndex + selection.View.VisibleDisplayLineCount - 1);
			if (index == destIndex) return;
			selection.SetEndOffsetCore(selection.GetDisplayLineEndOffset(destIndex));
		}

	}

}
