/*
 * A chain link that returns its input unchanged before forwarding it.
 */
namespace DralaLin.Text
{
	public class UrlFilter:TextFilterChain
	{
		
		protected override string FilterThis(string txt){
			return txt;
		}
		
	}
}
