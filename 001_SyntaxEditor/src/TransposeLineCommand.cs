/*
 * Does nothing when there is a selection, the document is read-only or it has fewer than two
 * lines. Otherwise it replaces the caret line and its neighbour with their swapped text in one
 * undoable edit and keeps the caret column.
 */
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;

/// <summary>
/// Represents a command that swaps the current line with the next line, or with the previous line when on the last line.
/// </summary>
internal class TransposeLineCommand : EditCommand
{
	public override void Execute(EditCommandContext context)
	{
		if (context.Selection.Length > 0)
		{
			return;
		}
		if (context.Document.ReadOnly)
		{
			return;
		}
		if (context.Document.Lines.Count <= 1)
		{
			return;
		}
		int firstLine = context.Selection.EndPosition.Line;
		// On the last line the pair becomes the last two lines.
		if (firstLine == context.Document.Lines.Count - 1)
		{
			firstLine--;
		}
		int startOffset = context.Document.Lines[firstLine].StartOffset;
		int endOffset = context.Document.Lines[firstLine + 1].EndOffset;
		int column = context.Selection.FirstOffset - context.Document.Lines[context.Selection.FirstPosition.Line].StartOffset;
		// The slice runs from the first line's start to the second line's end, so splitting on
		// '\n' yields the two lines, and the replacement rejoins them with '\n'.
		string[] lines = context.Document.GetSubstring(startOffset, endOffset - startOffset).Split(new char[]
		{
			'\n'
		});
		try
		{
			// Selection events are held until the caret is placed, and the finally block releases
			// them even if the edit fails.
			context.Selection.SuspendEvents();
			context.Document.UndoableInsert(DocumentModificationType.AutoComplete, startOffset, endOffset - startOffset, lines[1] + "\n" + lines[0]);
			// Example: with the caret on the fourth of ten lines at column 4, the fourth and fifth
			// lines swap and the caret lands on the fifth line at column 4, following its text.
			context.Selection.StartOffset = context.Document.Lines[firstLine + 1].StartOffset + column;
		}
		finally
		{
			context.Selection.EndSuspendEvents();
		}
	}
}
