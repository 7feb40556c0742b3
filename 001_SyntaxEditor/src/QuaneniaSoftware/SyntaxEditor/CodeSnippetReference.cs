namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an included assembly within a code snippet.
	/// </summary>
	public class CodeSnippetReference
	{
		string _assembly;
		string url;
		
		/// <summary>
		/// Initializes a new instance of CodeSnippetReference.
		/// </summary>
		/// <param name="assembly">The name of the assembly.</param>
		public CodeSnippetReference(string assembly)
		{
			_assembly = assembly;
		}

		/// <summary>
		/// Gets or sets the assembly.
		/// </summary>
		public string Assembly{get{return _assembly;}set{_assembly = value;}}

		/// <summary>
		/// Gets or sets the location of custom assemblies.
		/// </summary>
		public string Url{get{return url;}set{url = value;}}
	}

}
