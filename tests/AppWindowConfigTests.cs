/*
 * Checks that AppWindowConfigSerializer writes an AppWindowConfig to a file and reads the same
 * settings back. It also checks that a truncated or absent file reads as the default configuration
 * instead of failing. The first test sets non-default window state, location, size, tree width and
 * one option before writing.
 */
using System.IO;
using System.Windows.Forms;
using DralaLin.RegeXPath;
using Xunit;

namespace RegeXPath.Tests
{
  public class AppWindowConfigTests
  {
    [Fact]
    public void WriteFileThenReadFileGivesTheSettingsBack()
    {
      string file = Path.GetTempFileName();
      AppWindowConfig config = new AppWindowConfig();
      config.AppWindow.State = FormWindowState.Maximized;
      config.AppWindow.Location.X = 12;
      config.AppWindow.Location.Y = 34;
      config.AppWindow.Size.Width = 640;
      config.AppWindow.Size.Height = 480;
      config.AppWindow.TreeDisplay.Width = 222;
      config["WordWrap"].Checked = true;
      Assert.True(AppWindowConfigSerializer.WriteFile(file, config));

      AppWindowConfig read = AppWindowConfigSerializer.ReadFile(file);
      Assert.Equal(FormWindowState.Maximized, read.AppWindow.State);
      Assert.Equal(34, read.AppWindow.Location.Y);
      Assert.Equal(640, read.AppWindow.Size.Width);
      Assert.Equal(222, read.AppWindow.TreeDisplay.Width);
      Assert.True(read["WordWrap"].Checked);
      // TreeDisplay was never set, so it must come back unchecked while WordWrap comes back
      // checked.
      Assert.False(read["TreeDisplay"].Checked);
    }

    [Fact]
    public void ReadFileOfAMissingOrBrokenFileGivesTheDefaults()
    {
      string broken = Path.GetTempFileName();
      File.WriteAllText(broken, "<RegeXPathWindowConfig><AppWindow");
      // broken + ".missing" names a file that is never created, so one loop covers both the parse
      // failure and the missing file.
      foreach(string file in new string[] { broken, broken + ".missing" })
      {
        AppWindowConfig read = AppWindowConfigSerializer.ReadFile(file);
        Assert.Equal(450, read.AppWindow.Size.Width);
        Assert.True(read["CaptureInput"].Checked);
      }
    }
  }
}
