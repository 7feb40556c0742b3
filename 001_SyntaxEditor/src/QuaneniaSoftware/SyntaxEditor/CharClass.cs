using System;
using System.Collections;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{
	
	/// <summary>
	/// Represents a character class.
	/// </summary>
	public class CharClass : ICollection
	{
		
		#region Constructors
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		public CharClass() : base()
		{

		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="ch">The character for which to create the character class.</param>
		public CharClass(char ch) : this()
		{
			this.Add(ch);
		}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="intervals">The character intervals for which to create the character class.</param>
		public CharClass(CharInterval[] intervals) : this()
		{
			this.AddRange(intervals);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="charClass">The character class to copy.</param>
		public CharClass(CharClass charClass) : this()
		{
			this.AddRange(charClass);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="start">The starting character in the range for which to create the character class.</param>
		/// <param name="end">The ending character in the range for which to create the character class.</param>
		public CharClass(char start, char end) : this()
		{
			this.Add(start, end);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="ch">The character for which to create the character class.</param>
		/// <param name="complement">A value indicating whether to use the character's complement.</param>
		public CharClass(char ch, bool complement) : this(ch)
		{
			if (complement)
				this.GetNegation();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CharClass"/> class.
		/// </summary>
		/// <param name="start">The starting character in the range for which to create the character class.</param>
		/// <param name="end">The ending character in the range for which to create the character class.</param>
		/// <param name="complement">A value indicating whether to use the character's complement.</param>
		public CharClass(char start, char end, bool complement) : this(start, end)
		{
			if (complement)
				this.GetNegation();
		}

		#endregion

		#region Static Properties
		
		/// <summary>
		/// Gets a character class consisting of all characters.
		/// </summary>
		/// <value>A character class consisting of all characters.</value>
		internal static CharClass All
		{
			get { return new CharClass('\x00', '\xFFFF'); }
		}

		/// <summary>
		/// Gets a character class consisting of all alphabetic characters.
		/// </summary>
		/// <value>A character class consisting of all alphabetic characters.</value>
		internal static CharClass Alpha
		{
			get
			{
				CharClass result = new CharClass();
				result.Add('a', 'z');
				result.Add('A', 'Z');
				result.Add('ª');
				result.Add('µ');
				result.Add('º');
				result.Add('À', 'Ö');
				result.Add('Ø', 'ö');
				result.Add('ø', 'ÿ');
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all numeric digit characters.
		/// </summary>
		/// <value>A character class consisting of all numeric digit characters.</value>
		internal static CharClass Digit
		{
			get { return new CharClass('0', '9'); }
		}
		
		/// <summary>
		/// Gets a character class consisting of all hexadecimal digit characters.
		/// </summary>
		/// <value>A character class consisting of all hexadecimal digit characters.</value>
		internal static CharClass HexDigit
		{
			get 
			{
				CharClass result = new CharClass();
				result.Add('0', '9');
				result.Add('a', 'f');
				result.Add('A', 'F');
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all line terminator characters.
		/// </summary>
		/// <value>A character class consisting of all line terminator characters.</value>
		internal static CharClass LineTerminator
		{
			get 
			{
				CharClass result = new CharClass();
				result.Add('\r');
				result.Add('\n');
				result.Add('\u2028', '\u2029'); // Line Separator and Paragraph Separator
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all line terminator and whitespace characters.
		/// </summary>
		/// <value>A character class consisting of all line terminator and whitespace characters.</value>
		internal static CharClass LineTerminatorWhitespace
		{
			get 
			{
				CharClass result = new CharClass();
				result.AddRange(CharClass.LineTerminator);
				result.AddRange(CharClass.Whitespace);
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all non-alpha characters.
		/// </summary>
		/// <value>A character class consisting of all non-alpha characters.</value>
		internal static CharClass NonAlpha
		{
			get 
			{
				CharClass result = CharClass.Alpha;
				result.GetNegation();
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all non-numeric digit characters.
		/// </summary>
		/// <value>A character class consisting of all non-numeric digit characters.</value>
		internal static CharClass NonDigit
		{
			get 
			{
				CharClass result = CharClass.Digit;
				result.GetNegation();
				return result;
			}
		}

		/// <summary>
		/// Gets a character class that contains no characters.
		/// </summary>
		/// <value>A character class that contains no characters.</value>
		internal static CharClass None
		{
			get 
			{
				CharClass result = CharClass.All;
				result.GetNegation();
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all non-hexadecimal digit characters.
		/// </summary>
		/// <value>A character class consisting of all non-hexadecimal digit characters.</value>
		internal static CharClass NonHexDigit
		{
			get 
			{
				CharClass result = CharClass.HexDigit;
				result.GetNegation();
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all non-line terminator characters.
		/// </summary>
		/// <value>A character class consisting of all non-line terminator characters.</value>
		internal static CharClass NonLineTerminator
		{
			get 
			{
				CharClass result = CharClass.LineTerminator;
				result.GetNegation();
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all non-line terminator and whitespace characters.
		/// </summary>
		/// <value>A character class consisting of all non-line terminator and whitespace characters.</value>
		internal static CharClass NonLineTerminatorWhitespace
		{
			get 
			{
				CharClass result = CharClass.LineTerminatorWhitespace;
				result.GetNegation();
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all non-whitespace characters.
		/// </summary>
		/// <value>A character class consisting of all non-whitespace characters.</value>
		internal static CharClass NonWhitespace
		{
			get 
			{
				CharClass result = CharClass.Whitespace;
				result.GetNegation();
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all non-word characters.
		/// </summary>
		/// <value>A character class consisting of all non-word characters.</value>
		internal static CharClass NonWord
		{
			get 
			{
				CharClass result = CharClass.Word;
				result.GetNegation();
				return result;
			}
		}

		/// <summary>
		/// Gets a character class consisting of all whitespace characters.
		/// </summary>
		/// <value>A character class consisting of all whitespace characters.</value>
		internal static CharClass Whitespace
		{
			get 
			{
				CharClass result = new CharClass();
				result.Add('\f'); // Form feed
				result.Add('\t');
				result.Add('\v'); // Vertical tab
				result.Add('\x0085'); // Next Line
				result.Add(' '); // White Space
				result.Add('\xA0'); // No-break Space
				return result;
			}
		}
		
		/// <summary>
		/// Gets a character class consisting of all word characters.
		/// </summary>
		/// <value>A character class consisting of all word characters.</value>
		internal static CharClass Word
		{
			get 
			{
				CharClass result = new CharClass();
				result.AddRange(CharClass.Alpha);
				result.Add('_');
				result.AddRange(CharClass.Digit);
				return result;
			}
		}

		#endregion

		#region Inner List
		
		/// <summary>
		/// Gets a reference to the inner list.
		/// </summary>
		/// <value>The inner list.</value>
		protected ArrayList InnerList
		{
			get
			{
				if (intervals == null)
					intervals = new ArrayList();
				return intervals;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Adds a character to the character class.
		/// </summary>
		/// <param name="ch">The character to add.</param>
		public void Add(char ch)
		{
			this.Add(new CharInterval(ch));
		}
		
		/// <summary>
		/// Adds a character range to the character class.
		/// </summary>
		/// <param name="start">The character at the start of the range to add.</param>
		/// <param name="end">The character at the end of the range to add.</param>
		public void Add(char start, char end)
		{
			this.Add(new CharInterval(start, end));
		}

		/// <summary>
		/// Adds a character interval to the character class.
		/// </summary>
		/// <param name="interval">The <see cref="CharInterval"/> to add.</param>
		public void Add(CharInterval interval)
		{
			CharInterval charInterval;
			int listCount = this.InnerList.Count;

			for (int charIntervalIndex = 0; charIntervalIndex < listCount; charIntervalIndex++)
			{
				charInterval = this.intervals[charIntervalIndex] as CharInterval;
				if (charInterval.End + 1 < interval.Start)  // No overlap: (1) current interval is too low
					continue;
				if (charInterval.Start <= interval.End + 1)  // Overlap area of CurrentInterval & interval exists
				{
					if (interval.Start < charInterval.Start)   // Merging source and destination intervals based upon min start value
						charInterval.Start = interval.Start;
					if (interval.End > charInterval.End)   // Merging source and destination intervals based upon max end value
					{
						charInterval.End = interval.End;  
						while ((charIntervalIndex < (listCount - 1)) && (this[charIntervalIndex + 1].Start <= charInterval.End + 1))
						{
							charInterval.End = (char)Math.Max(charInterval.End, this[charIntervalIndex + 1].End);  
							this.InnerList.RemoveAt(charIntervalIndex + 1);
							listCount--;
						}
					}
					return;  
				}
				else  // No overlap: (2) insert the interval before the current interval
				{
					this.InnerList.Insert(charIntervalIndex, interval);
					return;  
				}
			}
			this.InnerList.Add(interval);
		}
		
		/// <summary>
		/// Adds a range of character intervals to the character class.
		/// </summary>
		/// <param name="intervals">A range of <see cref="CharInterval"/> objects to add.</param>
		public void AddRange(CharInterval[] intervals)
		{
			if (intervals != null)
			{
				foreach (CharInterval interval in intervals)
					this.Add(interval);
			}
		}
		
		/// <summary>
		/// Adds another <see cref="CharClass"/> to the character class.
		/// </summary>
		/// <param name="charClass">A <see cref="CharClass"/> to add.</param>
		public void AddRange(CharClass charClass)
		{
			if (charClass != null)
			{
				foreach (CharInterval interval in charClass)
					this.Add(new CharInterval(interval.Start, interval.End));
			}
		}

		/// <summary>
		/// Gets the number of characters in this character class.
		/// </summary>
		/// <value>The number of characters in this character class.</value>
		public int CharacterCount
		{
			get
			{
				int counter = 0;
				foreach (CharInterval interval in this)
					counter += interval.Count;
				return counter;
			}
		}
		
		/// <summary>
		/// Returns a value indicating if the character class contains the specified character.
		/// </summary>
		/// <param name="ch">The character to search for.</param>
		/// <returns>
		/// <b>true</b> if the character class contains the specified character;
		/// otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(char ch)
		{
			int listCount = this.InnerList.Count - 1;
			if (listCount == -1) 
				return false;
			if (ch < this[0].Start) 
				return false;
			if (ch > this[listCount].End) 
				return false;
			
			int lower = 0;
			int upper = listCount;
			while (lower < upper)
			{
				int index = (upper + lower) / 2;
				if (ch >= this[index].Start)
				{
					if (ch <= this[index].End)
						return true;
					lower = index + 1;
				}
				else
					upper = index - 1;
			}
			if (upper == lower) 
				return this[upper].Contains(ch);

			return false;
		}

		/// <summary>
		/// Returns a value indicating if the character class contains the specified characters.
		/// </summary>
		/// <param name="start">The starting character to search for.</param>
		/// <param name="end">The ending character to search for.</param>
		/// <returns>
		/// <b>true</b> if the character class contains the specified characters;
		/// otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(char start, char end)
		{
			return this.Contains(new CharInterval(start, end));
		}
		
		/// <summary>
		/// Returns a value indicating if the character class contains the specified character interval.
		/// </summary>
		/// <param name="interval">The <see cref="CharInterval"/> to search for.</param>
		/// <returns>
		/// <b>true</b> if the character class contains the specified character interval;
		/// otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(CharInterval interval)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (this[i].Contains(interval))
					return true;
			}
			return false;
		}
		
		/// <summary>
		/// Returns a value indicating if the character class contains the all the characters in the specified character class.
		/// </summary>
		/// <param name="charClass">The <see cref="CharClass"/> to search for.</param>
		/// <returns>
		/// <b>true</b> if the character class contains the all characters in the specified character class;
		/// otherwise, <b>false</b>.
		/// </returns>
		public bool Contains(CharClass charClass)
		{
			foreach (CharInterval interval in charClass)
			{
				if (!this.Contains(interval))
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Copies the elements of the <see cref="CharClass"/> to an Array, starting at a particular Array index.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from <see cref="CharClass"/>.</param>
		/// <param name="arrayIndex">The zero-based index in array at which copying begins.</param>
		public virtual void CopyTo(Array array, int arrayIndex)
		{
			this.InnerList.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// Gets the number of elements contained in the character class.
		/// </summary>
		/// <value>
		/// The number of elements contained in the <see cref="CharClass"/>
		/// </value>
		public virtual int Count
		{
			get { return this.InnerList.Count; }
		}

		/// <summary>
		/// Determines whether the specified object is value equal to this instance.
		/// </summary>
		/// <param name="obj">the object to test.</param>
		/// <returns>
		/// 	<c>true</c> if the specified object is value equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if ((obj == null) || (!(obj is CharClass)))
				return false;

			CharClass left = this;
			CharClass right = (CharClass)obj;
			if (left.Count != right.Count)
				return false;
			for (int i = 0; i < left.Count; i++)
			{
				if (!(left[i].Equals(right[i])))
					return false;
			}
			return true;		
		}

		/// <summary>
		/// Gets the enumerator.
		/// </summary>
		/// <returns>The enumerator.</returns>
		public virtual IEnumerator GetEnumerator()
		{
			return this.InnerList.GetEnumerator();
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="T:System.Object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			int hashCode = 0;
			foreach (CharInterval interval in this.InnerList)
				hashCode = (hashCode * 31) + interval.GetHashCode();
			return hashCode;
		}
		
		/// <summary>
		/// Gets the negation of this character class.
		/// </summary>
		public void GetNegation()
		{
			CharClass inverted = new CharClass();
			CharInterval interval = null;
			int highCodepoint = -1;
			for (int charIntervalIndex = 0; charIntervalIndex < this.InnerList.Count; charIntervalIndex++)
			{
				interval = this[charIntervalIndex];
				
				if (highCodepoint == -1)
				{
					if (interval.Start > 0x00)
					{
						inverted.Add(Convert.ToChar(highCodepoint + 1), Convert.ToChar(interval.Start - 1));
					}
					else
					{
						highCodepoint = interval.End;
						continue;
					}
				}
				else
				{
					inverted.Add(Convert.ToChar(highCodepoint + 1), Convert.ToChar(interval.Start - 1));
				}
				
				highCodepoint = interval.End;

				if (highCodepoint > 0xFFFF - 1)
				{
					interval = null;
					break;
				}
			}
			if ((interval != null) && (interval.End == 0xFFFF))
				interval = null;
			
			if (interval != null)
				inverted.Add(Convert.ToChar(highCodepoint + 1), Convert.ToChar(0xFFFF));

			this.InnerList.Clear();
			this.InnerList.AddRange(inverted);
		}

		/// <summary>
		/// Gets a value indicating whether the character class contains only one character.
		/// </summary>
		/// <value>
		/// 	<c>true</c> if the character class contains only one character; otherwise, <c>false</c>.
		/// </value>
		public bool IsSingleCharacter
		{
			get { return (this.InnerList.Count == 1) && (this[0].Start == this[0].End); }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="CharClass"/> is synchronized (thread-safe).
		/// </summary>
		/// <value>If <b>true</b>, access to the <see cref="CharClass"/> is synchronized (thread-safe); otherwise, <b>false</b>.</value>
		public virtual bool IsSynchronized
		{
			get { return this.InnerList.IsSynchronized; }
		}

		/// <summary>
		/// Removes the specified character from the character class.
		/// </summary>
		/// <param name="ch">The character to remove.</param>
		public void Remove(char ch)
		{
			for (int i = 0; i < this.InnerList.Count; i++)
			{
				if (!this[i].Contains(ch)) 
					continue;
				
				if (this[i].Count == 1)
				{
					this.intervals.RemoveAt(i);
					return;
				}
				if (this[i].Start == ch)
				{
					this[i].Start = (char)(this[i].Start + 1);
					return;
				}
				if (this[i].End == ch)
				{
					this[i].End = (char)(this[i].End - 1);
					return;
				}
				
				// Separate the CharInterval into two
				CharInterval charInterval = new CharInterval((char)(ch + 1), this[i].End);
				this[i].End = (char)(ch - 1);
				this.intervals.Insert(i + 1, charInterval);
				return;
			}
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the collection.
		/// </summary>
		/// <value>An object that can be used to synchronize access to the collection.</value>
		public virtual object SyncRoot
		{
			get { return this.InnerList.SyncRoot; }
		}
		
		/// <summary>
		/// Gets the character interval at the specified index.
		/// </summary>
		/// <value>The <see cref="CharInterval"/> at the specified index.</value>
		public CharInterval this[int index]
		{
			get { return (CharInterval)this.intervals[index]; }
		}

		/// <summary>
		/// Gets a string representation of the character class.
		/// </summary>
		/// <returns>A string representation of the character class.</returns>
		public override string ToString()
		{
			StringBuilder result = new StringBuilder("[");
			foreach (CharInterval interval in this.InnerList)
				result.Append(interval.ToString());
			result.Append("]");
			return result.ToString();
		}

		#endregion

		#region Private Variables
		
		private ArrayList intervals;

		#endregion
	}
}
