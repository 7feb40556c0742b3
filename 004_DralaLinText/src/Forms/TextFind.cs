/*
 * Holds a string with three integers, set only through a constructor, since every property is
 * read-only.
 */
using System;

namespace DralaLin.Text.Forms {
	/// <summary>
	/// Summary description for TextFind.
	/// </summary>
	public class TextFind {
		private string     text;
		private int  start;
		private int  length;
		private int  ndx;

		/// <summary>
		/// Leaves the text null and start, length and index at zero. The four-argument constructor
		/// chains to it first.
		/// </summary>
		public TextFind() {}

		public TextFind(string text, int start, int length, int ndx) : this() {
			this.text       = text;
			this.start    = start;
			this.length  = length;
			this.ndx     = ndx;
		}

		public string  Text {
			get { return this.text; }
		}

		public int Start {
			get { return this.start; }
		}

		public int Length {
			get { return this.length; }
		}

		public int Index {
			get { return this.ndx; }
		}
	}
}
