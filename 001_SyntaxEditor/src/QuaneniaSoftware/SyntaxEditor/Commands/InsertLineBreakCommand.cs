#region Imports

using System.ComponentModel;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Inserts a line break in the document.
	/// </summary>
	/// <remarks>
	/// <para>If there is an auto indent strategy, it is used when inserting the line break.</para>
	/// </remarks>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: insert_line_break</description></item>
	/// <item><description>Key assignment: Enter (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class InsertLineBreakCommand : EditCommand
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
                context.View.InsertText(Commands.CommandHelpers.GetLineBreakString());
		}
		#endregion
	}
}
