// Stand-in for the maker's framework type QuaneniaSoftware.WinUICore.UIControl, not in the tree; written from its callers in 001.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.WinUICore
{
	/// <summary>
	/// A control that hosts a tree of <see cref="UIElement"/>s: it measures and arranges them, paints them after its own
	/// background, inverts the areas they ask for, and routes the mouse input to the element under the pointer
	/// (or to the element that captured the mouse), picking the cursor from itself or that element.
	/// </summary>
	public class UIControl : Control, IUIElement, ILogicalTreeNode
	{
		private IList children;
		private int paintSuspendCount;
		private bool measureNeeded = true;
		private ArrayList pendingInversions = new ArrayList();
		private Bitmap buffer;
		private UIElement capturedElement;
		private UIElement hoverElement;
		private MouseButtons lastMouseUpButton;

		public UIControl()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw | ControlStyles.UserPaint, true);
		}

		ILogicalTreeNode ILogicalTreeNode.Parent
		{
			get { return null; }
			set { throw new NotSupportedException("A control is the root of its logical tree."); }
		}

		IList ILogicalTreeNode.Children
		{
			get
			{
				if (this.children == null)
					this.children = this.CreateChildren();
				return this.children;
			}
		}

		Visibility IUIElement.Visibility
		{
			get { return this.Visible ? Visibility.Visible : Visibility.Collapsed; }
			set { this.Visible = (value == Visibility.Visible); }
		}

		PointHitTestResult IUIElement.HitTest(PointHitTestParameters parameters)
		{
			return new PointHitTestResult(HitTestChildren(((ILogicalTreeNode)this).Children, parameters.Point, false));
		}

		/// <summary>
		/// Gets the button of the last mouse up.
		/// </summary>
		public MouseButtons LastMouseUpButton
		{
			get { return this.lastMouseUpButton; }
		}

		/// <summary>
		/// Gets whether the control captures the mouse when a button is pressed on it.
		/// </summary>
		protected virtual bool CaptureMouseWhenPressed
		{
			get { return false; }
		}

		protected virtual IList CreateChildren()
		{
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Lays out the child elements within the client area.
		/// </summary>
		protected virtual void ArrangeCore()
		{
		}

		/// <summary>
		/// Measures the child elements within a proposed size; returns the size the control wants.
		/// </summary>
		protected virtual Size MeasureCore(Graphics graphics, Size proposedSize)
		{
			foreach (object child in ((ILogicalTreeNode)this).Children)
			{
				UIElement element = child as UIElement;
				if (element != null)
					element.Measure(graphics, proposedSize);
			}
			return proposedSize;
		}

		/// <summary>
		/// Paints the background of the control; the child elements are painted after it.
		/// </summary>
		protected virtual void OnRender(PaintEventArgs e)
		{
			using (SolidBrush brush = new SolidBrush(this.BackColor))
				e.Graphics.FillRectangle(brush, this.ClientRectangle);
		}

		/// <summary>
		/// Gets the cursor to show at a point, or null to ask the element under it.
		/// </summary>
		public virtual Cursor GetCursor(Point point)
		{
			return null;
		}

		/// <summary>
		/// Stops painting until as many <see cref="ResumePainting"/> calls; then the control is repainted.
		/// </summary>
		public void SuspendPainting()
		{
			this.paintSuspendCount++;
		}

		public void ResumePainting()
		{
			if (this.paintSuspendCount > 0 && --this.paintSuspendCount == 0)
				this.Invalidate();
		}

		/// <summary>
		/// Measures (on the next paint), arranges and repaints the control as the levels say.
		/// </summary>
		public void Invalidate(InvalidationLevels levels, InvalidationTypes types)
		{
			if (levels == InvalidationLevels.None || types == InvalidationTypes.None)
				return;
			if ((levels & InvalidationLevels.Measure) != 0)
				this.measureNeeded = true;
			if ((levels & (InvalidationLevels.Measure | InvalidationLevels.Arrange)) != 0)
				this.ArrangeCore();
			this.Invalidate();
		}

		internal void AddPendingGraphicsInversion(Rectangle area)
		{
			this.pendingInversions.Add(area);
		}

		internal void ReleaseMouseCapture(UIElement element)
		{
			if (this.capturedElement == element)
			{
				this.capturedElement = null;
				this.Capture = false;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			this.measureNeeded = true;
			this.ArrangeCore();
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Size size = this.ClientSize;
			if (this.paintSuspendCount > 0 || size.Width <= 0 || size.Height <= 0)
				return;
			if (this.buffer == null || this.buffer.Width < size.Width || this.buffer.Height < size.Height)
			{
				if (this.buffer != null)
					this.buffer.Dispose();
				this.buffer = new Bitmap(size.Width, size.Height, PixelFormat.Format32bppArgb);
			}
			Rectangle clip = Rectangle.Intersect(e.ClipRectangle, this.ClientRectangle);
			this.pendingInversions.Clear();
			using (Graphics graphics = Graphics.FromImage(this.buffer))
			{
				graphics.SetClip(clip);
				if (this.measureNeeded)
				{
					this.measureNeeded = false;
					this.MeasureCore(graphics, size);
				}
				PaintEventArgs args = new PaintEventArgs(graphics, clip);
				this.OnRender(args);
				RenderChildren(((ILogicalTreeNode)this).Children, args);
			}
			Invert(this.buffer, this.pendingInversions, clip);
			this.pendingInversions.Clear();
			e.Graphics.DrawImage(this.buffer, clip, clip, GraphicsUnit.Pixel);
			base.OnPaint(e);
		}

		/// <summary>
		/// Paints the visible elements of a child list that meet the clip.
		/// </summary>
		internal static void RenderChildren(IList children, PaintEventArgs e)
		{
			foreach (object child in children)
			{
				UIElement element = child as UIElement;
				if (element != null && element.IsVisible && element.Bounds.IntersectsWith(e.ClipRectangle))
					element.Render(e);
			}
		}

		/// <summary>
		/// Returns the topmost visible element of a child list under a point (the deepest one when asked), or null.
		/// </summary>
		internal static UIElement HitTestChildren(IList children, Point point, bool deep)
		{
			for (int index = children.Count - 1; index >= 0; index--)
			{
				UIElement element = children[index] as UIElement;
				UIElement hit = (element != null) ? element.HitTestDeep(point) : null;
				if (hit != null)
					return deep ? hit : element;
			}
			return null;
		}

		// Inverts the colors of the areas within the clip; the whole bitmap is locked (Mono's GDI+ writes a partial lock back at 0,0).
		private static void Invert(Bitmap bitmap, ArrayList areas, Rectangle clip)
		{
			if (areas.Count == 0)
				return;
			BitmapData data = bitmap.LockBits(new Rectangle(Point.Empty, bitmap.Size), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			try
			{
				foreach (Rectangle bounds in areas)
				{
					Rectangle area = Rectangle.Intersect(bounds, clip);
					if (area.Width <= 0 || area.Height <= 0)
						continue;
					int[] row = new int[area.Width];
					for (int y = area.Top; y < area.Bottom; y++)
					{
						IntPtr line = new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride + area.Left * 4);
						System.Runtime.InteropServices.Marshal.Copy(line, row, 0, row.Length);
						for (int x = 0; x < row.Length; x++)
							row[x] ^= 0x00FFFFFF;
						System.Runtime.InteropServices.Marshal.Copy(row, 0, line, row.Length);
					}
				}
			}
			finally
			{
				bitmap.UnlockBits(data);
			}
		}

		private UIElement GetTarget(Point point)
		{
			return (this.capturedElement != null) ? this.capturedElement : HitTestChildren(((ILogicalTreeNode)this).Children, point, true);
		}

		private static MouseEventArgs ToMouseEventArgs(Point point, MouseButtons button, int clicks)
		{
			return new MouseEventArgs(button, clicks, point.X, point.Y, 0);
		}

		private void SetHoverElement(UIElement element, Point point)
		{
			if (element == this.hoverElement)
				return;
			UIElement old = this.hoverElement;
			this.hoverElement = element;
			if (old != null)
			{
				old.OnMouseLeave(ToMouseEventArgs(point, MouseButtons.None, 0));
				if (old.IsInteractive)
					old.Invalidate();
			}
			if (element != null && element.IsInteractive)
				element.Invalidate();
			this.ResetMouseEventArgs();
		}

		private void UpdateCursor(Point point, UIElement element)
		{
			Cursor cursor = this.GetCursor(point);
			if (cursor == null && element != null)
				cursor = element.GetCursor(point);
			base.Cursor = (cursor != null) ? cursor : this.DefaultCursor;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			this.Capture = this.CaptureMouseWhenPressed;
			UIElement element = this.GetTarget(e.Location);
			if (element != null)
			{
				if (this.capturedElement == null && element.CaptureMouseWhenPressed)
				{
					this.capturedElement = element;
					this.Capture = true;
				}
				element.OnMouseDown(e);
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			UIElement element = this.GetTarget(e.Location);
			this.SetHoverElement(element, e.Location);
			this.UpdateCursor(e.Location, element);
			if (element != null)
				element.OnMouseMove(e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.lastMouseUpButton = e.Button;
			base.OnMouseUp(e);
			UIElement element = this.GetTarget(e.Location);
			if (element != null)
				element.OnMouseUp(e);
			if (this.capturedElement != null && Control.MouseButtons == MouseButtons.None)
				this.ReleaseMouseCapture(this.capturedElement);
		}

		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			base.OnMouseDoubleClick(e);
			UIElement element = this.GetTarget(e.Location);
			if (element != null)
				element.OnDoubleClick(e);
		}

		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			Point point = this.PointToClient(Control.MousePosition);
			UIElement element = this.GetTarget(point);
			if (element != null)
				element.OnMouseHover(ToMouseEventArgs(point, Control.MouseButtons, 0));
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if (this.capturedElement == null)
				this.SetHoverElement(null, this.PointToClient(Control.MousePosition));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.buffer != null)
				{
					this.buffer.Dispose();
					this.buffer = null;
				}
				if (this.children != null)
				{
					foreach (object child in this.children)
					{
						IDisposable disposable = child as IDisposable;
						if (disposable != null)
							disposable.Dispose();
					}
				}
			}
			base.Dispose(disposing);
		}
	}
}
