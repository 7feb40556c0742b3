/*
 * Tests the DralaLin text controls: the SyntaxRtf colouring renderer, reached by reflection, and
 * the SyntaxTextBox with its background colouring, undo and redo, auto-indent, printing and typing
 * order, plus TextSearcher and TokensViewer. Box exposes the protected key and message handlers,
 * and Focus gives a form the X keyboard focus so that SendKeys reaches it. Rendered waits until
 * the box's render thread field is cleared, and tests that change a box's text call it before
 * reading Text or Rtf back.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DralaLin.Text.Forms;
using DralaLin.Text.Parse;
using Xunit;

namespace RegeXPath.Tests
{
  public class TextFormsTests
  {
    class Box : SyntaxTextBox
    {
      /// <summary>
      /// Calls the key handlers directly, bypassing the message queue and the keyboard focus.
      /// </summary>
      public void Press(Keys keys)
      {
        OnKeyDown(new KeyEventArgs(keys));
        OnKeyUp(new KeyEventArgs(keys));
      }

      // A typed character as the keyboard hands it to the box: a WM_CHAR message.
      public void Type(char c)
      {
        // Reading Handle creates the window if it does not exist yet; the character travels in
        // wParam and lParam stays zero.
        Message m = Message.Create(Handle, 0x102, (IntPtr)c, IntPtr.Zero);
        WndProc(ref m);
      }
    }

    [DllImport("libX11")]
    static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11")]
    static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);
    [DllImport("libX11")]
    static extern int XCloseDisplay(IntPtr display);

    // Mono reads Ctrl from the X keyboard, so the form takes the X input focus (with no window
    // manager nothing else gives it) and SendKeys then types through that keyboard.
    static void Focus(Form form)
    {
      Application.DoEvents();
      IntPtr display = XOpenDisplay(IntPtr.Zero);
      // In Xlib, a revert-to value of 2 is RevertToParent and a zero time means CurrentTime.
      XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
      XCloseDisplay(display);
      // Polls at most 100 times, 10 ms apart, for the form to become active, and returns either
      // way.
      for(int i = 0; i < 100 && Form.ActiveForm != form; i++)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }

    // Until the render thread's result has been swapped in: the box clears its thread field then.
    static void Rendered(SyntaxTextBox box)
    {
      // Reads the private field "t" by name and waits at most about 5 seconds (500 × 10 ms); it
      // returns without failing, so a render that is still running shows up as a later assertion
      // failure.
      FieldInfo thread = typeof(SyntaxTextBox).GetField("t", BindingFlags.NonPublic | BindingFlags.Instance);
      for(int i = 0; i < 500 && thread.GetValue(box) != null; i++)
      {
        Application.DoEvents();
        Thread.Sleep(10);
      }
    }

    [Fact]
    public void SyntaxRtfWritesKeywordCommentAndOperatorCodes()
    {
      Type type = typeof(SyntaxTextBox).Assembly.GetType("DralaLin.Text.Forms.SyntaxRtf");
      // SyntaxRtf is not public, so it is created with nonPublic set and driven through its Text,
      // Render and Rtf members.
      object renderer = Activator.CreateInstance(type, true);
      type.GetProperty("Text").SetValue(renderer, "int a = get; // x", null);
      type.GetMethod("Render").Invoke(renderer, null);
      string rtf = (string)type.GetProperty("Rtf").GetValue(renderer, null);
      // Entry 0 is the default colour; int gets cf3 (0,0,255), = gets cf1 (139,0,0), get gets cf2
      // (0,128,128) and the comment cf4 (0,128,0), with cf0 switching back; each double space is
      // the space that ends a control word followed by the text's own space.
      Assert.Contains("{\\colortbl ;\\red139\\green0\\blue0;\\red0\\green128\\blue128;\\red0\\green0\\blue255;\\red0\\green128\\blue0;}", rtf);
      Assert.Contains("\\cf3int\\cf0  a \\cf1=\\cf0  \\cf2get\\cf0 ; \\cf4// x", rtf);
    }

    [Fact]
    public void SyntaxTextBoxColoursUndoesRedoesIndentsAndPrints()
    {
      Form form = new Form();
      Box box = new Box();
      form.Controls.Add(box);
      form.Show();
      box.Text = "int a;";
      Rendered(box);
      Assert.StartsWith("int a;", box.Text);
      Assert.Contains("\\red0\\green0\\blue255", box.Rtf);

      string before = box.Text;
      box.SelectionStart = 3;
      // Replacing the empty selection at 3 turns "int a;" into "internal a;"; Ctrl+Z must bring
      // back the earlier text and Ctrl+Y the edited one.
      box.SelectedText = "ernal";
      Rendered(box);
      string after = box.Text;
      Assert.StartsWith("internal a;", after);
      box.Press(Keys.Control | Keys.Z);
      Rendered(box);
      Assert.StartsWith(before.TrimEnd(), box.Text);
      box.Press(Keys.Control | Keys.Y);
      Rendered(box);
      Assert.StartsWith(after.TrimEnd(), box.Text);

      box.Text = "x\n\t\tif (a)\n";
      Rendered(box);
      // Offset 11 is the end of the text, on the empty line after "\t\tif (a)"; after Return,
      // offsets 11 and 12 hold that line's two tabs and the caret stands after them at 13.
      box.SelectionStart = 11;
      box.Press(Keys.Return);
      Assert.StartsWith("x\n\t\tif (a)\n\t\t", box.Text);
      Assert.Equal(13, box.SelectionStart);
      Rendered(box);

      using(Bitmap page = new Bitmap(850, 1100))
      using(Graphics g = Graphics.FromImage(page))
      {
        // The margins are 100,100,650,900 on an 850 × 1100 page; Print must report TextLength,
        // meaning the whole short text is printed on this one page.
        PrintPageEventArgs e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
        Assert.Equal(box.TextLength, box.Print(0, box.TextLength, e));
      }
      form.Close();
    }

    [Fact]
    public void CharactersTypedWhileColouringStayInOrder()
    {
      Form form = new Form();
      Box box = new Box();
      form.Controls.Add(box);
      form.Show();
      string text = "(alpha|beta)+ gamma 0123456789 (\\w+)@(\\w+) if (x) { return y; } // done";
      // Between keys the message loop runs the queued swaps; nothing waits for a render.
      foreach(char c in text)
      {
        // Each character enters as a WM_CHAR message, and the final text must equal the input in
        // the same order.
        box.Type(c);
        Application.DoEvents();
      }
      Rendered(box);
      Assert.Equal(text, box.Text);
      form.Close();
    }

    [Fact]
    public void CtrlZAfterTwoBackspacesUndoesOneOfThem()
    {
      Form form = new Form();
      SyntaxTextBox box = new SyntaxTextBox();
      form.Controls.Add(box);
      form.Show();
      Focus(form);
      // Real keystrokes: "abc", two separate backspaces, then Ctrl+Z; the result "ab" shows that
      // one undo restores only the last backspace.
      foreach(string keys in new string[] { "abc", "{BS}", "{BS}", "^z" })
      {
        SendKeys.SendWait(keys);
        Rendered(box);
      }
      Assert.Equal("ab", box.Text);
      form.Close();
    }

    [Fact]
    public void NonAsciiTextKeepsItsCharactersThroughColouring()
    {
      Form form = new Form();
      SyntaxTextBox box = new SyntaxTextBox();
      form.Controls.Add(box);
      form.Show();
      // The text holds é, € and Ω; after colouring, the keyword colour appears in the RTF and
      // every character reads back unchanged.
      box.Text = "int café = €5; // Ωmega";
      Rendered(box);
      Assert.Contains("\\red0\\green0\\blue255", box.Rtf);
      Assert.Equal("int café = €5; // Ωmega", box.Text);
      form.Close();
    }

    [Fact]
    public void TextSearcherFindsRegexAndStringMatches()
    {
      // The regex is case-sensitive here: "a1" at 0 and "a3" at 8 match, while "A2" does not.
      TextFinds finds = new TextSearcher(SearchType.Regex, @"a\d", "a1 b A2 a3").Search();
      Assert.Equal(2, finds.Count);
      Assert.Equal(8, finds[1].Start);
      // A plain search for "ab" finds one match until IgnoreCase is set, then all three; the last
      // keeps its own case, "aB", and has Index 2, its place in the list.
      TextSearcher searcher = new TextSearcher("ab", "Ab ab aB");
      Assert.Single(searcher.Search());
      searcher.IgnoreCase = true;
      finds = searcher.Search();
      Assert.Equal(3, finds.Count);
      Assert.Equal("aB", finds[2].Text);
      Assert.Equal(2, finds[2].Index);
      // An empty pattern finds nothing, and so does 'e' plus a combining acute searched against
      // the precomposed é, with or without IgnoreCase.
      Assert.Empty(new TextSearcher("", "text").Search());
      searcher = new TextSearcher("e\u0301", "caf\u00e9");
      Assert.Empty(searcher.Search());
      searcher.IgnoreCase = true;
      Assert.Empty(searcher.Search());
      Assert.Empty(new TextSearcher(SearchType.Regex, "a", "").Search());
    }

    [Fact]
    public void TokensViewerListsEachTokenAndRaisesOnSelectWithTheChosenOne()
    {
      Tokens tokens = new CustomTokenizer("a = 1;").Tokens;
      TokensViewer viewer = new TokensViewer(tokens);
      // The viewer's first control is its ListView, with one row per token; row 1 is the space
      // token, shown as "[SPACE]".
      ListView list = (ListView)viewer.Controls[0];
      Assert.Equal(tokens.Count, list.Items.Count);
      Assert.Equal("[SPACE]", list.Items[1].Text);
      Token chosen = null;
      viewer.OnSelect += delegate(Token t) { chosen = t; };
      viewer.Show();
      // Selecting row 2 after Show, with DoEvents letting the selection event run, must raise
      // OnSelect with tokens[2] itself.
      list.Items[2].Selected = true;
      Application.DoEvents();
      Assert.Same(tokens[2], chosen);
      viewer.Close();
    }
  }
}
