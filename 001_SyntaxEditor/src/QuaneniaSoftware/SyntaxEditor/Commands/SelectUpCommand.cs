using System;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the text to the previous display line.
	/// </summary>
	public class SelectUpCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Selection selection = context.Selection;
			int index = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (index > 0) selection.SetEndOffsetCore(selection.GetDisplayLineEndOffset(index - 1));		
		}

	}

}
