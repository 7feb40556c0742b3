namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an imported namespace within a code snippet.
	/// </summary>
	public class CodeSnippetImport
	{
		string _namespace;
		
		/// <summary>
		/// Initializes a new instance of CodeSnippetImport.
		/// </summary>
		/// <param name="namespace">The name of the namespace.</param>
		public CodeSnippetImport(string @namespace)
		{
			_namespace = @namespace;
		}
		
		/// <summary>
		/// Gets or sets the namespace.
		/// </summary>
		public string Namespace{get{return _namespace;}set{_namespace = value;}}
	}

}
