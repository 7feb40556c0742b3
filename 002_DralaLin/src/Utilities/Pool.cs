/*
 * Keeps a list of clones of one prototype and lends them out. CheckOut marks a free entry as
 * taken, and CheckIn finds the same reference and frees it again. The list grows by
 * ExpansionIncrement when few entries are free and shrinks by ShrinkDecrement when many are,
 * staying within Minimum and Maximum. Every access to the list locks on the list itself.
 */
using System;
using System.Collections;

namespace DralaLin.Utilities
{
	public class Pool
	{	
		/// <summary>
		/// Cloned at construction, so later changes to the caller's object don't reach the pool;
		/// every pooled item is a clone of this prototype.
		/// </summary>
		private ICloneable mother;
		private ArrayList list = new ArrayList();
		private int expansionThreshold = 2;
		private int shrinkThreshold = 5;
		private int expansionIncrement = 1;
		private int shrinkDecrement = 1;
		/// <summary>
		/// Zero means Expand puts no upper limit on the list size.
		/// </summary>
		private int max = 0;
		private int min = 1;
		private int inuse = 0;
		/// <summary>
		/// When true, CheckOut hands out an extra clone once no free entry is found; that clone is
		/// never added to the list.
		/// </summary>
		private bool overflow = false;
		
		public Pool(ICloneable obj)
		{
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
		}
		
		public Pool(ICloneable obj, int expansionThreshold, int shrinkThreshold)
		{
			this.expansionThreshold = expansionThreshold;
			this.shrinkThreshold = shrinkThreshold;
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
		}		
		public Pool(ICloneable obj, int expansionThreshold, int expansionIncrement, int shrinkThreshold, int shrinkDecrement)
		{
			this.expansionIncrement = expansionIncrement;
			this.shrinkDecrement = shrinkDecrement;
			this.expansionThreshold = expansionThreshold;
			this.shrinkThreshold = shrinkThreshold;
			this.mother = (ICloneable)obj.Clone();
			Expand(this.expansionIncrement);
		}
		
		public Pool(ICloneable obj, int expansionThreshold, int expansionIncrement, int shrinkThreshold, int shrinkDecrement, bool overflow): this(obj, expansionThreshold, expansionIncrement, shrinkThreshold, shrinkDecrement)
		{
			this.overflow = overflow;
		}
		
		public int ExpansionThreshold
		{
			get{return this.expansionThreshold;}
			set{this.expansionThreshold = value;}
		}
		
		public int ShrinkThreshold
		{
			get{return this.shrinkThreshold;}
			set{this.shrinkThreshold = value;}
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
			// With the default threshold of 2, three free entries give 3-1=2, which is not above
			// 2, so the pool grows first; either way the first free entry is then marked taken.
			// At Maximum, Expand adds nothing, and with no free entry left this returns null or,
			// with overflow, a clone outside the list.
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
			if(this.overflow)return (ICloneable)this.mother.Clone();
			return null;
		}
		
		public void CheckIn(ICloneable o)
		{
			lock(this.list)
			{
				//search list on valid object
				foreach(PoolObject po in this.list)
				{
					// Matching is by reference, so an overflow clone or any foreign object matches
					// nothing and leaves the counts unchanged.
					if(po.Object == o) //found it
					{
						po.Available = true;
						this.inuse --;
						break;
					}
				}
			}
			// Trims when more than ShrinkThreshold entries are free (default 5) or the list is at
			// Maximum.
			if (this.GetAvailable() > this.shrinkThreshold || this.Count == this.max) Shrink(shrinkDecrement);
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
		
		/// <summary>
		/// Adds up to j clones and stops early at Maximum. Returns the last clone added, or null
		/// when none was.
		/// </summary>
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
		
		/// <summary>
		/// Removes free entries one at a time until j are gone, none are free, or the list reaches
		/// Minimum. Available and GetAvailableObject take the same lock again, which the same
		/// thread may do.
		/// </summary>
		private void Shrink(int j)
		{
			int counter = 0;
			lock(this.list)
			{
				while(counter < j && this.Available > 0)
				{
					if(this.list.Count > this.min)
					{
						this.list.Remove(this.GetAvailableObject());
						counter ++;
					}
					else
						break;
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
	/// Holds one pooled clone, whether it is free, and the time it was created or last reset.
	/// </summary>
	internal class PoolObject
	{
		private ICloneable obj;
		private bool avb = true;
		private DateTime age = DateTime.Now;
		
		~PoolObject()
		{this.obj = null;}
		
		public PoolObject(ICloneable o)
		{this.obj = o;}
		
		public PoolObject(ICloneable o, bool available)
		{this.obj = o; this.avb = available;}		
		
		public ICloneable Object
		{
			get{return this.obj;}
			set
			{
				if(value==null)throw new ArgumentException("Pooling object cannot be null.");
				this.obj = value;
			}
		}
		
		public DateTime Age
		{get{return this.age;}}
		
		public void Reset()
		{this.age = DateTime.Now;}		
		
		public bool Available
		{
			get{return this.avb;}
			set{this.avb = value;}
		}
	}
}
