namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Provides data for events involving a CodeSnippetIndicator instance.
	/// </summary>
	public class CodeSnippetFieldEventArgs : CodeSnippetEventArgs
	{
		string _declarationID;
		CodeSnippetIndicator _indicator;
		
		/// <summary>
		/// Initializes a new instance of CodeSnippetFieldEventArgs.
		/// </summary>
		/// <param name="codeSnippet">The CodeSnippet instance.</param>
		/// <param name="declarationID">The declaration ID.</param>
		/// <param name="indicator">The CodeSnippetIndicator instance.</param>
		public CodeSnippetFieldEventArgs(CodeSnippet codeSnippet, string declarationID, CodeSnippetIndicator indicator) : base(codeSnippet)
		{
			_declarationID = declarationID;
			_indicator = indicator;
		}
		
		/// <summary>
		/// Gets the declaration ID.
		/// </summary>
		public string DeclarationID{get{return _declarationID;}}
		
		/// <summary>
		/// Gets the CodeSnippetIndicator instance.
		/// </summary>
		public CodeSnippetIndicator Indicator{get{return _indicator;}}
		
		/// <summary>
		/// Returns a human-readable string.
		/// </summary>
		/// <returns>A human-readable string.</returns>
		public override string ToString()
		{
			return @"CodeSnippetFieldEventArgs:{" + string.Format(@"DeclarationID=""{0}""", _declarationID) + @"}";
		}
	}

}
