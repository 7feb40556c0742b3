/*
 * Measures time from Start to Stop and records labelled stamps. Each stamp holds how long passed
 * since the previous stamp, or since Start or construction for the first one. The stamps collect
 * in a TimeStamps list that callers can read or replace.
 */
using System;

namespace DralaLin.Utilities
{
	public class StampWatch
	{
		private DateTime start;
		private TimeSpan elaps;
		private TimeStamps stamps;
		private DateTime stamp;
		private bool going = false;
		
		/// <summary>
		/// Stop returns at once here because the watch isn't running, so ElapsedTime reads zero
		/// until Start is called.
		/// </summary>
		public StampWatch()
		{
			this.Reset();
			this.Stop();
			this.stamps = new TimeStamps();
		}
		
		public DateTime Time
		{
			get{return this.start;}
			set{this.start = value;}
		}

		/// <summary>
		/// While running, this is measured live from the start time; after Stop it stays fixed at
		/// the span measured then.
		/// </summary>
		public TimeSpan ElapsedTime
		{
			get
			{
				if(this.going)
				return DateTime.Now - this.start;
				return this.elaps;
			}
		}		
		
		public TimeStamps Stamps
		{
			get{return this.stamps;}
			set{this.stamps = value;}
		}
		
		public void Start()
		{
			this.going = true;
			this.Reset();
		}

		/// <summary>
		/// The stamp takes its span from the previous stamp time, and then the clock for the next
		/// stamp restarts now. Start also restarts that clock.
		/// </summary>
		public void Stamp(string msg)
		{
			this.stamps.Add(new TimeStamp(this.stamp, msg));
			this.stamp = DateTime.Now;
		}
		
		public void Stop()
		{
			if(!this.going)return;
			this.elaps = DateTime.Now - this.start;
			this.going = false;
		}

		private void Reset()
		{
			//start time of watch
			this.start = DateTime.Now;
			//start time of a stamp
			this.stamp = DateTime.Now;
		}
	}
	
	/// <summary>
	/// Value type, so the collection's Contains, IndexOf and Remove match stamps by their field
	/// values.
	/// </summary>
	public struct TimeStamp
	{
		private DateTime starttime;
		private TimeSpan elapsed;
		private string stamp;
		
		/// <summary>
		/// Elapsed is measured once, here, from starttime to now.
		/// </summary>
		public TimeStamp(DateTime starttime, string stamp)
		{
			this.starttime = starttime;
			this.elapsed = DateTime.Now - starttime;
			this.stamp = stamp;
		}

		public DateTime StartTime
		{
			get{return this.starttime;}
			set{this.starttime = value;}
		}

		public TimeSpan Elapsed
		{
			get{return this.elapsed;}
			set{this.elapsed = value;}
		}
		
		public string Stamp
		{
			get{return this.stamp;}
			set{this.stamp = value;}
		}		
		
	}
	[Serializable()]
	public class TimeStamps:System.Collections.CollectionBase
	{
		public TimeStamps()
		{
		}
		public TimeStamps(TimeStamps value)
		{
			this.AddRange(value);
		}
		public TimeStamps(TimeStamp[] value)
		{
			this.AddRange(value);
		}
		public TimeStamp this[int index]
		{
			get
			{
				return ((TimeStamp)(List[index]));
			}
			set
			{
				List[index] = value;
			}
		}
		
		public int Add(TimeStamp value)
		{
			return List.Add(value);
		}
        
		public void AddRange(TimeStamp[] value)
		{
			for(int i = 0; (i < value.Length); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		
		public void AddRange(TimeStamps value)
		{
			for(int i = 0; (i < value.Count); i = (i + 1))
			{
				this.Add(value[i]);
			}
		}
		
		public bool Contains(TimeStamp value)
		{
			return List.Contains(value);
		}
		
		public void CopyTo(TimeStamp[] array, int index)
		{
			List.CopyTo(array, index);
		}

		public int IndexOf(TimeStamp value)
		{
			return List.IndexOf(value);
		}
		
		public void Insert(int index, TimeStamp value)
		{
			List.Insert(index, value);
		}
		
		public void Remove(TimeStamp value)
		{
			List.Remove(value);
		}
    }	
}
