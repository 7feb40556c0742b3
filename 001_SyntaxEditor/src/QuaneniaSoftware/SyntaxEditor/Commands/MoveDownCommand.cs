namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret down one line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_down</description></item>
	/// <item><description>Key assignment: Down (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveDownCommand : EditCommand 
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			int displayLine = selection.View.DisplayLines.IndexOf(selection.LastOffset);
			if (displayLine == selection.View.DisplayLines.Count - 1)
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(displayLine));
			else
				selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(displayLine + 1));
		}
		#endregion
	}
}
