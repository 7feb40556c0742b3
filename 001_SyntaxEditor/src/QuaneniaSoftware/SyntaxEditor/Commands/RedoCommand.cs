namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Redoes the last operation.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: redo</description></item>
	/// <item><description>Key assignment: Shift+Ctrl+Z (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class RedoCommand : EditCommand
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
				context.Document.UndoRedo.Redo();
		}
		#endregion
	}
}
