using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using DralaLin.Licensing;
using Microsoft.Win32;
using Xunit;

namespace RegeXPath.Tests
{
  public class LicensingTests
  {
    // each type names its GUID: Mono gives Guid.Empty to a type without one, and the GUID is the licensed product
    [LicenseProvider(typeof(BSRegLicenseProvider)), Guid("f75f0e8a-9bd6-4c0b-a605-0828dc692180")]
    public class TrialComponent { }

    [LicenseProvider(typeof(BSRegLicenseProvider)), Guid("34ff7800-80fc-4401-b3a2-f0f6b0fe8048")]
    public class ExpiredComponent { }

    [LicenseProvider(typeof(BSRegLicenseProvider)), Guid("09d345cf-38c9-426f-b959-be0f96b022ce")]
    public class RegisteredComponent { }

    [Guid("5b7de6d4-77ff-49d5-8359-9db50961fa5c")]
    public class RefusedComponent { }

    /// <summary>Mono's file registry in a temporary folder: HKCU as under HOME=tmp, HKLM as under MONO_REGISTRY_PATH=tmp.
    /// Mono reads both when it starts, so the folders are set where its registry keeps them, before any key is opened.</summary>
    static LicensingTests()
    {
      string tmp = Path.Combine(Path.GetTempPath(), "LicensingTests." + Guid.NewGuid().ToString("N"));
      Type store = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler", true);
      BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
      if (((Hashtable) store.GetField("key_to_handler", flags).GetValue(null)).Count > 0)
        throw new InvalidOperationException("A registry key was opened before the licensing tests could move the registry.");
      store.GetField("user_store", flags).SetValue(null, Path.Combine(tmp, ".mono/registry"));
      store.GetField("machine_store", flags).SetValue(null, tmp);
    }

    private static void StartTrial(Type type, int daysAgo)
    {
      Registry.LocalMachine.CreateSubKey(@"Software\SRG").SetValue(type.GUID.ToString(), WLE.EncryptString(DateTime.Now.AddDays(-daysAgo).ToString()));
    }

    private static string CodeFor(Type type, string name)
    {
      BSLicense bsl = new BSLicense();
      bsl.Product = type.GUID.ToString();
      bsl.RunTime = true;
      bsl.Code = WLE.EncryptString(name);
      return BSLicenseEncryption.Encrypt(bsl);
    }

    [Fact]
    public void ValidateGivesATemporaryLicenseWithinThirtyDaysOfFirstUseOnly()
    {
      BSLicense info = ((DralaLinLicense) LicenseManager.Validate(typeof(TrialComponent), null)).LicenseInfo;
      Assert.True(info.IsTemporary);
      Assert.Equal("Temporary", info.Key);
      Assert.Equal(DateTime.Now.Date, info.Date.Date);

      StartTrial(typeof(ExpiredComponent), 31);
      Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(ExpiredComponent), null));
      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Assert.False(registrar.CheckLicense(typeof(ExpiredComponent)));
      Assert.Equal(new string[] { "30 day temporary license has expired" }, registrar.Messages);
    }

    [Fact]
    public void RegisterStoresACodeMadeForTheTypeAndNameWhichOutlastsTheTrial()
    {
      StartTrial(typeof(RegisteredComponent), 31);
      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Assert.True(registrar.Register("Ann Example", CodeFor(typeof(RegisteredComponent), "Ann Example"), typeof(RegisteredComponent)));

      Assert.True(registrar.CheckLicense(typeof(RegisteredComponent)));
      Assert.Equal("Ann Example", registrar.ReadLicense(typeof(RegisteredComponent)).Key);
      Assert.False(((DralaLinLicense) LicenseManager.Validate(typeof(RegisteredComponent), null)).LicenseInfo.IsTemporary);
    }

    [Fact]
    public void RegisterRefusesACodeForAnotherProductOrNameABadCodeAndAnEmptyKey()
    {
      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Assert.False(registrar.Register("Ann Example", CodeFor(typeof(TrialComponent), "Ann Example"), typeof(RefusedComponent)));
      Assert.Equal(new string[] { "The license provided is not for the product you are trying to register." }, registrar.Messages);

      Assert.False(registrar.Register("Bob Example", CodeFor(typeof(RefusedComponent), "Ann Example"), typeof(RefusedComponent)));
      Assert.Equal(new string[] { "License was not issued to the name supplied." }, registrar.Messages);
      Assert.Null(registrar.ReadLicense(typeof(RefusedComponent)));

      Assert.False(registrar.Register("Ann Example", "MADE-UP-CODE", typeof(RefusedComponent)));
      Assert.Equal(new string[] { "The license provided is invalid." }, registrar.Messages);

      Assert.Throws<Exception>(() => registrar.Register("", CodeFor(typeof(RefusedComponent), ""), typeof(RefusedComponent)));
    }

    [Fact]
    public void DecryptGivesBackEveryFieldOfEncryptAndAnInvalidRecordForGarbage()
    {
      BSLicense bsl = new BSLicense();
      bsl.Product = "product";
      bsl.Version = "1.2.3.4";
      bsl.Date = DateTime.Now.Date;
      bsl.DesignTime = true;
      bsl.RunTime = true;
      bsl.Key = "Ann Example";
      bsl.Code = "code";
      bsl.IsTemporary = true;
      bsl.Commercial = true;
      bsl.Seats = 5;
      bsl.IsValid = false;
      bsl.HasExpired = true;
      bsl.Company = "Example Ltd";

      BSLicense read = BSLicenseEncryption.Decrypt(BSLicenseEncryption.Encrypt(bsl));
      Assert.Equal(new object[] { "product", "1.2.3.4", DateTime.Now.Date, true, true, "Ann Example", "code", true, true, (short) 5, false, true, "Example Ltd" },
        new object[] { read.Product, read.Version, read.Date, read.DesignTime, read.RunTime, read.Key, read.Code, read.IsTemporary, read.Commercial, read.Seats, read.IsValid, read.HasExpired, read.Company });

      foreach(string garbage in new string[] { "not a license code", Convert.ToBase64String(new byte[32]), WLE.EncryptString("Product") })
        Assert.False(BSLicenseEncryption.Decrypt(garbage).IsValid);
    }
  }
}
