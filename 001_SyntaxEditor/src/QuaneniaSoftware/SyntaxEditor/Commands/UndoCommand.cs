namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Undoes the last operation.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: undo</description></item>
	/// <item><description>Key assignment: Ctrl+Z (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class UndoCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.View.Focus();

			if (!context.Document.ReadOnly)
				context.Document.UndoRedo.Undo();
		}
		#endregion
	}
}
