namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the end of the current line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_visible_line_End</description></item>
	/// <item><description>Key assignment: End (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToLineEndCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;
			int lineIndex = selection.View.DisplayLines.IndexOf(selection.EndOffset);

			// End-of-document?
			if (lineIndex == selection.View.DisplayLines.Count - 1)
				selection.CollapseTo(context.Document.Length);
			else
			{
				DisplayLine line = selection.View.DisplayLines[lineIndex];
				selection.CollapseTo(line.EndOffset + (line.HasHardLineBreak ? 0 : 1));
			}
		}
		#endregion
	}
}
