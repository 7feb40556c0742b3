using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// The definition of a token that no pattern group matched: it takes its key, ID and style from its lexical state.
	/// The base of the other token definitions.
	/// </summary>
	internal class ParseStateBase : IParseData {

		private LexicalParseFlags	flags;
		private LexicalScope		lexicalScope;
		private LexicalState		lexicalState;
		private Token				parentToken;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParseStateBase"/> class.
		/// </summary>
		/// <param name="flags">The parse flags.</param>
		/// <param name="lexicalState">The lexical state in which the token was parsed.</param>
		/// <param name="parentToken">The token that started the scope of the token, or <c>null</c>.</param>
		internal ParseStateBase(LexicalParseFlags flags, LexicalState lexicalState, Token parentToken) : this(flags, lexicalState, null, parentToken) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ParseStateBase"/> class.
		/// </summary>
		/// <param name="flags">The parse flags.</param>
		/// <param name="lexicalState">The lexical state in which the token was parsed.</param>
		/// <param name="lexicalScope">The lexical scope in which the token was parsed, or <c>null</c>.</param>
		/// <param name="parentToken">The token that started the scope of the token, or <c>null</c>.</param>
		internal ParseStateBase(LexicalParseFlags flags, LexicalState lexicalState, LexicalScope lexicalScope, Token parentToken) {
			this.flags = flags;
			this.lexicalState = lexicalState;
			this.lexicalScope = lexicalScope;
			this.parentToken = parentToken;
		}

		/// <summary>Returns the token ID.</summary>
		[SpecialName]
		public virtual int GetDefaultIndex() {
			return this.lexicalState.DefaultTokenID;
		}

		/// <summary>Returns the token key.</summary>
		[SpecialName]
		public virtual string GetLabel() {
			return this.lexicalState.DefaultTokenKey;
		}

		public LexicalState a() { return this.lexicalState; }
		public void a(LexicalParseFlags flags) { this.flags = flags; }
		public LexicalParseFlags b() { return this.flags; }
		public bool b(LexicalParseFlags flag) { return (this.flags & flag) == flag; }
		public virtual HighlightingStyle c() { return this.lexicalState.DefaultHighlightingStyle; }
		public virtual bool d() { return false; }
		public virtual bool e() { return false; }
		public virtual LexicalPattern f() { return null; }
		public virtual LexicalPatternGroup g() { return null; }
		public LexicalScope h() { return this.lexicalScope; }
		public virtual LexicalState i() { return this.lexicalState; }
		public SyntaxLanguage j() { return this.i().Language; }
		public Token k() { return this.parentToken; }
		public int l() { return this.GetDefaultIndex(); }
		public string m() { return this.GetLabel(); }

		/// <summary>
		/// Returns whether the specified object is a definition of the same kind with the same values.
		/// </summary>
		public override bool Equals(object obj) {
			ParseStateBase other = obj as ParseStateBase;
			return (other != null) && (other.GetType() == this.GetType()) && (other.flags == this.flags) && (other.lexicalState == this.lexicalState)
				&& (other.lexicalScope == this.lexicalScope) && (other.parentToken == this.parentToken);
		}

		/// <summary>
		/// Returns the hash code of the definition.
		/// </summary>
		public override int GetHashCode() {
			return ((this.lexicalState != null) ? this.lexicalState.GetHashCode() : 0) ^ (int)this.flags;
		}
	}

	/// <summary>
	/// The definition of a token that a pattern of a <see cref="LexicalPatternGroup"/> matched.
	/// </summary>
	internal class LexicalPatternGroupParseData : ParseStateBase {

		private LexicalPatternGroup		lexicalPatternGroup;
		private LexicalPattern			lexicalPattern;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPatternGroupParseData"/> class.
		/// </summary>
		internal LexicalPatternGroupParseData(LexicalParseFlags flags, LexicalState lexicalState, LexicalScope lexicalScope, Token parentToken, LexicalPatternGroup lexicalPatternGroup, LexicalPattern lexicalPattern)
			: base(flags, lexicalState, lexicalScope, parentToken) {
			this.lexicalPatternGroup = lexicalPatternGroup;
			this.lexicalPattern = lexicalPattern;
		}

		public override int GetDefaultIndex() { return this.lexicalPatternGroup.TokenID; }
		public override string GetLabel() { return this.lexicalPatternGroup.TokenKey; }
		public override HighlightingStyle c() { return this.lexicalPatternGroup.HighlightingStyle; }
		public override bool d() { return this.lexicalPatternGroup.IsContentDivider; }
		public override bool e() { return this.lexicalPatternGroup.IsWhitespace; }
		public override LexicalPattern f() { return this.lexicalPattern; }
		public override LexicalPatternGroup g() { return this.lexicalPatternGroup; }
		public override LexicalState i() { return (this.lexicalPatternGroup.LexicalState != null) ? this.lexicalPatternGroup.LexicalState : this.a(); }

		/// <summary>
		/// Returns whether the specified object is a definition from the same pattern with the same values.
		/// </summary>
		public override bool Equals(object obj) {
			LexicalPatternGroupParseData other = obj as LexicalPatternGroupParseData;
			return (other != null) && (other.lexicalPatternGroup == this.lexicalPatternGroup) && (other.lexicalPattern == this.lexicalPattern) && base.Equals(obj);
		}

		/// <summary>
		/// Returns the hash code of the definition.
		/// </summary>
		public override int GetHashCode() {
			return base.GetHashCode() ^ this.lexicalPatternGroup.GetHashCode();
		}
	}
}
