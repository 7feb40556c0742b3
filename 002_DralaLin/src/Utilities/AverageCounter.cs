/*
 * Holds one counted value, how often it occurred, and the percentage that Average fills in
 * whenever Counters is read; the count starts at 1 because a counter is created on the value's
 * first occurrence.
 */
namespace DralaLin.Utilities
{
	public class AverageCounter
	{
		object val;
		int count;
		int percentage;

		public AverageCounter(object val)
		{
			this.val = val;
			count = 1;
			percentage = 0;
		}

		public object Value
		{
			get
			{
				return val;
			}
		}

		public int Count
		{
			get
			{
				return count;
			}

			set
			{
				count = value;
			}
		}

		public int Percentage
		{
			get
			{
				return percentage;
			}

			set
			{
				percentage = value;
			}
		}
	}
}
