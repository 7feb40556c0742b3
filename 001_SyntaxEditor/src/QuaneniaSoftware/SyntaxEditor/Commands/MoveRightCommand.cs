namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one position to the right.  Collapses any selection to the right most point.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_right</description></item>
	/// <item><description>Key assignment: Right (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveRightCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			if (selection.Length == 0)
			{
				if (selection.EndOffset < context.Document.Length)
					selection.CollapseTo(selection.EndOffset + selection.View.GetDisplayColumnEnd(selection.EndOffset));
			}
			else
				selection.CollapseRight();
		}
		#endregion
	}
}
