/*
 * Unit tests that fix the exact string output of the text filters and of the converter from
 * tab-indented text to XML. Filters can be chained through Next, so a test either builds one
 * filter or a chain, runs Filter, and compares the result.
 */
using DralaLin.Text;
using Xunit;

namespace RegeXPath.Tests
{
  public class TextTests
  {
    [Fact]
    public void TheFactoryChainEscapesHtmlBreaksLinesAndKeepsCodeTags()
    {
      string html = new TextFilterFactory().BuildFilter().Filter("<b>hi</b>\n\t<code>x</code>");
      // In the expected output, angle brackets outside code tags become &lsaquo; and &rsaquo;, the
      // newline becomes <br>, and the tab becomes three &nbsp;.
      Assert.Equal("&lsaquo;b&rsaquo;hi&lsaquo;/b&rsaquo;<br>&nbsp;&nbsp;&nbsp;<code>x</code>", html);
    }

    [Fact]
    public void WordFilterReplacesItsWordsAndPassesTheTextOn()
    {
      WordFilter words = new WordFilter();
      words.AddWord("cat", "dog");
      words.AddWord("red", "blue");
      // Only "cat" is replaced because "red" is removed before filtering, and the chained
      // ParagraphFilter turns the trailing newline into <br>.
      words.RemoveWord("red");
      words.Next = new ParagraphFilter();
      Assert.Equal("a dog, red<br>", words.Filter("a cat, red\n"));
    }

    [Fact]
    public void WordMaskFilterMasksEveryCaseWithAllSevenMasksAndRemoveWordDropsThemAll()
    {
      WordMaskFilter mask = new WordMaskFilter();
      mask.AddWord("heck");
      string masks = string.Empty;
      // Each of the 200 passes sleeps 1 ms, and the letters h and k are stripped from the result,
      // so only mask characters and spaces should be left.
      for(int i = 0; i < 200; i++, System.Threading.Thread.Sleep(1))
        masks += mask.Filter("heck Heck HECK").Replace("h", "").Replace("H", "").Replace("k", "").Replace("K", "");
      // Trim strips those characters from both ends, so an empty result means nothing else is
      // left.
      Assert.Equal(string.Empty, masks.Trim("!@#$%&* ".ToCharArray()));
      // Across all passes, each of the seven mask characters must appear at least once.
      foreach(char c in "!@#$%&*")
        Assert.Contains(c.ToString(), masks);
      mask.RemoveWord("heck");
      Assert.Equal("heck Heck HECK", mask.Filter("heck Heck HECK"));
    }

    [Fact]
    public void TextXmlizerTurnsTabIndentedLinesIntoElementsWithAttributeValues()
    {
      Assert.Equal("<root><child a=\"1\" /><child b=\"2\" /></root>", new TextXmlizer("root\n\tchild a=1\n\tchild b=2\n").Xml);
      // The blank line is skipped, and input without a trailing newline still closes its elements.
      Assert.Equal("<root><child a=\"1\" /></root>", new TextXmlizer("root\n\n\tchild a=1").Xml);
    }

    [Fact]
    public void TextXmlizerClosesAnElementForEachLevelGoneBack()
    {
      // Going back from depth 3 to depth 1 closes b and a before d opens.
      Assert.Equal("<root><a><b><c /></b></a><d /></root>", new TextXmlizer("root\n\ta\n\t\tb\n\t\t\tc\n\td").Xml);
    }
  }
}
