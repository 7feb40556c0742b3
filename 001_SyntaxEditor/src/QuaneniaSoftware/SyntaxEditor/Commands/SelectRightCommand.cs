namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret one position to the right and extends the current selection.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: select_right</description></item>
	/// <item><description>Key assignment: Shift+Right (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class SelectRightCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;

			if (selection.EndOffset < context.Document.Length)
				selection.SetEndOffset(selection.EndOffset + selection.View.GetDisplayColumnEnd(selection.EndOffset));
		}
		#endregion
	}
}
