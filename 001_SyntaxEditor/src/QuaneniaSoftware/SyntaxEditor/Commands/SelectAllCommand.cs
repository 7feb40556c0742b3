namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Selects all text in the document.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: select_all</description></item>
	/// <item><description>Key assignment: Ctrl+A (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class SelectAllCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.SetRange(0, context.Document.Length);
		}
		#endregion
	}
}
