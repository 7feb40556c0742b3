using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the options of a find or replace operation.
	/// </summary>
	public class FindReplaceOptions
	{
		private string findText = string.Empty;
		private string replaceText = string.Empty;
		private bool matchCase;
		private bool matchWholeWord;
		private bool searchUp;
		private bool useRegularExpressions;

		/// <summary>
		/// Gets or sets the text to find.
		/// </summary>
		/// <value>The text to find; a regular expression when <see cref="UseRegularExpressions"/> is set.</value>
		public string FindText
		{
			get { return findText; }
			set { findText = (value == null) ? string.Empty : value; }
		}

		/// <summary>
		/// Gets or sets the text that replaces a match.
		/// </summary>
		/// <value>The text that replaces a match; <c>$n</c> stands for group <c>n</c> when <see cref="UseRegularExpressions"/> is set.</value>
		public string ReplaceText
		{
			get { return replaceText; }
			set { replaceText = (value == null) ? string.Empty : value; }
		}

		/// <summary>
		/// Gets or sets whether the case of the text must match.
		/// </summary>
		public bool MatchCase
		{
			get { return matchCase; }
			set { matchCase = value; }
		}

		/// <summary>
		/// Gets or sets whether a match must be a whole word.
		/// </summary>
		public bool MatchWholeWord
		{
			get { return matchWholeWord; }
			set { matchWholeWord = value; }
		}

		/// <summary>
		/// Gets or sets whether the search goes towards the start of the document.
		/// </summary>
		public bool SearchUp
		{
			get { return searchUp; }
			set { searchUp = value; }
		}

		/// <summary>
		/// Gets or sets whether <see cref="FindText"/> is a regular expression.
		/// </summary>
		public bool UseRegularExpressions
		{
			get { return useRegularExpressions; }
			set { useRegularExpressions = value; }
		}

		/// <summary>
		/// Returns a <see cref="PatternMatcher"/> for <see cref="FindText"/>.
		/// </summary>
		/// <returns>A <see cref="PatternMatcher"/> for <see cref="FindText"/>.</returns>
		internal PatternMatcher CreateMatcher()
		{
			CaseSensitivity caseSensitivity = (matchCase) ? CaseSensitivity.Sensitive : CaseSensitivity.Insensitive;
			RegexNode node;
			if (useRegularExpressions)
				node = new RegexParser().Parse(findText, true, false, null, caseSensitivity);
			else
				node = new RegexNode(4, findText, caseSensitivity);
			return RegexCompiler.Compile(node, false);
		}
	}
}
