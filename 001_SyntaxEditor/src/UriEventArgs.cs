using System;

internal class UriEventArgs : EventArgs
{
	/// <summary>
	/// Returns the <see cref="T:System.Uri" /> instance that identifies the resource being navigated to.
	/// </summary>
	/// <returns>
	/// A <see cref="T:System.Uri" /> instance that identifies the resource being navigated to.
	/// </returns>
	public Uri GetUri()
	{
		return this.uri;
	}

	public UriEventArgs(Uri uri)
	{
		this.uri = uri;
	}

	private Uri uri;
}
