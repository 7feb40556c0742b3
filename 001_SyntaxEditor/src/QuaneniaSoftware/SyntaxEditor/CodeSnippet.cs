using System;
using System.Collections.Specialized;
using System.IO;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor {
	using XmlKeywords = Keywords;

	/// <summary>
	/// Represents a code snippet with markup for a drop-down which can inserted or surround the currently selected markup.
	/// </summary>
	/// <remarks>Provides serialization and deserialization of VSCodeSnippets v1.0.0.</remarks>
	public class CodeSnippet {
		private const string			schemaVersion		= "1.0.0";	// CodeSnippets schema version
		private const string			schemaCurrentUri	= "http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet";	// CodeSnippets schema current URI
		
		private string					author				= null;
		private string					codeKind			= null;
		private string					codeLanguage		= null;
		private string					codeText			= null;
		private CodeSnippetDeclarationCollection declarations;
		private string					description			= null;
		private string					format				= XmlKeywords.VALUE_1_0;	// Set the default format
		private string					helpUrl				= null;
		private int						imageIndex			= 1;
		private CodeSnippetImportCollection imports;
		private StringCollection		keywords;
		private CodeSnippetReferenceCollection references;
		private string					shortcut			= null;
		private CodeSnippetTypes		snippetTypes		= CodeSnippetTypes.Expansion;	// Defaults to expansion
		private string					sourceFile			= null;		// Set to the path that this snippet was loaded from
		private string					title				= null;
		private object					tag;

		//=============================================================
		// Public Constructors
		//=============================================================

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		/// <param name="title">The snippet title that is displayed in the drop-down.</param>
		/// <param name="codeLanguage">The language of the code that the snippet contains.</param>
		/// <param name="codeText">The code text containing the snippet.</param>
		public CodeSnippet(string title, string codeLanguage, string codeText): this() {
			this.title			= title;
			this.codeLanguage	= codeLanguage;
			this.codeText		= codeText;
		}

		//=============================================================
		// Internal Constructors
		//=============================================================

		/// <summary>
		/// Initializes a new instance.
		/// </summary>
		internal CodeSnippet() {
			declarations	= new CodeSnippetDeclarationCollection();
			format			= XmlKeywords.VALUE_1_0;
			imports			= new CodeSnippetImportCollection();
			keywords		= new StringCollection();
			references		= new CodeSnippetReferenceCollection();
			snippetTypes	= CodeSnippetTypes.Expansion;
		}
		
		//=============================================================
		// Public Properties
		//=============================================================

		/// <summary>
		/// Gets or sets the author.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string Author {
			get { return author; }
			set { author = value; }
		}

		/// <summary>
		/// Gets or sets the <b>CodeDOM</b> code kind.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		/// <remarks>For example, this can be set to "TypeDefinition", "MethodDefinition", or "Other"; see the <b>CodeDOM</b> documentation for a complete listing.</remarks>
		public string CodeKind {
			get { return codeKind; }
			set { codeKind = value; }
		}

		/// <summary>
		/// Gets or sets the code language.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string CodeLanguage {
			get { return codeLanguage; }
			set { codeLanguage = value; }
		}

		/// <summary>
		/// Gets or sets the code text.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string CodeText {
			get { return codeText; }
			set { codeText = value; }
		}
		
		/// <summary>
		/// Returns a collection of declarations.
		/// </summary>
		/// <value>A <see cref="CodeSnippetDeclarationCollection"/> object.</value>
		public CodeSnippetDeclarationCollection Declarations {
			get { return declarations; }
		}

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string Description {
			get { return description; }
			set { description = value; }
		}
		
		/// <summary>
		/// Gets or sets the format.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string Format {
			get { return format; }
			set { format = value; }
		}

		/// <summary>
		/// Gets or sets the context sensitive help URL.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string HelpUrl {
			get { return helpUrl; }
			set { helpUrl = value; }
		}
		
		/// <summary>
		/// Gets or sets the zero-based image index which identifies a 16x16 pixel image in an image strip that dictates how the object appears in a drop-down window.
		/// </summary>
		/// <value>A zero-based <see cref="Int32"/> image index.</value>
		public int ImageIndex {
			get { return imageIndex; }
			set { imageIndex = value; }
		}
		
		/// <summary>
		/// Returns a collection of imports.
		/// </summary>
		/// <value>A <see cref="CodeSnippetImportCollection"/> object.</value>
		public CodeSnippetImportCollection Imports {
			get { return imports; }
		}

		/// <summary>
		/// Returns a collection of keywords associated with the snippet.
		/// </summary>
		/// <value>A <see cref="StringCollection"/> object.</value>
		public StringCollection Keywords {
			get { return keywords; }
		}
		
		/// <summary>
		/// Loads one or more <see cref="CodeSnippet"/> objects from an XML file.
		/// </summary>
		/// <param name="path">The path to the XML file.</param>
		/// <returns>An array of <see cref="CodeSnippet"/> objects corresponding to the first level <b>CodeSnippet</b> elements in the document.</returns>
		public static CodeSnippet[] LoadFromXml(string path) {
			XmlDocument document = new XmlDocument();
			document.XmlResolver = null;
			document.Load(path);
			return LoadCodeSnippets(document, path);
		}

		/// <summary>
		/// Loads one or more <see cref="CodeSnippet"/> objects from an XML document object.
		/// </summary>
		/// <param name="document">An <see cref="XmlDocument"/>.</param>
		/// <returns>An array of <see cref="CodeSnippet"/> objects corresponding to the first level <b>CodeSnippet</b> elements in the document.</returns>
		public static CodeSnippet[] LoadFromXml(XmlDocument document) {
			return LoadCodeSnippets(document, null);
		}

		/// <summary>
		/// Returns a collection of references.
		/// </summary>
		/// <value>A <see cref="CodeSnippetReferenceCollection"/> object.</value>
		public CodeSnippetReferenceCollection References {
			get { return references; }
		}
		
		/// <summary>
		/// Saves the object to an XML file.
		/// </summary>
		/// <param name="path">The path to the XML file.</param>
		public void SaveToXml(string path) {
			XmlTextWriter xmlWriter = new XmlTextWriter(path, null);
			xmlWriter.Formatting	= Formatting.Indented;
			xmlWriter.IndentChar	= '\t';
			xmlWriter.Indentation	= 1;
			
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement(XmlKeywords.XML_ROOT);
			xmlWriter.WriteAttributeString(XmlKeywords.ATTR_XMLNS, schemaCurrentUri);// Always use the current schema's URI
			
			WriteToXmlWriter(xmlWriter);
			
			xmlWriter.WriteEndDocument();

			xmlWriter.Flush();
			xmlWriter.Close();
		}

		/// <summary>
		/// Saves the object to an XML document object.
		/// </summary>
		/// <returns>An <see cref="XmlDocument"/>.</returns>
		public XmlDocument SaveToXml() {
			MemoryStream memoryStream = new MemoryStream();
			XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, null);
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement(XmlKeywords.XML_ROOT);
			xmlWriter.WriteAttributeString(XmlKeywords.ATTR_XMLNS, schemaCurrentUri);// Always use the current schema's URI
			
			WriteToXmlWriter(xmlWriter);
			
			xmlWriter.WriteEndDocument();
			xmlWriter.Flush();
			memoryStream.Position = 0;

			XmlDocument document = new XmlDocument();
			document.Load(memoryStream);
			memoryStream.Close();
			return document;
		}

		/// <summary>
		/// Saves an array of code snippets to an XML file.
		/// </summary>
		/// <param name="codeSnippets">An array of code snippets.</param>
		/// <param name="path">The path to the XML file.</param>
		public static void SaveToXml(CodeSnippet[] codeSnippets, string path) {
			XmlTextWriter xmlWriter = new XmlTextWriter(path, null);
			xmlWriter.Formatting	= Formatting.Indented;
			xmlWriter.IndentChar	= '\t';
			xmlWriter.Indentation	= 1;
			
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement(XmlKeywords.XML_ROOT);
			xmlWriter.WriteAttributeString(XmlKeywords.ATTR_XMLNS, schemaCurrentUri);// Always use the current schema's URI
			
			foreach (CodeSnippet codeSnippet in codeSnippets)
				codeSnippet.WriteToXmlWriter(xmlWriter);
			
			xmlWriter.WriteEndDocument();

			xmlWriter.Flush();
			xmlWriter.Close();
		}

		/// <summary>
		/// Saves an array of code snippets to an XML document object.
		/// </summary>
		/// <param name="codeSnippets">An array of code snippets.</param>
		/// <returns>An <see cref="XmlDocument"/>.</returns>
		public static XmlDocument SaveToXml(CodeSnippet[] codeSnippets) {
			MemoryStream memoryStream = new MemoryStream();
			XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, null);
			xmlWriter.WriteStartDocument();
			xmlWriter.WriteStartElement(XmlKeywords.XML_ROOT);
			xmlWriter.WriteAttributeString(XmlKeywords.ATTR_XMLNS, schemaCurrentUri);// Always use the current schema's URI
			
			foreach (CodeSnippet codeSnippet in codeSnippets)
				codeSnippet.WriteToXmlWriter(xmlWriter);
			
			xmlWriter.WriteEndDocument();
			xmlWriter.Flush();
			memoryStream.Position = 0;

			XmlDocument document = new XmlDocument();
			document.Load(memoryStream);
			memoryStream.Close();
			return document;
		}

		/// <summary>
		/// Gets or sets the default keyboard shortcut.
		/// </summary>
		/// <value>A keyboard shortcut <see cref="String"/>.</value>
		public string Shortcut {
			get { return shortcut; }
			set { shortcut = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="CodeSnippetTypes"/> value that identifies how a snippet can be used.
		/// </summary>
		/// <value>One of the <see cref="CodeSnippetTypes"/> values.</value>
		public CodeSnippetTypes SnippetTypes {
			get { return snippetTypes; }
			set { snippetTypes = value; }
		}

		/// <summary>
		/// Gets or sets the source file.
		/// </summary>
		/// <value>The source file or <see langword="null"/> if not set.</value>
		public string SourceFile {
			get { return sourceFile; }
			set { sourceFile = value; }
		}

		/// <summary>
		/// Gets or sets the short title.
		/// </summary>
		/// <value>A <see cref="String"/> value.</value>
		public string Title {
			get { return title; }
			set { title = value; }
		}
		
		/// <summary>
		/// Gets or sets an object containing extra data to associate with this item.
		/// </summary>
		/// <value>An object containing extra data.</value>
		public object Tag {
			get { return tag; }
			set { tag = value; }
		}

		//=============================================================
		// Private Methods
		//=============================================================

		/// <summary>
		/// Loads an array of code snippets from an XML document object.
		/// </summary>
		/// <param name="xmlDoc">The <see cref="XmlDocument"/> object to load code snippets from.</param>
		/// <param name="path">The path to the XML file or <see langword="null"/> if it is not from a file.</param>
		/// <returns>An array of <see cref="CodeSnippet"/> objects corresponding to the first level <b>CodeSnippet</b> elements in the document.</returns>
		private static CodeSnippet[] LoadCodeSnippets(XmlDocument xmlDoc, string path) {
			// Setup name space manager for referencing the schema URI
			XmlNamespaceManager xmlNS = new XmlNamespaceManager(xmlDoc.NameTable);
			xmlNS.AddNamespace(XmlKeywords.XML_ROOT, xmlDoc.DocumentElement.NamespaceURI);

			XmlNode[] xnodes;

			// Check to see if this document represents a single snippet; otherwise it is a CodeSnippets set
			if (xmlDoc.DocumentElement.Name == XmlKeywords.XML_ROOT_CODESNIPPET)
				xnodes =  new XmlNode[1] {xmlDoc.DocumentElement};
			else {
				XmlNodeList xnll = xmlDoc.DocumentElement.SelectNodes(XPath(XmlKeywords.XML_ROOT_CODESNIPPET), xmlNS);
				xnodes = new XmlNode[xnll.Count];
				int j = 0;
				foreach (XmlNode xnode in xnll)
					xnodes[j++] = xnode;
			}

			// Parse all CodeSnippet nodes
			CodeSnippet[] codeSnippets = new CodeSnippet[xnodes.Length];
			for (int i = 0; i < xnodes.Length; i++) {
				XmlNode xnode = xnodes[i];
				
				// Create the code snippet
				CodeSnippet codeSnippet = new CodeSnippet();
				codeSnippet.SourceFile = path;
				codeSnippets[i] = codeSnippet;
				
				// Parse Header
				XmlNodeList xnl;
				
				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_TITLE), xmlNS) != null)
					codeSnippet.Title = xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_TITLE), xmlNS).InnerText;

				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_AUTHOR), xmlNS) != null)
					codeSnippet.Author = xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_AUTHOR), xmlNS).InnerText;

				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_DESCRIPTION), xmlNS) != null)
					codeSnippet.Description = xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_DESCRIPTION), xmlNS).InnerXml;

				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_HELPURL), xmlNS) != null)
					codeSnippet.HelpUrl = xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_HELPURL), xmlNS).InnerText;

				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_SHORTCUT), xmlNS) != null)
					codeSnippet.Shortcut = xnode.SelectSingleNode(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_SHORTCUT), xmlNS).InnerText;
			
				// Parse keywords
				xnl = xnode.SelectNodes(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_KEYWORDS, XmlKeywords.XML_HEADER_KEYWORD), xmlNS);
				foreach (XmlNode xn in xnl)
					codeSnippet.Keywords.Add(xn.InnerText.Trim());

				// Parse snippet types
				CodeSnippetTypes snippetTypes = 0;
				XmlNodeList xnlTypes = xnode.SelectNodes(XPath(XmlKeywords.XML_HEADER, XmlKeywords.XML_HEADER_SNIPPETTYPES, XmlKeywords.XML_HEADER_SNIPPETTYPE), xmlNS);
				foreach (XmlNode xn in xnlTypes) {
					switch (xn.InnerText.Trim().ToLower()) {
						case XmlKeywords.VALUE_SNIPPET_TYPE_EXPANSION:
							snippetTypes |= CodeSnippetTypes.Expansion;
							break;
						case XmlKeywords.VALUE_SNIPPET_TYPE_SURROUNDSWITH:
							snippetTypes |= CodeSnippetTypes.SurroundsWith;
							break;
						case XmlKeywords.VALUE_SNIPPET_TYPE_REFACTORING:
							snippetTypes |= CodeSnippetTypes.Refactoring;
							break;
					}
				}
				if (snippetTypes != 0)
					codeSnippet.SnippetTypes	= snippetTypes;
				
				// Parse Declarations
				XmlNodeList xnodeList = xnode.SelectNodes(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_DECLARATIONS) + "/*", xmlNS);
				foreach (XmlNode xn in xnodeList) {
					if (xn.Name != XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT && xn.Name != XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_OBJ)
						continue;

					string id = null;
					string toolTip = null;
					string defaultValue = null;
					
					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID_TOOLTIP), xmlNS) != null)
						toolTip = xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID_TOOLTIP), xmlNS).InnerText;

					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID), xmlNS) != null)
						id = xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID), xmlNS).InnerText;
					
					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_DEFAULT), xmlNS) != null)
						defaultValue = xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_DEFAULT), xmlNS).InnerText;
					
					CodeSnippetDeclaration codeSnippetDeclaration;
					if (xn.Name == XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT)
						codeSnippetDeclaration = new CodeSnippetLiteral(id, defaultValue, toolTip);
					else
						codeSnippetDeclaration = new CodeSnippetObject(id, defaultValue, toolTip);
					
					if (xn.Attributes[XmlKeywords.XML_SNIPPET_OBJECT_EDITABLE] != null)
						codeSnippetDeclaration.Editable = System.Convert.ToBoolean(xn.Attributes[XmlKeywords.XML_SNIPPET_OBJECT_EDITABLE].InnerText);

					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_FUNCTION), xmlNS) != null)
						codeSnippetDeclaration.Function = xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_FUNCTION), xmlNS).InnerText;

					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_OBJECT_TYPE), xmlNS) != null)
						codeSnippetDeclaration.Type = xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_DECLARATIONS_OBJECT_TYPE), xmlNS).InnerText;

					codeSnippet.Declarations.Add(codeSnippetDeclaration);
				}
				
				// Parse Code
				if (xnode.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_CODE), xmlNS) != null) {
					XmlNode xn = xnode.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_CODE), xmlNS);
					if (xn.Attributes[XmlKeywords.XML_SNIPPET_CODE_KIND] != null)
						codeSnippet.CodeKind = xn.Attributes[XmlKeywords.XML_SNIPPET_CODE_KIND].InnerText;
					if (xn.Attributes[XmlKeywords.XML_SNIPPET_CODE_LANGUAGE] != null)
						codeSnippet.CodeLanguage = xn.Attributes[XmlKeywords.XML_SNIPPET_CODE_LANGUAGE].InnerText;
					codeSnippet.CodeText = xnode.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_CODE), xmlNS).InnerText;
					if (codeSnippet.CodeText != null
						&& snippetTypes == 0
						&& codeSnippet.CodeText.IndexOf(XmlKeywords.MARKER_SELECTION) != -1)
						codeSnippet.SnippetTypes |= CodeSnippetTypes.SurroundsWith;
				}
						
				// Parse References
				xnodeList = xnode.SelectNodes(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_REFERENCES, XmlKeywords.XML_SNIPPET_REFERENCES_XLIT), xmlNS);
				foreach (XmlNode xn in xnodeList) {
					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_REFERENCES_XLIT_ASSEMBLY), xmlNS) == null)
						continue;
					CodeSnippetReference codeSnippetReference = new CodeSnippetReference(xn.SelectSingleNode(XPath(XmlKeywords.XML_SNIPPET_REFERENCES_XLIT_ASSEMBLY), xmlNS).InnerText);
					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_URL), xmlNS) != null)
						codeSnippetReference.Url = xn.SelectSingleNode(XPath(XmlKeywords.XML_URL), xmlNS).InnerText;
					codeSnippet.References.Add(codeSnippetReference);
				}
				
				// Parse Imports
				xnodeList = xnode.SelectNodes(XPath(XmlKeywords.XML_SNIPPET, XmlKeywords.XML_SNIPPET_IMPORTS, XmlKeywords.XML_SNIPPET_IMPORTS_XLIT), xmlNS);
				foreach (XmlNode xn in xnodeList) {
					if (xn.SelectSingleNode(XPath(XmlKeywords.XML_NAMESPACE), xmlNS) != null)
						codeSnippet.Imports.Add(new CodeSnippetImport(xn.SelectSingleNode(XPath(XmlKeywords.XML_NAMESPACE), xmlNS).InnerText));
				}
			}

			return codeSnippets;
		}
		
		/// <summary>
		/// Returns the XPath of the elements with the specified names, one below the other, in the snippet namespace.
		/// </summary>
		/// <param name="names">The element names.</param>
		/// <returns>The XPath of the elements.</returns>
		private static string XPath(params string[] names) {
			return XmlKeywords.XML_ROOT + ":" + string.Join("/" + XmlKeywords.XML_ROOT + ":", names);
		}

		/// <summary>
		/// Writes the <see cref="CodeSnippet"/> to an <see cref="XmlWriter"/>.
		/// </summary>
		/// <param name="xw">The <see cref="XmlWriter"/>.</param>
		private void WriteToXmlWriter(XmlTextWriter xw) {
			xw.WriteStartElement(XmlKeywords.XML_ROOT_CODESNIPPET);
			if (format != null)
				xw.WriteAttributeString(XmlKeywords.ATTR_FORMAT, format);
			
			// Header node
			xw.WriteStartElement(XmlKeywords.XML_HEADER);
			if (title != null)
				xw.WriteElementString(XmlKeywords.XML_HEADER_TITLE, title);
			if (shortcut != null)
				xw.WriteElementString(XmlKeywords.XML_HEADER_SHORTCUT, shortcut);
			if (description != null)
				xw.WriteElementString(XmlKeywords.XML_HEADER_DESCRIPTION, description);
			if (author != null)
				xw.WriteElementString(XmlKeywords.XML_HEADER_AUTHOR, author);
			if (helpUrl != null)
				xw.WriteElementString(XmlKeywords.XML_HEADER_HELPURL, helpUrl);
			xw.WriteStartElement(XmlKeywords.XML_HEADER_SNIPPETTYPES);
			if ((snippetTypes & CodeSnippetTypes.Expansion) == CodeSnippetTypes.Expansion)
				xw.WriteElementString(XmlKeywords.XML_HEADER_SNIPPETTYPE, XmlKeywords.VALUE_SNIPPET_TYPE_EXPANSION);
			if ((snippetTypes & CodeSnippetTypes.SurroundsWith) == CodeSnippetTypes.SurroundsWith)
				xw.WriteElementString(XmlKeywords.XML_HEADER_SNIPPETTYPE, XmlKeywords.VALUE_SNIPPET_TYPE_SURROUNDSWITH);
			if ((snippetTypes & CodeSnippetTypes.Refactoring) == CodeSnippetTypes.Refactoring)
				xw.WriteElementString(XmlKeywords.XML_HEADER_SNIPPETTYPE, XmlKeywords.VALUE_SNIPPET_TYPE_REFACTORING);
			xw.WriteEndElement();
			if (keywords.Count > 0) {
				xw.WriteStartElement(XmlKeywords.XML_HEADER_KEYWORDS);
				foreach (string keyword in keywords)
					xw.WriteElementString(XmlKeywords.XML_HEADER_KEYWORD, keyword);
				xw.WriteEndElement();
			}
			xw.WriteEndElement();
			
			// Snippet node
			xw.WriteStartElement(XmlKeywords.XML_SNIPPET);
			
			// Write references
			if (references.Count > 0) {
				xw.WriteStartElement(XmlKeywords.XML_SNIPPET_REFERENCES);
				foreach (CodeSnippetReference csr in references) {
					xw.WriteStartElement(XmlKeywords.XML_SNIPPET_REFERENCES_XLIT);
					if (csr.Assembly != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_REFERENCES_XLIT_ASSEMBLY, csr.Assembly);
					if (csr.Url != null)
						xw.WriteElementString(XmlKeywords.XML_URL, csr.Url);
					xw.WriteEndElement();
				}
				xw.WriteEndElement();
			}
			
			// Write imports
			if (imports.Count > 0) {
				xw.WriteStartElement(XmlKeywords.XML_SNIPPET_IMPORTS);
				foreach (CodeSnippetImport csi in imports) {
					xw.WriteStartElement(XmlKeywords.XML_SNIPPET_IMPORTS_XLIT);
					if (csi.Namespace != null)
						xw.WriteElementString(XmlKeywords.XML_NAMESPACE, csi.Namespace);
					xw.WriteEndElement();
				}
				xw.WriteEndElement();
			}
			
			// Only write declarations if there are 1 or more
			if (declarations.Count > 0) {
				xw.WriteStartElement(XmlKeywords.XML_SNIPPET_DECLARATIONS);
				foreach (CodeSnippetDeclaration csd in declarations) {
					xw.WriteStartElement((csd is CodeSnippetObject) ? XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_OBJ : XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT);
					if (!csd.Editable)
						xw.WriteAttributeString(XmlKeywords.XML_SNIPPET_OBJECT_EDITABLE, csd.Editable.ToString().ToLower());
					if (csd.ID != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID, csd.ID);
					if (csd.ToolTip != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_ID_TOOLTIP, csd.ToolTip);
					if (csd.Function != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_FUNCTION, csd.Function);
					if (csd.Type != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_DECLARATIONS_OBJECT_TYPE, csd.Type);
					if (csd.Default != null)
						xw.WriteElementString(XmlKeywords.XML_SNIPPET_DECLARATIONS_XLIT_DEFAULT, csd.Default);
					xw.WriteEndElement();
				}
				xw.WriteEndElement();
			}
			
			// Always write code node since it is required
			xw.WriteStartElement(XmlKeywords.XML_SNIPPET_CODE);
			if (codeLanguage != null)
				xw.WriteAttributeString(XmlKeywords.XML_SNIPPET_CODE_LANGUAGE, codeLanguage);
			if (codeKind != null)
				xw.WriteAttributeString(XmlKeywords.XML_SNIPPET_CODE_KIND, codeKind);
			if (codeText != null)
				xw.WriteCData(codeText);
			xw.WriteEndElement();
			
			// End Snippet
			xw.WriteEndElement();
			
			xw.WriteEndElement();
		}

	}

}
