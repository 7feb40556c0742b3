/*
 * Builds an RTF document from source text by tokenizing it and wrapping each token in colour, bold
 * and font codes chosen from a SyntaxConfig. Only Render does work: it tokenizes Text, writes the
 * font and colour tables, emits the tokens, stores the result in Rtf and raises OnRenderComplete.
 * Changing Text, Font or SyntaxConfig takes effect at the next Render.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using DralaLin.Text.Parse;

namespace DralaLin.Text.Forms
{
	internal class SyntaxRtf
	{
		private SyntaxConfig config;
		private CustomTokenizer ct;
		private string text = string.Empty;
		private string rtf = string.Empty;
		/// <summary>
		/// False only while Render runs; it is set true before the completion event fires.
		/// </summary>
		private bool done = true;
		private Font font = new Font("Courier New", 9.75F);

		private EventHandler renderCompleteHandler;

		public SyntaxRtf()
		{
			config = SyntaxConfig.CSharp;
		}

		public SyntaxRtf(SyntaxConfig config)
		{
			this.config = config;
		}

		public SyntaxRtf(SyntaxConfig config, string text) : this(config)
		{
			this.text = text;
		}

		public SyntaxConfig SyntaxConfig
		{
			get { return config; }
			set { config = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public string Rtf
		{
			get { return rtf; }
			set { rtf = value; }
		}

		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		public bool Done
		{
			get { return done; }
		}

		public void Render()
		{
			done = false;
			// Later renders reuse the tokenizer, assigning the new text and tokenizing again.
			if (ct == null)
				ct = new CustomTokenizer(text);
			else
			{
				ct.Text = text;
				ct.Tokenize();
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("{\\rtf1\\ansi\\ansicpg1252\\deff0{\\fonttbl{\\f0\\fnil " + font.Name + ";}{\\f1\\fnil\\fcharset0 " + font.Name + ";}}");
			// Colour 0 is the default, so the entries below become \cf1 operator, \cf2 special
			// word, \cf3 keyword and \cf4 comment.
			sb.Append("{\\colortbl ;");
			sb.Append(string.Format("\\red{0}\\green{1}\\blue{2};", config.OperatorColor.R, config.OperatorColor.G, config.OperatorColor.B));
			sb.Append(string.Format("\\red{0}\\green{1}\\blue{2};", config.SpecialWordColor.R, config.SpecialWordColor.G, config.SpecialWordColor.B));
			sb.Append(string.Format("\\red{0}\\green{1}\\blue{2};", config.KeywordColor.R, config.KeywordColor.G, config.KeywordColor.B));
			sb.Append(string.Format("\\red{0}\\green{1}\\blue{2};", config.CommentColor.R, config.CommentColor.G, config.CommentColor.B));
			sb.Append("}");
			// Font size is written in half-points and truncated, so 9.75 pt gives \fs19.
			sb.Append(@"\viewkind4\uc1\pard\lang1033\f0\fs" + (int)(font.Size * 2));
			sb.Append(" ").ToString();
			string start = string.Empty;
			string end = string.Empty;
			bool inComment = false;

			foreach (Token token in ct.Tokens)
			{
				// The lower-cased text is used only for list lookups; the original text is what
				// gets written.
				string tokentext = (config.CaseInsensative) ? token.Text.ToLower() : token.Text;
				start = string.Empty;
				end = string.Empty;
				if (token.TokenState == TokenState.Comment)
				{
					// inComment marks an active comment colour, so a run of comment tokens gets one
					// \cf4, and the next non-comment token resets it with \cf0.
					if (!inComment)
						start = @"\cf4";
					inComment = true;
					if (token.TokenType == TokenType.Symbol)
					{
						// Braces and backslash are RTF control characters, so they are escaped
						// with a backslash.
						if (token.Text.Equals("{") || token.Text.Equals("}") || token.Text.Equals(@"\"))
							start += @"\";
						else if (token.Text.Equals("-") || token.Text.Equals("<"))
						{
							start += "\\f1 ";
							end = "\\f0 " + end;
						}
					}
				}
				else
				{
					if (inComment) sb.Append(@"\cf0 ");
					inComment = false;
					if (token.TokenType == TokenType.Symbol)
					{
						start = @"\cf1";
						end = @"\cf0 ";
						if (config.OperatorBold)
						{
							start += "\\b";
							end = "\\b0" + end;
						}
						if (token.Text.Equals("{") || token.Text.Equals("}") || token.Text.Equals(@"\"))
							start += @"\";
						else if (token.Text.StartsWith("-"))
						{
							start += "\\f1 ";
							end = "\\f0 " + end;
						}
					}
					else if (token.TokenType == TokenType.Word)
					{
						// Keywords win over special words; other words get no codes.
						if (config.Keywords.Contains(tokentext))
						{
							start += "\\cf3";
							end += "\\cf0 ";
						}
						else if (config.SpecialWords.Contains(tokentext))
						{
							start += "\\cf2";
							end += "\\cf0 ";
						}
					}
				}
				sb.Append(start);
				// A character above 127 is written as \uN? (N signed 16-bit), the ? being the one
				// fallback character that \uc1 declares; as it is, \ansicpg1252 would lose it.
				foreach (char c in token.Text)
					if (c > 127) sb.Append("\\u" + (short)c + "?"); else sb.Append(c);
				sb.Append(end);
			}
			sb.Append("}\r");
			string val = sb.ToString();
			// Every newline, including those inside token text, becomes an RTF \par paragraph
			// mark.
			val = val.Replace("\n", "\\par\n");
			rtf = val;
			done = true;

			if (renderCompleteHandler != null)
				renderCompleteHandler(this, EventArgs.Empty);
		}

		public event EventHandler OnRenderComplete
		{
			add
			{
				lock (this)
					renderCompleteHandler += value;
			}
			remove
			{
				lock (this)
					renderCompleteHandler -= value;
			}
		}
	}
}
