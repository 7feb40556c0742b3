using System;
using System.Collections;
using System.Text;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Splits the text of a document into tokens by the lexical states of a <see cref="SyntaxLanguage"/>.
	/// </summary>
	/// <remarks>
	/// The parser keeps a stack of frames (a state, the scope that entered it and the token that started that scope). At each offset the
	/// end group of the current scope, the start groups of the scopes of the child states and the pattern groups of the state compete, and
	/// the longest match wins (the first one on a tie). Text that nothing matches becomes a token of the state's default key and style.
	/// </remarks>
	internal class LexicalParser {

		/// <summary>
		/// A level of the state stack.
		/// </summary>
		private class Frame {
			internal LexicalState	State;
			internal LexicalScope	Scope;
			internal Token			ParentToken;

			internal Frame(LexicalState state, LexicalScope scope, Token parentToken) {
				this.State = state;
				this.Scope = scope;
				this.ParentToken = parentToken;
			}
		}

		/// <summary>
		/// Parses the text from the specified offset and writes the tokens through the relexer.
		/// </summary>
		/// <param name="language">The language of the document.</param>
		/// <param name="text">The text of the document.</param>
		/// <param name="position">The offset at which to begin, at the start of a token; on return, the offset at which parsing stopped.</param>
		/// <param name="endOffset">The offset at which parsing stops at the latest.</param>
		/// <param name="tokens">The relexer that receives the tokens.</param>
		/// <param name="previousToken">The token before <paramref name="position"/>, whose state parsing resumes, or <c>null</c> to begin in the language's default state.</param>
		/// <param name="limit">The offset from which on parsing stops at the first token that keeps its definition.</param>
		/// <returns>The range of offsets that were parsed.</returns>
		internal Range Parse(SyntaxLanguage language, StringBuilder text, ref int position, int endOffset, ITokenRelexer tokens, Token previousToken, int limit) {
			int startOffset = position;
			int end = Math.Min(text.Length, endOffset);
			int defaultStart = -1;
			Token token;
			ArrayList frames;
			if (previousToken == null) {
				frames = new ArrayList();
				frames.Add(new Frame(language.DefaultLexicalState, null, null));
			}
			else frames = GetFramesAfter(previousToken);

			tokens.SetCachedIndex(position);
			while (position < end) {
				Frame frame = (Frame)frames[frames.Count - 1];
				LexicalPatternGroup endGroup = (frame.Scope != null) ? frame.Scope.EndLexicalPatternGroup : null;

				// Find the longest match: the end of the scope, the start of a child state's scope, a pattern group of the state
				LexicalPatternGroup bestGroup = null;
				LexicalPattern bestPattern = null;
				bool bestLoose = false;
				int bestLength = Match(endGroup, text, position, 0, ref bestGroup, ref bestPattern, ref bestLoose);
				foreach (LexicalState childState in frame.State.ChildLexicalStates) {
					foreach (LexicalScope lexicalScope in childState.LexicalScopes)
						bestLength = Match(lexicalScope.StartLexicalPatternGroup, text, position, bestLength, ref bestGroup, ref bestPattern, ref bestLoose);
				}
				foreach (LexicalPatternGroup group in frame.State.LexicalPatternGroups)
					bestLength = Match(group, text, position, bestLength, ref bestGroup, ref bestPattern, ref bestLoose);

				if (bestLength == 0) {
					// A scope without an end group lasts as long as its state matches
					if ((endGroup == null) && (frames.Count > 1) && (defaultStart == -1)) frames.RemoveAt(frames.Count - 1);
					else {
						if (defaultStart == -1) defaultStart = position;
						position++;
					}
					continue;
				}

				// Text that nothing matched gets the default token of the state
				if (defaultStart != -1) {
					bool stop = Replace(tokens, defaultStart, position - defaultStart, new ParseStateBase(LexicalParseFlags.None, frame.State, frame.Scope, frame.ParentToken), limit, out token);
					defaultStart = -1;
					if (stop) break;
				}

				LexicalParseFlags flags = bestLoose ? LexicalParseFlags.LooseMatch : LexicalParseFlags.None;
				bool isEnd = (bestGroup == endGroup);
				bool isStart = (!isEnd) && (bestGroup.LexicalScope != null) && (bestGroup.LexicalScope.StartLexicalPatternGroup == bestGroup);
				if ((isEnd) && (((Frame)frames[frames.Count - 2]).State.Language != frame.State.Language)) flags |= LexicalParseFlags.LanguageEnd;
				if ((isStart) && (GetEnteredState(bestGroup.LexicalScope).Language != frame.State.Language)) flags |= LexicalParseFlags.LanguageStart;

				bool unchanged = Replace(tokens, position, bestLength, new LexicalPatternGroupParseData(flags, frame.State, frame.Scope, frame.ParentToken, bestGroup, bestPattern), limit, out token);
				position += bestLength;
				if (isEnd) frames.RemoveAt(frames.Count - 1);
				else if (isStart) PushScope(frames, bestGroup.LexicalScope, token);
				if (unchanged) break;
			}
			if (defaultStart != -1) {
				Frame frame = (Frame)frames[frames.Count - 1];
				Replace(tokens, defaultStart, position - defaultStart, new ParseStateBase(LexicalParseFlags.None, frame.State, frame.Scope, frame.ParentToken), limit, out token);
			}

			tokens.CompleteWork();
			return new Range(startOffset, position);
		}

		/// <summary>
		/// Writes a token through the relexer; returns whether it kept its definition at or past the limit, so that parsing can stop.
		/// </summary>
		private static bool Replace(ITokenRelexer tokens, int offset, int length, IParseData parseData, int limit, out Token token) {
			return (!tokens.FastLexicalReplace(offset, length, parseData, out token)) && (offset >= limit);
		}

		/// <summary>
		/// Matches a pattern group at the specified offset; when it is longer than the best match so far, it becomes the best match.
		/// </summary>
		/// <returns>The length of the best match.</returns>
		private static int Match(LexicalPatternGroup group, StringBuilder text, int offset, int bestLength, ref LexicalPatternGroup bestGroup, ref LexicalPattern bestPattern, ref bool bestLoose) {
			if (group == null) return bestLength;
			if (group.LookBehindPattern != null) {
				if (group.lookBehindMatcher == null) group.OnChanged(false, true, false, null);
				int behind = offset;
				if (group.lookBehindMatcher.Match(text, ref behind, text.Length) == MatchResult.NoMatch) return bestLength;
			}

			int length = 0;
			LexicalPattern matchedPattern = null;
			bool loose = false;
			for (int i = 0; i < group.Count; i++) {
				LexicalPattern pattern = group[i];
				if (pattern.compiledNode == null) group.OnChanged(false, false, false, pattern);
				int matchEnd = offset;
				MatchResult result = pattern.compiledNode.Match(text, ref matchEnd, text.Length);
				if ((result != MatchResult.NoMatch) && (matchEnd - offset > length)) {
					length = matchEnd - offset;
					matchedPattern = pattern;
					loose = (result == MatchResult.CaseInsensitiveMatch);
				}
			}
			if (length <= bestLength) return bestLength;

			if (group.LookAheadPattern != null) {
				if (group.lookAheadMatcher == null) group.OnChanged(false, false, true, null);
				int ahead = offset + length;
				if (group.lookAheadMatcher.Match(text, ref ahead, text.Length) == MatchResult.NoMatch) return bestLength;
			}
			bestGroup = group;
			bestPattern = matchedPattern;
			bestLoose = loose;
			return length;
		}

		/// <summary>
		/// Returns the state that a scope's start group enters: the state of the scope, or the state of the child language it moves to.
		/// </summary>
		private static LexicalState GetEnteredState(LexicalScope lexicalScope) {
			if (lexicalScope.LexicalState.LexicalStateTransitionLexicalState != null) return lexicalScope.LexicalState.LexicalStateTransitionLexicalState;
			if (lexicalScope.LexicalStateTransition != null) return lexicalScope.LexicalStateTransition.ChildLexicalState;
			return lexicalScope.LexicalState;
		}

		/// <summary>
		/// Pushes the frames that the start token of a scope enters.
		/// </summary>
		private static void PushScope(ArrayList frames, LexicalScope lexicalScope, Token startToken) {
			LexicalState lexicalState = lexicalScope.LexicalState;
			if (lexicalState.LexicalStateTransitionLexicalState != null) {
				frames.Add(new Frame(lexicalState.LexicalStateTransitionLexicalState, lexicalScope, startToken));
				return;
			}
			frames.Add(new Frame(lexicalState, lexicalScope, startToken));
			if (lexicalScope.LexicalStateTransition != null)
				frames.Add(new Frame(lexicalScope.LexicalStateTransition.ChildLexicalState, lexicalScope.LexicalStateTransition.ChildLexicalScope, startToken));
		}

		/// <summary>
		/// Returns the frames in which a token was parsed, rebuilt from the chain of its scope start tokens.
		/// </summary>
		private static ArrayList GetFramesIn(Token token) {
			Token startToken = token.ParentToken;
			ArrayList frames;
			if (startToken == null) frames = new ArrayList();
			else {
				frames = GetFramesIn(startToken);
				LexicalScope lexicalScope = startToken.LexicalPatternGroup.LexicalScope;
				if (token.LexicalScope != lexicalScope) frames.Add(new Frame(lexicalScope.LexicalState, lexicalScope, startToken));
			}
			frames.Add(new Frame(token.DeclaringLexicalState, token.LexicalScope, startToken));
			return frames;
		}

		/// <summary>
		/// Returns the frames that follow a token.
		/// </summary>
		private static ArrayList GetFramesAfter(Token token) {
			ArrayList frames = GetFramesIn(token);
			LexicalPatternGroup group = token.LexicalPatternGroup;
			if ((group != null) && (group.LexicalScope != null)) {
				if (group.LexicalScope.StartLexicalPatternGroup == group) PushScope(frames, group.LexicalScope, token);
				else if (frames.Count > 1) frames.RemoveAt(frames.Count - 1);
			}
			return frames;
		}
	}
}
