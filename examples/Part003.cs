using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using DralaLin.Licensing;

namespace Examples
{
  /// <summary>003 DralaLin.Licensing: a component on its 30-day trial, and a registration that is refused.</summary>
  public class Part003
  {
    // the GUID is the licensed product (Mono gives Guid.Empty to a type without one)
    [LicenseProvider(typeof(BSRegLicenseProvider)), Guid("8c9fbfc2-a5c9-4d08-84b0-f6e52e070a18")]
    public class TrialComponent
    {
    }

    public static void Run()
    {
      // Mono keeps HKLM, where the trial's first use is stored, in MONO_REGISTRY_PATH; under Mono the error log of a bad
      // code goes to the current directory: both to a temporary folder
      string folder = Path.Combine(Path.GetTempPath(), "Examples003");
      Directory.CreateDirectory(folder);
      Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
      Environment.CurrentDirectory = folder;

      try
      {
        DralaLinLicense license = (DralaLinLicense) LicenseManager.Validate(typeof(TrialComponent), null);
        Console.WriteLine("license for " + license.LicenseKey + ": temporary " + license.LicenseInfo.IsTemporary + ", first use " + license.LicenseInfo.Date);
      }
      catch(LicenseException e)
      {
        Console.WriteLine("no license: " + e.Message);
      }

      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Console.WriteLine("register 'Example User' with a made-up code: " + registrar.Register("Example User", "MADE-UP-CODE-1234", typeof(TrialComponent)));
      foreach(string message in registrar.Messages)
        Console.WriteLine("  " + message);
    }
  }
}
