// Stand-in for the maker's license key format LicenseData (global namespace), not in the tree; written from its one caller in 001
// (the license provider in QuaneniaSoftware.SyntaxEditor.Net11.cs). The format is not known here, so this stand-in refuses
// every key: no key is made or accepted.
using System;
using QuaneniaSoftware.Products;

/// <summary>
/// The data of a license key. Every key is refused: the constructor always throws <see cref="LicenseException"/>.
/// </summary>
public sealed class LicenseData
{
	public enum LicenseErrorCode
	{
		Unknown,
		WriteFailed,
		ReadFailed,
		InvalidLength
	}

	public enum LicenseEdition
	{
		Standard,
		Enterprise
	}

	/// <summary>
	/// A license key that cannot be read.
	/// </summary>
	public sealed class LicenseException : Exception
	{
		private LicenseErrorCode errorCode;

		public LicenseException(LicenseErrorCode errorCode) : base("The license key is not valid.")
		{
			this.errorCode = errorCode;
		}

		public LicenseErrorCode GetErrorCode()
		{
			return this.errorCode;
		}
	}

	/// <summary>
	/// Reads a license key; always refuses it.
	/// </summary>
	public LicenseData(string licensee, string key)
	{
		throw new LicenseException(LicenseErrorCode.InvalidLength);
	}

	// No instance is ever made: the members below only give the caller its shape.

	public AssemblyLicenseType GetLicenseType() { throw Refused(); }

	public DateTime GetExpirationDate() { throw Refused(); }

	public void SetExpirationDate(DateTime value) { throw Refused(); }

	public ushort GetBuildNumber() { throw Refused(); }

	public void SetBuildNumber(ushort value) { throw Refused(); }

	public LicenseEdition GetEdition() { throw Refused(); }

	public void SetEdition(LicenseEdition value) { throw Refused(); }

	public string GetRawKey() { throw Refused(); }

	public string GetProductKey() { throw Refused(); }

	public int GetProduct() { throw Refused(); }

	public byte GetMajorVersion() { throw Refused(); }

	public byte GetMinorVersion() { throw Refused(); }

	public int GetValidationCode() { throw Refused(); }

	public int GetPlatform() { throw Refused(); }

	private static LicenseException Refused()
	{
		return new LicenseException(LicenseErrorCode.InvalidLength);
	}
}
