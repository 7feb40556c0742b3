#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the start of the previous word.  If the caret is within a word, it is moved to the start of the current word.
	/// </summary>
	/// <remarks>
	/// <para>For programming languages, words are delimited by punctuation marks and white spaces.</para>
	/// </remarks>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_previous_word</description></item>
	/// <item><description>Key assignment: Ctrl+Left (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class MoveToPreviousWordCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			Selection selection = context.Selection;
            int index = context.Document.Lines.IndexOf(selection.EndOffset);
            
            TextStream stream = context.Document.GetTextStream(selection.EndOffset);
            stream.GoToPreviousWordStart();
            selection.CollapseTo(stream.Position);
		}
		#endregion
	}
}
