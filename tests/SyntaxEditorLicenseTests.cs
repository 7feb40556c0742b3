using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using QuaneniaSoftware.Security.Cryptography;
using QuaneniaSoftware.SyntaxEditor;
using Xunit;

namespace RegeXPath.Tests
{
  public class SyntaxEditorLicenseTests
  {
    /// <summary>A run-time context whose build saved a license key for every type.</summary>
    private class SavedKeyContext : LicenseContext
    {
      public int Requests;

      public override string GetSavedLicenseKey(Type type, Assembly resourceAssembly)
      {
        Requests++;
        return new CryptoHelper().EncryptString("SAVED-KEY", 0);
      }
    }

    /// <summary>The provider reads the registry when no key is saved: Mono's file registry moves to a temporary folder
    /// before any key is opened (LicensingTests moves it when it is in the build).</summary>
    static SyntaxEditorLicenseTests()
    {
      Type licensing = typeof(SyntaxEditorLicenseTests).Assembly.GetType("RegeXPath.Tests.LicensingTests");
      Type store = typeof(object).Assembly.GetType("Microsoft.Win32.KeyHandler");
      if (licensing != null)
        RuntimeHelpers.RunClassConstructor(licensing.TypeHandle);
      else if (store != null)
      {
        BindingFlags flags = BindingFlags.Static | BindingFlags.NonPublic;
        if (((Hashtable) store.GetField("key_to_handler", flags).GetValue(null)).Count > 0)
          throw new InvalidOperationException("A registry key was opened before the tests could move the registry.");
        string tmp = Path.Combine(Path.GetTempPath(), "SyntaxEditorLicenseTests." + Guid.NewGuid().ToString("N"));
        store.GetField("user_store", flags).SetValue(null, Path.Combine(tmp, ".mono/registry"));
        store.GetField("machine_store", flags).SetValue(null, tmp);
      }
    }

    [Fact]
    public void NewSyntaxEditorEndsInLicenseExceptionAlsoWithASavedKey()
    {
      Assert.Throws<LicenseException>(() => new SyntaxEditor());

      LicenseContext previous = LicenseManager.CurrentContext;
      SavedKeyContext context = new SavedKeyContext();
      LicenseManager.CurrentContext = context;
      try
      {
        Assert.Throws<LicenseException>(() => new SyntaxEditor());
        Assert.True(context.Requests > 0);
      }
      finally
      {
        LicenseManager.CurrentContext = previous;
      }
    }
  }
}
