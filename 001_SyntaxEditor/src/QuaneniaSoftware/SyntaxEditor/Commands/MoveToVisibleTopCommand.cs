#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the first visible line at the top of the edit area.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_visible_top</description></item>
	/// <item><description>Key assignment: Ctrl+PageUp (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToVisibleTopCommand : EditCommand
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
			if (lineNumber == selection.View.FirstVisibleDisplayLineIndex)
				return;		// Nothing occured

			context.Selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(selection.View.FirstVisibleDisplayLineIndex));
		}
		#endregion
	}
}
