// Stand-in for the maker's framework types QuaneniaSoftware.Products.WinUICore.AssemblyInfo and CursorResource,
// not in the tree; written from their caller in 001.
using System.Windows.Forms;

namespace QuaneniaSoftware.Products.WinUICore
{
	public enum CursorResource
	{
		PanReverseArrow
	}

	/// <summary>
	/// Gives access to the resources of the UI framework.
	/// </summary>
	public sealed class AssemblyInfo
	{
		private static readonly AssemblyInfo instance = new AssemblyInfo();
		private readonly AssemblyResources resources = new AssemblyResources();

		private AssemblyInfo()
		{
		}

		public static AssemblyInfo Instance
		{
			get { return instance; }
		}

		public AssemblyResources Resources
		{
			get { return this.resources; }
		}
	}

	/// <summary>
	/// The cursors of the UI framework; the pan cursor is the system's.
	/// </summary>
	public sealed class AssemblyResources
	{
		public Cursor GetCursor(CursorResource cursor)
		{
			return Cursors.NoMove2D;
		}
	}
}
