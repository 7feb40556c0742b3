// Stand-in for the maker's framework types QuaneniaSoftware.Win32.MouseHook, IMouseHookCallback and MouseHookEventArgs,
// not in the tree; written from their caller in 001. Built on a message filter of the application.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.Win32
{
	/// <summary>
	/// Gets the mouse messages that the hook sees.
	/// </summary>
	public interface IMouseHookCallback
	{
		void OnMouseHookEvent(MouseHookEventArgs e);
	}

	public class MouseHookEventArgs : EventArgs
	{
		private int message;
		private Point position;

		public MouseHookEventArgs(int message, Point position)
		{
			this.message = message;
			this.position = position;
		}

		/// <summary>
		/// Gets the window message (WM_*) of the mouse event.
		/// </summary>
		public int Message
		{
			get { return this.message; }
		}

		/// <summary>
		/// Gets the position of the pointer in screen coordinates.
		/// </summary>
		public Point Position
		{
			get { return this.position; }
		}
	}

	/// <summary>
	/// Passes every mouse message of the application's windows to a callback until disposed.
	/// </summary>
	public class MouseHook : IMessageFilter, IDisposable
	{
		private IMouseHookCallback callback;

		public MouseHook(IMouseHookCallback callback)
		{
			this.callback = callback;
			Application.AddMessageFilter(this);
		}

		bool IMessageFilter.PreFilterMessage(ref Message m)
		{
			// WM_NCMOUSEMOVE..WM_NCXBUTTONDBLCLK and WM_MOUSEMOVE..WM_MOUSEHWHEEL
			if (this.callback != null && ((m.Msg >= 0x00A0 && m.Msg <= 0x00AD) || (m.Msg >= 0x0200 && m.Msg <= 0x020E)))
				this.callback.OnMouseHookEvent(new MouseHookEventArgs(m.Msg, Control.MousePosition));
			return false;
		}

		public void Dispose()
		{
			if (this.callback != null)
			{
				Application.RemoveMessageFilter(this);
				this.callback = null;
			}
		}
	}
}
