namespace QuaneniaSoftware.SyntaxEditor
{

    using System;
    using System.Collections;

    public class DisplayLine
	{
		private float[] charWidths;
		private int docLineNumber;
		private bool hasContentDividerAfter;
		private bool hasContentDividerBefore;
		private FoldRegionList segments;
		private OutliningState outliningState = OutliningState.None;

		/// <summary>
		/// Initializes a new instance of the <see cref="DisplayLine"/> class.
		/// </summary>
		/// <param name="docLineNumber">The document line number.</param>
		/// <param name="segmentCount">The segment count.</param>
		internal DisplayLine(int docLineNumber, int segmentCount)
		{
			this.docLineNumber = docLineNumber;
			this.segments = new FoldRegionList(segmentCount);
		}

        /// <summary>
		/// Gets the char widths for rendering.
		/// </summary>
		internal float[] CharWidths
		{
			get => this.charWidths;
		}
        
		/// <summary>
		/// Gets the document line number.
		/// </summary>
		internal int DocumentLineIndex
		{
			get => this.docLineNumber;
	        set => this.docLineNumber = value;
        }

		/// <summary>
		/// Gets whether the document line's content has a divider immediately after it.
		/// </summary>
		internal bool HasContentDividerAfter
		{
			get => this.hasContentDividerAfter;
	        set => this.hasContentDividerAfter = value;
        }

		/// <summary>
		/// Gets whether the document line's content has a divider immediately before it.
		/// </summary>
		internal bool HasContentDividerBefore
		{
			get => this.hasContentDividerBefore;
	        set => this.hasContentDividerBefore = value;
        }

		/// <summary>
		/// Gets the outlining state.
		/// </summary>
		internal OutliningState OutliningState
		{
			get => this.outliningState;
	        set => this.outliningState = value;
        }

        /// <summary>
		/// Gets the collection of segments representing the wrapped lines.
		/// </summary>
		internal FoldRegionList Segments
		{
			get => this.segments;
		}

        /// <summary>
		/// Calculates how wide each character is.
		/// </summary>
		internal void SetCharWidths(ArrayList charWidths)
		{
			this.charWidths = new float[charWidths.Count];
			charWidths.CopyTo(this.charWidths);
		}

		/// <summary>
		/// Gets the offset after the last character of the line.
		/// </summary>
		/// <value>An <see cref="Int32"/> that represents the offset after the last character of the line.</value>
		public int EndOffset
		{
			get
			{
				int endOffset = this.StartOffset + this.Length;
				if (endOffset == this.StartOffset)
					return endOffset;
				else
					return endOffset - 1;
			}
		}

		/// <summary>
		/// Gets whether the line contains a hard line break.
		/// </summary>
		/// <value><b>true</b> if the line contains a hard line break; otherwise, <b>false</b>.</value>
		/// <remarks>
		/// <p>A hard line break at the end of the document is represented by a 0-length line with a hard line break.</p>
		/// </remarks>
		public bool HasHardLineBreak 
		{
			get
			{
				return this.segments[this.segments.Count - 1].IsCollapsed;
			}
		}

		/// <summary>
		/// Gets whether the specified offset represents the offset of the last character in the display line.
		/// </summary>
		/// <param name="offset">The relative offset to test.</param>
		/// <returns><b>true</b> if the offset represents the end of the display line; <b>false</b> otherwise.</returns>
		public bool IsEndOfLine(int offset) 
		{
			return offset == this.EndOffset;
		}

		/// <summary>
		/// Gets whether the specified offset represents the offset of the first character in the display line.
		/// </summary>
		/// <param name="offset">The relative offset to test.</param>
		/// <returns><b>true</b> if the offset represents the start of the display line; <b>false</b> otherwise.</returns>
		public bool IsStartOfLine(int offset) 
		{
			return offset == this.StartOffset;
		}

		/// <summary>
		/// Gets the total length of all segments on the line.
		/// </summary>
		/// <value>An <see cref="Int32"/> that specifies the total length of all segments on the line.</value>
		public int Length
		{
			get
			{
				int result = 0;
				foreach (FoldRegion segment in this.segments)
					result += segment.Level;
				return result;
			}
		}

		/// <summary>
		/// Gets the offset at the first character of the line.
		/// </summary>
		/// <value>An <see cref="Int32"/> that represents the offset at the first character of the line.</value>
		public int StartOffset
		{
			get
			{
				return this.segments[0].StartLine;
			}
		}
	}
}
