namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret down one line and extends the current selection.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: select_down</description></item>
	/// <item><description>Key assignment: Shift+Down (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class SelectDownCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			int lineNumber = selection.View.DisplayLines.IndexOf(selection.EndOffset);
			if (lineNumber < selection.View.DisplayLines.Count - 1) 
				selection.SetEndOffsetCore(selection.GetDisplayLineEndOffset(lineNumber + 1));
		}
		#endregion
	}
}
