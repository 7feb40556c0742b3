#region Imports

using System;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Moves the caret to the matching bracket.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: move_to_matching_bracket</description></item>
	/// <item><description>No default key assignment.</description></item>
	/// </list>
	/// </example>
	public class MoveToMatchingBracketCommand : EditCommand
	{
		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			BracketHighlighting bracketHighlighting = context.View.BracketHighlighting;
			TokenCollection tokens = context.Document.Tokens;
			int caretOffset = context.View.Selection.EndOffset;
			int tokenIndex = tokens.IndexOf(caretOffset);

			// Determine token
            Token outerToken = tokens[tokenIndex];

			// If the token is a bracket matching highlighted token...
            if (bracketHighlighting.IsHighlightedBracket(outerToken))
			{
				if (bracketHighlighting.MatchingBracketToken == null)
					return;

				// Move to the matching token
				if (outerToken.LexicalPatternGroup.EndBracket == null)
					context.Selection.CollapseTo(bracketHighlighting.MatchingBracketToken.StartOffset);
				else
					context.Selection.CollapseTo(bracketHighlighting.MatchingBracketToken.EndOffset + 1);
				return;
			}

			// Check the token to the left of the caret
			Token startToken = null;
			int startTokenIndex = -1;
			if ((caretOffset > 0) && (!outerToken.Contains(caretOffset - 1)))
			{
				caretOffset--;
				startTokenIndex = tokens.FindTokenIndex(tokenIndex, caretOffset);
				startToken = tokens[startTokenIndex];
				if (bracketHighlighting.IsHighlightedBracket(startToken))
				{
					if (bracketHighlighting.MatchingBracketToken == null)
						return;

					// Move to the matching token
					if (startToken.LexicalPatternGroup.EndBracket == null)
						context.Selection.CollapseTo(bracketHighlighting.MatchingBracketToken.StartOffset);
					else
						context.Selection.CollapseTo(bracketHighlighting.MatchingBracketToken.EndOffset + 1);
					return;
				}
			}

			// Note: [inclusive border] causes us not to run this code
			if (context.SyntaxEditor.BracketHighlightingInclusive)
				return;

			// Move to the opening bracket, if any
			if ((outerToken.LexicalPatternGroup != null) && (outerToken.LexicalPatternGroup.StartBracket != null))
			{
				Token token = bracketHighlighting.FindPreviousBracket(tokens, tokenIndex, outerToken.LexicalPatternGroup.StartBracket, outerToken);
				if (token != null)
					context.Selection.CollapseTo(token.StartOffset);
				return;
			}

			// Move past the closing bracket, if any
			if ((outerToken.LexicalPatternGroup != null) && (outerToken.LexicalPatternGroup.EndBracket != null))
			{
				Token token = bracketHighlighting.FindNextBracket(tokens, tokenIndex, outerToken, outerToken.LexicalPatternGroup.EndBracket);
				if (token != null)
					context.Selection.CollapseTo(token.EndOffset + 1);
				return;
			}

			// If a bracketed token sequence exists on the left...
			if ((startToken != null) && (startToken.LexicalPatternGroup != null) && (startToken.LexicalPatternGroup.EndBracket != null))
			{
				Token token = bracketHighlighting.FindNextBracket(tokens, startTokenIndex, startToken, startToken.LexicalPatternGroup.EndBracket);
				if (token != null)
					context.Selection.CollapseTo(token.EndOffset + 1);
			}
		}
		#endregion
	}
}
