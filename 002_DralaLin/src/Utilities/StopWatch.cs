/*
 * Measures one span. Start records the time and Stop freezes the span since then. ElapsedTime
 * reads live while running, and a new Start begins again from now.
 */
using System;

namespace DralaLin.Utilities
{
	public class StopWatch
	{
		private DateTime start;
		private TimeSpan elaps;
		private bool going = false;
		
		public StopWatch()
		{
			this.Reset();
			this.Stop();
		}
		
		public DateTime Time
		{
			get{return this.start;}
			set{this.start = value;}
		}

		public TimeSpan ElapsedTime
		{
			get
			{
				if(this.going)
				return DateTime.Now - this.start;
				return this.elaps;
			}
		}
		
		public void Start()
		{
			this.going = true;
			this.Reset();
		}

		public void Stop()
		{
			if(!this.going)return;
			this.elaps = DateTime.Now - this.start;
			this.going = false;
		}

		private void Reset()
		{
			this.start = DateTime.Now;
		}
	}
}
