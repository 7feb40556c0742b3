// Stand-in for the maker's framework types QuaneniaSoftware.WinUICore.IUIElement, UIElement, UIElementCollection, Visibility,
// InvalidationLevels, InvalidationTypes, HitTestResult, PointHitTestResult and PointHitTestParameters, not in the tree;
// written from their callers in 001.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.WinUICore
{
	public enum Visibility
	{
		Visible,
		Collapsed
	}

	/// <summary>
	/// What an invalidation redoes: painting, arranging, measuring.
	/// </summary>
	[Flags]
	public enum InvalidationLevels
	{
		None = 0x00,
		Render = 0x04,
		Arrange = 0x08,
		Measure = 0x10,
		All = Render | Arrange | Measure
	}

	/// <summary>
	/// Which parts an invalidation concerns: the element itself, its children, its ancestors.
	/// </summary>
	[Flags]
	public enum InvalidationTypes
	{
		None = 0x00,
		Self = 0x01,
		Children = 0x02,
		Ancestors = 0x04,
		All = Self | Children | Ancestors
	}

	/// <summary>
	/// A point to hit-test.
	/// </summary>
	public class PointHitTestParameters
	{
		private Point point;

		public PointHitTestParameters(Point point)
		{
			this.point = point;
		}

		public Point Point
		{
			get { return this.point; }
		}
	}

	/// <summary>
	/// The result of a hit test: the element hit, or null.
	/// </summary>
	public class HitTestResult
	{
		private IUIElement element;

		public HitTestResult(IUIElement element)
		{
			this.element = element;
		}

		public IUIElement Element
		{
			get { return this.element; }
		}
	}

	public class PointHitTestResult : HitTestResult
	{
		public PointHitTestResult(IUIElement element) : base(element)
		{
		}
	}

	/// <summary>
	/// Something shown in a <see cref="UIControl"/>: the control itself or one of its elements.
	/// </summary>
	public interface IUIElement
	{
		Visibility Visibility { get; set; }

		/// <summary>
		/// Returns the topmost visible child element under a point (client coordinates of the control), or a result with a null element.
		/// </summary>
		PointHitTestResult HitTest(PointHitTestParameters parameters);
	}

	/// <summary>
	/// A lightweight element drawn inside a <see cref="UIControl"/>: it has bounds in the control's client coordinates,
	/// paints itself and its children, and gets the mouse input that the control routes to it.
	/// </summary>
	public abstract class UIElement : LogicalTreeNodeBase, IUIElement
	{
		private Rectangle bounds;
		private Visibility visibility = Visibility.Visible;
		private Size desiredSize;

		public Rectangle Bounds
		{
			get { return this.bounds; }
		}

		public Size DesiredSize
		{
			get { return this.desiredSize; }
		}

		Visibility IUIElement.Visibility
		{
			get { return this.visibility; }
			set { this.visibility = value; }
		}

		internal bool IsVisible
		{
			get { return this.visibility == Visibility.Visible; }
		}

		/// <summary>
		/// Gets whether the element is repainted when the pointer enters or leaves it.
		/// </summary>
		protected internal virtual bool IsInteractive
		{
			get { return true; }
		}

		/// <summary>
		/// Gets whether the element keeps getting the mouse input after a button is pressed on it, until the capture is released.
		/// </summary>
		protected internal virtual bool CaptureMouseWhenPressed
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the control that hosts the element, or null.
		/// </summary>
		internal UIControl Host
		{
			get
			{
				ILogicalTreeNode node = ((ILogicalTreeNode)this).Parent;
				while (node != null && !(node is UIControl))
					node = node.Parent;
				return (UIControl)node;
			}
		}

		protected override IList CreateChildren()
		{
			return new UIElementCollection(this);
		}

		/// <summary>
		/// Sets the bounds of the element and lays out its content.
		/// </summary>
		public void Arrange(Rectangle bounds)
		{
			this.bounds = bounds;
			this.ArrangeCore();
		}

		/// <summary>
		/// Lays out the content of the element within its bounds.
		/// </summary>
		protected virtual void ArrangeCore()
		{
		}

		/// <summary>
		/// Measures the size the element wants within a proposed size.
		/// </summary>
		public Size Measure(Graphics graphics, Size proposedSize)
		{
			this.desiredSize = this.MeasureOverride(graphics, proposedSize);
			return this.desiredSize;
		}

		protected virtual Size MeasureOverride(Graphics graphics, Size proposedSize)
		{
			foreach (object child in ((ILogicalTreeNode)this).Children)
			{
				UIElement element = child as UIElement;
				if (element != null)
					element.Measure(graphics, proposedSize);
			}
			return Size.Empty;
		}

		public void Invalidate()
		{
			this.Invalidate(this.bounds);
		}

		public void Invalidate(Rectangle area)
		{
			UIControl control = this.Host;
			if (control != null)
				control.Invalidate(area);
		}

		/// <summary>
		/// Asks for an area to be scrolled by an offset; the area is repainted.
		/// </summary>
		public void AddPendingScrollOperation(Rectangle area, int dx, int dy)
		{
			this.Invalidate(area);
		}

		/// <summary>
		/// Asks for an area to be scrolled by an offset along one orientation; the area is repainted.
		/// </summary>
		public void AddPendingScrollOperation(Rectangle area, Orientation orientation, int delta)
		{
			this.Invalidate(area);
		}

		/// <summary>
		/// Asks for an area to be inverted once the control has painted.
		/// </summary>
		public void AddPendingGraphicsInversion(Rectangle area)
		{
			UIControl control = this.Host;
			if (control != null)
				control.AddPendingGraphicsInversion(area);
		}

		/// <summary>
		/// Stops this element from getting the mouse input after a button was pressed on it.
		/// </summary>
		public void ReleaseMouseCapture()
		{
			UIControl control = this.Host;
			if (control != null)
				control.ReleaseMouseCapture(this);
		}

		/// <summary>
		/// Paints the element and then its visible children.
		/// </summary>
		public void Render(PaintEventArgs e)
		{
			this.OnRender(e);
			UIControl.RenderChildren(((ILogicalTreeNode)this).Children, e);
		}

		protected virtual void OnRender(PaintEventArgs e)
		{
		}

		/// <summary>
		/// Gets the cursor to show at a point, or null for the control's.
		/// </summary>
		public virtual Cursor GetCursor(Point point)
		{
			return null;
		}

		PointHitTestResult IUIElement.HitTest(PointHitTestParameters parameters)
		{
			return new PointHitTestResult(UIControl.HitTestChildren(((ILogicalTreeNode)this).Children, parameters.Point, false));
		}

		/// <summary>
		/// Returns the deepest visible element under a point: a child's, else this one, else null.
		/// </summary>
		internal UIElement HitTestDeep(Point point)
		{
			if (!this.IsVisible || !this.bounds.Contains(point))
				return null;
			UIElement child = UIControl.HitTestChildren(((ILogicalTreeNode)this).Children, point, true);
			return child != null ? child : this;
		}

		protected internal virtual void OnMouseDown(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseMove(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseUp(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseHover(MouseEventArgs e)
		{
		}

		protected internal virtual void OnMouseLeave(MouseEventArgs e)
		{
		}

		protected internal virtual void OnDoubleClick(MouseEventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				foreach (object child in ((ILogicalTreeNode)this).Children)
				{
					IDisposable disposable = child as IDisposable;
					if (disposable != null)
						disposable.Dispose();
				}
			}
			base.Dispose(disposing);
		}
	}

	/// <summary>
	/// The child elements of a <see cref="UIControl"/> or a <see cref="UIElement"/>; sets the owner as the parent of each.
	/// </summary>
	public class UIElementCollection : LogicalTreeNodeCollection
	{
		public UIElementCollection(IUIElement owner) : base((ILogicalTreeNode)owner)
		{
			this.AutoAssignParent = true;
		}
	}
}
