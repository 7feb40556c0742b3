/*
 * Stack that refuses a Token equal by TokenEquals to one already held. It can also pop items back
 * in bottom-to-top order, either all of them, only the tokens, or the run of tokens on top.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Parse{
	public class TokenStack:Stack{
		
		/// <summary>
		/// Linear scan with TokenEquals; any non-Token argument gives false.
		/// </summary>
		public override bool Contains(object obj){
			
			bool ret=false;
			Token t=obj as Token;
			if(t==null){
				return false;}
			foreach(object o in this){
				if(o is Token && ( (Token)o ).TokenEquals(t) ){
					ret=true; }
			}
			
			return ret;
			
		}
		
		
		/// <summary>
		/// A duplicate token is dropped silently, while non-Token objects are always pushed because
		/// Contains is false for them.
		/// </summary>
		public override void Push(object obj){
			if(!Contains(obj)){
				base.Push(obj);
			}
		}
		
		/// <summary>
		/// Reverses the pop order, so after pushing a, b and c the result is [a,b,c].
		/// </summary>
		public object[] PopAll(){
			int len=this.Count;
			object[] objs=new object[len];
			for(int x=0;x<len;x++){
				objs[x]=Pop();
			}
			Array.Reverse(objs);
			return objs;
		}
		
		/// <summary>
		/// Removes every Token and puts the other objects back in their original order. Popping
		/// them into temp and then back out reverses them twice.
		/// </summary>
		public Tokens PopAllTokens(){
			int len=this.Count;
			Tokens toks=new Tokens();
			Stack temp=new Stack();
			int x;
			for(x=0;x<len;x++){
				if(Peek() is Token){
					toks.Add(Pop() as Token);
				}
				else{
					temp.Push(Pop());
				}
			}
			len=temp.Count;
			for(x=0;x<len;x++){
				Push(temp.Pop());
			}
			Token[] toka=new Token[toks.Count];
			toks.CopyTo(toka,0);
			Array.Reverse(toka);
			toks=new Tokens(toka);
			return toks;
		}
		
		/// <summary>
		/// Takes only the tokens above the first non-token: with X, a, b pushed in that order it
		/// returns [a,b] and leaves X.
		/// </summary>
		public Tokens PopTopTokens(){
			int len=this.Count;
			Tokens toks=new Tokens();
			for(int x=0;x<len;x++){
				if(!(Peek() is Token)){
					break;
				}
				toks.Add(Pop() as Token);
			}
			Token[] toka=new Token[toks.Count];
			toks.CopyTo(toka,0);
			Array.Reverse(toka);
			toks=new Tokens(toka);
			return toks;
		}
		
	}
	
}
