#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the scroll bar up one line and moves the caret as well if it would otherwise be offscreen.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_scroll_up</description></item>
	/// <item><description>Key assignment: Ctrl+Up (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveScrollUpCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			// Scroll up one line
			context.View.FirstVisibleDisplayLineIndex -= 1;
			context.SyntaxEditor.Update();

			// If the current selection was moved offscreen...
			Selection selection = context.Selection;
			int lineNumber = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (lineNumber >= context.View.FirstVisibleDisplayLineIndex + context.View.VisibleDisplayLineCount) 
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(Math.Max(0, context.View.FirstVisibleDisplayLineIndex + context.View.VisibleDisplayLineCount - 1)));
		}
		#endregion
	}
}
