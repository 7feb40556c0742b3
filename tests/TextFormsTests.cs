using System.Windows.Forms;
using DralaLin.Text.Forms;
using DralaLin.Text.Parse;
using Xunit;

namespace RegeXPath.Tests
{
  public class TextFormsTests
  {
    [Fact]
    public void TokensViewerListsEachTokenAndRaisesOnSelectWithTheChosenOne()
    {
      Tokens tokens = new CustomTokenizer("a = 1;").Tokens;
      TokensViewer viewer = new TokensViewer(tokens);
      ListView list = (ListView)viewer.Controls[0];
      Assert.Equal(tokens.Count, list.Items.Count);
      Assert.Equal("[SPACE]", list.Items[1].Text);
      Token chosen = null;
      viewer.OnSelect += delegate(Token t) { chosen = t; };
      viewer.Show();
      list.Items[2].Selected = true;
      Application.DoEvents();
      Assert.Same(tokens[2], chosen);
      viewer.Close();
    }
  }
}
