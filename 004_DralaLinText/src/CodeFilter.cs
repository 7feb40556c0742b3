/*
 * Turns the lsaquo/rsaquo entity forms of code and /code tags back into real code tags.
 */
using System;

namespace DralaLin.Text
{
	public class CodeFilter:TextFilterChain
	{
		
		protected override string FilterThis(string txt){
			txt = txt.Replace("&lsaquo;code&rsaquo;","<code>");
			txt = txt.Replace("&lsaquo;/code&rsaquo;","</code>");
			return txt;
		}
		
		

	}
}
