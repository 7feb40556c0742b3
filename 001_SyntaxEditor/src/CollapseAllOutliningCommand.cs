/*
 * Collapses the descendants of the document's outlining root node when the edit command runs.
 */
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;

internal class CollapseAllOutliningCommand : EditCommand
{
	public override void Execute(EditCommandContext context)
	{
		context.Document.Outlining.RootNode.CollapseDescendants();
	}
}
