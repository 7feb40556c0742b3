/*
 * Being const, each name is fixed at compile time and is copied into the code that reads it, so it
 * can also serve as a switch case label; the names pair with the snippet data that
 * IntelliPromptCodeSnippets.Activate works on.
 */
namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Holds the element, attribute and value names of code snippet files.
	/// </summary>
	internal static class Keywords {
		internal const string XML_ROOT = "CodeSnippets";
		internal const string XML_ROOT_CODESNIPPET = "CodeSnippet";
		internal const string ATTR_XMLNS = "xmlns";
		internal const string ATTR_FORMAT = "Format";
		internal const string VALUE_1_0 = "1.0.0";
		internal const string XML_HEADER = "Header";
		internal const string XML_HEADER_TITLE = "Title";
		internal const string XML_HEADER_AUTHOR = "Author";
		internal const string XML_HEADER_DESCRIPTION = "Description";
		internal const string XML_HEADER_HELPURL = "HelpUrl";
		internal const string XML_HEADER_SHORTCUT = "Shortcut";
		internal const string XML_HEADER_KEYWORDS = "Keywords";
		internal const string XML_HEADER_KEYWORD = "Keyword";
		internal const string XML_HEADER_SNIPPETTYPES = "SnippetTypes";
		internal const string XML_HEADER_SNIPPETTYPE = "SnippetType";
		/// <summary>
		/// The three snippet type values are all lower case, so an exact string comparison matches
		/// no other casing.
		/// </summary>
		internal const string VALUE_SNIPPET_TYPE_EXPANSION = "expansion";
		internal const string VALUE_SNIPPET_TYPE_SURROUNDSWITH = "surroundswith";
		internal const string VALUE_SNIPPET_TYPE_REFACTORING = "refactoring";
		internal const string XML_SNIPPET = "Snippet";
		internal const string XML_SNIPPET_CODE = "Code";
		internal const string XML_SNIPPET_CODE_KIND = "Kind";
		internal const string XML_SNIPPET_CODE_LANGUAGE = "Language";
		internal const string XML_SNIPPET_DECLARATIONS = "Declarations";
		internal const string XML_SNIPPET_DECLARATIONS_XLIT = "Literal";
		internal const string XML_SNIPPET_DECLARATIONS_XLIT_OBJ = "Object";
		internal const string XML_SNIPPET_DECLARATIONS_XLIT_ID = "ID";
		internal const string XML_SNIPPET_DECLARATIONS_XLIT_ID_TOOLTIP = "ToolTip";
		/// <summary>
		/// Activate inserts a declaration's Default text, or an empty string when Default is null.
		/// </summary>
		internal const string XML_SNIPPET_DECLARATIONS_XLIT_DEFAULT = "Default";
		internal const string XML_SNIPPET_DECLARATIONS_OBJECT_TYPE = "Type";
		internal const string XML_SNIPPET_FUNCTION = "Function";
		/// <summary>
		/// In Activate, only declarations with Editable set become fields; the others are inserted
		/// as plain default text.
		/// </summary>
		internal const string XML_SNIPPET_OBJECT_EDITABLE = "Editable";
		internal const string XML_SNIPPET_REFERENCES = "References";
		internal const string XML_SNIPPET_REFERENCES_XLIT = "Reference";
		internal const string XML_SNIPPET_REFERENCES_XLIT_ASSEMBLY = "Assembly";
		internal const string XML_URL = "Url";
		internal const string XML_SNIPPET_IMPORTS = "Imports";
		internal const string XML_SNIPPET_IMPORTS_XLIT = "Import";
		internal const string XML_NAMESPACE = "Namespace";
		/// <summary>
		/// This is the same text as the marker that Activate replaces with the view's selected
		/// text, although Activate tests for the id "selected" itself.
		/// </summary>
		internal const string MARKER_SELECTION = "$selected$";
	}
}
