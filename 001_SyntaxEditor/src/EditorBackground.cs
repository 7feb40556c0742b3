using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class EditorBackground : UIElement
{
	public EditorView Editor
	{
		get
		{
			return ((ILogicalTreeNode)this).Parent as EditorView;
		}
	}

	protected override void OnRender(PaintEventArgs e)
	{
		Rectangle area = Rectangle.Intersect(base.Bounds, Rectangle.Ceiling(e.Graphics.ClipBounds));
		if (area.Width == 0 || area.Height == 0)
		{
			return;
		}
		e.Graphics.FillRectangle(SystemBrushes.Control, area);
	}
}
