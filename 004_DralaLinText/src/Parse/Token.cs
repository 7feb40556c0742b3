/*
 * Lexical token with start and end positions, text, a type and a state, defaulting to Word and
 * Block. Tokens can be joined with + and compared field by field with TokenEquals.
 */
using System;
using System.Xml.Serialization;
using System.Text;

namespace DralaLin.Text.Parse{
	public class Token{
		public Token(int start, int end, string text)
		{
			startpos=start;
			endpos=end;
			this.text=text;
			type=TokenType.Word;
			state=TokenState.Block;
		}

		public Token(int start, int end, string text, TokenType type):this(start,end,text)
		{
			this.type=type;
		}

		/// <summary>
		/// Joins in position order, whichever operand comes first: left (5,8,'foo') plus right
		/// (0,4,'bar ') gives (0,8,'bar foo'). Type and state are always copied from left.
		/// </summary>
		public static Token operator+(Token left, Token right)
        {
            bool first = left.StartPosition < right.StartPosition;
            int start = first ? left.StartPosition : right.StartPosition;
            int end = first ? right.EndPosition : left.EndPosition;
            string text = first ? left.text + right.text : right.text + left.text;
            Token joined = new Token(start, end, text);
            joined.TokenType = left.TokenType;
            joined.TokenState = left.TokenState;
            return joined;
		}
		
		
		
		int startpos;
		public int StartPosition{
			get{return startpos;}
			set{startpos=value;}
		}
		
		int endpos;
		public int EndPosition{
			get{return endpos;}
			set{endpos=value;}
		}
		
		string text;
		public string Text{
			get{return text;}
			set{text=value;}
		}
		
		TokenType type;
		public TokenType TokenType{
			get{return type;}
			set{type=value;}
		}
		
		TokenState state;
		public TokenState TokenState{
			get{return state;}
			set{state=value;}
		}
		
		/// <summary>
		/// Example output: '0 - 4 Word Block 'bar ''.
		/// </summary>
		public override string ToString()
		{
			StringBuilder sb=new StringBuilder();
			sb.Append(startpos.ToString());
			sb.Append(" - ");
			sb.Append(endpos.ToString());
			sb.Append(" ");
			sb.Append(type.ToString());
			sb.Append(" ");
			sb.Append(state.ToString());
			sb.Append(" '");
			sb.Append(text);
			sb.Append("'");
			return sb.ToString();
		}
		
		/// <summary>
		/// Compares all five fields; this is not an Equals override, so list lookups elsewhere
		/// still use reference identity. A null token or null Text throws NullReferenceException.
		/// </summary>
		public bool TokenEquals(Token t){
			
			bool ret=true;
			
			if(t.EndPosition!=EndPosition){ret=false;}
			if(t.StartPosition!=StartPosition){ret=false;}
			if(!t.Text.Equals(Text)){ret=false;}
			if(t.TokenState!=TokenState){ret=false;}
			if(t.TokenType!=TokenType){ret=false;}
			
			return ret;
			
		}
		
	}
	
}
