/*
 * Exercises the DralaLin collections, file writer, URL and query-string parsers, web request
 * helpers, counters, pools, timers and XML helpers; each test builds inputs and asserts the
 * results the library gives. The web test serves its own requests from an HttpListener on a
 * loopback port, so nothing leaves the machine. The pool tests keep lent objects in an ArrayList
 * to prove none is handed out twice.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml;
using DralaLin.Collections;
using DralaLin.IO;
using DralaLin.Net;
using DralaLin.Net.Utilities;
using DralaLin.Utilities;
using DralaLin.Xml;
using Xunit;

namespace RegeXPath.Tests
{
  public class DralaLinCollectionsTests
  {
    [Fact]
    public void BookSplitsLinesIntoPagesWithCursors()
    {
      // A page size of 10 with 25 lines gives pages of 10, 10 and 5 lines, so PageCount is 3.
      Book book = new Book(10);
      for(int i = 1; i <= 25; i++)
        book.AddLine("line" + i);
      Assert.Equal(3, book.PageCount);
      // The page cursor starts before the first page: CurrentPage is null until NextPage reaches
      // page 1. The second NextPage gives page 2, holding line11 to line20, and its index 1 is
      // line11, so the page indexer counts from 1.
      Assert.Null(book.CurrentPage());
      Assert.Equal(1, book.NextPage().PageNumber);
      Assert.Equal("line11", book.NextPage()[1]);
      Assert.Equal(1, book.PreviousPage().PageNumber);
      Assert.True(book.HasMorePages());
      Assert.Equal(2, book.GetPageNumber(11));
      Assert.Equal(3, book.GetPageNumber(book.Lines[24]));

      Page last = book.LastPage();
      Assert.Equal(5, last.Lines.Count);
      // The last page holds line21 to line25, and its line cursor also starts before the first
      // line, so the first NextLine gives line21.
      Assert.Equal("line21", last.NextLine());
      Assert.Equal("line22", last.NextLine());
      Assert.Equal("line21", last.PreviousLine());
      Assert.Equal("line25", last.LastLine());
      // LineNumber 5 is the last of the page's 5 lines, so no lines remain.
      last.LineNumber = 5;
      Assert.False(last.HasMoreLines());
    }

    [Fact]
    public void BranchParsesAPathAndPrintsItBack()
    {
      // The path is split on backslashes into a chain of single-child branches rooted at a;
      // ToString on the leaf rebuilds the whole path through its parents.
      Branch root = Branch.Parse(@"a\b\c");
      Assert.Equal("a", root.Name);
      Branch c = root.Branches[0].Branches[0];
      Assert.Equal("c", c.Name);
      Assert.Same(root, c.Parent.Parent);
      Assert.Equal(@"a\b\c", c.ToString());
    }
  }

  public class DralaLinIOAndNetTests
  {
    [Fact]
    public void TextFileWriterCreatesTheFolderAndReplacesTheFile()
    {
      // A random folder with a nested sub folder that does not exist yet, so WriteFile must create
      // both levels.
      string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "sub");
      TextFileWriter.WriteFile("f.txt", dir, "first and longer");
      // The second text is shorter than the first, so reading back exactly "second" shows the old
      // content is replaced, with no tail left over.
      new TextFileWriter("f.txt", dir).WriteFile("second");
      Assert.Equal("second", File.ReadAllText(Path.Combine(dir, "f.txt")));
      // With no folder given the file lands in the current directory, so the test deletes it
      // afterwards.
      string bare = Guid.NewGuid().ToString("N") + ".txt";
      new TextFileWriter(bare).WriteFile("bare");
      Assert.Equal("bare", File.ReadAllText(bare));
      File.Delete(bare);
    }

    [Fact]
    public void QueryStringParsesAndWritesBack()
    {
      // The leading ? is accepted, and c, which has no = sign, becomes a field with an empty value
      // that is written back as c=.
      QueryString qs = QueryString.Parse("?a=1&b=2&c");
      Assert.Equal(3, qs.Fields.Count);
      Assert.Equal("2", qs["b"].Value);
      Assert.Equal("c", qs[2].Name);
      Assert.Null(qs["z"]);
      Assert.Equal("?a=1&b=2&c=", (string)qs);
      qs["a"] = new QueryStringField("a", "9");
      Assert.Equal("?a=9&b=2&c=", qs.ToString());
      // A field with two = signs is rejected.
      Assert.Throws<ArgumentException>(() => QueryString.Parse("a=1=2"));
    }

    [Fact]
    public void UrlParsesAndRebuilds()
    {
      // Every part of this URL is checked, then ToString must rebuild the exact same text.
      string text = "http://host:8080/a/b/page.aspx?x=1&y=2#top";
      Url url = Url.Parse(text);
      Assert.Equal("http", url.Protocol);
      Assert.Equal("host", url.Domain);
      Assert.Equal(8080, url.Port);
      Assert.Equal("a/b", url.Directory);
      Assert.Equal("page", url.File);
      Assert.Equal("aspx", url.Extension);
      Assert.Equal("2", url.QueryString["y"].Value);
      Assert.Equal("top", url.Locator);
      Assert.Equal(text, url.ToString());
      // Text without a protocol is rejected.
      Assert.Throws<ArgumentException>(() => Url.Parse("host/a"));
      url = Url.Parse("http://host/go?to=http://x/y");
      Assert.Equal("go", url.File);
      Assert.Equal("http://x/y", url.QueryString["to"].Value);
      Assert.Equal("http://host/go?to=http://x/y", url.ToString());
      // A port followed directly by a query, with no path, still gives the bare host and port 81.
      url = Url.Parse("http://host:81?q=1");
      Assert.Equal("host", url.Domain);
      Assert.Equal(81, url.Port);
    }
  }

  public class DralaLinWebRequestsTests
  {
    [Fact]
    public void GetAndPostReturnTheResponseBody()
    {
      // Clearing the proxy variables makes both requests go straight to the loopback listener.
      foreach(string v in new string[] { "http_proxy", "HTTP_PROXY", "https_proxy", "HTTPS_PROXY", "all_proxy", "ALL_PROXY" })
        Environment.SetEnvironmentVariable(v, null);
      // Binding to port 0 lets the system pick a free port; the listener is stopped at once so
      // HttpListener can take that port.
      TcpListener free = new TcpListener(IPAddress.Loopback, 0);
      free.Start();
      string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/echo/";
      free.Stop();
      HttpListener server = new HttpListener();
      server.Prefixes.Add(url);
      server.Start();
      // The echo thread serves exactly two requests, answering each with the method, content type
      // and body separated by spaces. Its exceptions are swallowed so that closing the listener
      // ends the thread quietly.
      Thread echo = new Thread(() =>
      {
        try
        {
          for(int i = 0; i < 2; i++)
          {
            HttpListenerContext ctx = server.GetContext();
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            byte[] reply = Encoding.UTF8.GetBytes(ctx.Request.HttpMethod + " " + ctx.Request.ContentType + " " + body);
            ctx.Response.OutputStream.Write(reply, 0, reply.Length);
            ctx.Response.Close();
          }
        }
        catch(Exception) {}
      });
      echo.Start();
      try
      {
        // A GET carries no content type and no body, hence the two trailing spaces.
        Assert.Equal("GET  ", WebRequests.Get(url + "page?a=1"));
        // The POST must arrive as form-urlencoded, and the é must survive the round trip through
        // UTF-8.
        Assert.Equal("POST application/x-www-form-urlencoded name=café", WebRequests.Post(url, "name=café"));
      }
      finally
      {
        // The 5 second limit on Join keeps a stuck echo thread from hanging the run.
        echo.Join(5000);
        server.Close();
      }
    }
  }

  public class DralaLinUtilitiesTests
  {
    [Fact]
    public void AverageCountsValuesAndTheirShare()
    {
      Average avg = new Average();
      // Three a and one b: Counters[0] is a with 3 of 4 values, 75 percent, and Counters[1] is b
      // with 25 percent.
      foreach(string s in new string[] { "a", "b", "a", "a" })
        avg.Add(s);
      Assert.Equal(4, avg.Total);
      Assert.Equal(2, avg.Counters.Count);
      Assert.Equal(3, avg.Counters[0].Count);
      Assert.Equal(75, avg.Counters[0].Percentage);
      Assert.Equal(25, avg.Counters[1].Percentage);
    }

    [Fact]
    public void StringCounterTalliesEachText()
    {
      StringCounter counter = new StringCounter();
      foreach(string s in new string[] { "x", "y", "x" })
        counter.AddString(s);
      // Count is the number of distinct texts. GetCount is case-sensitive, so X counts 0, and
      // GetStrings lists x then y.
      Assert.Equal(2, counter.Count);
      Assert.Equal(2, counter.GetCount("x"));
      Assert.Equal(0, counter.GetCount("X"));
      Assert.Equal(new string[] { "x", "y" }, counter.GetStrings());
    }

    [Fact]
    public void PoolLendsEachCloneOnceAndOverflowsAtMaximum()
    {
      // Maximum is lowered to 3 after construction. The fourth CheckOut still returns a new,
      // distinct object, yet Count stays 3 and Available is 0.
      Pool pool = new Pool(new ArrayList(), 2, 1, 5, 1, true);
      pool.Maximum = 3;
      ArrayList lent = new ArrayList();
      for(int i = 0; i < 4; i++)
      {
        ICloneable o = pool.CheckOut();
        // Each lent object must be non-null and not one already handed out.
        Assert.False(o == null || lent.Contains(o));
        lent.Add(o);
      }
      Assert.Equal(3, pool.Count);
      Assert.Equal(0, pool.Available);
    }

    [Fact]
    public void TimedPoolLendsEachCloneOnceAndDropsIdleOnes()
    {
      TimedPool pool = new TimedPool(new ArrayList(), 2, 100);
      ArrayList lent = new ArrayList();
      for(int i = 0; i < 4; i++)
      {
        ICloneable o = pool.CheckOut();
        Assert.False(lent.Contains(o));
        lent.Add(o);
      }
      foreach(ICloneable o in lent)
        pool.CheckIn(o);
      // After all four are checked back in, the loop polls up to 40 times at 100 ms, about four
      // seconds, until the pool has shrunk to one object.
      for(int i = 0; i < 40 && pool.Count > 1; i++)
        Thread.Sleep(100);
      Assert.Equal(1, pool.Count);
    }

    [Fact]
    public void StopWatchAndStampWatchMeasureSpans()
    {
      StopWatch sw = new StopWatch();
      StampWatch stw = new StampWatch();
      sw.Start();
      stw.Start();
      stw.Stamp("first");
      Thread.Sleep(30);
      stw.Stamp("second");
      sw.Stop();
      stw.Stop();
      // ElapsedTime is frozen once the watch is stopped: reading it again 10 ms later gives the
      // same span.
      TimeSpan elapsed = sw.ElapsedTime;
      Assert.True(elapsed.TotalMilliseconds >= 25);
      Thread.Sleep(10);
      Assert.Equal(elapsed, sw.ElapsedTime);
      // Thresholds of 25 ms sit below the 30 ms sleep, leaving slack for timer resolution. The
      // first stamp, taken at once after Start, stays under 25 ms; the second, taken after the
      // sleep, reaches at least 25 ms.
      Assert.True(stw.ElapsedTime.TotalMilliseconds >= 25);
      Assert.Equal(2, stw.Stamps.Count);
      Assert.Equal("second", stw.Stamps[1].Stamp);
      Assert.True(stw.Stamps[1].Elapsed.TotalMilliseconds >= 25);
      Assert.True(stw.Stamps[0].Elapsed.TotalMilliseconds < 25);
    }
  }

  public class DralaLinXmlTests
  {
    /// <summary>
    /// Schema for a root r holding from one to nine int elements named n.
    /// </summary>
    const string Xsd = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='r'><xs:complexType><xs:sequence>"
      + "<xs:element name='n' type='xs:int' maxOccurs='9'/></xs:sequence></xs:complexType></xs:element></xs:schema>";

    [Fact]
    public void XmlValidationUtilityAcceptsAValidDocumentAndRecordsErrors()
    {
      XmlValidationUtility valid = new XmlValidationUtility();
      Assert.True(valid.Validate("<r><n>5</n></r>", Xsd));
      Assert.Empty(valid.Errors);

      XmlValidationUtility invalid = new XmlValidationUtility();
      // Neither n value is an int, and the expected count of 2 shows that every validation error
      // is recorded, not just the first.
      Assert.False(invalid.Validate("<r><n>five</n><n>six</n></r>", Xsd));
      Assert.Equal(2, invalid.Errors.Count);
    }

    [Fact]
    public void BrokenValidationUtilityChecksTheDocumentAgainstTheGivenSchema()
    {
      BrokenValidationUtility utility = new BrokenValidationUtility();
      Assert.True(utility.Validate("<r><n>5</n></r>", Xsd));
      Assert.False(utility.Validate("<r><n>five</n></r>", Xsd));
      // With lax processing the unknown element z is allowed, so the document passes but leaves
      // warnings.
      Assert.True(utility.Validate("<r><z/></r>", "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'><xs:element name='r'><xs:complexType>"
        + "<xs:sequence><xs:any processContents='lax'/></xs:sequence></xs:complexType></xs:element></xs:schema>"));
      Assert.NotEmpty(utility.Warnings);
    }

    [Fact]
    public void XmlSerializationUtilityRoundTripsAndRecordsUnknownNodes()
    {
      // Serializing a System.Drawing.Point must give a Point root element that carries no
      // xmlns:xsi declaration.
      XmlSerializationUtility xsu = new XmlSerializationUtility(typeof(Point));
      XmlDocument doc = xsu.Serialize(new Point(3, 4));
      Assert.Equal("Point", doc.DocumentElement.Name);
      Assert.Null(doc.DocumentElement.Attributes["xmlns:xsi"]);
      Assert.Equal(new Point(3, 4), xsu.Deserialize(doc));
      Assert.Empty(xsu.Errors);

      // The unknown Z is skipped and recorded in Errors, and Y, which is absent, keeps its default
      // of 0.
      Assert.Equal(new Point(1, 0), xsu.Deserialize("<Point><X>1</X><Z>2</Z></Point>"));
      Assert.Contains(xsu.Errors.Cast<string>(), e => e.StartsWith("Unknown element: Z"));
    }

    [Fact]
    public void ObjectSerializerWritesAndReadsAFrameworkType()
    {
      string file = Path.GetTempFileName();
      // The value makes one round trip through a file and another through in-memory Serialize and
      // Deserialize.
      Assert.True(ObjectSerializer.WriteFile(file, "hello"));
      Assert.Equal("hello", ObjectSerializer.ReadFile(file));
      Assert.Equal(42, new ObjectSerializer().Deserialize(new ObjectSerializer().Serialize(42)));
    }
  }
}
