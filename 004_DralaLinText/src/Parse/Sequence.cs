/*
 * Parser that runs its child parsers in order and stops at the first one that fails. Consumed is
 * the sum of the children that matched. The failing child's own tokens are cancelled here, so on
 * failure Consumed reports only what is still taken, for the caller to cancel. This is the same
 * rule the terminals and Repetition keep.
 */
using System;
using System.Xml.Serialization;
using System.Text;

namespace DralaLin.Text.Parse{
	[XmlType("Sequence")]
	public class Sequence:CollectionParser{
		
		public Sequence(){}
		
		public Sequence(params Parser[] parsers){
			
			this.Parsers.AddRange(parsers);
			
		}
		
		public Sequence(string name, params Parser[] parsers):this(parsers)
        {
            Name=name;
		}

		/// <summary>
		/// A null collection leaves the sequence empty, and an empty sequence matches while
		/// consuming nothing.
		/// </summary>
		public Sequence(Parsers parsers)
		{
			if(parsers!=null)
			{
				this.Parsers.AddRange(parsers);
			}
		}
        public Sequence(string name, Parsers parsers) : this(parsers)
        {
			Name=name;
		}

		public override bool Match(Workspace w) {

			bool match=true;
			
			Consumed=0;
			
			foreach(Parser p in Parsers){
				match=p.Match(w);
				if(match){
					Consumed+=p.Consumed;
				}
				else{
					// Hands back only the failing child's tokens; those of earlier children stay
					// in Consumed for the caller.
					w.Cancel(p.Consumed);
					break;
				}
			}
			
			if(match){
				Assemble(w);}

			// As the top-level parser it also fails unless the workspace reports all input taken;
			// Assemble has already run by then.
			if(TopLevel)
            {
				if(!w.Complete)
                {
					match = false;
				}
			}

			Fire(w,match);
			
			return match;
			
		}

		
		/// <summary>
		/// A named sequence returns its bare name without ProcessString; an unnamed one of Word and
		/// Number gives '(word number)' passed through ProcessString.
		/// </summary>
		public override string ToString(){
			
			StringBuilder sb=new StringBuilder();
			
			bool first=true;

			if(Name!=null && !Name.Equals(string.Empty)){
				return Name;
			}

			sb.Append("(");
			foreach(Parser p in Parsers){
				if(first){
					first=false;
				}
				else{
					sb.Append(" ");
				}
				sb.Append(p.ToString());
			}
			sb.Append(")");
			return ProcessString(sb.ToString());
			
		}
	}
}
