#region Using Directives

using System;
using System.Text;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Outdents a selection or the currect line.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: outdent</description></item>
	/// <item><description>Key assignment: Shift+Tab (while focus is in SyntaxEditor)</description></item>
	/// </list>
	/// </example>
	public class OutdentCommand : EditCommand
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
				int spacesInTab = context.Document.SpacesInTab;

				if (context.IsFromKeyTyping)
				{
					if (selection.FirstPosition.Line == selection.LastPosition.Line)
					{
						int delOffset = selection.EndOffset;

						if (delOffset == 0)
							return;

						int pos = delOffset;
						char c = context.Document[pos - 1];
						if (c == '\t')
							delOffset--;
						else if (c == ' ')
						{
							delOffset--;

							// Figure out the column number within the tab
							int columnNumber = selection.View.GetCharacterColumn(delOffset) % spacesInTab;

							while (columnNumber > 0)
							{
								pos--;
								if (pos == 0)
									break;

								if (context.Document[pos - 1] != ' ')
									break;

								delOffset--;
								columnNumber--;
							}
						}

						// Check to see if there is anything to outdent
						if (delOffset == selection.EndOffset)
							return;

						context.Document.UndoableDelete(DocumentModificationType.Outdent, delOffset, selection.EndOffset - delOffset);
						return;
					}
				}

				int charsDeleted = 0;
				try 
				{
					selection.SuspendEvents();

					// Determine offsets
					int firstOffset = selection.FirstOffset;
					int firstLine = selection.FirstPosition.Line;
					int lastLine = selection.LastPosition.Line;
					int lastCharacter = selection.LastPosition.Character;
					bool hasSelection = selection.Length > 0;
					bool adjustSelection = true;
					if (firstLine < lastLine && selection.LastPosition.Character == 0)
					{
						lastLine--;
						adjustSelection = false;
					}

					// Build a listing of the lines
					StringBuilder builder = new StringBuilder();
					int startOffset = context.Document.Lines[firstLine].StartOffset;
					int endOffset = context.Document.Lines[lastLine].EndOffset;
					bool indentProcessed = false;
					int offset = startOffset;
					int keptCharsBeforeSelection = 0;

					while (offset < endOffset)
					{
						char c = context.Document[offset];

						switch (c)
						{
							case '\t':
								if (!indentProcessed)
								{
									// Remove the leading tab
									indentProcessed = true;
									charsDeleted = 1;
									break;
								}

								if (offset < firstOffset)
									keptCharsBeforeSelection++;
								builder.Append(c);
								break;
							case ' ':
								if (!indentProcessed)
								{
									// Remove up to spacesInTab leading spaces
									indentProcessed = true;
									int spaceCount = 0;
									while (spaceCount < spacesInTab)
									{
										charsDeleted++;
										spaceCount++;
										if (offset + spaceCount >= context.Document.Length)
											break;

										char s = context.Document[offset + spaceCount];
										if (s == '\t')
										{
											charsDeleted++;
											spaceCount++;
											break;
										}
										else if (s != ' ')
											break;
									}

									offset += spaceCount - 1;
									break;
								}

								if (offset < firstOffset)
									keptCharsBeforeSelection++;
								builder.Append(c);
								break;
							default:
								indentProcessed = (c != '\n');
								if (c == '\n')
									charsDeleted = 0;

								if (offset < firstOffset)
									keptCharsBeforeSelection++;
								builder.Append(c);
								break;
						}

						// Increment the counter
						offset++;
					}

					// Update the document
					context.Document.UndoableInsert(
						DocumentModificationType.Outdent, 
						startOffset, 
						endOffset - startOffset, 
						builder.ToString()
					);

					// Fix the selection
					if (hasSelection)
					{
						if (adjustSelection)
						{
							selection.SetRange(
								startOffset + keptCharsBeforeSelection,
								context.Document.Lines[lastLine].StartOffset + Math.Max(0, lastCharacter - charsDeleted)
							);
						}
						else
						{
							selection.SetRange(
								startOffset + keptCharsBeforeSelection,
								context.Document.Lines[lastLine+1].StartOffset
							);
						}
					}
					else
						selection.CollapseTo(startOffset + keptCharsBeforeSelection);
				}
				finally
				{
					selection.EndSuspendEvents();
				}
			}
		}
		#endregion
	}
}
