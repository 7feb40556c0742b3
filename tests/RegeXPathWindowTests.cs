/*
 * Drives a real RegeXPathWindow through its menus and controls. It covers settings read from and
 * written back to the config file, a regex search filling the output box, the match tree and the
 * token list, the error shown for a bad expression, and captured input returning in a new window.
 * Each test sets a fresh XDG_CONFIG_HOME so the config folder starts empty, and tests run one at a
 * time because they share that variable and the message loop.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using DralaLin.RegeXPath;
using DralaLin.Text.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RegeXPath.Tests
{
  public class RegeXPathWindowTests
  {
    private readonly string folder;

    public RegeXPathWindowTests()
    {
      string home = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
      Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
      folder = Path.Combine(home, "DralaLin", "RegeXPath");
    }

    private static T Find<T>(Form w, string name) where T : Control
    {
      // Searches nested controls by Name and takes the first; indexing the empty result throws
      // when nothing is found.
      return (T)w.Controls.Find(name, true)[0];
    }

    private static void Click(Form w, string menu, string item)
    {
      // Menu and item texts must match exactly, including the & mnemonic.
      w.Menu.MenuItems.Cast<MenuItem>().First(m => m.Text == menu)
        .MenuItems.Cast<MenuItem>().First(m => m.Text == item).PerformClick();
    }

    /// <summary>Lets the SyntaxTextBoxes finish colouring before the test reads them.</summary>
    private static void Settle()
    {
      // Twenty rounds of DoEvents with 25 ms sleeps give queued messages about half a second.
      for(int i = 0; i < 20; i++)
      {
        Application.DoEvents();
        Thread.Sleep(25);
      }
    }

    [Fact]
    public void TheWindowAppliesItsSettingsAndWritesThemBackOnClose()
    {
      AppWindowConfig config = new AppWindowConfig();
      config.AppWindow.Size.Width = 500;
      config.AppWindow.TreeDisplay.Width = 120;
      config["TreeDisplay"].Checked = true;
      Directory.CreateDirectory(folder);
      string file = Path.Combine(folder, "RegeXPathWindowConfig.xml");
      // The file is written before the window opens, so the window must load it while it is
      // created or shown.
      AppWindowConfigSerializer.WriteFile(file, config);

      RegeXPathWindow w = new RegeXPathWindow();
      w.Show();
      Assert.Equal(500, w.Width);
      Assert.Equal(120, Find<TreeView>(w, "tree").Width);
      Assert.True(Find<TreeView>(w, "tree").Visible);
      Click(w, "&Options", "WordWrap");
      Assert.True(Find<SyntaxTextBox>(w, "input").WordWrap);
      // The width changes after Show, so 520 in the file can only come from the write on Close.
      w.Width = 520;
      w.Close();

      AppWindowConfig read = AppWindowConfigSerializer.ReadFile(file);
      Assert.Equal(520, read.AppWindow.Size.Width);
      Assert.True(read["WordWrap"].Checked);
    }

    [Fact]
    public void AWindowWithEveryCaptureOffWritesItsSettingsInAFreshFolder()
    {
      RegeXPathWindow w = new RegeXPathWindow();
      w.Show();
      // Nothing creates the config folder in this test, so Close must create it before writing the
      // file.
      Click(w, "&Options", "CaptureExpression");
      Click(w, "&Options", "CaptureInput");
      w.Close();
      AppWindowConfig read = AppWindowConfigSerializer.ReadFile(Path.Combine(folder, "RegeXPathWindowConfig.xml"));
      Assert.False(read["CaptureInput"].Checked);
    }

    [Fact]
    public void ASearchFillsTheOutputAndTheTreeAndANodeSelectsItsFind()
    {
      RegeXPathWindow w = new RegeXPathWindow();
      w.Show();
      SyntaxTextBox input = Find<SyntaxTextBox>(w, "input");
      Find<SyntaxTextBox>(w, "expression").Text = @"b\w";
      input.Text = "ab bc bd";
      Settle();
      Click(w, "&Search", "&Search");
      // Each output line holds the match index, start, length and value separated by tabs: bc
      // starts at 3 and bd at 6, each 2 long.
      Assert.Equal("0\t3\t2\tbc\r\n1\t6\t2\tbd\r\n", Find<TextBox>(w, "output").Text);
      TreeView tree = Find<TreeView>(w, "tree");
      Assert.Equal(new[] { "0: bc", "1: bd" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
      // Selecting the second node selects bd in the input, 2 characters from position 6.
      tree.SelectedNode = tree.Nodes[1];
      Assert.Equal(6, input.SelectionStart);
      Assert.Equal(2, input.SelectionLength);

      Click(w, "&Search", "&Tokens");
      // Tokens opens an owned form whose first control is the token list; selecting its item 2
      // selects bc, at 3 for 2.
      ListView tokens = (ListView)w.OwnedForms[0].Controls[0];
      tokens.Items[2].Selected = true;
      Assert.Equal(3, input.SelectionStart);
      Assert.Equal(2, input.SelectionLength);
      w.Close();
    }

    [Fact]
    public void ABadRegularExpressionShowsItsError()
    {
      RegeXPathWindow w = new RegeXPathWindow();
      w.Show();
      Find<SyntaxTextBox>(w, "expression").Text = "(";
      Find<SyntaxTextBox>(w, "input").Text = "abc";
      Settle();
      Click(w, "&Search", "&Search");
      // The expected text is the message Regex itself gives for the same pattern, so the test does
      // not depend on its wording.
      string message = Assert.Throws<ArgumentException>(() => new Regex("(")).Message;
      Assert.Equal(message, Find<TextBox>(w, "output").Text);
      w.Close();
    }

    [Fact]
    public void ACapturedInputComesBackInTheNextWindow()
    {
      // CaptureInput is checked by default, so the input typed here is saved on Close and loaded
      // by the next window.
      RegeXPathWindow w = new RegeXPathWindow();
      w.Show();
      Find<SyntaxTextBox>(w, "input").Text = "kept";
      Settle();
      w.Close();

      w = new RegeXPathWindow();
      w.Show();
      Assert.Equal("kept", Find<SyntaxTextBox>(w, "input").Text);
      w.Close();
    }
  }
}
