namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one position to the left and extends the current selection.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: select_left</description></item>
	/// <item><description>Key assignment: Shift+Left (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class SelectLeftCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			if (selection.EndOffset > 0)
				selection.SetEndOffset(selection.EndOffset - selection.View.GetDisplayColumnEnd(selection.EndOffset - 1));
		}
		#endregion
	}
}
