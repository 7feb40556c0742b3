namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Collapses the current selection to the left if the anchor offset is greater than the end offset and vice versa.
	/// </summary>
	/// <remarks>
	/// The actual caret position is not changed.
	/// </remarks>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: collapse_selection</description></item>
	/// </list>
	/// </example>
	public class CollapseSelectionCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			if (context.Selection.EndOffset < context.Selection.StartOffset)
			{
				context.Selection.CollapseLeft();
			}
			else if (context.Selection.EndOffset > context.Selection.StartOffset)
			{
				context.Selection.CollapseRight();
			}
		}
		#endregion
	}
}
