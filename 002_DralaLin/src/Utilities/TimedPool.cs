/*
 * Lends out clones of a prototype as Pool does, but shrinks by idle time rather than on return. A
 * thread-pool timer fires at once and then every 500 ms, and each tick removes free entries idle
 * longer than TimeoutMilliseconds, keeping at least Minimum. CheckIn resets an entry's age, so
 * idle time counts from its last return. CheckOut, CheckIn, Expand and the timer all lock on the
 * list.
 */
using System;
using System.Collections;
using System.Threading;

namespace DralaLin.Utilities
{
	public class TimedPool
	{	
		private ICloneable mother;
		/// <summary>
		/// Kept in a field so the timer stays referenced and keeps firing for the life of the pool.
		/// </summary>
		private Timer timer;
		private ArrayList list = new ArrayList();
		private int expansionThreshold = 2;
		private int shrinktime = 1000;
		private int expansionIncrement = 1;
		private int shrinkDecrement = 1;
		private int max = 0;
		private int min = 1;
		private int inuse = 0;
		
		public TimedPool(ICloneable obj)
		{
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
			this.SetupTimer();			
		}
		
		public TimedPool(ICloneable obj, int expansionThreshold, int shrinktime)
		{
			this.expansionThreshold = expansionThreshold;
			this.shrinktime = shrinktime;
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
			this.SetupTimer();			
		}		
		public TimedPool(ICloneable obj, int expansionThreshold, int expansionIncrement, int shrinktime, int shrinkDecrement)
		{
			this.expansionIncrement = expansionIncrement;
			this.shrinkDecrement = shrinkDecrement;
			this.expansionThreshold = expansionThreshold;
			this.shrinktime = shrinktime;
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
			this.SetupTimer();
		}
		
		public int ExpansionThreshold
		{
			get{return this.expansionThreshold;}
			set{this.expansionThreshold = value;}
		}
		
		public int TimeoutMilliseconds
		{
			get{return this.shrinktime;}
			set{this.shrinktime = value;}
		}		
		
		public int ExpansionIncrement
		{
			get{return this.expansionIncrement;}
			set{this.expansionIncrement = value;}
		}
		
		public int ShrinkDecrement
		{
			get{return this.shrinkDecrement;}
			set{this.shrinkDecrement = value;}
		}		
		
		public int Maximum
		{
			get {return this.max;}
			set {this.max = value;}
		}
		
		public int Minimum
		{
			get {return this.min;}
			set {this.min = value;}
		}		
		
		public ICloneable CheckOut()
		{
			// Grows when at most ExpansionThreshold+1 entries are free, then marks the first free
			// entry taken, or returns null when none is free at Maximum. There is no overflow
			// clone here.
			if(this.GetAvailable()-1 <= this.expansionThreshold)
				Expand(this.expansionIncrement);
			//check out an object
			lock(this.list)
			{
				foreach(PoolObject o in this.list)
				{
					if(o.Available)
					{
						o.Available = false;
						this.inuse ++;
						return o.Object;
					}
				}
			}
			//nothing returned so far
			return null;
		}
		
		public void CheckIn(ICloneable o)
		{
			lock(this.list)
			{
				//search list on valid object
				foreach(PoolObject po in this.list)
				{
					if(po.Object == o) //found it
					{
						//reset its age
						po.Reset();
						po.Available = true;
						this.inuse --;
						break;
					}
				}
			}
		}
		
		private int GetAvailable()
		{
			int counter = 0;
			lock(this.list)
			{
				foreach(PoolObject o in this.list) 
				{
					if(o.Available)counter ++;
				}
			}
			return counter;
		}
		
		private ICloneable Expand(int j)
		{
			ICloneable ic = null;
			for(int i = 0; i < j; i ++)
			{
				lock(this.list)
				{
					if(this.list.Count < this.max || this.max == 0)
					{	
						ic = (ICloneable)this.mother.Clone();
						this.list.Add(new PoolObject(ic));
					}
					else
						break;
				}
			}
			return ic;
		}		
		
		private void SetupTimer()
		{
			TimerState s = new TimerState();
			TimerCallback callback = new TimerCallback(Maintain);
			// Due time 0 runs the first cleanup immediately. The 500 ms period is fixed, whatever
			// TimeoutMilliseconds is.
			this.timer = new Timer(callback, s, 0, 500);
		}
		
		private void Maintain(Object state)
		{
			TimerState ts = (TimerState)state;
			ts.Counter ++;
			CleanUp();
		}
		
		private void CleanUp()
		{
			lock(this.list)
			{
				int counter = 0;
				// Nothing to do when no entry is free or the list is already at Minimum.
				if(this.Available <= 0 || this.list.Count <= min)return;
				for(int i = 0; i < this.list.Count; i ++)
				{
					// The counter is tested before each removal, so with ShrinkDecrement 1 a tick
					// can remove two entries: after one removal, 1>1 is false; after two, 2>1
					// stops the loop.
					if(counter > this.shrinkDecrement || this.list.Count <= min || this.Available == 0)break;
					PoolObject po = (PoolObject) this.list[i];
					if(po.Available)
					{
						// Ticks are 100 ns units, so dividing by 10000 gives milliseconds. With
						// the default 1000, an entry returned 1200 ms ago is removed and one
						// returned 800 ms ago stays.
						if ((DateTime.Now.Ticks - po.Age.Ticks)/10000 > this.shrinktime)
						{this.list.Remove(po); po = null; counter ++;}
					}
				}
			}
		}
		
		private PoolObject GetAvailableObject()
		{
			int index = -1;
			lock(this.list)
			{
				for(int i = 0; i < this.list.Count; i ++)
				{
					PoolObject po = (PoolObject)this.list[i];
					if(po.Available)
					{
						index = i;
						break;
					}
				}
			}
			if(index <= -1) return null;			
			return (PoolObject)this.list[index];
		}
		public int Count {get{return this.list.Count;}}
		
		public int Available {get{return this.GetAvailable();}}		
	}
	
	/// <summary>
	/// State object passed to the timer callback; Maintain counts ticks in Counter.
	/// </summary>
	internal class TimerState
	{
		public Timer tmr;
		public int Counter = 0;
		public TimerState(){}
	}
}
