namespace QuaneniaSoftware.SyntaxEditor
{
	using System;
	using System.Drawing;

    public class ContextMenuRequestEventArgs : System.EventArgs
	{
		private bool causedByMouse;
		private Point menuLocation;
		private Point mouseLocation;

		public ContextMenuRequestEventArgs(Point menuLocation, Point mouseLocation, bool causedByMouse)
		{
			this.menuLocation = menuLocation;
			this.mouseLocation = mouseLocation;
			this.causedByMouse = causedByMouse;
		}

		public bool CausedByMouse
		{
			get => this.causedByMouse;
		}

		public Point MenuLocation
		{
			get => this.menuLocation;
		}

		public Point MouseLocation
		{
			get => this.mouseLocation;
		}
	}
}
