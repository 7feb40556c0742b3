using System.Collections;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a group of lexical patterns that produce tokens with the same key, style and settings.
	/// </summary>
	public class LexicalPatternGroup : LogicalTreeNodeBase, IKeyedLogicalTreeNode {

		private CaseSensitivity			caseSensitivity = CaseSensitivity.Insensitive;
		private LexicalPatternGroup		endBracket;
		private HighlightingStyle		highlightingStyle;
		private bool					isContentDivider;
		private bool					isWhitespace;
		private string					key;
		private string					lookAheadPattern;
		private string					lookBehindPattern;
		private ArrayList				patterns = new ArrayList();
		private LexicalPatternType		patternType;
		private LexicalPatternGroup		startBracket;
		private int						tokenID;
		private string					tokenKey;
		private PatternGroupLoadInfo	xmlLoadInfo;

		internal PatternMatcher			lookAheadMatcher;	// The compiled LookAheadPattern
		internal PatternMatcher			lookBehindMatcher;	// The compiled LookBehindPattern, matched from right to left

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternGroup"/> class.
		/// </summary>
		/// <param name="patternType">The kind of the patterns.</param>
		/// <param name="key">The key of the group, also its token key.</param>
		/// <param name="highlightingStyle">The style of the tokens.</param>
		/// <param name="pattern">A first pattern, or <c>null</c>.</param>
		public LexicalPatternGroup(LexicalPatternType patternType, string key, HighlightingStyle highlightingStyle, string pattern) : this(patternType, key, highlightingStyle, pattern, null) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternGroup"/> class.
		/// </summary>
		/// <param name="patternType">The kind of the patterns.</param>
		/// <param name="key">The key of the group.</param>
		/// <param name="highlightingStyle">The style of the tokens.</param>
		/// <param name="pattern">A first pattern, or <c>null</c>.</param>
		/// <param name="tokenKey">The token key, or <c>null</c> to use the key.</param>
		public LexicalPatternGroup(LexicalPatternType patternType, string key, HighlightingStyle highlightingStyle, string pattern, string tokenKey) {
			this.patternType = patternType;
			this.key = key;
			this.highlightingStyle = highlightingStyle;
			this.tokenKey = tokenKey;
			if (pattern != null) this.Add(new LexicalPattern(pattern));
		}

		/// <summary>
		/// Adds a pattern to the group.
		/// </summary>
		/// <param name="pattern">The <see cref="LexicalPattern"/> to add.</param>
		/// <returns>The index of the pattern.</returns>
		public int Add(LexicalPattern pattern) {
			((ILogicalTreeNode)pattern).Parent = this;
			return this.patterns.Add(pattern);
		}

		/// <summary>
		/// Compiles the patterns of the group, or one of them, into their matchers.
		/// </summary>
		/// <param name="patterns">Whether to compile all patterns.</param>
		/// <param name="lookBehind">Whether to compile the look-behind pattern.</param>
		/// <param name="lookAhead">Whether to compile the look-ahead pattern.</param>
		/// <param name="pattern">A single pattern to compile, or <c>null</c>.</param>
		internal void OnChanged(bool patterns, bool lookBehind, bool lookAhead, LexicalPattern pattern) {
			LexicalState lexicalState = this.LexicalState;
			LexicalMacroCollection macros = ((lexicalState != null) && (lexicalState.Language != null)) ? lexicalState.Language.LexicalMacros : null;
			if (pattern != null) pattern.compiledNode = this.Compile(pattern.Pattern, this.patternType, macros, false);
			if (patterns) {
				foreach (LexicalPattern lexicalPattern in this.patterns) lexicalPattern.compiledNode = this.Compile(lexicalPattern.Pattern, this.patternType, macros, false);
			}
			if (lookBehind) this.lookBehindMatcher = (this.lookBehindPattern != null) ? this.Compile(this.lookBehindPattern, LexicalPatternType.Regex, macros, true) : null;
			if (lookAhead) this.lookAheadMatcher = (this.lookAheadPattern != null) ? this.Compile(this.lookAheadPattern, LexicalPatternType.Regex, macros, false) : null;
		}

		/// <summary>
		/// Compiles a pattern of the group.
		/// </summary>
		private PatternMatcher Compile(string pattern, LexicalPatternType type, LexicalMacroCollection macros, bool rightToLeft) {
			RegexNode node;
			if (type == LexicalPatternType.Explicit) node = new RegexNode(4, pattern, this.caseSensitivity);
			else node = new RegexParser().Parse(pattern, false, false, macros, this.caseSensitivity);
			return RegexCompiler.Compile(node, rightToLeft);
		}

		/// <summary>
		/// Gets or sets how the case of the patterns is compared with the text.
		/// </summary>
		public CaseSensitivity CaseSensitivity {
			get { return this.caseSensitivity; }
			set { this.caseSensitivity = value; }
		}

		/// <summary>
		/// Gets the number of patterns in the group.
		/// </summary>
		public int Count {
			get { return this.patterns.Count; }
		}

		/// <summary>
		/// Gets or sets the group that closes the bracket opened by this group.
		/// </summary>
		public LexicalPatternGroup EndBracket {
			get { return this.endBracket; }
			set { this.endBracket = value; }
		}

		/// <summary>
		/// Gets or sets the style of the tokens.
		/// </summary>
		public HighlightingStyle HighlightingStyle {
			get { return this.highlightingStyle; }
			set { this.highlightingStyle = value; }
		}

		/// <summary>
		/// Gets or sets whether the tokens are content dividers.
		/// </summary>
		public bool IsContentDivider {
			get { return this.isContentDivider; }
			set { this.isContentDivider = value; }
		}

		/// <summary>
		/// Gets or sets whether the tokens are whitespace.
		/// </summary>
		public bool IsWhitespace {
			get { return this.isWhitespace; }
			set { this.isWhitespace = value; }
		}

		/// <summary>
		/// Gets or sets the key of the group.
		/// </summary>
		public string Key {
			get { return this.key; }
			set { this.key = value; }
		}

		/// <summary>
		/// Gets the scope that the group starts or ends, if any.
		/// </summary>
		public LexicalScope LexicalScope {
			get { return ((ILogicalTreeNode)this).Parent as LexicalScope; }
		}

		/// <summary>
		/// Gets the state to which the group belongs; for the group of a scope, the state of the scope.
		/// </summary>
		public LexicalState LexicalState {
			get {
				LexicalScope lexicalScope = this.LexicalScope;
				if (lexicalScope == null) return ((ILogicalTreeNode)this).Parent as LexicalState;
				if (lexicalScope.LexicalState != null) return lexicalScope.LexicalState;

				// The end group of a transition belongs to the state of the scope that makes the transition
				LexicalScopeLexicalStateTransition transition = ((ILogicalTreeNode)lexicalScope).Parent as LexicalScopeLexicalStateTransition;
				return ((transition != null) && (transition.ParentLexicalScope != null)) ? transition.ParentLexicalScope.LexicalState : null;
			}
		}

		/// <summary>
		/// Gets or sets a regular expression that must match right after a match of the group.
		/// </summary>
		public string LookAheadPattern {
			get { return this.lookAheadPattern; }
			set { this.lookAheadPattern = value; }
		}

		/// <summary>
		/// Gets or sets a regular expression that must match right before a match of the group.
		/// </summary>
		public string LookBehindPattern {
			get { return this.lookBehindPattern; }
			set { this.lookBehindPattern = value; }
		}

		/// <summary>
		/// Gets the kind of the patterns.
		/// </summary>
		public LexicalPatternType PatternType {
			get { return this.patternType; }
		}

		/// <summary>
		/// Gets or sets the group that opens the bracket closed by this group.
		/// </summary>
		public LexicalPatternGroup StartBracket {
			get { return this.startBracket; }
			set { this.startBracket = value; }
		}

		/// <summary>
		/// Gets or sets the token ID.
		/// </summary>
		public int TokenID {
			get { return this.tokenID; }
			set { this.tokenID = value; }
		}

		/// <summary>
		/// Gets the token key; it is the key of the group unless another was given.
		/// </summary>
		public string TokenKey {
			get { return (this.tokenKey != null) ? this.tokenKey : this.key; }
		}

		/// <summary>
		/// Gets or sets the XML load information of the group.
		/// </summary>
		internal PatternGroupLoadInfo XmlLoadInfo {
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}

		/// <summary>
		/// Gets the pattern at the specified index.
		/// </summary>
		public LexicalPattern this[int index] {
			get { return (LexicalPattern)this.patterns[index]; }
		}
	}
}
