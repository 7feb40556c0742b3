using System;

namespace QuaneniaSoftware.SyntaxEditor
{
public class IndicatorEventArgs : EventArgs
	{
		private Indicator indicator;

		public IndicatorEventArgs(Indicator indicator)
		{
			this.indicator = indicator;
		}

		public Indicator Indicator
		{
			get
			{
				return this.indicator;
			}
		}

		public override string ToString()
		{
			int key = 0;
			return Module.DecryptString("", key) + string.Format(Module.DecryptString("", key), this.indicator) + Module.DecryptString("", key);
		}
	}
}
