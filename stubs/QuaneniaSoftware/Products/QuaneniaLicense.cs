// Stand-in for the maker's framework types QuaneniaSoftware.Products.QuaneniaLicense, QuaneniaLicenseSourceLocation and
// QuaneniaLicenseProvider, not in the tree; written from their callers in 001. An invalid license is refused.
using System;
using System.ComponentModel;
using System.Reflection;
using Microsoft.Win32;
using QuaneniaSoftware.Security.Cryptography;

namespace QuaneniaSoftware.Products
{
	/// <summary>
	/// Where the license information of a product was found.
	/// </summary>
	public enum QuaneniaLicenseSourceLocation
	{
		None,
		Licenser,
		Registry,
		AssemblyContext
	}

	/// <summary>
	/// A license of a product, valid or not.
	/// </summary>
	public sealed class QuaneniaLicense : License
	{
		private string licensee;
		private string key;
		private bool isValid;

		internal QuaneniaLicense(string licensee, string key, bool isValid)
		{
			this.licensee = licensee;
			this.key = key;
			this.isValid = isValid;
		}

		public bool IsValid
		{
			get { return this.isValid; }
		}

		public string Licensee
		{
			get { return this.licensee; }
		}

		public override string LicenseKey
		{
			get { return this.key; }
		}

		public override void Dispose()
		{
			this.isValid = false;
		}
	}

	/// <summary>
	/// Base of the license providers of the products: the derived provider finds and checks the license;
	/// <see cref="GetLicense"/> refuses it unless it is valid.
	/// </summary>
	public abstract class QuaneniaLicenseProvider : LicenseProvider
	{
		private const string LicenseeValueName = "Licensee";
		private const string LicenseKeyValueName = "LicenseKey";

		/// <summary>
		/// Gets the information about the product the provider licenses.
		/// </summary>
		protected abstract AssemblyInfo AssemblyInfo { get; }

		/// <summary>
		/// Finds and checks the license of a type; returns it valid or not.
		/// </summary>
		protected abstract QuaneniaLicense ValidateLicense(LicenseContext context, Type type, object instance);

		/// <summary>
		/// Gets the license of a type; an invalid license is refused: an exception when exceptions are allowed, else null.
		/// </summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			QuaneniaLicense license = this.ValidateLicense(context, type, instance);
			if (license != null && license.IsValid)
				return license;
			if (license != null)
				license.Dispose();
			if (allowExceptions)
				throw new LicenseException(type, instance, "No valid license of " + this.AssemblyInfo.Product + " was found for " + type.FullName + ".");
			return null;
		}

		/// <summary>
		/// Makes sure the license of an instance is checked by the provider, also when its class does not name the provider.
		/// </summary>
		public static void EnsureLicenseProvider(object instance, Type providerType)
		{
			for (Type type = instance.GetType(); type != null; type = type.BaseType)
			{
				LicenseProviderAttribute attribute = (LicenseProviderAttribute)Attribute.GetCustomAttribute(type, typeof(LicenseProviderAttribute), false);
				if (attribute != null && attribute.LicenseProvider == providerType)
					return;
			}
			LicenseProvider provider = (LicenseProvider)Activator.CreateInstance(providerType, true);
			provider.GetLicense(LicenseManager.CurrentContext, instance.GetType(), instance, true);
		}

		/// <summary>
		/// Reads the licensee and the key from a key of the local machine's registry; both stay null when not found.
		/// </summary>
		protected static void GetLicenseInfoFromRegistry(string path, out string licensee, out string key, out QuaneniaLicenseSourceLocation sourceLocation)
		{
			licensee = null;
			key = null;
			sourceLocation = QuaneniaLicenseSourceLocation.Registry;
			try
			{
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(path))
				{
					if (registryKey != null)
					{
						licensee = registryKey.GetValue(LicenseeValueName) as string;
						key = registryKey.GetValue(LicenseKeyValueName) as string;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Reads the key that a build saved in an assembly for a type, encoded with the key sum; it stays null when not found.
		/// </summary>
		protected static void GetLicenseInfoFromAssemblyContext(LicenseContext context, Type type, Assembly assembly, int keySum, out string licensee, out string key, out QuaneniaLicenseSourceLocation sourceLocation)
		{
			licensee = null;
			key = null;
			sourceLocation = QuaneniaLicenseSourceLocation.AssemblyContext;
			if (context == null)
				return;
			try
			{
				string savedKey = context.GetSavedLicenseKey(type, assembly);
				if (savedKey != null)
				{
					key = new CryptoHelper().DecryptString(savedKey, keySum);
					licensee = string.Empty;
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Creates the license of a key that could not be read: it is not valid.
		/// </summary>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string key, QuaneniaLicenseSourceLocation sourceLocation, int errorCode)
		{
			return new QuaneniaLicense(licensee, key, false);
		}

		/// <summary>
		/// Creates the license of a key that was read: it is valid when there is no error, the license type is the assembly's
		/// and the expiration date is not past.
		/// </summary>
		protected QuaneniaLicense CreateLicense(AssemblyInfo assemblyInfo, string licensee, string key, QuaneniaLicenseSourceLocation sourceLocation, int errorCode,
			byte product, byte majorVersion, byte minorVersion, AssemblyLicenseType licenseType, int validationCode, int platform, int buildNumber, DateTime expirationDate)
		{
			bool isValid = errorCode == 0 && licenseType == assemblyInfo.LicenseType && expirationDate >= DateTime.Today;
			return new QuaneniaLicense(licensee, key, isValid);
		}
	}
}
