/*
 * Terminal parser that accepts exactly one token of the Symbol type; a matched token goes onto the
 * workspace stack before Assemble and Fire run.
 */
using System.Xml.Serialization;
using System.Collections;

namespace DralaLin.Text.Parse{
	[XmlType("Symbol")]
	public class Symbol:Terminal{
		
		public Symbol(){
			
		}
		
		public Symbol(string name){
			
            this.Name=name;
			
		}
		
		
		public override bool Match(Workspace w) 
        {
			Consumed=0;
			Token t=w.Next() as Token;
			if(t==null){
				return false;}
			
			// Counts the token before the type test so that on a mismatch the caller cancels it.
			Consumed=1;
			bool match=t.TokenType==TokenType.Symbol;
			if(match){
				w.Stack.Push(t);
				}
			
			if(match){
				Assemble(w);
				}
			
			Fire(w,match);
			
			return match;
			
		}

		
		public override string ToString(){
			return "symbol";
		}
		
		
	}
	
}
