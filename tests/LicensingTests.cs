/*
 * Tests the DralaLin licensing classes against Mono's file-based registry, which the static
 * constructor moves to a fresh temporary folder, so trial dates written under HKLM stay within one
 * run. Each component type carries a fixed GUID that keys it in the registry. The tests cover a
 * new trial license, a trial started 31 days ago, refusal of an invalid registration code and an
 * empty name, and decrypting input that is not a license record.
 */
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

    [Guid("5b7de6d4-77ff-49d5-8359-9db50961fa5c")]
    public class RefusedComponent { }

    /// <summary>Mono's file registry in a temporary folder: HKCU as under HOME=tmp, HKLM as under MONO_REGISTRY_PATH=tmp.
    /// Mono reads both when it starts, so the folders are set where its registry keeps them, before any key is opened.</summary>
    static LicensingTests()
    {
      string tmp = Path.Combine(Path.GetTempPath(), "LicensingTests." + Guid.NewGuid().ToString("N"));
      Type store = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler", true);
      BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
      // Any key already opened would have been read from the real stores, so the constructor fails
      // early rather than run against them.
      if (((Hashtable) store.GetField("key_to_handler", flags).GetValue(null)).Count > 0)
        throw new InvalidOperationException("A registry key was opened before the licensing tests could move the registry.");
      store.GetField("user_store", flags).SetValue(null, Path.Combine(tmp, ".mono/registry"));
      store.GetField("machine_store", flags).SetValue(null, tmp);
    }

    private static void StartTrial(Type type, int daysAgo)
    {
      // Records a trial start date, moved back by daysAgo and encrypted by WLE.EncryptString,
      // under Software\SRG in a value named by the type's GUID.
      Registry.LocalMachine.CreateSubKey(@"Software\SRG").SetValue(type.GUID.ToString(), WLE.EncryptString(DateTime.Now.AddDays(-daysAgo).ToString()));
    }

    [Fact]
    public void ValidateGivesATemporaryLicenseWithinThirtyDaysOfFirstUseOnly()
    {
      // No start date exists for TrialComponent, so validation gives a temporary license dated
      // today.
      BSLicense info = ((DralaLinLicense) LicenseManager.Validate(typeof(TrialComponent), null)).LicenseInfo;
      Assert.True(info.IsTemporary);
      Assert.Equal("Temporary", info.Key);
      Assert.Equal(DateTime.Now.Date, info.Date.Date);

      // 31 days is one past the 30-day trial, so validation throws and CheckLicense reports the
      // expiry message.
      StartTrial(typeof(ExpiredComponent), 31);
      Assert.Throws<LicenseException>(() => LicenseManager.Validate(typeof(ExpiredComponent), null));
      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Assert.False(registrar.CheckLicense(typeof(ExpiredComponent)));
      Assert.Equal(new string[] { "30 day temporary license has expired" }, registrar.Messages);
    }

    [Fact]
    public void RegisterRefusesAMadeUpCodeAndAnEmptyName()
    {
      BSLicenseRegistrar registrar = new BSLicenseRegistrar();
      Assert.False(registrar.Register("Ann Example", "MADE-UP-CODE", typeof(RefusedComponent)));
      Assert.Equal(new string[] { "The license provided is invalid." }, registrar.Messages);
      Assert.Null(registrar.ReadLicense(typeof(RefusedComponent)));

      // An empty name throws a plain Exception instead of returning false.
      Assert.Throws<Exception>(() => registrar.Register("", "MADE-UP-CODE", typeof(RefusedComponent)));
    }

    [Fact]
    public void DecryptGivesAnInvalidRecordForGarbage()
    {
      // Text that is not base64, well-formed base64 with meaningless content, and an encrypted
      // string that is not a license must each decrypt to an invalid record.
      foreach(string garbage in new string[] { "not a license code", Convert.ToBase64String(new byte[32]), WLE.EncryptString("Product") })
        Assert.False(BSLicenseEncryption.Decrypt(garbage).IsValid);
    }
  }
}
