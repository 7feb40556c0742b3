namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a literal as a declaration within a CodeSnippet (i.e. a value type).
	/// </summary>
	public class CodeSnippetLiteral : CodeSnippetDeclaration
	{
		/// <summary>
		/// Initializes a new instance of CodeSnippetLiteral.
		/// </summary>
		/// <param name="id">The ID of the declaration.</param>
		/// <param name="default">The default value.</param>
		/// <param name="toolTip">A ToolTip to provide for more information.</param>
		public CodeSnippetLiteral(string id, string @default, string toolTip) : base(id, @default, toolTip)
		{
		}
	}

}
