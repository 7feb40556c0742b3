namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the end of the document.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_document_end</description></item>
	/// <item><description>Key assignment: Ctrl+End (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToDocumentEndCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.CollapseTo(context.Document.Length);
		}
		#endregion
	}
}
