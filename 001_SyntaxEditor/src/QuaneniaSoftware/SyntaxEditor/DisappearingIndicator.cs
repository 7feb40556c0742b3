using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
public class DisappearingIndicator : SpanIndicator
	{
		private static int defaultDisplayPriority;

		private HighlightingStyle highlightingStyle;

		private int milliseconds;

		private Timer timer;

		static DisappearingIndicator()
		{
			DisappearingIndicator.defaultDisplayPriority = 10;
		}

		public DisappearingIndicator(int milliseconds) : this(DisappearingIndicator.DefaultName, DisappearingIndicator.DefaultDisplayPriority, Color.Black, Color.Empty, milliseconds)
		{
		}

		public DisappearingIndicator(string name, int displayPriority, Color foreColor, Color backColor, int milliseconds) : base(name, displayPriority, false, IndicatorMarks.StyleAssignment)
		{
			int key = 17;
			this.highlightingStyle = new HighlightingStyle(Module.DecryptString("", key), Module.DecryptString("", key), foreColor, backColor, true, false, false);
			this.milliseconds = milliseconds;
		}

		private void OnTimerTick(object obj, EventArgs args)
		{
			this.timer.Enabled = false;
			if (base.IsBound)
			{
				base.Document.Indicators.Remove(this);
			}
		}

		private void CreateTimer()
		{
			if (this.timer != null)
			{
				try
				{
					this.timer.Enabled = false;
					this.timer.Tick -= new EventHandler(this.OnTimerTick);
					this.timer.Dispose();
					this.timer = null;
				}
				catch
				{
				}
			}
			this.timer = new Timer();
			this.timer.Enabled = false;
			this.timer.Interval = this.milliseconds;
			this.timer.Tick += new EventHandler(this.OnTimerTick);
		}

		public static int DefaultDisplayPriority
		{
			get
			{
				return DisappearingIndicator.defaultDisplayPriority;
			}
			set
			{
				DisappearingIndicator.defaultDisplayPriority = value;
			}
		}

		public static string DefaultName
		{
			get
			{
				int key = 19;
				return Module.DecryptString("", key);
			}
		}

		protected internal override void DrawMarks(Graphics g, Rectangle bounds)
		{
		}

		protected internal override HighlightingStyle GetHighlightingStyle()
		{
			return this.highlightingStyle;
		}

		protected override void OnAdded(IndicatorEventArgs e)
		{
			base.OnAdded(e);
			this.CreateTimer();
			this.timer.Enabled = true;
		}
	}
}
