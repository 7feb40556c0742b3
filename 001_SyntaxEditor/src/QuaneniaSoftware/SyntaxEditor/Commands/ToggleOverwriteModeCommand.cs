namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Toggles the <see cref="SyntaxEditor.OverwriteMode"/> property on and off.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: toggle_overwrite_mode</description></item>
	/// <item><description>Key assignment: Insert (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class ToggleOverwriteModeCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.SyntaxEditor.OverwriteMode = !context.SyntaxEditor.OverwriteMode;
		}
		#endregion
	}
}
