using System.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides data for events involving CodeSnippet instances.
	/// </summary>
	public class CodeSnippetEventArgs : System.ComponentModel.CancelEventArgs
	{
		CodeSnippet _codeSnippet;
		string _codeText;
		
		/// <summary>
		/// Initializes a new instance of CodeSnippetEventArgs.
		/// </summary>
		/// <param name="codeSnippet">The CodeSnippet instance.</param>
		public CodeSnippetEventArgs(CodeSnippet codeSnippet)
		{
			_codeSnippet = codeSnippet;
		}
		
		/// <summary>
		/// Gets the CodeSnippet instance.
		/// </summary>
		public CodeSnippet CodeSnippet{get{return _codeSnippet;}}
		
		/// <summary>
		/// Gets or sets the code text.
		/// </summary>
		public string CodeText {get{return _codeText;}set{_codeText = value;}}
		
		/// <summary>
		/// Returns a human-readable string.
		/// </summary>
		/// <returns>A human-readable string.</returns>
		public override string ToString()
		{
			return @"CodeSnippetEventArgs:{" + string.Format(@"Title=""{0}""", _codeSnippet.Title) + @"}";
		}
	}

}
