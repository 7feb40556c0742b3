#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the scroll bar down one line and moves the caret as well if it would otherwise be offscreen.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_scroll_down</description></item>
	/// <item><description>Key assignment: Ctrl+Down (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveScrollDownCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			// Scroll down one line
			context.View.FirstVisibleDisplayLineIndex += 1;
			context.SyntaxEditor.Update();

			// If the current selection was moved offscreen...
			Selection selection = context.Selection;
			int lineNumber = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (lineNumber < context.View.FirstVisibleDisplayLineIndex) 
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(Math.Min(context.View.FirstVisibleDisplayLineIndex, context.View.DisplayLines.Count - 1)));
		}
		#endregion
	}
}
