/*
 * Finds every occurrence of an expression in a text, either as a literal string or as a regular
 * expression. The results are returned as a TextFinds collection whose entries hold the matched
 * text, start index, length and a running ordinal. Each search replaces the finds field that the
 * TextFinds property exposes. An empty text or expression returns a fresh empty collection and
 * leaves that field unchanged.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DralaLin.Text.Forms
{
	public class TextSearcher 
	{
		private string text;
		private SearchType type;
		private string exp;
		private bool caseless;
		private RegexOptions rop;

		private TextFinds finds = new TextFinds();

		public TextSearcher(string expression,string text)
		{
			this.exp = expression;
			this.text = text;
			this.type = SearchType.String;
		}

		public TextSearcher(SearchType type,string expression,string text) : this(expression,text)
		{
			this.type = type;
		}

		public string Text
		{
			get {
				return text;
			}
			set {
				text = value;
			}
		}

		public string Expression
		{
			get {
				return exp;
			}
			set {
				exp = value;
			}
		}

		public SearchType SearchType
		{
			get {
				return type;
			}
			set {
				type = value;
			}
		}

		public bool IgnoreCase
		{
			get {
				return caseless;
			}
			set {
				caseless = value;
			}
		}

		public TextFinds TextFinds
		{
			get {
				return finds;
			}
		}

		internal RegexOptions RegexOptions
		{
			get {
				return rop;
			}
		}

		public TextFinds Search()
		{
			if (text == null ||
				text.Equals(String.Empty) ||
				exp == null ||
				exp.Equals(String.Empty))
				return new TextFinds();
				
			if (type == SearchType.Regex)
				return SearchRegex();
			else
				return SearchString();
		}

		private TextFinds SearchRegex()
		{
			finds = new TextFinds();
			
			int i = 0;
			Regex s = null;
			// Multiline lets ^ and $ match at line ends. Because of IgnorePatternWhitespace,
			// unescaped spaces in the expression are ignored, so a literal space must be escaped.
			// The options are kept in rop for internal readers.
			if (caseless)
				rop = RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace;
			else
				rop = RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace;

			s = new Regex(exp,rop); 
			if (s.IsMatch(text)) {
				for (Match m = s.Match(text); m.Success; m = m.NextMatch())
					finds.Add(new TextFind(m.Value,m.Index,m.Length,i++));
			}
			return finds;
		}

		private TextFinds SearchString()
		{
			finds = new TextFinds();
			
			int i = 0;
			if (caseless) {
				CompareInfo ci = CultureInfo.InvariantCulture.CompareInfo;
				int si = -1;
				do {
					// Each search resumes one past the last hit, so overlapping hits are all
					// found: "aa" in "aaa" yields indexes 0 and 1.
					si = ci.IndexOf(text,exp,si+1,CompareOptions.OrdinalIgnoreCase);
					if (si > -1)
						finds.Add(new TextFind(text.Substring(si,exp.Length),si,exp.Length,i++));
				} while (si > -1);
			} else {
				int si = -1;
				do {
					si = text.IndexOf(exp,si+1,StringComparison.Ordinal);
					if (si > -1)
						finds.Add(new TextFind(text.Substring(si,exp.Length),si,exp.Length,i++));
				} while (si > -1);
			}
			return finds;
		}
	}
}
