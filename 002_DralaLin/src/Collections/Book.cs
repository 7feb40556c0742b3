/*
 * Splits a list of line objects into fixed-size pages and keeps a 1-based page cursor over them.
 * Pages are built anew from the line list on every read of Pages, so the indexer, FirstPage,
 * LastPage and the cursor methods each rebuild all pages and return new Page objects. A line
 * cursor set on a returned page is therefore lost by the next call. The page cursor starts at 0,
 * where CurrentPage yields null, so call NextPage or set PageNumber first.
 */
namespace DralaLin.Collections
{
	using System;
	using System.Collections;
	
	[Serializable]
	public class Book
	{
		int linesperpage;
		int pagenum = 0;
		IList lines = null;
		
		public Book(int linesperpage)
		{
			this.linesperpage = linesperpage;
			lines = new ArrayList();
		}

		public Book(int linesperpage, IList lines)
		{
			this.linesperpage = linesperpage;
			this.lines = lines;
		}		

		public virtual IList Lines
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

		/// <summary>
		/// Fills each page to LinesPerPage before starting the next, numbering pages from 1; for
		/// example, 25 lines at 10 per page give pages of 10, 10 and 5 lines.
		/// </summary>
		public virtual Pages Pages
		{
			get
			{
				Pages pgs = new Pages();

				if(lines == null || lines.Count == 0)
				{
					return pgs;
				}

				int pagenumber = 1;
				Page pg = new Page(pagenumber, linesperpage);

				pgs.Add(pg);

				foreach(object obj in lines)
				{
					if(pg.IsFull())
					{
						pg = new Page(++pagenumber, linesperpage);

						pgs.Add(pg);
					}

					pg.AddLine(obj);
				}

				return pgs;
			}
		}

		public virtual int LineCount
		{
			get
			{
				if(lines == null)
				{
					return 0;
				}

				return lines.Count;
			}
		}

		public virtual int PageCount
		{
			get
			{
				if(lines == null || lines.Count <= 0)
				{
					return 0;
				}

				// Ceiling division: 25 lines at 10 per page give (25 + 9) / 10 = 3.
				return (lines.Count + linesperpage - 1) / linesperpage;
			}
		}

		public virtual int LinesPerPage
		{
			get
			{
				return linesperpage;
			}

			set
			{
				if(value > 0)
				{
					linesperpage = value;
					return;
				}

				throw new ArgumentOutOfRangeException();
			}
		}

		public virtual int PageNumber
		{
			get
			{
				return pagenum;
			}

			set
			{
				if(value > 0 && value <= PageCount)
				{
					pagenum = value;
					return;
				}

				throw new ArgumentOutOfRangeException();
			}
		}
				
		public virtual void AddLine(object o)
		{
			if(lines == null)
			{
				lines = new ArrayList();
			}

			lines.Add(o);
		}

		public int GetPageNumber(int linenumber)
		{
			int pagecounter = 0;

			if(lines != null && lines.Count > 0 && linenumber > 0
				&& linenumber <= lines.Count)
			{
				for(int i=0; i<linenumber; i++)
				{
					if(i%linesperpage == 0)
					{
						++pagecounter;
					}
				}
			}

			return pagecounter;
		}

		/// <summary>
		/// Matches by reference, not by Equals, and returns 0 when the line is not in the list.
		/// </summary>
		public int GetPageNumber(object line)
		{
			int numbercounter = 0;
			int retval = 0;

			foreach(object obj in lines)
			{
				++numbercounter;

				if(obj == line)
				{
					retval = GetPageNumber(numbercounter);
					break;
				}
			}

			return retval;
		}

		public Page CurrentPage()
		{
			return this[pagenum];		
		}

		/// <summary>
		/// The cursor is not bounded by PageCount; past the last page the indexer returns null.
		/// </summary>
		public Page NextPage()
		{
			++pagenum;

			return CurrentPage();
		}

		public Page PreviousPage()
		{
			if(pagenum > 1)
			{
				--pagenum;
			}

			return CurrentPage();
		}

		public Page FirstPage()
		{
			return this[1];
		}

		public Page LastPage()
		{
			return this[PageCount];
		}

		public Page this[int index]
		{
			get
			{
				int indx = 0;

				foreach(Page pg in Pages)
				{
					if(++indx == index)
					{
						return pg;
					}
				}

				return null;
			}
		}

		public bool HasMorePages()
		{
			return pagenum < PageCount;
		}		
	}
}
