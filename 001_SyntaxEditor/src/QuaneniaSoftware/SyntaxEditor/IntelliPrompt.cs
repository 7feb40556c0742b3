using System.Globalization;
using System.Text;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
public class IntelliPrompt : DisposableObject
	{
		private IntelliPromptCodeSnippets codeSnippets;

		private IntelliPromptInfoTip infoTip;

		private IntelliPromptMemberList memberList;

		private IntelliPromptQuickInfo quickInfo;

		private SyntaxEditor syntaxEditor;

		internal IntelliPrompt(SyntaxEditor view)
		{
			this.syntaxEditor = view;
			this.codeSnippets = new IntelliPromptCodeSnippets(this);
			this.infoTip = new IntelliPromptInfoTip(this);
			this.memberList = new IntelliPromptMemberList(this);
			this.quickInfo = new IntelliPromptQuickInfo(this);
		}

		internal static string EscapeMarkup(string value)
		{
			StringBuilder stringBuilder = new StringBuilder();
			int key = 17;
			foreach (char c in value)
			{
				switch (c)
				{
				case '"':
					stringBuilder.Append(Module.DecryptString("", key));
					break;
				case '&':
					stringBuilder.Append(Module.DecryptString("", key));
					break;
				case '\n':
					stringBuilder.Append(Module.DecryptString("", key));
					break;
				case '\r':
					break;
				case '<':
					stringBuilder.Append(Module.DecryptString("", key));
					break;
				default:
					switch (c)
					{
					case '>':
						stringBuilder.Append(Module.DecryptString("", key));
						break;
					default:
						if (c < '\u00a0')
						{
							stringBuilder.Append(c);
						}
						else
						{
							stringBuilder.Append(Module.DecryptString("", key) + ((int)c).ToString(NumberFormatInfo.InvariantInfo) + Module.DecryptString("", key));
						}
						break;
					}
					break;
				}
			}
			return stringBuilder.ToString();
		}

		internal SyntaxEditor SyntaxEditor
		{
			get
			{
				return this.syntaxEditor;
			}
		}

		public IntelliPromptCodeSnippets CodeSnippets
		{
			get
			{
				return this.codeSnippets;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.infoTip != null)
				{
					this.infoTip.Dispose();
					this.infoTip = null;
				}
				if (this.memberList != null)
				{
					this.memberList.Dispose();
					this.memberList = null;
				}
				if (this.quickInfo != null)
				{
					this.quickInfo.Dispose();
					this.quickInfo = null;
				}
			}
			base.Dispose(disposing);
		}

		public string EscapeMarkupText(string text)
		{
			return IntelliPrompt.EscapeMarkup(text);
		}

		public IntelliPromptInfoTip InfoTip
		{
			get
			{
				return this.infoTip;
			}
		}

		public IntelliPromptMemberList MemberList
		{
			get
			{
				return this.memberList;
			}
		}

		public IntelliPromptQuickInfo QuickInfo
		{
			get
			{
				return this.quickInfo;
			}
		}
	}
}
