/*
 * Tallies how often each distinct string is added, keeping one StringCount per text with its
 * running count.
 */
using System;

namespace DralaLin.Utilities
{
	public class StringCount
	{
		private string str = null;
		/// <summary>
		/// A new entry starts at one, because it is made on the text's first occurrence.
		/// </summary>
		private int count = 1;
		
		public StringCount(string str)
		{
			this.str = str;
		}
		
		public StringCount(string str, int count)
		{
			if(str == null)
				throw new ArgumentException("Text cannot be null.");
			if(count < 0)
				throw new ArgumentException("Count must be 0 or larger.");
			this.str = str;
			this.count = count;
		}

		public string Text
		{
			get{return this.str;}			
		}
		
		public int Count
		{
			get{return this.count;}
			set{
				if(value < 0)
					throw new ArgumentException("Count must be 0 or larger.");			
				this.count = value;
			}
		}
		
		/// <summary>
		/// Both operators change the same instance through Count, so decrementing below zero throws
		/// ArgumentException.
		/// </summary>
		public static StringCount operator ++(StringCount sc)
		{
			sc.Count += 1;
			return sc;
		}
		
		public static StringCount operator --(StringCount sc)
		{
			sc.Count -= 1;
			return sc;
		}
		
		public static implicit operator string(StringCount sc)
		{return sc.Text;}
		
		public static implicit operator int(StringCount sc)
		{return sc.Count;}		
		
		public override string ToString()
		{
			return this.Text;
		}
	}

	public class StringCounter
	{
		private StringCounts strings;
		
		public StringCounter()
		{
			this.strings = new StringCounts();
		}
		
		public int Count
		{
			get{return this.strings.Count;}
		}
		
		public string[] GetStrings()
		{
			string[] strs = new string[this.strings.Count];
			int counter = 0;
			foreach(StringCount sc in this.strings)
			{
				strs[counter] = sc.Text;	
				counter ++;
			}
			return strs;
		}
		
		/// <summary>
		/// Linear search with ordinal, case-sensitive Equals. A text already present gets its count
		/// raised; otherwise a new entry with count one is added.
		/// </summary>
		public void AddString(string s)
		{
			bool found = false;
			foreach(StringCount sc in this.strings)
			{
				if(sc.Text.Equals(s))
				{
					sc.Count ++;
					found = true;
				}
			}
			if(!found)
				this.strings.Add(new StringCount(s));
		}
		
		public bool Contains(string s)
		{
			foreach(StringCount sc in this.strings)
				if(sc.Text.Equals(s))
					return true;
			return false;
		}
		
		/// <summary>
		/// Reads the matching entry's count through the implicit int conversion, or returns 0 when
		/// the text was never added.
		/// </summary>
		public int GetCount(string s)
		{
			int cnt = 0;
			foreach(StringCount sc in this.strings)
			{
				if(sc.Text.Equals(s))
					cnt = (int)sc;
			}
			return cnt;
		}
		
		/// <summary>
		/// Returns the internal collection itself, so changes made through it show up in this
		/// counter.
		/// </summary>
		public StringCounts GetCounters()
		{
			return this.strings;
		}
	}
}
