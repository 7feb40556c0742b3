/*
 * Contract for objects that turn an input string into a filtered string.
 */
namespace DralaLin.Text
{
	public interface ITextFilter
	{
		string Filter(string txt);
	}
}
