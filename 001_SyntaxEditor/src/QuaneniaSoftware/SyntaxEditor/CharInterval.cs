using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	
	/// <summary>
	/// Represents an interval of characters.
	/// </summary>
	public class CharInterval
	{
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CharInterval"/> class.
		/// </summary>
		/// <param name="ch">The character represented by the interval.</param>
		public CharInterval(char ch) : this(ch, ch)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharInterval"/> class.
		/// </summary>
		/// <param name="start">The first character in the interval.</param>
		/// <param name="end">The last character in the interval.</param>
		public CharInterval(char start, char end)
		{
			this.start = start;
			this.end = end;
		}
		
		#endregion

		#region Internal Methods
		
		internal CharInterval[] Exclude(CharInterval interval)
		{
			if (interval.Contains(this))
				return null;

			if (this.start < interval.Start)
			{
				if (interval.End < this.end)
					return new CharInterval[] { new CharInterval(this.start, (char)(interval.Start - 1)), interval, new CharInterval((char)(interval.End + 1), this.end) };
				else
					return new CharInterval[] { new CharInterval(this.start, (char)(interval.Start - 1)), new CharInterval(interval.Start, this.end) };
			}
			
			return new CharInterval[] { new CharInterval(this.start, interval.End), new CharInterval((char)(interval.End + 1), this.end) };
		}

		#endregion
		
		#region Public Methods

		/// <summary>
		/// Returns a value indicating if the character interval contains the specified character.
		/// </summary>
		/// <param name="ch">The character to check.</param>
		/// <returns><b>true</b> if this interval contains the specified character; otherwise, <b>false</b>.</returns>
		public bool Contains(char ch)
		{
			return (this.start <= ch) && (ch <= this.end);
		}

		/// <summary>
		/// Returns a value indicating if the character interval contains the specified interval.
		/// </summary>
		/// <param name="interval">The interval to check.</param>
		/// <returns><b>true</b> if this interval contains the specified interval; otherwise, <b>false</b>.</returns>
		public bool Contains(CharInterval interval)
		{
			return (this.start <= interval.start) && (interval.end <= this.end);
		}
		
		#endregion
		#region Public Properties

		/// <summary>
		/// Gets the number of characters in the interval.
		/// </summary>
		/// <value>The number of characters in the interval.</value>
		public int Count
		{
			get { return this.end - this.start + 1; }
		}

		/// <summary>
		/// Gets or sets the ending character of the interval.
		/// </summary>
		/// <value>The ending character of the interval.</value>
		public char End
		{
			get { return this.end; }
			set { this.end = value; }
		}

		/// <summary>
		/// Determines whether the specified object is value equal to this instance.
		/// </summary>
		/// <param name="obj">The the object to test.</param>
		/// <returns>
		/// <b>true</b> if the specified object is value equal to this instance; otherwise, <b>false</b>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;

			if (!(obj is CharInterval))
				return false;

			CharInterval left = this;
			CharInterval right = (CharInterval)obj;
			if (left.start != right.start)
				return false;
			return left.end == right.end;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return this.end + (this.start << 8);
		}
		
		/// <summary>
		/// Returns a value indicating if the character interval intersects with another interval.
		/// </summary>
		/// <param name="interval">The interval to check.</param>
		/// <returns>
		/// <b>true</b> if this interval and the other interval intersect; otherwise, <b>false</b>.
		/// </returns>
		public bool IntersectsWith(CharInterval interval)
		{
			return (this.End >= interval.Start) && (interval.End >= this.Start);
		}
		
		/// <summary>
		/// Returns the intersection of the character interval with another interval.
		/// </summary>
		/// <param name="interval">The interval for which to find the intersection.</param>
		/// <returns>
		/// The common interval between the current interval and the specified interval or <b>null</b>
		/// if the current interval does not intersect the specified interval.
		/// </returns>
		public CharInterval GetIntersection(CharInterval interval)
		{
			if (this.End < interval.Start)
				return null;
			if (interval.End < this.Start)
				return null;
			return new CharInterval((char)Math.Max(this.Start, interval.Start), (char)Math.Min(this.End, interval.End));
		}

		/// <summary>
		/// Gets or sets the starting character of the interval.
		/// </summary>
		/// <value>The starting character of the interval.</value>
		public char Start
		{
			get { return this.start; }
			set { this.start = value; }
		}
		
		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
		public override string ToString()
		{
			string result;
			if (this.start == this.end)
			{
				if (RegexParser.IsMetaCharacter(this.start) || (this.start == '-'))
					return string.Format(@"'{0}'", this.start);
				if ((this.start < 0x15) || (this.start > '~'))
					return string.Format(@"'\u{0:X4}'", (int)this.start);
				return this.start.ToString();
			}

			if (RegexParser.IsMetaCharacter(this.start) || (this.start == '-'))
				result = string.Format(@"'{0}'", this.start);
			else if ((this.start < 0x15) || (this.start > '~'))
				result = string.Format(@"'\u{0:X4}'", (int)this.start);
			else
				result = this.start.ToString();

			result += @"-";
			if (RegexParser.IsMetaCharacter(this.end) || (this.end == '-'))
				result += string.Format(@"'{0}'", this.end);
			else if ((this.end < 0x15) || (this.end > '~'))
				result += string.Format(@"'\u{0:X4}'", (int)this.end);
			else
				result += this.end.ToString();
			return result;
		}

		#endregion

		#region Private Variables
		
		private char start;
		private char end;
		
		#endregion
	}
}
