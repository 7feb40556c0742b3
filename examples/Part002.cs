using System;
using DralaLin.Collections;
using DralaLin.Net;
using DralaLin.Utilities;

namespace Examples
{
  /// <summary>002 DralaLin: paging, a path tree, a URL and a tally.</summary>
  public class Part002
  {
    public static void Run()
    {
      Book book = new Book(3);
      foreach(string line in new string[] { "one", "two", "three", "four", "five" })
        book.AddLine(line);
      Console.WriteLine("pages: " + book.PageCount + ", 'four' is on page " + book.GetPageNumber("four"));

      Branch tree = Branch.Parse(@"root\docs\readme");
      Branch leaf = tree.Branches[0].Branches[0];
      Console.WriteLine("tree: root " + tree.Name + ", deepest branch's path " + leaf.ToString());

      Url url = Url.Parse("http://example.org:8080/docs/index.html?q=regex&page=2#top");
      Console.WriteLine("url: host " + url.Domain + ", port " + url.Port + ", file " + url.File + ", query " + url.QueryString);

      StringCounter counter = new StringCounter();
      foreach(string word in "a b a c a b".Split(' '))
        counter.AddString(word);
      Console.WriteLine("distinct words: " + counter.Count + ", 'a' seen " + counter.GetCount("a") + " times");
    }
  }
}
