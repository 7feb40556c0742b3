namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret up one line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_up</description></item>
	/// <item><description>Key assignment: Up (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveUpCommand : EditCommand 
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			int displayLine = selection.View.DisplayLines.IndexOf(selection.FirstOffset);
			if (displayLine == 0)
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(displayLine));
			else
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(displayLine - 1));
		}
		#endregion
	}
}
