/*
 * Chooses one example from the first command-line argument. A known part number runs that example
 * and exits with 0. No argument, or any other value, prints the usage line and exits with 1.
 */
using System;

namespace Examples
{
  /// <summary>One short example per library part: Examples.exe &lt;part&gt;</summary>
  public class Program
  {
    public static int Main(string[] args)
    {
      string part = args.Length > 0 ? args[0] : string.Empty;
      switch(part)
      {
        case "001": Part001.Run(); return 0;
        case "002": Part002.Run(); return 0;
        case "003": Part003.Run(); return 0;
        case "004": Part004.Run(); return 0;
      }
      Console.WriteLine("usage: Examples.exe <part>   parts: 001 002 003 004");
      return 1;
    }
  }
}
