using System;
using System.Windows.Forms;

namespace DralaLin.RegeXPath
{
  /// <summary>Starts RegeXPath.</summary>
  public class Program
  {
    [STAThread]
    public static void Main()
    {
      Application.Run(new RegeXPathWindow());
    }
  }
}
