// Stand-in for the maker's framework type QuaneniaSoftware.ComponentModel.DisposableObject, not in the tree; written from its callers in 001.
using System;

namespace QuaneniaSoftware.ComponentModel
{
	/// <summary>
	/// Base of the objects that follow the dispose pattern.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
