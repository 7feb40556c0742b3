using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an object (i.e. a reference type) within a CodeSnippet.
	/// </summary>
	public class CodeSnippetObject : CodeSnippetDeclaration
	{
		/// <summary>
		/// Initializes a new instance of CodeSnippetObject.
		/// </summary>
		/// <param name="id">The ID of the declaration.</param>
		/// <param name="default">The default value.</param>
		/// <param name="toolTip">A ToolTip to provide for more information.</param>
		public CodeSnippetObject(string id, string @default, string toolTip) : base(id, @default, toolTip)
		{
		}

	}
}
