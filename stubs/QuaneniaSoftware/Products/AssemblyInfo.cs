// Stand-in for the maker's framework types QuaneniaSoftware.Products.AssemblyInfo and AssemblyLicenseType,
// not in the tree; written from their callers in 001.
using System.Windows.Forms;

namespace QuaneniaSoftware.Products
{
	/// <summary>
	/// The kinds of license a product assembly is built for.
	/// </summary>
	public enum AssemblyLicenseType
	{
		Runtime,
		Trial,
		Evaluation
	}

	/// <summary>
	/// Base of the information about a product assembly.
	/// </summary>
	public abstract class AssemblyInfo
	{
		public abstract string Product { get; }

		public abstract string Platform { get; }

		public abstract string Version { get; }

		public abstract AssemblyLicenseType LicenseType { get; }

		/// <summary>
		/// Shows the product, its version and the state of its license.
		/// </summary>
		public void ShowLicenseForm(QuaneniaLicense license)
		{
			string state = (license != null && license.IsValid) ? "Licensed to " + license.Licensee + "." : "No valid license.";
			MessageBox.Show(this.Product + " " + this.Version + " (" + this.Platform + ")\n" + state, this.Product);
		}
	}
}
