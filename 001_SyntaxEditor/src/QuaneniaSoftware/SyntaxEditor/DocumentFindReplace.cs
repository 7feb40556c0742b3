using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides find and replace operations over the text of a <see cref="Document"/>.
	/// </summary>
	public class DocumentFindReplace
	{
		private Document document;

		/// <summary>
		/// Creates a new <see cref="DocumentFindReplace"/> instance.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> to search.</param>
		internal DocumentFindReplace(Document document)
		{
			this.document = document;
		}

		/// <summary>
		/// Finds the next match from an offset, towards the end of the document or, when <see cref="FindReplaceOptions.SearchUp"/> is set,
		/// towards its start (a match then ends at or before the offset).
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> that describe the search.</param>
		/// <param name="startOffset">The offset at which the search begins.</param>
		/// <returns>The <see cref="FindReplaceResult"/> of the match, or <c>null</c> when there is none.</returns>
		public FindReplaceResult Find(FindReplaceOptions options, int startOffset)
		{
			return this.Find(options, options.CreateMatcher(), startOffset, true);
		}

		/// <summary>
		/// Finds the next match from an offset with a compiled matcher, skipping text hidden by outlining unless <paramref name="skipOutliningCheck"/> is set.
		/// </summary>
		internal FindReplaceResult Find(FindReplaceOptions options, PatternMatcher matcher, int startOffset, bool skipOutliningCheck)
		{
			int offset, length;
			FindReplaceGroupCollection groups;
			while ((startOffset >= 0) && (startOffset <= document.Length))
			{
				bool found = (options.SearchUp) ?
					document.FindBackward(matcher, startOffset, 0, skipOutliningCheck, out offset, out length, out groups) :
					document.FindForward(matcher, startOffset, document.Length, skipOutliningCheck, out offset, out length, out groups);
				if (!found)
					return null;
				if (!options.MatchWholeWord || (!this.IsWordCharacter(offset - 1) && !this.IsWordCharacter(offset + length)))
					return new FindReplaceResult(offset, length, groups);
				startOffset = (options.SearchUp) ? offset + length - 1 : offset + 1;
			}
			return null;
		}

		/// <summary>
		/// Replaces every match in the document as one undoable modification.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> that describe the search and the replacement.</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> with the matches that were replaced.</returns>
		public FindReplaceResultSet ReplaceAll(FindReplaceOptions options)
		{
			FindReplaceResultSet resultSet = new FindReplaceResultSet();
			PatternMatcher matcher = options.CreateMatcher();
			bool searchUp = options.SearchUp;
			options.SearchUp = false;
			try
			{
				document.UndoRedo.StartGroup(DocumentModificationType.Typing);
				int offset = 0;
				FindReplaceResult result;
				while ((result = this.Find(options, matcher, offset, true)) != null)
				{
					string replaceText = GetPreviewReplaceText(options, result.Groups);
					document.UndoableInsert(DocumentModificationType.Typing, result.Offset, result.Length, replaceText);
					resultSet.AddResult(result);
					offset = result.Offset + replaceText.Length;
					if (result.Length == 0)
						offset++;
				}
			}
			finally
			{
				document.UndoRedo.EndGroup();
				options.SearchUp = searchUp;
			}
			resultSet.SetReplaceDone(resultSet.Count > 0);
			return resultSet;
		}

		/// <summary>
		/// Returns the text that replaces a match.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> that hold the replacement text.</param>
		/// <param name="groups">The groups of the match.</param>
		/// <returns>The text that replaces the match.</returns>
		internal static string GetPreviewReplaceText(FindReplaceOptions options, FindReplaceGroupCollection groups)
		{
			if (!options.UseRegularExpressions)
				return options.ReplaceText;

			// Substitute the groups named by $n
			StringBuilder text = new StringBuilder();
			RegexNode sequence = new RegexParser().Parse(options.ReplaceText, true, true, null, CaseSensitivity.Sensitive);
			foreach (RegexNode node in sequence.b())
			{
				if (node.@as == 26)
				{
					FindReplaceGroup group = groups[node.text];
					if (group != null)
						text.Append(group.Text);
				}
				else
					text.Append(node.character);
			}
			return text.ToString();
		}

		/// <summary>
		/// Returns whether the character at an offset belongs to a word.
		/// </summary>
		private bool IsWordCharacter(int offset)
		{
			if ((offset < 0) || (offset >= document.Length))
				return false;
			char character = document[offset];
			return char.IsLetterOrDigit(character) || document.Language.WordContainsAdditionalCharacters.Contains(character);
		}
	}
}
