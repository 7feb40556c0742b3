/*
 * Workspace that keeps tokens in two lists, remaining and consumed, with comments left out of
 * tokenizing. Next moves the front token to the consumed list and Cancel(n) moves the last n back.
 * Complete becomes true as soon as the last token is taken, not on a later empty call. Debug dumps
 * the parse stack and optionally the consumption.
 */
using System;
using System.Text;

namespace DralaLin.Text.Parse{
	public class TokenWorkspace:Workspace{
		
		private Tokens startingtokens=new Tokens();
		private Tokens consumedtokens=new Tokens();
		
		private bool includewhites=true;
		/// <summary>
		/// No member changes this after construction, so comment tokens are always excluded.
		/// </summary>
		private bool includecomments=false;

		public TokenWorkspace(string text){
			Text=text;
			stack=new TokenStack();
			CustomTokenizer tokenizer=new CustomTokenizer(text);
			tokenizer.IncludeComments=includecomments;
			tokenizer.IncludeWhitespaces=includewhites;
			startingtokens=tokenizer.Tokenize(text);
		}
		
		public TokenWorkspace(string text, bool includewhitespaces, bool numerics){
			includewhites=includewhitespaces;
			Text=text;
			stack=new TokenStack();
			CustomTokenizer tokenizer=new CustomTokenizer(text,numerics);
			tokenizer.IncludeComments=includecomments;
			tokenizer.IncludeWhitespaces=includewhitespaces;
			startingtokens=tokenizer.Tokenize(text);
		}
		
		/// <summary>
		/// Uses the given list itself, so Next removes tokens from the caller's Tokens object.
		/// </summary>
		public TokenWorkspace(Tokens tokens){
			startingtokens=new Tokens();
			consumedtokens=new Tokens();
			includewhites=true;
			includecomments=false;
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
		
		/// <summary>
		/// With two tokens, the first call leaves Complete false and the second sets it. A call on
		/// an empty list returns null and leaves Complete unchanged.
		/// </summary>
		public override object Next(){
			if(startingtokens.Count==0){
				return null;}
			Token t=startingtokens[0];
			startingtokens.Remove(t);
			consumedtokens.Add(t);
			if(startingtokens.Count==0){
				complete=true;
			}
			index++;
			return t;
		}
		
		
		/// <summary>
		/// Any cancel clears Complete, since at least one token is back in the remaining list;
		/// cancelling more tokens than were consumed throws ArgumentOutOfRangeException.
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
		
		/// <summary>
		/// Stack.CopyTo copies in pop order, so entry 0 is the top of the stack; the entries follow
		/// each other with no separator.
		/// </summary>
		public string Debug(bool consumption){
			StringBuilder sb=new StringBuilder();
			sb.Append("\r\n----------------Content----------------------\r\n");
			object[] content=new object[stack.Count];
			stack.CopyTo(content,0);
			for(int x=0;x<content.Length;x++){
				sb.Append(x.ToString());
				sb.Append(": ");
				sb.Append(content[x].GetType().ToString());
				sb.Append(" '");
				sb.Append(content[x].ToString());
				sb.Append("'");
			}
			if(consumption){
				sb.Append("\r\n----------------Consumption------------------\r\n");
				sb.Append(this.ToString());
			}
			return sb.ToString();
		}
	}
	
}
