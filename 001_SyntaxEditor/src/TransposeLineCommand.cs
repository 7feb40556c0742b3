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
		Position position = context.Selection.EndPosition;
		int num = position.Line;
		if (num == context.Document.Lines.Count - 1)
		{
			num--;
		}
		int startOffset = context.Document.Lines[num].StartOffset;
		int endOffset = context.Document.Lines[num + 1].EndOffset;
		int num3 = context.Selection.FirstOffset - context.Document.Lines[context.Selection.FirstPosition.Line].StartOffset;
		string[] array = context.Document.GetSubstring(startOffset, endOffset - startOffset).Split(new char[]
		{
			'\n'
		});
		try
		{
			context.Selection.SuspendEvents();
			context.Document.UndoableInsert(DocumentModificationType.AutoComplete, startOffset, endOffset - startOffset, array[1] + "\n" + array[0]);
			context.Selection.StartOffset = context.Document.Lines[num + 1].StartOffset + num3;
		}
		finally
		{
			context.Selection.EndSuspendEvents();
		}
	}
}
