using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text to the top visible display line.
	/// </summary>
	public class SelectToVisibleTopCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			int index = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (index == selection.View.FirstVisibleDisplayLineIndex) return;
			context.Selection.SetEndOffsetCore(selection.GetDisplayLineEndOffset(selection.View.FirstVisibleDisplayLineIndex));
		}

	}

}
