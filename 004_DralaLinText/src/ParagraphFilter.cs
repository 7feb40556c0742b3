/*
 * Turns each newline into a br tag and each tab into three non-breaking spaces.
 */
using System;

namespace DralaLin.Text
{
	public class ParagraphFilter:TextFilterChain
	{
		
		protected override string FilterThis(string txt){
			txt = txt.Replace("\n","<br>");
			txt = txt.Replace("\t","&nbsp;&nbsp;&nbsp;");
			return txt;
		}
		
	}
}
