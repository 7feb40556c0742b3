namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the start of the current line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_visible_line_Start</description></item>
	/// <item><description>Key assignment: Home (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToLineStartCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;
			int displayLineIndex = selection.View.DisplayLines.IndexOf(selection.EndOffset);

			int startOffset;
			startOffset = selection.View.DisplayLines.GetFirstNonWhitespaceOffset(displayLineIndex);

			if (selection.EndOffset != startOffset)
				selection.CollapseTo(startOffset);
			else
				selection.CollapseTo(selection.View.DisplayLines[displayLineIndex].StartOffset);
		}
		#endregion
	}
}
