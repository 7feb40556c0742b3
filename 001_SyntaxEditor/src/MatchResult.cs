/// <summary>
/// Specifies the result of a <see cref="PatternMatcher"/> match.
/// </summary>
internal enum MatchResult {
	/// <summary>The pattern did not match.</summary>
	NoMatch,
	/// <summary>The pattern matched.</summary>
	Match,
	/// <summary>The pattern matched, and a case-tracking part of it matched text in another case.</summary>
	CaseInsensitiveMatch
}
