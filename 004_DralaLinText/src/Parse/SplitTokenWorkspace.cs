/*
 * Workspace that keeps tokens in two lists, remaining and consumed. Next moves the first remaining
 * token to the end of the consumed list, and Cancel moves the latest ones back, so Cancel(n)
 * undoes the last n Next calls. Complete is set only when Next is called with nothing left.
 */
using System.Text;

namespace DralaLin.Text.Parse{
	public class SplitTokenWorkspace:Workspace{
		
		private Tokens startingtokens=new Tokens();
		private Tokens consumedtokens=new Tokens();
		
		private bool includewhites=true;
		
		public SplitTokenWorkspace(string text){
			Text=text;
			stack=new TokenStack();
			CustomTokenizer tokenizer=new CustomTokenizer(text);
			startingtokens=tokenizer.Tokens;
		}
		
		/// <summary>
		/// With includewhitespaces false, whitespace tokens are dropped before parsing starts;
		/// numerics is passed straight to the tokenizer.
		/// </summary>
		public SplitTokenWorkspace(string text, bool includewhitespaces, bool numerics){
			this.includewhites=includewhitespaces;
			Text=text;
			stack=new TokenStack();
			CustomTokenizer tokenizer=new CustomTokenizer(text,numerics);
			if(!includewhites){
				startingtokens=tokenizer.NonWhitespaceTokens;
			}
			else{
				startingtokens=tokenizer.Tokens;
			}
		}
		
		/// <summary>
		/// Uses the given list itself, so Next removes tokens from the caller's Tokens object; Text
		/// is the tokens' concatenated text.
		/// </summary>
		public SplitTokenWorkspace(Tokens tokens){
			startingtokens=new Tokens();
			consumedtokens=new Tokens();
			includewhites=true;
			Text=tokens.ToString();
			stack=new TokenStack();
			startingtokens=tokens;
		}
		
		public Tokens RemainingTokens{
			get{return startingtokens;}
			set{startingtokens=value;}
		}
		
		public Tokens ConsumedTokens{
			get{return consumedtokens;}
			set{consumedtokens=value;}
		}
		
		public override object Next(){
			// After the last token is taken, Complete stays false until one more call finds the
			// list empty and returns null.
			if(startingtokens.Count==0){
				complete=true;return null;}
			Token t=startingtokens[0];
			startingtokens.Remove(t);
			consumedtokens.Add(t);
			index++;
			return t;
		}
		
		
		/// <summary>
		/// Restores the original order: with consumed [a,b], Cancel(2) inserts b and then a at the
		/// front. Cancelling more tokens than were consumed throws ArgumentOutOfRangeException.
		/// </summary>
		public override void Cancel(int count){
			for(int x=0;x<count;x++){
				Token t=consumedtokens[consumedtokens.Count-1];
				consumedtokens.Remove(t);
				startingtokens.Insert(0,t);
				complete=false;
				index--;
			}
		}
		
		
		/// <summary>
		/// The consumed text is followed by a caret marking the cursor, e.g. 'a ^' after taking 'a'
		/// and ' ' from 'a b'; an empty string means nothing has been consumed.
		/// </summary>
		public override string ToString(){
			StringBuilder sb=new StringBuilder();
			foreach(Token t in consumedtokens){
				sb.Append(t.Text);
			}
			if(consumedtokens.Count>0){
				sb.Append("^");
			}
			return sb.ToString();
		}
		
	}
	
}
