using System.Collections.Specialized;

internal class ExcludeList
{
	internal StringCollection Items = new StringCollection();
}
