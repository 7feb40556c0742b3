#region Using Directives

using System;
using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Indents a selection or the currect line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: indent</description></item>
	/// <item><description>Key assignment: Tab (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class IndentCommand : EditCommand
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
			{
				Selection selection = context.Selection;
				int selectionStartOffset = selection.StartOffset;
				int selectionEndOffset = selection.EndOffset;
				int firstOffset = selection.FirstOffset;
				int lastOffset = selection.LastOffset;
				int firstDisplayLine = selection.View.DisplayLines.IndexOf(firstOffset);
				int lastDisplayLine = selection.View.DisplayLines.IndexOf(lastOffset);

				if (context.IsFromKeyTyping)
				{
					if (firstDisplayLine != lastDisplayLine)
						InternalExecute(context, selection, selectionStartOffset, selectionEndOffset, firstOffset, lastOffset);
					else
					{
						string indentString = selection.View.GetTabReplacement(firstOffset);
						context.View.InsertText(indentString);
					}
				}
				else
					InternalExecute(context, selection, selectionStartOffset, selectionEndOffset, firstOffset, lastOffset);
			}
		}
		#endregion

		#region InternalExecute
		/// <summary>
		/// Internal execution of this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		/// <param name="selection">The current <see cref="Selection"/>.</param>
		/// <param name="selectionStartOffset">The start offset of the <paramref name="selection"/> object.</param>
		/// <param name="selectionEndOffset">The end offset of the <paramref name="selection"/> object.</param>
		/// <param name="firstOffset">The first offset of the <paramref name="selection"/> object.</param>
		/// <param name="lastOffset">The last offset of the <paramref name="selection"/> object.</param>
		private void InternalExecute(EditCommandContext context, Selection selection, int selectionStartOffset, int selectionEndOffset, int firstOffset, int lastOffset)
		{
			try
			{
				string prefix = selection.View.GetTabReplacement(-1);
				selection.SuspendEvents();

				// Determine selection characteristics
				int firstLineIndex = context.Document.Lines.IndexOf(firstOffset);
				int lastLineIndex = context.Document.Lines.IndexOf(lastOffset);
				int firstLineStartOffset = context.Document.Lines[firstLineIndex].StartOffset;
				bool adjustJustSelectionStart = (firstLineStartOffset == firstOffset);
				bool adjustJustSelectionEnd = (selectionStartOffset != selectionEndOffset ? context.Document.Lines[lastLineIndex].StartOffset != lastOffset : true);

				// Determine the end offset to act from
				int endOffset;
				if (!adjustJustSelectionEnd)
					endOffset = context.Document.Lines[lastLineIndex].StartOffset;
				else
					endOffset = selection.LastOffset;

				// Determine lines to indent
				StringBuilder builder = new StringBuilder();
				int charsInserted = 0;
				int firstLineCharsInserted = 0;
				string[] lines = context.Document.GetSubstring(firstLineStartOffset, endOffset - firstLineStartOffset).Split('\n');
				int spacesInTab = context.Document.SpacesInTab;
				for (int i = 0; i < lines.Length - (adjustJustSelectionEnd ? 0 : 1); i++)
				{
					// Find the column of the first non-whitespace character starting at the beginning of the string
					string s = lines[i];
					int charCount = 0;
					int j = 0;
					for (; j < s.Length; j++)
					{
						if (s[j] == '\t')
						{
							charCount += spacesInTab - (charCount % spacesInTab);
						}
						else if (s[j] == ' ')
							charCount++;
						else
							break;
					}

					// Move to the next tab stop
					if (charCount % spacesInTab == 0)
						charCount += spacesInTab;
					else
					{
						while (charCount % spacesInTab != 0)
							charCount++;
					}

					// Rebuild the leading whitespace
					for (int column = 0; column < charCount; column += spacesInTab)
					{
						charsInserted += prefix.Length;
						builder.Append(prefix);
					}
					charsInserted -= j;
					if (i == 0)
						firstLineCharsInserted = charsInserted;

					// Append the rest of the string
					if (j < s.Length)
						builder.Append(s.Substring(j));

					// Re-add the line break stripped by the split
					if (i < lines.Length - 1)
						builder.Append('\n');
				}

				// Update the document in one undo/redo operation
				selection.SetRange(firstLineStartOffset, endOffset);
				context.View.InsertUndoable(DocumentModificationType.Indent, builder.ToString());

				// Update the selection
				if (selectionStartOffset > selectionEndOffset)
				{
					selection.SetRange(selectionStartOffset + charsInserted, selectionEndOffset + (adjustJustSelectionStart ? 0 : firstLineCharsInserted));
				}
				else
				{
					selection.SetRange(selectionStartOffset + (adjustJustSelectionStart ? 0 : firstLineCharsInserted), selectionEndOffset + charsInserted);
				}
			}
			finally
			{
				selection.EndSuspendEvents();
			}
		}
		#endregion
	}
}
