/*
 * Exercises the editor's Document model: edits and the mapping between offsets, lines and
 * positions, undo and redo with groups and a save point, plain and regex find and replace, manual
 * and automatic outlining, indicators that follow edits, file load and save with either line end,
 * HTML and RTF export, code snippet files and macro XML. Most tests start from NewDocument, which
 * assigns Text directly, so the starting text leaves nothing to undo. The tests then change the
 * text through the Undoable* calls, AppendText or FindReplace, and assert on Text, Lines and node
 * or indicator offsets.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;
using Xunit;

namespace RegeXPath.Tests
{
	public class SyntaxEditorDocumentTests
	{
		/// <summary>
		/// Assigning Text rather than inserting it leaves the document unmodified with nothing to
		/// undo, which UndoRedoEditsGroupsAndSavePoint checks first.
		/// </summary>
		private static Document NewDocument(string text)
		{
			Document document = new Document();
			document.Text = text;
			return document;
		}

		[Fact]
		public void EditsUpdateTextLinesAndPositions()
		{
			Document document = NewDocument("abc\ndef");
			document.UndoableInsert(DocumentModificationType.Typing, 3, 0, "X\rY");
			Assert.Equal("abcX\nY\ndef", document.Text);
			Assert.Equal(3, document.Lines.Count);
			Assert.Equal("Y", document.Lines[1].Text);
			Assert.Equal(7, document.Lines[2].StartOffset);
			Assert.Equal(new Position(2, 1), document.OffsetToPosition(8));
			// Deleting 5 characters from offset 2 removes "cX\nY\n" and joins the text back into
			// the single line "abdef".
			document.UndoableDelete(DocumentModificationType.Delete, 2, 5);
			Assert.Equal("abdef", document.Text);
			Assert.Equal(1, document.Lines.Count);
			document.UndoableInsert(DocumentModificationType.Typing, 1, 3, "-\n-");
			Assert.Equal(new string[] { "a-", "-f" }, new string[] { document.Lines[0].Text, document.Lines[1].Text });
			Assert.Equal(5, document.PositionToOffset(new Position(1, 2)));
		}

		[Fact]
		public void UndoRedoEditsGroupsAndSavePoint()
		{
			Document document = NewDocument("one");
			Assert.False(document.Modified);
			Assert.False(document.UndoRedo.CanUndo);
			document.AppendText(" two");
			// Clearing Modified after the append makes "one two" the save point that the later
			// undos are measured against.
			document.Modified = false;
			// The insert and the append between StartGroup and EndGroup form one undo step, so the
			// first Undo removes both brackets.
			document.UndoRedo.StartGroup(DocumentModificationType.Indent);
			document.UndoableInsert(DocumentModificationType.Typing, 0, 0, "[");
			document.AppendText("]");
			document.UndoRedo.EndGroup();
			Assert.True(document.Modified);
			document.UndoRedo.Undo();
			Assert.Equal("one two", document.Text);
			// Back at the save-point text, Modified reads false; one more Undo moves away from it
			// and turns it true again.
			Assert.False(document.Modified);
			document.UndoRedo.Undo();
			Assert.Equal("one", document.Text);
			Assert.True(document.Modified);
			document.UndoRedo.Redo();
			document.UndoRedo.Redo();
			Assert.Equal("[one two]", document.Text);
			Assert.False(document.UndoRedo.CanRedo);
			// These two appends are undone by a single Undo, which leaves a redo step even though
			// the redos before had emptied the redo list.
			document.AppendText("!");
			document.AppendText("?");
			document.UndoRedo.Undo();
			Assert.Equal("[one two]", document.Text);
			Assert.True(document.UndoRedo.CanRedo);
		}

		[Fact]
		public void FindsForwardBackwardWholeWordCaseAndRegexAndReplacesAll()
		{
			// In "cat Cat scatter cat", "Cat" is at 4, the "cat" inside "scatter" at 9 and the
			// last "cat" at 16.
			Document document = NewDocument("cat Cat scatter cat");
			FindReplaceOptions options = new FindReplaceOptions();
			options.FindText = "cat";
			// Without MatchCase the search from 1 stops at "Cat" (4); MatchCase moves it on to 9;
			// whole words skip "scatter" and reach 16.
			Assert.Equal(4, document.FindReplace.Find(options, 1).Offset);
			options.MatchCase = true;
			Assert.Equal(9, document.FindReplace.Find(options, 1).Offset);
			options.MatchWholeWord = true;
			Assert.Equal(16, document.FindReplace.Find(options, 1).Offset);
			options.SearchUp = true;
			// Searching up from 15 reaches the word at 0; from 2, the only candidate, at 0..3,
			// runs past the start offset, so nothing is found.
			Assert.Equal(0, document.FindReplace.Find(options, 15).Offset);
			Assert.Null(document.FindReplace.Find(options, 2));

			options = new FindReplaceOptions();
			options.UseRegularExpressions = true;
			options.MatchCase = true;
			options.FindText = @"(c)(a)t";
			FindReplaceResult result = document.FindReplace.Find(options, 0);
			// Groups are keyed by the capture number as a string: "0" is the whole match and "2"
			// the second group.
			Assert.Equal("cat", result.Groups["0"].Text);
			Assert.Equal("a", result.Groups["2"].Text);
			options.ReplaceText = "$2$1";
			// "$2$1" swaps the two captures, so each case-matching "cat" (at 0, 9 and 16) becomes
			// "ac"; a single Undo reverts all three replacements.
			FindReplaceResultSet resultSet = document.FindReplace.ReplaceAll(options);
			Assert.Equal(3, resultSet.Count);
			Assert.True(resultSet.ReplaceOccurred);
			Assert.Equal("ac Cat sacter ac", document.Text);
			document.UndoRedo.Undo();
			Assert.Equal("cat Cat scatter cat", document.Text);
		}

		[Fact]
		public void OutliningNodesCollapseAndExpand()
		{
			// The first '{' is at 2, the inner '{' at 7, the inner '}' at 10, the outer '}' at 12
			// and the final newline at 13.
			Document document = NewDocument("a {\n b {\n }\n}\n");
			document.Outlining.Mode = OutliningMode.Manual;
			// Inner (7..11) lies inside outer (2..13), so it becomes outer's child and is the
			// deepest node that holds offset 8.
			OutliningNode outer = document.Outlining.Add(new OutliningNodeParseData("outer", false), 2, 13);
			OutliningNode inner = document.Outlining.Add(new OutliningNodeParseData("inner", false), 7, 11);
			Assert.Same(outer, inner.ParentNode);
			Assert.Same(inner, document.Outlining.RootNode.FindNodeRecursive(8));
			int changes = 0;
			// Four events are expected: one for collapsing inner, one for toggling outer closed,
			// and two when EnsureVisible opens both to show offset 8.
			document.OutliningNodeExpandedChanged += delegate { changes++; };
			outer.CollapseDescendants();
			Assert.False(inner.Expanded);
			outer.ToggleExpansion();
			Assert.False(outer.Expanded);
			document.Outlining.EnsureVisible(8, 8);
			Assert.True(outer.Expanded && inner.Expanded);
			Assert.Equal(4, changes);
		}

		[Fact]
		public void ARemovalOverAClosedNodesStartEndsItByTheRemovedLength()
		{
			Document document = NewDocument("0123456789abcdef");
			document.Outlining.Mode = OutliningMode.Manual;
			OutliningNode node = document.Outlining.Add(new OutliningNodeParseData("n", false), 4, 10);
			// The removal of offsets 2..5 takes out the node's start at 4: the start moves to 2,
			// where the removal begins, the end moves back by the whole removed length (10 - 4 =
			// 6), and the parse data keeps an equal hash.
			document.UndoableDelete(DocumentModificationType.Delete, 2, 4);
			Assert.Equal(2, node.StartOffset);
			Assert.Equal(6, node.EndOffset);
			Assert.Equal(new OutliningNodeParseData("n", false).GetHashCode(), node.ParseData.GetHashCode());
		}

		/// <summary>
		/// Drives automatic outlining from single characters: for each token it reads the first
		/// character, and a '{' starts and a '}' ends a node keyed "block"; for any other token the
		/// key and action stay as passed in.
		/// </summary>
		private class BraceParser : SemanticDefaultParser
		{
			public override AutomaticOutliningSupportType AutomaticOutliningSupportType
			{
				get { return AutomaticOutliningSupportType.SingleLanguageOnly; }
			}

			public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
			{
				// Peek returns the next token without consuming it; its start offset indexes the
				// document's characters.
				char text = tokenStream.Document[tokenStream.Peek().StartOffset];
				if ((text == '{') || (text == '}'))
				{
					outliningKey = "block";
					tokenAction = (text == '{') ? OutliningNodeAction.Start : OutliningNodeAction.End;
				}
			}
		}

		[Fact]
		public void AutomaticOutliningFollowsTheBlocksThroughEdits()
		{
			Document document = NewDocument("a {\n b\n}\n");
			document.Language.SemanticParser = new BraceParser();
			document.Outlining.Mode = OutliningMode.Automatic;
			// The only '{' is at offset 2, so Automatic mode yields one root child that starts
			// there.
			Assert.Equal(1, document.Outlining.RootNode.Count);
			Assert.Equal(2, document.Outlining.RootNode[0].StartOffset);
			// Inserting "{}" at 6, right after the "b", adds a block starting at 6 that nests
			// inside the outer one.
			document.UndoableInsert(DocumentModificationType.Typing, 6, 0, "{}");
			OutliningNode block = document.Outlining.RootNode[0];
			Assert.Equal(1, block.Count);
			Assert.Equal(6, block[0].StartOffset);
		}

		[Fact]
		public void AutomaticOutliningClosesTheChildLanguageTransitionNode()
		{
			// Language P enters state S at "<script>" and leaves it at "</script>"; through
			// childLanguageKey, S hands its contents to language C.
			string xml = "<SyntaxLanguages>\n"
				+ "<SyntaxLanguage key=\"P\" version=\"3.0\" secure=\"False\"><HighlightingStyles><HighlightingStyle key=\"D\" name=\"D\" /></HighlightingStyles><LexicalStates>\n"
				+ "<LexicalState key=\"ROOT\" style=\"D\" defaultTokenKey=\"T\"><ChildLexicalStates><ChildLexicalState key=\"S\" /></ChildLexicalStates></LexicalState>\n"
				+ "<LexicalState key=\"S\" style=\"D\" defaultTokenKey=\"T\" childLanguageKey=\"C\"><LexicalScopes><LexicalScope>"
				+ "<ExplicitPatternGroup key=\"A\" lexicalScope=\"Start\" pattern=\"&lt;script&gt;\" /><ExplicitPatternGroup key=\"B\" lexicalScope=\"End\" pattern=\"&lt;/script&gt;\" />"
				+ "</LexicalScope></LexicalScopes></LexicalState>\n</LexicalStates></SyntaxLanguage>\n"
				+ "<SyntaxLanguage key=\"C\" version=\"3.0\" secure=\"False\"><HighlightingStyles><HighlightingStyle key=\"D\" name=\"D\" /></HighlightingStyles><LexicalStates>"
				+ "<LexicalState key=\"ROOT\" style=\"D\" defaultTokenKey=\"T\" /></LexicalStates></SyntaxLanguage>\n</SyntaxLanguages>";
			Document document = NewDocument("a <script>x y</script> b");
			document.LoadLanguageFromXml(new MemoryStream(Encoding.UTF8.GetBytes(xml)), 0);
			document.Outlining.Mode = OutliningMode.Automatic;
			Assert.Equal(1, document.Outlining.RootNode.Count);
			OutliningNode node = document.Outlining.RootNode[0];
			Assert.True(node.ParseData.IsLanguageTransition);
			Assert.Equal(2, node.StartOffset);
			// The transition node runs from 2, where "<script>" begins, to 21, the closing '>' of
			// "</script>".
			Assert.Equal(21, node.EndOffset);
		}

		[Fact]
		public void IndicatorsMoveWithEdits()
		{
			Document document = NewDocument("one\ntwo\nthree");
			BookmarkIndicator bookmark = (BookmarkIndicator)document.Indicators.Add(new BookmarkIndicator(), 1);
			SpanIndicator span = document.Indicators.Add(new BreakpointIndicator(), 8, 5);
			document.UndoableInsert(DocumentModificationType.Typing, 0, 0, "zero\n");
			Assert.Equal(2, bookmark.LineIndex);
			Assert.Equal(13, span.Offset);
			Assert.Equal(5, span.Length);
			Assert.Contains(span, document.Indicators.GetSpanIndicatorsForOffset(14));
			// Deleting two characters at 14, inside the span, shrinks it from 5 to 3.
			document.UndoableDelete(DocumentModificationType.Delete, 14, 2);
			Assert.Equal(3, span.Length);
		}

		[Fact]
		public void LoadsAndSavesFilesWithBothLineEnds()
		{
			// GetTempFileName creates the file, so the finally block deletes it whether or not an
			// assertion fails.
			string path = Path.GetTempFileName();
			try
			{
				Document document = new Document();
				File.WriteAllText(path, "a\nb");
				// LoadFile returns the line end style it found; the style passed to SaveFile
				// decides the line ends on disk, so the same two lines are written as "a\r\nb".
				Assert.Equal(LineEndStyle.Newline, document.LoadFile(path));
				Assert.Equal(2, document.Lines.Count);
				document.SaveFile(path, LineEndStyle.CarriageReturnNewline);
				Assert.Equal("a\r\nb", File.ReadAllText(path));
				Assert.Equal(LineEndStyle.CarriageReturnNewline, document.LoadFile(path, Encoding.UTF8));
				document.Text = "c\nd";
				document.SaveFile(path, Encoding.ASCII, LineEndStyle.Newline);
				Assert.Equal("c\nd", File.ReadAllText(path));
			}
			finally
			{
				File.Delete(path);
			}
		}

		[Fact]
		public void ExportsHtmlAndRtfWithTheTokenStyles()
		{
			string directory = AppDomain.CurrentDomain.BaseDirectory;
			// Walks up from the output folder until the language file appears; TrimEnd drops a
			// trailing separator so that GetDirectoryName moves up one folder instead of only
			// removing the slash.
			while (!File.Exists(Path.Combine(directory, "001_SyntaxEditor/languages/CSharpLite.xml")))
				directory = Path.GetDirectoryName(directory.TrimEnd('/', '\\'));
			Document document = NewDocument("int x; // c");
			document.LoadLanguageFromXml(Path.Combine(directory, "001_SyntaxEditor/languages/CSharpLite.xml"), 0);
			// Class-based export writes a CSS rule named after the language and style and tags
			// tokens with that class; inline export puts the colour, 0000FF for the keyword, into
			// each span's style.
			string html = document.GetTextAsHtml(HtmlExportType.ClassBased, LineEndStyle.Newline);
			Assert.Contains(".CSharpLite-KeywordStyle {", html);
			Assert.Contains("class=\"CSharpLite-KeywordStyle\">int</span>", html);
			Assert.Matches("<span style=\"[^\"]*0000FF[^\"]*\">int</span>", document.GetTextAsHtml(HtmlExportType.Inline, LineEndStyle.Newline));
			string rtf = document.GetTextAsRtf(new Font(FontFamily.GenericMonospace, 10), LineEndStyle.Newline);
			Assert.Contains(@"\red0\green0\blue255;", rtf);
			Assert.Contains(@"\red0\green128\blue0;", rtf);
			document.Text = "// c\nint";
			rtf = document.GetTextAsRtf(new Font(FontFamily.GenericMonospace, 10), LineEndStyle.Newline);
			// With the comment on the first line, the RTF must still hold as many '{' as '}' and
			// close right after the last token.
			Assert.Equal(rtf.Split('{').Length, rtf.Split('}').Length);
			Assert.EndsWith("int}", rtf);
		}

		[Fact]
		public void CodeSnippetFileIsReadAndWrittenBack()
		{
			// A folder with a fresh GUID name holds only this snippet, and the recursive delete in
			// finally removes it along with whatever SaveToXml wrote.
			string folderPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			string path = Path.Combine(folderPath, "for.snippet");
			Directory.CreateDirectory(folderPath);
			try
			{
				File.WriteAllText(path, "<CodeSnippets xmlns=\"http://schemas.microsoft.com/VisualStudio/2005/CodeSnippet\"><CodeSnippet Format=\"1.0.0\">" +
					"<Header><Title>For loop</Title><Shortcut>for</Shortcut><SnippetTypes><SnippetType>Expansion</SnippetType></SnippetTypes></Header>" +
					"<Snippet><Declarations><Literal><ID>index</ID><ToolTip>The index</ToolTip><Default>i</Default></Literal></Declarations>" +
					"<Code Language=\"csharp\"><![CDATA[for (int $index$ = 0; ; ) { $selected$ }]]></Code></Snippet></CodeSnippet></CodeSnippets>");
				CodeSnippetFolder folder = new CodeSnippetFolder("root", folderPath, "*.snippet");
				// The file's shortcut is "for", yet looking it up as "FOR" with false still finds
				// it.
				CodeSnippetDeclaration index = folder.FindCodeSnippetWithShortcut("FOR", false).Declarations[0];
				Assert.Equal(new string[] { "i", "The index" }, new string[] { index.Default, index.ToolTip });
				// The snippet is saved over its own source file and Refresh reloads the folder
				// from disk, so the later assertions check what SaveToXml wrote.
				folder.FindCodeSnippetWithShortcut("FOR", false).SaveToXml(path);
				folder.Refresh();
				CodeSnippet snippet = folder.FindCodeSnippetWithShortcut("for", true);
				Assert.Equal("For loop", snippet.Title);
				Assert.Equal(CodeSnippetTypes.Expansion, snippet.SnippetTypes);
				Assert.Equal("csharp", snippet.CodeLanguage);
				Assert.Equal("for (int $index$ = 0; ; ) { $selected$ }", snippet.CodeText);
				Assert.Equal(new string[] { "i", "The index" }, new string[] { snippet.Declarations[0].Default, snippet.Declarations[0].ToolTip });
			}
			finally
			{
				Directory.Delete(folderPath, true);
			}
		}

		[Fact]
		public void MacroCommandIsWrittenToXmlAndReadAgain()
		{
			MacroCommand macro = new MacroCommand();
			macro.Add(new TypingCommand('q', false));
			macro.Add(new MoveRightCommand());
			string xml = WriteMacro(macro);
			// MoveToContent places the reader on the <macro> element that WriteMacro wrapped
			// around the commands before ReadFromXml runs.
			XmlReader reader = XmlReader.Create(new StringReader(xml));
			reader.MoveToContent();
			MacroCommand read = new MacroCommand();
			read.ReadFromXml(reader);
			Assert.Equal(2, read.Count);
			Assert.IsType<MoveRightCommand>(read[1]);
			// Writing the macro that was read must give the identical string, so the round trip
			// loses nothing.
			Assert.Equal(xml, WriteMacro(read));
		}

		private static string WriteMacro(MacroCommand macro)
		{
			// The XML declaration is left out, so two writes compare as plain strings; the writer
			// is disposed before ToString, so all its output is flushed into the builder.
			StringBuilder text = new StringBuilder();
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = true;
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				writer.WriteStartElement("macro");
				macro.WriteToXml(writer);
				writer.WriteEndElement();
			}
			return text.ToString();
		}
	}
}
