using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a Indicator that highlights a specific range of characters in a Document.
	/// </summary>
	public abstract class SpanIndicator : Indicator
	{
		Document document;
		int length = -1;
		int offset = -1;

		/// <summary>
		/// Initializes a new instance of the Indicator class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		/// <param name="displayPriority">The priority of the indicator compared to others in the same document.</param>
		/// <param name="hasGlyph">Whether the indicator has a glyph.</param>
		/// <param name="indicatorMarks">The IndicatorMarks enumeration specifying what type of mark(s) the parse indicator has.</param>
		protected SpanIndicator(string name, int displayPriority, bool hasGlyph, IndicatorMarks indicatorMarks): base(name, displayPriority, hasGlyph, indicatorMarks)
		{
		}
		
		/// <summary>
		/// Binds the indicator to a range in the document.
		/// </summary>
		/// <param name="document">The document to bind the indicator to.</param>
		/// <param name="offset">The offset at which to create the indicator.</param>
		/// <param name="length">The length of the indicator.</param>
		internal void Bind(Document document, int offset, int length)
		{
			if(this.IsBound)
				throw new System.ApplicationException(ResourceStrings.IndicatorAlreadyAdded + ":" + this.Name);
			
			this.document = document;
			this.offset = offset;
			this.length = length;
			
			int startLine = document.Lines.IndexOf(offset);
			int rangeLength = (length > 0 ? 1 : 0);
			int endLine = document.Lines.IndexOf(offset + length - rangeLength);
			for(int i = startLine; i <= endLine; i++)
				document.Lines[i].Indicators.InsertSorted(this);
				
			IndicatorEventArgs args = new IndicatorEventArgs(this);
			this.OnAdded(args);
			document.RaiseIndicatorAdded(args);
		}

		/// <summary>
		/// Checks if the indicator contains the given offset, excluding its boundaries.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether or not the given offset is strictly inside this indicator.</returns>
		internal bool Contains(int offset)
		{
			if(offset <= this.offset)
				return false;
			if(offset >= this.offset + this.length)
				return false;
			return true;
		}
		
		/// <summary>
		/// Gets the range of the indicator.
		/// </summary>
		/// <returns>The range of the indicator.</returns>
		internal QuaneniaSoftware.Drawing.Range GetRange()
		{
			return new QuaneniaSoftware.Drawing.Range(this.offset, this.offset + this.length);
		}
		
		/// <summary>
		/// Gets a value indicating whether the indicator is bound.
		/// </summary>
		internal bool IsBound{get{return(this.offset != -1);}}
		
		/// <summary>
		/// Checks if the indicator occurs in a specified document line.
		/// </summary>
		/// <param name="line">The line to check.</param>
		/// <returns>True if the indicator occurs in the given line.</returns>
		internal bool ContainsLine(DocumentLine line)
		{
			return(line.Contains(offset));
		}
		
		/// <summary>
		/// Resizes the indicator.
		/// </summary>
		internal void Resize(int offset, int length)
		{
			bool doRaiseEvent = (this.length != length);
			this.offset = offset;
			this.length = length;
			
			int startLine = document.Lines.IndexOf(offset);
			int rangeLength = (length > 0 ? 1 : 0);
			int endLine = document.Lines.IndexOf(offset + length - rangeLength);
			for(int i = startLine; i <= endLine; i++)
				document.Lines[i].Indicators.InsertSorted(this);

			if(doRaiseEvent) {
				IndicatorEventArgs args = new IndicatorEventArgs(this);
				this.OnResized(args);
				document.RaiseIndicatorResized(args);
			}
		}
		
		/// <summary>
		/// Removes the indicator from the document lines it spans.
		/// </summary>
		internal void RemoveFromLines()
		{
			if(!this.IsBound)
				throw new System.ApplicationException(ResourceStrings.IndicatorNotAdded + ":" + this.Name);

			int startLine = document.Lines.IndexOf(offset);
			int rangeLength = (length > 0 ? 1 : 0);
			int endLine = document.Lines.IndexOf(offset + length - rangeLength);
			for(int i = startLine; i <= endLine; i++)
				document.Lines[i].Indicators.RemoveAndRefreshFlags(this);
		}
		
		/// <summary>
		/// Unbinds the parse indicator from the range.
		/// </summary>
		internal void Unbind()
		{
			
			if(!this.IsBound)
				throw new System.ApplicationException(ResourceStrings.IndicatorNotAdded + ":" + this.Name);
			
			IndicatorEventArgs args = new IndicatorEventArgs(this);
			this.OnRemoved(args);
			document.RaiseIndicatorRemoved(args);

			int startLine = document.Lines.IndexOf(offset);
			int rangeLength = (length > 0 ? 1 : 0);
			int endLine = document.Lines.IndexOf(offset + length - rangeLength);
			for(int i = startLine; i <= endLine; i++)
				document.Lines[i].Indicators.RemoveAndRefreshFlags(this);
		
			document = null;
			offset = -1;
			length = -1;
		}
		
		/// <summary>
		/// Returns a value indicating whether the indicator may have a zero length.
		/// </summary>
		protected internal virtual bool AllowZeroLength{get{return this.ExpandOnBoundaries;}}
		
		/// <summary>
		/// Gets the document to which the indicator is bound.
		/// </summary>
		public Document Document{get{return document;}}
		
		/// <summary>
		/// Draws a glyph for the indicator.
		/// </summary>
		/// <param name="g">The graphics context to draw on.</param>
		/// <param name="bounds">The bounding rectangle for the glyph.</param>
		protected internal override void DrawGlyph(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
		{
		}

		/// <summary>
		/// Returns a value indicating if the indicator should expand its range when its boundaries are changed.
		/// </summary>
		protected internal virtual bool ExpandOnBoundaries{get{return false;}}
		
		/// <summary>
		/// Gets an indicator-specific HighlightingStyle instance.
		/// </summary>
		/// <returns>A HighlightingStyle instance.</returns>
		protected internal override HighlightingStyle GetHighlightingStyle()
		{
			return null;
		}
		
		/// <summary>
		/// Gets the length of the indicator.
		/// </summary>
		public int Length{get{return length;}}

		/// <summary>
		/// Gets the absolute offset in the Document where the indicator starts.
		/// </summary>
		public int Offset{get{return offset;}}

		/// <summary>
		/// Returns a human-readable string.
		/// </summary>
		/// <returns>A human-readable string.</returns>
		public override string ToString()
		{
			return @"Indicator:{" + string.Format(@"Name=""{0}"", Offset=""{1}"", Length=""{2}""", this.Name, this.offset, this.length) + @"}";
		}
	}

}
