using System;
using System.ComponentModel;
using System.IO;
using QuaneniaSoftware.SyntaxEditor;

namespace Examples
{
  /// <summary>001 SyntaxEditor: a document lexed by the shipped language definition, its HTML export, and the control's licence check.</summary>
  public class Part001
  {
    public static void Run()
    {
      Document document = new Document();
      document.LoadLanguageFromXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, LanguageFile), 0);
      document.Text = SampleText;
      Console.WriteLine("language " + document.Language.Key + ": " + document.Lines.Count + " lines, " + document.Tokens.Count + " tokens");
      foreach(Token token in document.Tokens)
        if(!token.IsEndOfDocument)
          Console.WriteLine("  " + token.StartOffset + "+" + token.Length + " " + token.HighlightingStyle.Key + " '" + document.GetTokenText(token).Replace("\n", "\\n") + "'");

      string html = Path.Combine(Path.GetTempPath(), "Part001.html");
      document.SaveFileAsHtml(html, HtmlExportType.ClassBased, LineEndStyle.Newline);
      Console.WriteLine("html export: " + html + " (" + new FileInfo(html).Length + " bytes)");

      try
      {
        new SyntaxEditor();
        Console.WriteLine("SyntaxEditor: created");
      }
      catch(LicenseException e)
      {
        Console.WriteLine("SyntaxEditor: LicenseException: " + e.Message);
      }
    }

    private const string LanguageFile = "CSharpLite.xml";

    private const string SampleText = "/* greets */\nint count = 3;\nstring text = \"Hi\"; // once\n";
  }
}
