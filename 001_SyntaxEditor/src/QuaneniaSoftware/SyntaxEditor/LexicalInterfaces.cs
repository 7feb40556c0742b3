namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides the language element that a token represents: its state, pattern group, pattern, style and flags.
	/// </summary>
	public interface IParseData {
		/// <summary>Returns the lexical state in which the token was parsed.</summary>
		LexicalState a();
		/// <summary>Sets the parse flags.</summary>
		void a(LexicalParseFlags flags);
		/// <summary>Returns the parse flags.</summary>
		LexicalParseFlags b();
		/// <summary>Returns whether the specified parse flag is set.</summary>
		bool b(LexicalParseFlags flag);
		/// <summary>Returns the highlighting style.</summary>
		HighlightingStyle c();
		/// <summary>Returns whether the token is a content divider.</summary>
		bool d();
		/// <summary>Returns whether the token is whitespace.</summary>
		bool e();
		/// <summary>Returns the lexical pattern, if any.</summary>
		LexicalPattern f();
		/// <summary>Returns the lexical pattern group, if any.</summary>
		LexicalPatternGroup g();
		/// <summary>Returns the lexical scope in which the token was parsed, if any.</summary>
		LexicalScope h();
		/// <summary>Returns the lexical state of the token.</summary>
		LexicalState i();
		/// <summary>Returns the language of the token.</summary>
		SyntaxLanguage j();
		/// <summary>Returns the token that started the scope of the token, if any.</summary>
		Token k();
		/// <summary>Returns the token ID.</summary>
		int l();
		/// <summary>Returns the token key.</summary>
		string m();
	}

	/// <summary>
	/// Receives the tokens that the <see cref="LexicalParser"/> produces.
	/// </summary>
	internal interface ITokenRelexer {
		/// <summary>Prepares the relexer for tokens from the specified offset on.</summary>
		void SetCachedIndex(int startOffset);
		/// <summary>Stores a lexed token; returns <c>false</c> when a token of the same extent already had an equal definition.</summary>
		bool FastLexicalReplace(int offset, int length, IParseData parseData, out Token currentToken);
		/// <summary>Ends a relex.</summary>
		void CompleteWork();
	}

	/// <summary>
	/// Provides the data of an outlining node.
	/// </summary>
	public interface IOutliningNodeParseData {
		/// <summary>Gets whether the node indicator is visible.</summary>
		bool IndicatorVisible { get; }
		/// <summary>Gets whether the node marks a transition between languages.</summary>
		bool IsLanguageTransition { get; }
		/// <summary>Gets the key of the node.</summary>
		string Key { get; }
	}
}
