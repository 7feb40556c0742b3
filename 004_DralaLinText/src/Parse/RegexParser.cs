/*
 * Base for parsers that turn a string into an object using a regular expression. When a subclass's
 * ParseThis returns null, the text is passed on to a chained backup parser.
 */
using System.Text.RegularExpressions;

namespace DralaLin.Text.Parse{
	public abstract class RegexParser{
		
		protected RegexParser backupparser;
		
		string pattern;
		public string Pattern{
			
			get{
				return pattern;
			}
			
			// Each set compiles a new Regex. Matching ignores case, ^ and $ match at every line,
			// and unescaped whitespace and # comments in the pattern are ignored.
			set{
				pattern=value;
				regex=new Regex(pattern,
				                RegexOptions.IgnoreCase
				                | RegexOptions.Multiline
				                | RegexOptions.Compiled
				                | RegexOptions.IgnorePatternWhitespace);
			}
			
		}
		
		/// <summary>
		/// Stays null until Pattern is set, so the match helpers throw NullReferenceException
		/// before then.
		/// </summary>
		protected Regex regex;
		
		public RegexParser BackupParser{
			get{return backupparser;}
			set{backupparser=value;}
		}
		
		protected abstract object ParseThis(string text);
		
		/// <summary>
		/// Asks the backup only when ParseThis returns null, and the backup follows the same rule
		/// down its own chain. The first non-null result wins; null comes back when every parser in
		/// the chain returns null.
		/// </summary>
		public object Parse(string text){
			
			object ret=ParseThis(text);
			
			if(ret==null && backupparser!=null){
				ret=backupparser.Parse(text);
			}
			
			return ret;
			
		}
		
		protected bool IsMatch(string text){
			return regex.IsMatch(text);
		}
		
		protected Match Match(string text){
			return regex.Match(text);
		}
		
		protected MatchCollection Matches(string text){
			return regex.Matches(text);
		}
		
	}
	
}
