/*
 * Contract for objects that build an ITextFilter when asked.
 */
namespace DralaLin.Text
{
	public interface ITextFilterBuilder
	{
		ITextFilter BuildFilter();
	}
}
