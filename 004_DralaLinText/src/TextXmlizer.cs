/*
 * Turns tab-indented text into XML, one element per line. On each line the first token that is
 * neither whitespace nor a symbol names the element, and later words become attributes. The
 * constructor trims the text and runs Parse at once, so Xml is ready after construction. The tab
 * count of each line, compared with the line before, decides how many open elements are closed
 * first.
 */
using System;
using System.IO;
using System.Xml;
using DralaLin.Text.Parse;

namespace DralaLin.Text
{
	public class TextXmlizer
	{
		private string text;
		private string xml;

		public TextXmlizer(string text)
		{
			this.Text = text;
			this.Parse();
		}

		public string Text { get { return this.text; } set { this.text = value.Trim(); } }
		public string Xml { get { return this.xml; } set { this.xml = value.Trim(); } }

		public string Parse()
		{
			int previousTabCount = 0;

			// Lines are split on '\n' alone, so CRLF is turned into LF first.
			string text = this.text.Replace("\r\n", "\n");

			string[] lines = text.Split('\n');

			TextWriter sw = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);

            foreach (string line in lines)
			{
				CustomTokenizer tokenizer = new CustomTokenizer(line);

				int tabCount = 0;
				int tokenIndex = 0;
				bool hasContents = false;
				string tokenName = null;
				foreach (Token token in tokenizer.Tokens)
				{
					if (tokenName == null && token.TokenType != TokenType.Whitespace && token.TokenType != TokenType.Symbol)
					{
						tokenName = token.Text;
					}

					// Counts every token that is exactly a tab, wherever it appears on the line.
					if (token.Text.Equals("\t"))
					{
						tabCount++;
					}

					hasContents = token.TokenType == TokenType.Symbol;
				}

				// Lines that hold only whitespace or symbols produce no element.
				if (tokenName == null) continue;

				// For example, going from 2 tabs to 1 closes the previous sibling plus one more
				// level, 2 elements in all.
				if (tabCount > 0 && tabCount <= previousTabCount)
				{
					writer.WriteEndElement();
					for (int level = tabCount; level < previousTabCount; level++)
					{
						writer.WriteEndElement();
					}
				}

				writer.WriteStartElement(tokenName);
				tokenName = null;

				foreach (Token token in tokenizer.Tokens)
				{
					if (tokenName != null && token.TokenType != TokenType.Whitespace && token.TokenType != TokenType.Symbol)
					{
						// For "a b=c", b is followed by '=', so it gets the attribute value "c"
						// from two tokens ahead. "c" itself is skipped because the token before it
						// is a symbol.
						if (tokenizer.Tokens.Count > tokenIndex + 1 && tokenizer.Tokens[tokenIndex + 1].TokenType == TokenType.Symbol && !hasContents)
						{
							writer.WriteAttributeString(token.Text, tokenizer.Tokens[tokenIndex + 2].Text);
						}
						else if (!hasContents)
						{
							writer.WriteAttributeString(token.Text, string.Empty);
						}
					}

					if (tokenName == null && token.TokenType != TokenType.Whitespace && token.TokenType != TokenType.Symbol)
					{
						tokenName = token.Text;
					}

					hasContents = token.TokenType == TokenType.Symbol;
					tokenIndex++;
				}

				previousTabCount = tabCount;
			}
			

			// Closes previousTabCount + 1 elements, and the guarded call below closes one more if
			// one is still open.
			for (int i = previousTabCount; i >= 0; i--)
			{
				writer.WriteEndElement();
			}
			try
			{
				writer.WriteEndElement();
			}
			catch { }

			this.xml = sw.ToString();

			writer = null;
			sw = null;

            return this.xml;
		}
	}
}
