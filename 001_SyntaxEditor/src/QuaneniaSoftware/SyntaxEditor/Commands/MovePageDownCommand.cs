namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret down one page of lines.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_page_down</description></item>
	/// <item><description>Key assignment: PageDown (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MovePageDownCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			int displayLineIndex = selection.View.DisplayLines.IndexOf(selection.EndOffset) + selection.View.VisibleDisplayLineCount - 1;
			if (displayLineIndex < selection.View.DisplayLines.Count)
			{
				selection.View.FirstVisibleDisplayLineIndex = selection.View.FirstVisibleDisplayLineIndex + selection.View.VisibleDisplayLineCount - 1;
				context.SyntaxEditor.Update();
			}
			else
				displayLineIndex = selection.View.DisplayLines.Count - 1;

			selection.SetCollapsedOffsetCore(selection.GetDisplayLineEndOffset(displayLineIndex));
		}
		#endregion
	}
}
