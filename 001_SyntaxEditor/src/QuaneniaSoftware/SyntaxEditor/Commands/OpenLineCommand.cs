#region Using Directives

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Opens a line from the current position and move the caret there.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: open_line</description></item>
	/// <item><description>Key assignment: Enter (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class OpenLineCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.View.Focus();

			if (!context.Document.ReadOnly)
			{
				Selection selection = context.Selection;
				if (selection.Length > 0)
				{
					// Delete the selected text
					context.Document.UndoableDelete(DocumentModificationType.Delete, selection.FirstOffset, selection.Length);
				}

				// Find the current line
                int lineIndex = context.Document.Lines.IndexOf(selection.EndOffset);
				if (lineIndex == 0)
				{
					try
					{
                        selection.SuspendEvents();
						selection.CollapseTo(0);
                        context.View.InsertUndoable(DocumentModificationType.Enter, Commands.CommandHelpers.GetLineBreakString());
						selection.CollapseTo(0);
					}
					finally
					{
                        selection.EndSuspendEvents();
					}
				}
				else
				{
					selection.CollapseTo(context.Document.Lines[lineIndex].StartOffset - 1);
					context.View.InsertUndoable(DocumentModificationType.Enter, Commands.CommandHelpers.GetLineBreakString());
				}
			}
		}
		#endregion
	}
}
