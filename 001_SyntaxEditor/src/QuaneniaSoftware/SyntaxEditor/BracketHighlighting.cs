namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Provides methods to perform bracket highlighting within an editor.
	/// </summary>
	public class BracketHighlighting {
		private Token					begBracketToken;			// The bracket token at the caret
		private Token					endBracketToken;			// The matching bracket token
		private EditorView				view;						// A reference to the view

		/// <summary>
		/// Initializes a new instance of the BracketHighlighting class.
		/// </summary>
		/// <param name="view">The view that owns this highlighter.</param>
		internal BracketHighlighting(EditorView view) {
			this.view = view;
		}
		
		/// <summary>
		/// Removes any highlights.
		/// </summary>
		internal void ClearHighlighting() {
			// Remove bracket highlighting
			if (begBracketToken != null) {
				view.InvalidateOffsetRange(begBracketToken.StartOffset, begBracketToken.Length);
				begBracketToken = null;
				view.SyntaxEditor.Update();
			}
			
			// Remove matching bracket highlighting
			if (endBracketToken != null) {
				view.InvalidateOffsetRange(endBracketToken.StartOffset, endBracketToken.Length);
				endBracketToken = null;
				view.SyntaxEditor.Update();
			}
		}
		
		/// <summary>
		/// Returns the matching bracket token searching backward in the specified collection.
		/// </summary>
		/// <param name="collection">The collection being scanned.</param>
		/// <param name="index">The index of the token in the collection where the search begins.</param>
		/// <param name="patternGroup">The pattern group to match.</param>
		/// <param name="token">The token to match the bracket with.</param>
		/// <returns>If a match is found, a <see cref="Token"/> object; otherwise, <b>null</b>.</returns>
		internal Token FindPreviousBracket(TokenCollection collection, int index, LexicalPatternGroup patternGroup, Token token) {
			int count = 1;
			Token compareToken = collection[index];

			while (index > 0) {
				compareToken = collection[--index];
				
				// Check for the matching bracket
				if (compareToken.LexicalPatternGroup == patternGroup) {
					if (--count == 0) return compareToken;
				}

				// Compensate for nested tokens
				else if (compareToken.LexicalPatternGroup == token.LexicalPatternGroup)
					count++;
			}

			return null;
		}

		/// <summary>
		/// Returns the matching bracket token searching forward in the specified collection.
		/// </summary>
		/// <param name="collection">The collection being scanned.</param>
		/// <param name="index">The index of the token in the collection where the search begins.</param>
		/// <param name="token">The token to match the bracket with.</param>
		/// <param name="patternGroup">The pattern group to match.</param>
		/// <returns>If a match is found, a <see cref="Token"/> object; otherwise, <b>null</b>.</returns>
		internal Token FindNextBracket(TokenCollection collection, int index, Token token, LexicalPatternGroup patternGroup) {
			int count = 1;
			Token compareToken = collection[index];

			while (index < collection.Count - 1) {
				compareToken = collection[++index];
				
				// Check for the matching bracket
				if (compareToken.LexicalPatternGroup == patternGroup) {
					if (--count == 0) return compareToken;
				}

				// Compensate for nested tokens
				else if (compareToken.LexicalPatternGroup == token.LexicalPatternGroup)
					count++;
			}

			return null;
		}
		
		/// <summary>
		/// Updates the bracket highlighting for the current selection.
		/// </summary>
		internal void UpdateHighlighting() {

			// If there is a selection, remove the highlighting
			if (view.Selection.Length != 0) {
				ClearHighlighting();
				return;
			}

			TokenCollection collection = view.SyntaxEditor.Document.Tokens;
			int offset = view.Selection.EndOffset;
			int index = collection.IndexOf(offset);
			Token token = collection[index];
			LexicalPatternGroup patternGroup = token.LexicalPatternGroup;
			bool includeLeft = true;
			bool includeRight = true;
			
			// Limit the bracket sides unless highlighting is inclusive
			if (!view.SyntaxEditor.BracketHighlightingInclusive) {
				includeLeft = view.Selection.EndOffset == (token.EndOffset + 1);
				includeRight = view.Selection.EndOffset == token.StartOffset;
			}

			bool isBracket = (patternGroup != null) && ((includeLeft && (patternGroup.StartBracket != null)) || (includeRight && (patternGroup.EndBracket != null)));

			// This token is not a bracket, so check the token before the caret
			if (!isBracket) {
				if ((offset <= 0) || token.Contains(offset - 1)) {
					ClearHighlighting();
					return;
				}

				offset--;
				index = collection.FindTokenIndex(index, offset);
				if (index == -1) {
					ClearHighlighting();
					return;
				}
				token = collection[index];
				patternGroup = token.LexicalPatternGroup;
				includeLeft = true;
				includeRight = true;
				if (!view.SyntaxEditor.BracketHighlightingInclusive) {
					includeLeft = view.Selection.EndOffset == (token.EndOffset + 1);
					includeRight = view.Selection.EndOffset == token.StartOffset;
				}

				isBracket = (patternGroup != null) && ((includeLeft && (patternGroup.StartBracket != null)) || (includeRight && (patternGroup.EndBracket != null)));
				if (!isBracket) {
					ClearHighlighting();
					return;
				}
			}

			// If the new bracket token is not the same as the old bracket token, highlight it
			if (begBracketToken != token) {
				bool refreshed = false;
				if (begBracketToken != null) {
					view.InvalidateOffsetRange(begBracketToken.StartOffset, begBracketToken.Length);
					refreshed = true;
				}
				begBracketToken = token;
				if (refreshed)
					view.SyntaxEditor.Update();
				view.InvalidateOffsetRange(begBracketToken.StartOffset, begBracketToken.Length);
				view.SyntaxEditor.Update();
			}

			// Locate the corresponding bracket
			Token matchingToken;
			if (patternGroup.EndBracket == null)
				matchingToken = FindPreviousBracket(collection, index, patternGroup.StartBracket, token);
			else
				matchingToken = FindNextBracket(collection, index, token, patternGroup.EndBracket);

			if (endBracketToken == matchingToken)
				return;

			// Remove the old corresponding token highlighting
			bool matchRefreshed = false;
			if (endBracketToken != null) {
				view.InvalidateOffsetRange(endBracketToken.StartOffset, endBracketToken.Length);
				matchRefreshed = true;
			}
			endBracketToken = matchingToken;
			if (matchRefreshed)
				view.SyntaxEditor.Update();

			// If there is a new corresponding token, highlight it
			if (endBracketToken != null) {
				view.InvalidateOffsetRange(endBracketToken.StartOffset, endBracketToken.Length);
				view.SyntaxEditor.Update();
			}
		}
		
		/// <summary>
		/// Returns the highlighted bracket token if one was found, otherwise returns null.
		/// </summary>
		public Token BracketToken {
			get {return this.begBracketToken;}
		}
		
		/// <summary>
		/// Returns whether the specified token is a highlighted bracket token.
		/// </summary>
		/// <param name="token">The token to check.</param>
		/// <returns><b>true</b> if the token is a highlighted bracket token; otherwise <b>false</b>.</returns>
		public bool IsHighlightedBracket(Token token) {
			if (token == this.begBracketToken) return true;
			else if (token == this.endBracketToken) return true;
			else return false;
		}
		
		/// <summary>
		/// Returns a Token value of a corresponding bracket if one was found, otherwise returns null.
		/// </summary>
		public Token MatchingBracketToken {
			get {return this.endBracketToken;}
		}
	}

}
