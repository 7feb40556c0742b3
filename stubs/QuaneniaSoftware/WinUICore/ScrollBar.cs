// Stand-in for the maker's framework type QuaneniaSoftware.WinUICore.ScrollBar, not in the tree; written from its callers in 001.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore
{
	/// <summary>
	/// A scroll bar of either orientation whose <see cref="Maximum"/> is the largest value the user can reach; raises
	/// <see cref="ThumbScrolling"/> when a thumb drag starts and <see cref="ThumbScrolled"/> when it ends.
	/// </summary>
	public class ScrollBar : Control
	{
		private System.Windows.Forms.ScrollBar bar;
		private Orientation orientation = Orientation.Vertical;
		private int minimum;
		private int maximum = 100;
		private int value;
		private int largeChange = 10;
		private int smallChange = 1;
		private bool updating;
		private bool thumbScrolling;

		public event EventHandler ValueChanged;

		public event EventHandler ThumbScrolling;

		public event EventHandler ThumbScrolled;

		public ScrollBar()
		{
			this.SetStyle(ControlStyles.Selectable, false);
			this.CreateBar();
		}

		public Orientation Orientation
		{
			get { return this.orientation; }
			set
			{
				if (this.orientation != value)
				{
					this.orientation = value;
					this.CreateBar();
				}
			}
		}

		public int Minimum
		{
			get { return this.minimum; }
			set { this.minimum = value; this.Apply(); }
		}

		public int Maximum
		{
			get { return this.maximum; }
			set { this.maximum = value; this.Apply(); }
		}

		public int LargeChange
		{
			get { return this.largeChange; }
			set { this.largeChange = Math.Max(1, value); this.Apply(); }
		}

		public int SmallChange
		{
			get { return this.smallChange; }
			set { this.smallChange = Math.Max(1, value); this.Apply(); }
		}

		/// <summary>
		/// Gets or sets the value, kept between <see cref="Minimum"/> and <see cref="Maximum"/>.
		/// </summary>
		public int Value
		{
			get { return this.value; }
			set
			{
				int newValue = Math.Max(this.minimum, Math.Min(Math.Max(this.minimum, this.maximum), value));
				if (this.value != newValue)
				{
					this.value = newValue;
					this.Apply();
					this.OnValueChanged(EventArgs.Empty);
				}
			}
		}

		protected override Size DefaultSize
		{
			get { return new Size(SystemInformation.VerticalScrollBarWidth, SystemInformation.HorizontalScrollBarHeight); }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			if (this.ValueChanged != null)
				this.ValueChanged(this, e);
		}

		protected virtual void OnThumbScrolling(EventArgs e)
		{
			if (this.ThumbScrolling != null)
				this.ThumbScrolling(this, e);
		}

		protected virtual void OnThumbScrolled(EventArgs e)
		{
			if (this.ThumbScrolled != null)
				this.ThumbScrolled(this, e);
		}

		private void CreateBar()
		{
			if (this.bar != null)
			{
				this.Controls.Remove(this.bar);
				this.bar.Dispose();
			}
			this.bar = (this.orientation == Orientation.Vertical) ? (System.Windows.Forms.ScrollBar)new VScrollBar() : new HScrollBar();
			this.bar.Dock = DockStyle.Fill;
			this.bar.TabStop = false;
			this.bar.ValueChanged += new EventHandler(this.OnBarValueChanged);
			this.bar.Scroll += new ScrollEventHandler(this.OnBarScroll);
			this.Controls.Add(this.bar);
			this.Apply();
		}

		// The inner bar reaches Maximum - LargeChange + 1 only, so its Maximum is set LargeChange - 1 higher.
		private void Apply()
		{
			this.updating = true;
			try
			{
				this.bar.Minimum = this.minimum;
				this.bar.Maximum = Math.Max(this.minimum, this.maximum) + this.largeChange - 1;
				this.bar.LargeChange = this.largeChange;
				this.bar.SmallChange = this.smallChange;
				this.bar.Value = Math.Max(this.minimum, Math.Min(this.maximum, this.value));
			}
			finally
			{
				this.updating = false;
			}
		}

		private void OnBarValueChanged(object sender, EventArgs e)
		{
			if (!this.updating)
				this.Value = this.bar.Value;
		}

		private void OnBarScroll(object sender, ScrollEventArgs e)
		{
			if (e.Type == ScrollEventType.ThumbTrack)
			{
				if (!this.thumbScrolling)
				{
					this.thumbScrolling = true;
					this.OnThumbScrolling(EventArgs.Empty);
				}
			}
			else if (this.thumbScrolling && (e.Type == ScrollEventType.ThumbPosition || e.Type == ScrollEventType.EndScroll))
			{
				this.thumbScrolling = false;
				this.OnThumbScrolled(EventArgs.Empty);
			}
		}
	}
}
