using System;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects the current word.
	/// </summary>
	public class SelectWordCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			Range range = context.View.GetCurrentWordRange();
			context.Selection.SetRange(range.Min, range.Max);
		}

	}

}
