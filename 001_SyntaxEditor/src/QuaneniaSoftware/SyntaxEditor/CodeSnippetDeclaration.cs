using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the base declaration within a CodeSnippet instance.
	/// </summary>
	public abstract class CodeSnippetDeclaration
	{
		string _default;
		string _function;
		bool _editable = true;
		string _id;
		string _type;
		string _toolTip;
		
		/// <summary>
		/// Initializes a new instance of CodeSnippetDeclaration.
		/// </summary>
		/// <param name="id">The ID of the declaration.</param>
		/// <param name="default">The default value.</param>
		/// <param name="toolTip">A ToolTip to provide for more information.</param>
		public CodeSnippetDeclaration(string id, string @default, string toolTip)
		{
			_id = id;
			_default = @default;
			_toolTip = toolTip;
		}
		
		/// <summary>
		/// Gets or sets the default value which is inserted for the declaration.
		/// </summary>
		public string Default{get{return _default;}set{_default = value;}}
		
		/// <summary>
		/// Gets or sets whether the value should be editable or not.
		/// </summary>
		public bool Editable{get{return _editable;}set{_editable = value;}}
		
		/// <summary>
		/// Gets or sets the function of the declaration.
		/// </summary>
		public string Function{get{return _function;}set{_function = value;}}
		
		/// <summary>
		/// Gets or sets the declaration ID.
		/// </summary>
		public string ID{get{return _id;}set{_id = value;}}
		
		/// <summary>
		/// Gets or sets the ToolTip text of the declaration.
		/// </summary>
		public string ToolTip{get{return _toolTip;}set{_toolTip = value;}}
		
		/// <summary>
		/// Gets or sets the type of the declaration.
		/// </summary>
		public string Type{get{return _type;}set{_type = value;}}
	}

}
