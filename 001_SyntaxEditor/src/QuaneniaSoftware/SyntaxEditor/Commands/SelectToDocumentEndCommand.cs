namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Extends the selection to the end of the document.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: select_to_document_end</description></item>
	/// <item><description>Key assignment: Shift+Ctrl+End (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class SelectToDocumentEndCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.SetEndOffset(context.Document.Length);
		}
		#endregion
	}
}
