// Stand-in for the maker's framework type QuaneniaSoftware.ComponentModel.DisposableObject, not in the tree; written from its callers in 001.
using System;

namespace QuaneniaSoftware.ComponentModel
{
	/// <summary>
	/// Base of the objects that follow the dispose pattern; a second <see cref="Dispose()"/> does nothing.
	/// </summary>
	public abstract class DisposableObject : IDisposable
	{
		private bool disposed;

		public void Dispose()
		{
			if (this.disposed)
				return;
			this.disposed = true;
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}
}
