#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the first visible line at the bottom of the edit area.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_visible_bottom</description></item>
	/// <item><description>Key assignment: Ctrl+PageDown (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToVisibleBottomCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;
			int lineNumber = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			int bottomLineNumber = Math.Min(selection.View.DisplayLines.Count - 1, selection.View.FirstVisibleDisplayLineIndex + selection.View.VisibleDisplayLineCount - 1);
			if (lineNumber == bottomLineNumber)
				return;		// Nothing occured

			selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(bottomLineNumber));
		}
		#endregion
	}
}
