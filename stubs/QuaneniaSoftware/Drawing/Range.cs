// Stand-in for the maker's framework type QuaneniaSoftware.Drawing.Range, not in the tree; written from its callers in 001.
namespace QuaneniaSoftware.Drawing
{
	/// <summary>
	/// A mutable range of integers from <see cref="Min"/> (included) to <see cref="Max"/> (excluded), compared by value.
	/// </summary>
	public class Range
	{
		private int min;
		private int max;

		public Range()
		{
		}

		public Range(int min, int max)
		{
			this.min = min;
			this.max = max;
		}

		/// <summary>
		/// Gets a new empty range.
		/// </summary>
		public static Range Empty
		{
			get { return new Range(); }
		}

		public int Min
		{
			get { return this.min; }
			set { this.min = value; }
		}

		public int Max
		{
			get { return this.max; }
			set { this.max = value; }
		}

		public int Length
		{
			get { return this.max - this.min; }
		}

		public bool IsEmpty
		{
			get { return this.max == this.min; }
		}

		public bool Contains(int value)
		{
			return value >= this.min && value < this.max;
		}

		public override bool Equals(object obj)
		{
			Range range = obj as Range;
			return range != null && range.min == this.min && range.max == this.max;
		}

		public override int GetHashCode()
		{
			return this.min ^ (this.max << 16);
		}

		public override string ToString()
		{
			return "[" + this.min + ", " + this.max + ")";
		}

		public static bool operator ==(Range left, Range right)
		{
			return object.ReferenceEquals(left, null) ? object.ReferenceEquals(right, null) : left.Equals(right);
		}

		public static bool operator !=(Range left, Range right)
		{
			return !(left == right);
		}
	}
}
