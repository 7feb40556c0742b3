using System.Drawing;

using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an indicator for a range of text in a Document.
	/// </summary>
	public abstract class Indicator : DisposableObject
	{
		#region Private Members
		int priority;
		bool hasGlyph;
		IndicatorMarks marks;
		string name;
		object tag;
		#endregion
		
		#region Protected
		
		/// <summary>
		/// Draws a glyph for the indicator.
		/// </summary>
		/// <param name="g">The graphics context to draw on.</param>
		/// <param name="bounds">The bounding rectangle for the glyph.</param>
		protected internal abstract void DrawGlyph(System.Drawing.Graphics g, System.Drawing.Rectangle bounds);
		
		/// <summary>
		/// Draws the marks for the indicator.
		/// </summary>
		/// <param name="g">The graphics context to draw on.</param>
		/// <param name="bounds">The bounding rectangle for the marks.</param>
		protected internal abstract void DrawMarks(System.Drawing.Graphics g, System.Drawing.Rectangle bounds);
		
		/// <summary>
		/// Gets an indicator-specific HighlightingStyle instance.
		/// </summary>
		/// <returns>A HighlightingStyle instance.</returns>
		protected internal abstract HighlightingStyle GetHighlightingStyle();
		#endregion

		private bool canNavigateTo = true;
		
		/// <summary>
		/// Initializes a new instance of the Indicator class.
		/// </summary>
		/// <param name="name">The name of the indicator.</param>
		/// <param name="displayPriority">The priority of the indicator compared to others in the same document.</param>
		/// <param name="hasGlyph">Whether the indicator has a glyph.</param>
		/// <param name="indicatorMarks">The IndicatorMarks enumeration specifying what type of mark(s) the parse indicator has.</param>
		protected Indicator(string name, int displayPriority, bool hasGlyph, IndicatorMarks indicatorMarks): base()
		{
			this.name = name;
			priority = displayPriority;
			this.hasGlyph = hasGlyph;
			marks = indicatorMarks;
		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the user can navigate to the indicator using the UI.
		/// </summary>
		public bool CanNavigateTo {get { return canNavigateTo; } set { canNavigateTo = value; }}
		
		/// <summary>
		/// Returns the priority value used for determining the visual style of the indicator.
		/// </summary>
		public int DisplayPriority{get{return priority;}}

		/// <summary>
		/// Gets whether the indicator has adornments.
		/// </summary>
		public bool HasAdornments{get{return (marks & IndicatorMarks.Adornments) == IndicatorMarks.Adornments;}}
		
		/// <summary>
		/// Gets whether the indicator has a glyph marker.
		/// </summary>
		public bool HasGlyph {get{return hasGlyph;}}

		/// <summary>
		/// Gets whether the indicator has style assignments.
		/// </summary>
		public bool HasStyleAssignment{get{return (marks & IndicatorMarks.StyleAssignment) == IndicatorMarks.StyleAssignment;}}
		
		/// <summary>
		/// Gets marks made by the indicators.
		/// </summary>
		public IndicatorMarks IndicatorMarks{get{return marks;}}
		
		/// <summary>
		/// Gets the name of the parse indicator.
		/// </summary>
		public string Name{get{return name;}}
		
		#region OnAdded
		
		/// <summary>
		/// Called when the indicator is added.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected virtual void OnAdded(IndicatorEventArgs e)
		{
		}
		#endregion
		
		#region OnRemoved
		
		/// <summary>
		/// Called when the indicator is removed.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected virtual void OnRemoved(IndicatorEventArgs e)
		{
		}
		#endregion
		
		#region OnResized
		
		/// <summary>
		/// Called when the indicator is resized.
		/// </summary>
		/// <param name="e">An IndicatorEventArgs that contains the event data.</param>
		protected virtual void OnResized(IndicatorEventArgs e)
		{
		}
		#endregion
		
		/// <summary>
		/// Gets or sets an arbitrary object value that can be used to store custom information about the Indicator.
		/// </summary>
		public object Tag{get{return tag;}set{tag = value;}}

		/// <summary>
		/// Returns a human-readable string.
		/// </summary>
		/// <returns>A human-readable string.</returns>
		public override string ToString()
		{
			return @"Indicator:{" + string.Format(@"Name=""{0}""", name) + @"}";
		}
	}

}
