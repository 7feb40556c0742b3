/*
 * Rewrites every < and > as single angle quote entities so tags show as text.
 */
using System;

namespace DralaLin.Text
{
	public class HtmlFilter:TextFilterChain
	{
		
		protected override string FilterThis(string txt){
			txt = txt.Replace("<","&lsaquo;");
			txt = txt.Replace(">","&rsaquo;");
			return txt;
		}
		
	}
}
