namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an editable field of code within a code snippet.
	/// </summary>
	public class CodeSnippetIndicator : SpanIndicator
	{
		string declarationID;
		bool _forceExpandOnBoundaries;
		bool _isActive;
		bool _isDependent;
		
		/// <summary>
		/// Initializes a new instance of the CodeSnippetIndicator class.
		/// </summary>
		/// <param name="declarationID">The declaration ID.</param>
		internal CodeSnippetIndicator(string declarationID) : base(CodeSnippetIndicator.DefaultName, 5, false, IndicatorMarks.Adornments)
		{
			this.declarationID = declarationID;
		}
		
		/// <summary>
		/// Returns a value indicating whether the indicator may have a zero length.
		/// </summary>
		protected internal override bool AllowZeroLength{get{return true;}}

		/// <summary>
		/// Returns a value indicating if the indicator is forced always to expand on boundary changes.
		/// </summary>
		internal bool ForceExpandOnBoundaries{get{return _forceExpandOnBoundaries;}set{_forceExpandOnBoundaries = value;}}
		
		/// <summary>
		/// Gets the ID of the declaration.
		/// </summary>
		public string DeclarationID{get{return declarationID;}}
		
		/// <summary>
		/// Gets the default name of a code snippet indicator.
		/// </summary>
		public static string DefaultName{get{return "CodeSnippetField";}}

		/// <summary>
		/// Draws the indicator marks for this indicator.
		/// </summary>
		protected internal override void DrawMarks(System.Drawing.Graphics g, System.Drawing.Rectangle bounds)
		{
			if(!_isActive)
				return;
			
			System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Color.Black);
			if(_isDependent)
				pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
			g.DrawRectangle(pen, bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height - 1);
			pen.Dispose();
		}

		/// <summary>
		/// Returns a value indicating if the indicator should expand its range when its boundaries are changed.
		/// </summary>
		protected internal override bool ExpandOnBoundaries{get{return ((_forceExpandOnBoundaries) || (!_isDependent));}}
		
		/// <summary>
		/// Gets or sets whether the field is currently active.
		/// </summary>
		public bool IsActive{get{return _isActive;}set{_isActive = value;}}
		
		/// <summary>
		/// Gets or sets whether the field is dependent on another field.
		/// </summary>
		public bool IsDependent{get{return _isDependent;}set{_isDependent = value;}}
	}
}
