namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one position to the left.  Collapses any selection to the left most point.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_left</description></item>
	/// <item><description>Key assignment: Left (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveLeftCommand : EditCommand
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
				if (selection.EndOffset > 0)
					selection.CollapseTo(selection.EndOffset - selection.View.GetDisplayColumnEnd(selection.EndOffset - 1));
			}
			else
				selection.CollapseLeft();
		}
		#endregion
	}
}
