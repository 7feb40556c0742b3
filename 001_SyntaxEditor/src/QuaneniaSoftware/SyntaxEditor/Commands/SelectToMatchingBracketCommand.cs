using System;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>
	/// Selects to the matching brace.
	/// </summary>
	public class SelectToMatchingBracketCommand : EditCommand {

		/// <include file='Assemblies/Documentation/All.xml' path='CML/EditCommand/Execute/*'/>
		public override void Execute(EditCommandContext context) {
			BracketHighlighting bracketHighlighter = context.View.BracketHighlighting;
			TokenCollection tokens = context.Document.Tokens;
			int tokenSourceIndex = context.View.Selection.EndOffset;

			int bracketTokenIndex = tokens.IndexOf(tokenSourceIndex);
			Token bracketToken = tokens[bracketTokenIndex];

			// First, try and match current position
			if (bracketHighlighter.IsHighlightedBracket(bracketToken)) {
				if (bracketHighlighter.MatchingBracketToken != null) {
					if (bracketToken.LexicalPatternGroup.EndBracket != null)
						context.Selection.SetRange(bracketToken.StartOffset, bracketHighlighter.MatchingBracketToken.EndOffset + 1);
					else context.Selection.SetRange(bracketHighlighter.MatchingBracketToken.StartOffset, bracketToken.EndOffset + 1);
				}
				return;
			}
			
			// Next, try to match previous position
			Token startBracketToken = null;
			int startBracketTokenIndex = -1;
			if ((tokenSourceIndex > 0) && (!bracketToken.Contains(tokenSourceIndex - 1))) {
				tokenSourceIndex--;
				startBracketTokenIndex = tokens.FindTokenIndex(bracketTokenIndex, tokenSourceIndex);
				startBracketToken = tokens[startBracketTokenIndex];
				if (bracketHighlighter.IsHighlightedBracket(startBracketToken)) {
					if (bracketHighlighter.MatchingBracketToken != null) {
						if (startBracketToken.LexicalPatternGroup.EndBracket != null)
							context.Selection.SetRange(startBracketToken.StartOffset, bracketHighlighter.MatchingBracketToken.EndOffset + 1);
						else context.Selection.SetRange(bracketHighlighter.MatchingBracketToken.StartOffset, startBracketToken.EndOffset + 1);
					}
					return;
				}
			}

			if (context.SyntaxEditor.BracketHighlightingInclusive)
				return;

			// Search backward from an ending point
			if ((bracketToken.LexicalPatternGroup != null) && (bracketToken.LexicalPatternGroup.StartBracket != null)) {
				Token lastBracketToken = bracketHighlighter.FindPreviousBracket(tokens, bracketTokenIndex, bracketToken.LexicalPatternGroup.StartBracket, bracketToken);
				if (lastBracketToken != null)
					context.Selection.SetRange(lastBracketToken.StartOffset, bracketToken.EndOffset + 1);
				return;
			}

			// Search forward from a starting point
			if ((bracketToken.LexicalPatternGroup != null) && (bracketToken.LexicalPatternGroup.EndBracket != null)) {
				Token firstBracketToken = bracketHighlighter.FindNextBracket(tokens, bracketTokenIndex, bracketToken, bracketToken.LexicalPatternGroup.EndBracket);
				if (firstBracketToken != null)
					context.Selection.SetRange(bracketToken.StartOffset, firstBracketToken.EndOffset + 1);
				return;
			}

			// Search forward from the previous starting point
			if ((startBracketToken != null) && (startBracketToken.LexicalPatternGroup != null) && (startBracketToken.LexicalPatternGroup.EndBracket != null)) {
				Token firstBracketToken = bracketHighlighter.FindNextBracket(tokens, startBracketTokenIndex, startBracketToken, startBracketToken.LexicalPatternGroup.EndBracket);
				if (firstBracketToken != null)
					context.Selection.SetRange(startBracketToken.StartOffset, firstBracketToken.EndOffset + 1);
			}
		}

	}

}
