using System.Collections.Specialized;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Holds what the XML loader reads for a <see cref="SyntaxLanguage"/> until its references are resolved.
	/// </summary>
	internal class SyntaxLanguageLoadInfo {
		/// <summary>The directory of the definition file, ending with a separator, or <c>null</c>.</summary>
		public string FilePath;
		/// <summary>The name of the definition file, or <c>null</c>.</summary>
		public string FileName;
	}

	/// <summary>
	/// Holds what the XML loader reads for a <see cref="LexicalState"/> until its references are resolved.
	/// </summary>
	internal class LexicalStateLoadInfo {
		/// <summary>The key of the default highlighting style.</summary>
		public string DefaultHighlightingStyleKey;
		/// <summary>The child language: a file path, or a key in brackets.</summary>
		public string ChildLanguage;
		/// <summary>The background color of the child language.</summary>
		public Color BackColor = Color.Empty;
		/// <summary>The keys of the child lexical states.</summary>
		public StringCollection ChildLexicalStateKeys = new StringCollection();
	}

	/// <summary>
	/// Holds what the XML loader reads for a <see cref="LexicalScope"/> until its references are resolved.
	/// </summary>
	internal class LexicalScopeLoadInfo {
		/// <summary>Whether the scope is pushed without linking its start and end as brackets (saved as <c>False</c> for bracket scopes).</summary>
		public bool OnPush = true;
		/// <summary>The transition type, when the scope has a transition.</summary>
		public string TransitionKind;
		/// <summary>The key of the lexical state that the transition enters.</summary>
		public string LexicalStateKey;
		/// <summary>The child language of the transition: a file path, or a key in brackets.</summary>
		public string ChildLanguage;
		/// <summary>The background color of the child language.</summary>
		public Color BackColor = Color.Empty;
		/// <summary>The pattern group that ends the transition.</summary>
		public LexicalPatternGroup TransitionPatternGroup;
	}

	/// <summary>
	/// Holds what the XML loader reads for a <see cref="LexicalPatternGroup"/> until its references are resolved.
	/// </summary>
	internal class PatternGroupLoadInfo {
		/// <summary>The role of the group in a lexical scope.</summary>
		public string LexicalScopeRole;
		/// <summary>The key of the highlighting style.</summary>
		public string HighlightingStyleKey;
		/// <summary>The key of the start bracket group.</summary>
		public string StartBracketKey;
		/// <summary>The key of the end bracket group.</summary>
		public string EndBracketKey;
	}
}
