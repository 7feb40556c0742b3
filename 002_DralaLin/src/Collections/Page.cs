/*
 * Holds the lines of one page, up to a capacity given as length, with a 1-based line cursor that
 * starts at 0. Lines are found by walking the list, and any position outside 1 to the line count
 * yields null. Book adds lines through AddLine and uses IsFull to decide when a new page is
 * needed.
 */
namespace DralaLin.Collections
{
	using System;
	using System.Collections;
	
	[Serializable]
	public class Page
	{
		IList lines;
		int pagenum, length, linenum = 0;
		
		public Page(int pagenum, int length)
		{
			this.pagenum = pagenum;
			this.length = length;
			lines = new ArrayList(length);
		}

		public Page(int pagenum, int length, IList lines)
		{
			// Rejects a null list and any list that can grow, with ArgumentException.
			if(lines == null || !lines.IsFixedSize)
			{
				throw new ArgumentException
					("Variable length array not accepted.");
			}

			this.pagenum = pagenum;
			this.length = length;			
			this.lines = lines;
		}
		
		public Page(int pagenum, int length, object line)
		{
			this.pagenum = pagenum;
			this.length = length;
			lines = new ArrayList(length);
			lines.Add(line);
		}

		public IList Lines
		{
			get
			{
				return lines;
			}

			set
			{
				lines = value;
			}
		}

		public int PageNumber
		{
			get
			{
				return pagenum;
			}

			set
			{
				pagenum = value;
			}
		}

		public int LineNumber
		{
			get
			{
				return linenum;
			}

			set
			{
				if(value > 0 && value <= length)
				{
					linenum = value;
					return;
				}

				throw new ArgumentOutOfRangeException();
			}
		}

		internal void AddLine(object o)
		{
			lines.Add(o);
		}

		/// <summary>
		/// Book starts a new page once Count reaches the capacity.
		/// </summary>
		public bool IsFull()
		{
			return length == lines.Count;
		}

		public object CurrentLine()
		{
			return this[linenum];
		}

		public object NextLine()
		{
			// The cursor can move to length + 1, and there the indexer returns null.
			if(linenum <= length)
			{
				++linenum;
			}
			else
			{
				return null;
			}

			return CurrentLine();
		}

		public object PreviousLine()
		{
			if(linenum > 1)
			{
				--linenum;
			}
			else
			{
				return null;
			}

			return CurrentLine();
		}

		public object FirstLine()
		{
			return this[1];
		}

		public object LastLine()
		{
			return this[lines.Count];
		}

		public object this[int index]
		{
			get
			{
				int indx = 0;

				foreach(object obj in lines)
				{
					if(++indx == index)
					{
						return obj;
					}
				}

				return null;
			}
		}

		public bool HasMoreLines()
		{
			return linenum < lines.Count;
		}
	}
}
