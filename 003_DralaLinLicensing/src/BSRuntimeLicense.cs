/*
 * Runtime license object returned by BSRegLicenseProvider; its key is the licensed type's GUID,
 * and it carries the BSLicense record it was built from.
 */
using System;

namespace DralaLin.Licensing
{
	public class BSRuntimeLicense : DralaLinLicense
	{
		private Type type;
    
		public BSRuntimeLicense(Type type, BSLicense lic)
		{
			if(type == null) 
				throw new NullReferenceException("The licensed type reference may not be null.");

			this.type = type;
			this.lic = lic;
		}

		public override string LicenseKey
		{
			get
			{
				return this.type.GUID.ToString();
			}
		}

		public override void Dispose()
		{
		}    
	}
}
