/*
 * Counts how often each value occurs and works out its share of the total. Add raises the total
 * and the counter that matches by Equals. Each read of Counters recomputes every percentage; for
 * example, 1 of 8 gives 12.5, which the default banker's rounding in Math.Round turns into 12.
 */
using System;

namespace DralaLin.Utilities
{
	public class Average
	{
		int total;
		AverageCounters counters;

		public Average()
		{
			this.total = 0;
			this.counters = new AverageCounters();
		}

		public int Total
		{
			get
			{
				return total;
			}
		}

		public AverageCounters Counters
		{
			get
			{
				foreach(AverageCounter a in counters)
				{
					decimal dcount = a.Count;
					decimal dtotal = total;
					decimal percentage = dtotal == 0 ? 0 : (dcount / dtotal)*100;

					a.Percentage = (int)Math.Round(percentage, 0);
				}

				return counters;
			}
		}

		/// <summary>
		/// Adds a counter at zero without changing the total and without looking for an existing
		/// counter.
		/// </summary>
		public void AddEmpty(object o)
		{
			AverageCounter counter = new AverageCounter(o);
			counter.Count = 0;
			counters.Add(counter);
		}

		public void Add(object o)
		{
			++total;

			AverageCounter counter = null;

			foreach(AverageCounter a in counters)
			{
				if(a.Value.Equals(o))
				{
					a.Count += 1;
					return;
				}
			}

			counter = new AverageCounter(o);
			counters.Add(counter);
		}
	}
}
