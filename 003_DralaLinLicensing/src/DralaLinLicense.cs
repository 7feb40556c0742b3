/*
 * Base for both license objects, exposing their underlying BSLicense record.
 */
using System.ComponentModel;

namespace DralaLin.Licensing
{
	public abstract class DralaLinLicense : License
	{
		protected BSLicense lic;

		public BSLicense LicenseInfo
		{
			get
			{
				return this.lic;
			}
		}
	}
}
