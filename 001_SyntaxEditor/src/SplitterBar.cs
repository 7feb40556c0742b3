using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class SplitterBar : UIElement
{
	public SplitterBar(Orientation orientation)
	{
		this.orientation = orientation;
	}

	protected override bool IsInteractive
	{
		get
		{
			return false;
		}
	}

	public EditorView Editor
	{
		get
		{
			return ((ILogicalTreeNode)this).Parent as EditorView;
		}
	}

	public override Cursor GetCursor(Point mousePoint)
	{
		if (this.orientation == Orientation.Horizontal)
		{
			return Cursors.HSplit;
		}
		return Cursors.VSplit;
	}

	protected override Size MeasureOverride(Graphics graphics, Size proposedSize)
	{
		return proposedSize;
	}

	protected override void OnDoubleClick(MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			if (this.orientation == Orientation.Vertical)
			{
				this.Editor.SyntaxEditor.VerticalSplitPosition = this.Editor.SyntaxEditor.ClientRectangle.Width / 2;
			}
			else
			{
				this.Editor.SyntaxEditor.HorizontalSplitPosition = this.Editor.SyntaxEditor.ClientRectangle.Height / 2;
			}
		}
		base.OnDoubleClick(e);
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		this.Editor.SyntaxEditor.BeginSplitterDrag(this.orientation, e.X, e.Y);
		base.OnMouseDown(e);
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		if (this.Editor.SyntaxEditor.SplitterResizing)
		{
			Point point = this.Editor.SyntaxEditor.PointToScreen(new Point(e.X, e.Y));
			this.Editor.SyntaxEditor.ResizeSplitter(point.X, point.Y);
		}
		base.OnMouseMove(e);
	}

	protected override void OnMouseUp(MouseEventArgs e)
	{
		this.Editor.SyntaxEditor.ResetSplitterPosition(false);
		base.OnMouseUp(e);
	}

	protected override void OnRender(PaintEventArgs e)
	{
		Rectangle bounds = base.Bounds;
		e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
		e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Bottom - 2, bounds.Left, bounds.Top);
		e.Graphics.DrawLine(SystemPens.ControlLight, bounds.Left, bounds.Top, bounds.Right - 2, bounds.Top);
		e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Top, bounds.Right - 1, bounds.Bottom - 1);
		e.Graphics.DrawLine(SystemPens.ControlDarkDark, bounds.Right - 1, bounds.Bottom - 1, bounds.Left, bounds.Bottom - 1);
		e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Bottom - 3, bounds.Left + 1, bounds.Top + 1);
		e.Graphics.DrawLine(SystemPens.ControlLightLight, bounds.Left + 1, bounds.Top + 1, bounds.Right - 3, bounds.Top + 1);
		e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Top + 1, bounds.Right - 2, bounds.Bottom - 2);
		e.Graphics.DrawLine(SystemPens.ControlDark, bounds.Right - 2, bounds.Bottom - 2, bounds.Left + 1, bounds.Bottom - 2);
	}

	private Orientation orientation;
}
