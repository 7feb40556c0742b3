/*
 * Terminal parser that accepts one token when the stored pattern matches somewhere in its text,
 * ignoring case. Like the other terminals, it counts one token as consumed whether or not it
 * matches, and only a match is pushed to the stack before Assemble and Fire run.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Text.RegularExpressions;

namespace DralaLin.Text.Parse{
	[XmlType("Regex")]
	public class RegexTerminal:Terminal{
		
		private string pattern;
		private Regex regex;
		
		/// <summary>
		/// Parameterless constructor for XML deserialization; regex stays null until Pattern is
		/// set, so Match throws before then.
		/// </summary>
		public RegexTerminal(){

		}
		
		public RegexTerminal(string name, string pattern){
			
			Name=name;
			
			this.pattern=pattern;
			
			this.regex=new Regex(pattern,RegexOptions.IgnoreCase|RegexOptions.Compiled|RegexOptions.IgnorePatternWhitespace);
			
		}
		
		public string Pattern{
			get{return pattern;}
            set
            {
		        pattern=value;
		        regex=new Regex(pattern,RegexOptions.IgnoreCase|RegexOptions.Compiled|RegexOptions.IgnorePatternWhitespace);
            }
        }
		
		
		public override bool Match(Workspace w) {
			Consumed=0;
			Token t=w.Next() as Token;
			if(t==null){
				return false;}
			
			Consumed=1;
			// IsMatch is unanchored: pattern 'ab' also accepts the token 'cab', so a pattern needs
			// ^ and $ to match only whole tokens.
			bool match=regex.IsMatch(t.Text);
			if(match){
				w.Stack.Push(t);}
			
			if(match){
				Assemble(w);}
			
			Fire(w,match);
			
			return match;
			
		}

		
		public override string ToString(){
			
			return "regex{'"+pattern+"'}";
			
		}
		
		
	}
	
}
