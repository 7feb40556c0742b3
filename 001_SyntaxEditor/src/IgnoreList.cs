using System.Collections.Specialized;

internal class IgnoreList
{
	internal StringCollection Items = new StringCollection();
}
