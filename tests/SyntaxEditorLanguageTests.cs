/*
 * Tests the shipped CSharpLite language definition and the lexer built from it: loading, saving
 * and reloading both plain and with a key, the token stream of a document, relexing after edits,
 * regex find features, loose keyword matching with case correction, CharClass equality, and the
 * error for a missing attribute. DefinitionPath finds the definition file by walking up from the
 * output folder. NewDocument sets the language before the text, and Describe flattens a language
 * into a string so that two loaded copies compare by value.
 */
using System;
using System.IO;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace RegeXPath.Tests
{
	public class SyntaxEditorLanguageTests
	{
		private static string DefinitionPath()
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			while (!File.Exists(Path.Combine(directory, "001_SyntaxEditor/languages/CSharpLite.xml")))
				directory = Path.GetDirectoryName(directory.TrimEnd('/', '\\'));
			return Path.Combine(directory, "001_SyntaxEditor/languages/CSharpLite.xml");
		}

		private static Document NewDocument(string text)
		{
			Document document = new Document();
			document.Language = SyntaxLanguage.LoadFromXml(DefinitionPath(), 0);
			document.Text = text;
			return document;
		}

		// One line per state, scope and group: what a saved and reloaded language must keep
		private static string Describe(SyntaxLanguage language)
		{
			// Styles add their key, colour and italic flag; scopes add only their first start and
			// end patterns; groups add their key, type, case handling, style, whitespace flag, the
			// end bracket's key or "", and then every pattern.
			StringBuilder text = new StringBuilder(language.Key);
			foreach (HighlightingStyle style in language.HighlightingStyles)
				text.AppendFormat("|style {0} {1} {2}", style.Key, style.ForeColor.ToArgb(), style.Italic);
			foreach (LexicalState state in language.LexicalStates)
			{
				text.AppendFormat("|state {0} {1} {2} {3}", state.Key, state.DefaultTokenKey, state.DefaultHighlightingStyle.Key, state.ChildLexicalStates.Count);
				foreach (LexicalScope scope in state.LexicalScopes)
					text.AppendFormat("|scope {0} {1}", scope.StartLexicalPatternGroup[0].Pattern, scope.EndLexicalPatternGroup[0].Pattern);
				foreach (LexicalPatternGroup group in state.LexicalPatternGroups)
				{
					text.AppendFormat("|group {0} {1} {2} {3} {4} {5}", group.Key, group.PatternType, group.CaseSensitivity, group.HighlightingStyle.Key, group.IsWhitespace, (group.EndBracket != null) ? group.EndBracket.Key : "");
					for (int i = 0; i < group.Count; i++)
						text.Append(" ").Append(group[i].Pattern);
				}
			}
			return text.ToString();
		}

		[Fact]
		public void ShippedDefinitionLoads()
		{
			SyntaxLanguage language = SyntaxLanguage.LoadFromXml(DefinitionPath(), 0);
			Assert.Equal("CSharpLite", language.Key);
			Assert.Equal("ROOT", language.DefaultLexicalState.Key);
			Assert.Equal(4, language.LexicalStates.Count);
			Assert.True(language.HighlightingStyles["CommentStyle"].Italic);
			LexicalState root = language.LexicalStates["ROOT"];
			Assert.Equal(3, root.ChildLexicalStates.Count);
			Assert.Equal(20, root.LexicalPatternGroups["Keyword"].Count);
			// Assert.Same shows that the end bracket is the CloseCurlyBrace group object itself,
			// and that the comment scope's end group shares the state and style objects.
			Assert.Same(root.LexicalPatternGroups["CloseCurlyBrace"], root.LexicalPatternGroups["OpenCurlyBrace"].EndBracket);
			LexicalScope comment = language.LexicalStates["CommentState"].LexicalScopes[0];
			Assert.Equal("/*", comment.StartLexicalPatternGroup[0].Pattern);
			Assert.Same(language.LexicalStates["CommentState"], comment.EndLexicalPatternGroup.LexicalState);
			Assert.Same(language.HighlightingStyles["CommentStyle"], comment.EndLexicalPatternGroup.HighlightingStyle);
			Assert.StartsWith("using System;", language.ExampleText);
		}

		[Fact]
		public void SavedLanguageLoadsAgainPlainAndEncrypted()
		{
			SyntaxLanguage language = SyntaxLanguage.LoadFromXml(DefinitionPath(), 0);
			MemoryStream plain = new MemoryStream();
			language.SaveToXml(plain, 0);
			// Saving and reloading with the same argument must rebuild a language that describes
			// identically.
			Assert.Equal(Describe(language), Describe(SyntaxLanguage.LoadFromXml(new MemoryStream(plain.ToArray()), 0)));

			MemoryStream encrypted = new MemoryStream();
			language.SaveToXml(encrypted, 4711);
			// With 4711 the saved bytes no longer contain the text "LexicalState", yet loading
			// them with 4711 restores the same language.
			Assert.DoesNotContain("LexicalState", Encoding.UTF8.GetString(encrypted.ToArray()));
			Assert.Equal(Describe(language), Describe(SyntaxLanguage.LoadFromXml(new MemoryStream(encrypted.ToArray()), 4711)));
		}

		[Fact]
		public void DocumentTokensCarryKeysAndStyles()
		{
			Document document = NewDocument("int x = 4.5; /* a\nb */ \"s\\\"\" @");
			string[] expected = {
				"Keyword KeywordStyle int", "Whitespace Default  ", "Identifier Default x", "Whitespace Default  ", "Operator OperatorStyle =",
				"Whitespace Default  ", "Number NumberStyle 4.5", "Operator OperatorStyle ;", "Whitespace Default  ",
				"CommentStart CommentStyle /*", "CommentText CommentStyle  a\nb ", "CommentEnd CommentStyle */", "Whitespace Default  ",
				"StringStart StringStyle \"", "StringText StringStyle s", "StringEscape StringStyle \\\"", "StringEnd StringStyle \"",
				"Whitespace Default  ", "DefaultText Default @" };
			// The document gives nineteen tokens plus a final end-of-document token that starts at
			// document.Length; the whitespace entries end in the space character itself, and the
			// unmatched "@" falls to DefaultText.
			Assert.Equal(expected.Length + 1, document.Tokens.Count);
			for (int i = 0; i < expected.Length; i++)
			{
				Token token = document.Tokens[i];
				Assert.Equal(expected[i], token.Key + " " + token.HighlightingStyle.Key + " " + document.GetTokenText(token));
			}
			// Token 10, the comment body that spans the newline, is lexed in CommentState.
			Assert.Equal("CommentState", document.Tokens[10].LexicalState.Key);
			Assert.True(document.Tokens[expected.Length].IsEndOfDocument);
			Assert.Equal(document.Length, document.Tokens[expected.Length].StartOffset);
			Assert.Equal("int", document.GetTokenText(document.GetTokenStream(0).ReadReverse()));
		}

		[Fact]
		public void EditsRelexOnlyWhatChanged()
		{
			Document document = NewDocument("a = 1;\nb = 2;\nc = 3;\nd = 4;\n");
			QuaneniaSoftware.Drawing.Range relexed = null;
			// Each edit overwrites relexed with the offset range the lexer parsed again.
			document.TextChanged += delegate(object sender, DocumentModificationEventArgs e) { relexed = e.Modification.LexicalParseOffsetRange; };
			// Replacing the "2" at 11 with "22" reparses from 0 but stops before 16, within the
			// third line, instead of running to the end of the text.
			document.UndoableInsert(DocumentModificationType.Typing, 11, 1, "22");
			Assert.Equal(0, relexed.Min);
			Assert.True(relexed.Max < 16);
			Assert.Equal("Number 22", document.Tokens.GetTokenAtOffset(11).Key + " " + document.GetTokenText(document.Tokens.GetTokenAtOffset(11)));

			// A comment opened in the second line reaches to the end of the document, and closing it restores the tokens
			document.UndoableInsert(DocumentModificationType.Typing, 7, 0, "/*");
			Assert.Equal(document.Length, relexed.Max);
			Assert.Equal("CommentText", document.Tokens.GetTokenAtOffset(20).Key);
			document.UndoRedo.Undo();
			Assert.Equal("Identifier", document.Tokens.GetTokenAtOffset(15).Key);
		}

		[Fact]
		public void RegexFindMatchesCapturesIgnoresCaseLooksAroundAndRejects()
		{
			// This Document has no language loaded; "Count" is at 4, "12" at 12 and "count2" at
			// 16.
			Document document = new Document();
			document.Text = "int Count = 12; count2";
			FindReplaceOptions options = new FindReplaceOptions();
			options.UseRegularExpressions = true;
			options.FindText = @"(?<=int\s)C(o)unt";
			FindReplaceResult result = document.FindReplace.Find(options, 0);
			Assert.Equal(4, result.Offset);
			Assert.Equal("o", result.Groups["1"].Text);
			options.FindText = @"COUNT(?=\d)";
			// Without MatchCase, COUNT matches only the "count" at 16, the one followed by a
			// digit; with MatchCase it matches nothing.
			Assert.Equal(16, document.FindReplace.Find(options, 0).Offset);
			options.MatchCase = true;
			Assert.Null(document.FindReplace.Find(options, 0));
			options.FindText = @"[^a-z ]{2}(?!\d)";
			// MatchCase is still on: the first two characters that are neither lowercase letters
			// nor spaces, and are not followed by a digit, are "12" at 12.
			Assert.Equal(12, document.FindReplace.Find(options, 0).Offset);
			options.FindText = @"count\";
			// The trailing backslash leaves the pattern incomplete, which is reported as
			// InvalidRegexPatternException.
			Assert.Throws<InvalidRegexPatternException>(() => document.FindReplace.Find(options, 0));
		}

		[Fact]
		public void LooseKeywordsAreCaseCorrected()
		{
			Document document = NewDocument("Class classes CLASS");
			// Token 0, "Class", is a keyword matched regardless of case; token 2, "classes", stays
			// an identifier; turning on auto case correction rewrites both loose matches to
			// "class".
			Assert.True(document.Tokens[0].HasFlag(LexicalParseFlags.LooseMatch));
			Assert.Equal("Identifier", document.Tokens[2].Key);
			document.AutoCaseCorrectEnabled = true;
			Assert.Equal("class classes class", document.Text);
		}

		[Fact]
		public void CharClassesWithTheSameCharactersHashAlikeAndRemoveCharacters()
		{
			// Removing a character that is absent is allowed; once 'a' and 'b' are added, the hash
			// equals that of CharClass('a', 'b').
			CharClass letters = new CharClass();
			letters.Remove('a');
			letters.Add('a');
			letters.Add('b');
			Assert.Equal(new CharClass('a', 'b').GetHashCode(), letters.GetHashCode());
			letters.Remove('a');
			Assert.False(letters.Contains('a'));
			Assert.True(letters.Contains('b'));
		}

		[Fact]
		public void MissingRequiredAttributeNamesItsLine()
		{
			string xml = "<SyntaxLanguage key=\"L\" version=\"3.0\" secure=\"False\">\n<HighlightingStyles>\n<HighlightingStyle name=\"x\" />\n</HighlightingStyles>\n</SyntaxLanguage>";
			InvalidLanguageDefinitionException e = Assert.Throws<InvalidLanguageDefinitionException>(() => SyntaxLanguage.LoadFromXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)), 0));
			Assert.Contains("'key'", e.Message);
			Assert.Contains("line 3", e.Message);
		}
	}
}
