using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Specifies how the case of a pattern is compared with the text.
	/// </summary>
	public enum CaseSensitivity {
		/// <summary>The case must match.</summary>
		Sensitive = 0,
		/// <summary>The case is ignored.</summary>
		Insensitive,
		/// <summary>The case is ignored, and a match in another case is marked so that it can be corrected to the pattern's case.</summary>
		AutoCorrect
	}

	/// <summary>
	/// Specifies the kind of the patterns of a <see cref="LexicalPatternGroup"/>.
	/// </summary>
	public enum LexicalPatternType {
		/// <summary>The patterns are plain text.</summary>
		Explicit,
		/// <summary>The patterns are regular expressions.</summary>
		Regex
	}

	/// <summary>
	/// Specifies the flags that the lexical parser sets on a token.
	/// </summary>
	[Flags]
	public enum LexicalParseFlags {
		/// <summary>No flag.</summary>
		None = 0x0,
		/// <summary>A content divider is drawn before the token.</summary>
		ContentDividerBefore = 0x1,
		/// <summary>A content divider is drawn after the token.</summary>
		ContentDividerAfter = 0x2,
		/// <summary>No content divider is drawn for the token.</summary>
		ContentDividerNone = 0x4,
		/// <summary>The content divider flags.</summary>
		ContentDividerMask = ContentDividerBefore | ContentDividerAfter | ContentDividerNone,
		/// <summary>The token matched an AutoCorrect pattern in another case.</summary>
		LooseMatch = 0x8,
		/// <summary>The token starts a child language.</summary>
		LanguageStart = 0x10,
		/// <summary>The token ends a child language.</summary>
		LanguageEnd = 0x20
	}

	/// <summary>
	/// Specifies where a content divider is drawn for a token.
	/// </summary>
	public enum TokenContentDividerType {
		/// <summary>The setting of the token's <see cref="LexicalPatternGroup"/> is used.</summary>
		LexicalPatternGroup,
		/// <summary>No content divider.</summary>
		None,
		/// <summary>A content divider before the token.</summary>
		Before,
		/// <summary>A content divider after the token.</summary>
		After
	}

	/// <summary>
	/// Specifies the documents for which a <see cref="SemanticParser"/> performs automatic outlining.
	/// </summary>
	public enum AutomaticOutliningSupportType {
		/// <summary>Only documents whose language has no child languages.</summary>
		SingleLanguageOnly,
		/// <summary>Only documents whose language has child languages.</summary>
		MultipleLanguagesOnly
	}

	/// <summary>
	/// Specifies what a token does to the outlining nodes.
	/// </summary>
	public enum OutliningNodeAction {
		/// <summary>The token neither starts nor ends a node.</summary>
		NoChange,
		/// <summary>The token starts a node.</summary>
		Start,
		/// <summary>The token ends a node.</summary>
		End
	}
}
