/*
 * License provider for System.ComponentModel. GetLicense asks BSLicenseRegistrar.CheckLicense and
 * uses the stored license when one exists; otherwise it builds a temporary license dated from the
 * type's first use. The result is wrapped as a runtime or design-time license according to the
 * context's usage mode.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace DralaLin.Licensing
{
	public class BSRegLicenseProvider : LicenseProvider
	{
		private License GetTemporaryLicense(LicenseContext context, Type type)
		{
			BSLicense bsl = new BSLicense();
			bsl.IsTemporary = true;
			bsl.IsValid = true;
			bsl.HasExpired = false;
			
			BSLicenseRegistrar bslr = new BSLicenseRegistrar();
			bsl.Date = bslr.CheckDate(type);
			bsl.Key = "Temporary";
			bsl.Product = type.GUID.ToString();
			bsl.Version = Assembly.GetAssembly(type).GetName().Version.ToString();
			bsl.RunTime = true;
			bsl.DesignTime = true;
			bsl.Commercial = false;
			bsl.Seats = 1;
			
			if (context.UsageMode == LicenseUsageMode.Runtime)
				return new BSRuntimeLicense(type, bsl);
			else
				return new BSDesignLicense(type, bsl);
		}
		
		public override License GetLicense(LicenseContext cntx, Type type, object instance, bool doExceptions)
		{
			BSLicense bsl = null;

			BSLicenseRegistrar bslr = new BSLicenseRegistrar();
			if (bslr.CheckLicense(type))
			{
				// CheckLicense can pass on the trial window alone with no stored license; in that
				// case a temporary license is built.
				bsl = bslr.ReadLicense(type);
				
				if (bsl == null)
					return this.GetTemporaryLicense(cntx, type);
			}
			
			// Reached when CheckLicense failed; doExceptions decides between throwing
			// LicenseException and returning null.
			if (bsl == null)
			{
				if(doExceptions)
					throw new LicenseException(type, "No license was found for this product.");

				return null;
			}
			
			// A stored license must allow the current usage mode.
			if (cntx.UsageMode == LicenseUsageMode.Runtime)
			{
				if (!bsl.RunTime)
				{
					if(doExceptions)
						throw new LicenseException(type, "This product is not licensed for runtime use.");

					return null;
				}
				
				return new BSRuntimeLicense(type, bsl);
			}
			else
			{
				if (!bsl.DesignTime)
				{
					if(doExceptions)
						throw new LicenseException(type, "This product is not licensed for design time use.");

					return null;
				}

				return new BSDesignLicense(type, bsl);
			}
		}
	}
}
