using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DralaLin.IO;
using DralaLin.Text.Forms;
using DralaLin.Text.Parse;

namespace DralaLin.RegeXPath
{
  /// <summary>The RegeXPath window: searches the input for the expression and lists the finds
  /// in the output and in the tree. Its settings are kept in RegeXPathWindowConfig.xml.</summary>
  public class RegeXPathWindow : Form
  {

    private static readonly string[] panes = new string[] { "Expression", "Input", "Output" };

    private AppWindowConfig config = null;
    private string folder = null;
    private SyntaxTextBox expression = new SyntaxTextBox();
    private SyntaxTextBox input = new SyntaxTextBox();
    private TextBox output = new TextBox();
    private TreeView tree = new TreeView();
    private Splitter splitter = new Splitter();
    private MenuItem regexItem = null;
    private MenuItem ignoreCaseItem = null;
    private TextFindSelectedHandler textFindSelectedHandler;

    public RegeXPathWindow()
    {
      folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DralaLin", "RegeXPath");
      config = AppWindowConfigSerializer.ReadFile(ConfigFile);
      Text = "RegeXPath";
      expression.Name = "expression";
      expression.Dock = DockStyle.Top;
      expression.Height = 60;
      input.Name = "input";
      input.Dock = DockStyle.Fill;
      output.Name = "output";
      output.Dock = DockStyle.Bottom;
      output.Height = 100;
      output.Multiline = true;
      output.ReadOnly = true;
      output.ScrollBars = ScrollBars.Both;
      tree.Name = "tree";
      tree.Dock = DockStyle.Left;
      tree.HideSelection = false;
      tree.AfterSelect += new TreeViewEventHandler(tree_AfterSelect);
      splitter.Dock = DockStyle.Left;
      splitter.SplitterMoved += new SplitterEventHandler(splitter_SplitterMoved);
      Controls.AddRange(new Control[] { input, output, expression, splitter, tree });

      regexItem = new MenuItem("&Regular expression", new EventHandler(searchType_Click));
      regexItem.RadioCheck = true;
      regexItem.Checked = true;
      MenuItem stringItem = new MenuItem("S&tring", new EventHandler(searchType_Click));
      stringItem.RadioCheck = true;
      ignoreCaseItem = new MenuItem("&Ignore case", new EventHandler(check_Click));
      MenuItem searchMenu = new MenuItem("&Search", new MenuItem[] {
        new MenuItem("&Search", new EventHandler(search_Click), Shortcut.F5),
        new MenuItem("&Tokens", new EventHandler(tokens_Click)),
        new MenuItem("-"), regexItem, stringItem, ignoreCaseItem });
      MenuItem optionsMenu = new MenuItem("&Options");
      foreach(Option option in config.Options)
      {
        MenuItem item = new MenuItem(option.Name, new EventHandler(option_Click));
        item.Checked = option.Checked;
        optionsMenu.MenuItems.Add(item);
      }
      Menu = new MainMenu(new MenuItem[] { searchMenu, optionsMenu });
      OnTextFindSelected += new TextFindSelectedHandler(SelectFind);
    }

    /// <summary>Raised when a find is chosen in the tree.</summary>
    public event TextFindSelectedHandler OnTextFindSelected
    {
      add { lock (this) textFindSelectedHandler += value; }
      remove { lock (this) textFindSelectedHandler -= value; }
    }

    private string ConfigFile
    {
      get{return Path.Combine(folder, "RegeXPathWindowConfig.xml");}
    }

    private TextBoxBase Pane(string name)
    {
      return name == "Expression" ? expression : name == "Input" ? (TextBoxBase)input : output;
    }

    protected override void OnLoad(EventArgs e)
    {
      AppWindow window = config.AppWindow;
      StartPosition = FormStartPosition.Manual;
      Location = new Point(window.Location.X, window.Location.Y);
      Size = new Size(window.Size.Width, window.Size.Height);
      WindowState = window.State;
      tree.Width = window.TreeDisplay.Width;
      foreach(string pane in panes)
      {
        string file = Path.Combine(folder, pane + ".txt");
        if(config["Capture" + pane].Checked && File.Exists(file))
          Pane(pane).Text = File.ReadAllText(file);
      }
      ApplyOptions();
      base.OnLoad(e);
    }

    protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
    {
      AppWindow window = config.AppWindow;
      window.State = WindowState;
      if(WindowState == FormWindowState.Normal)
      {
        window.Location.X = Location.X;
        window.Location.Y = Location.Y;
        window.Size.Width = Size.Width;
        window.Size.Height = Size.Height;
      }
      foreach(string pane in panes)
        if(config["Capture" + pane].Checked)
          TextFileWriter.WriteFile(pane + ".txt", folder, Pane(pane).Text);
      Directory.CreateDirectory(folder);
      AppWindowConfigSerializer.WriteFile(ConfigFile, config);
      base.OnClosing(e);
    }

    private void ApplyOptions()
    {
      tree.Visible = splitter.Visible = config["TreeDisplay"].Checked;
      expression.WordWrap = input.WordWrap = output.WordWrap = config["WordWrap"].Checked;
    }

    private void option_Click(object sender, EventArgs e)
    {
      MenuItem item = (MenuItem)sender;
      item.Checked = !item.Checked;
      config[item.Text].Checked = item.Checked;
      ApplyOptions();
    }

    private void check_Click(object sender, EventArgs e)
    {
      ((MenuItem)sender).Checked = !((MenuItem)sender).Checked;
    }

    private void searchType_Click(object sender, EventArgs e)
    {
      foreach(MenuItem item in ((MenuItem)sender).Parent.MenuItems)
        if(item.RadioCheck)
          item.Checked = item == sender;
    }

    private void splitter_SplitterMoved(object sender, SplitterEventArgs e)
    {
      config.AppWindow.TreeDisplay.Width = tree.Width;
    }

    private void search_Click(object sender, EventArgs e)
    {
      TextSearcher searcher = new TextSearcher(regexItem.Checked ? SearchType.Regex : SearchType.String, expression.Text, input.Text);
      searcher.IgnoreCase = ignoreCaseItem.Checked;
      output.Clear();
      tree.Nodes.Clear();
      try
      {
        foreach(TextFind find in searcher.Search())
        {
          output.AppendText(String.Format("{0}\t{1}\t{2}\t{3}\r\n", find.Index, find.Start, find.Length, find.Text));
          tree.Nodes.Add(find.Index + ": " + find.Text).Tag = find;
        }
      }
      catch(ArgumentException ex)
      {
        output.Text = ex.Message;
      }
    }

    private void tree_AfterSelect(object sender, TreeViewEventArgs e)
    {
      if(textFindSelectedHandler != null && e.Node.Tag is TextFind)
        textFindSelectedHandler((TextFind)e.Node.Tag);
    }

    private void SelectFind(TextFind find)
    {
      input.Select(find.Start, find.Length);
    }

    private void tokens_Click(object sender, EventArgs e)
    {
      TokensViewer viewer = new TokensViewer(new CustomTokenizer(input.Text).Tokens);
      viewer.OnSelect += new SelectionHandler(SelectToken);
      viewer.Show(this);
    }

    private void SelectToken(Token t)
    {
      input.Select(t.StartPosition, t.Text.Length);
    }

  }
}
