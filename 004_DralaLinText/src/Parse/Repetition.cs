/*
 * Parser that applies one inner parser repeatedly between a minimum and a maximum count, where a
 * maximum of zero means unbounded. Each successful pass adds the inner parser's consumption to
 * this parser's own. The tokens of the failing attempt are handed back to the workspace through
 * Cancel. When marked top level, the match also fails unless the workspace reports all input
 * taken.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

namespace DralaLin.Text.Parse{
	[XmlType("Repetition")]
	public class Repetition:Parser{
		
		private Parser p;
		private int minimum;
		private int maximum;
		
		public Repetition(){
			
		}
		
		public Repetition(Parser p){
			
			this.p=p;
			
		}
		
		public Repetition(string name, Parser p):this(p){
			Name=name;
		}
		
		/// <summary>
		/// Unlike the other constructors this one sets Name, so ToString shows 'repetition' plus
		/// the suffix rather than the inner parser.
		/// </summary>
		public Repetition(Parser p, int min, int max){
			
			Name="repetition";
			this.p=p;
			minimum=min;
			maximum=max;
			
		}
		
		[XmlElement(typeof(Empty))]
		[XmlElement(typeof(Repetition))]
		[XmlElement(typeof(Alternation))]
		[XmlElement(typeof(Literal))]
		[XmlElement(typeof(Sequence))]
		[XmlElement(typeof(Number))]
		[XmlElement(typeof(Symbol))]
		[XmlElement(typeof(Word))]
		[XmlElement(typeof(RegexTerminal))]
		public Parser Parser{
			get{return p;}
			set{p=value;}
		}
		
		[XmlAttribute("min")]
		public int Minimum{
			get{return minimum;}
			set{minimum=value;}
		}
		
		[XmlAttribute("max")]
		public int Maximum{
			get{return maximum;}
			set{maximum=value;}
		}
		
		
		public override bool Match(Workspace w) {
			
			bool match=true;
			Consumed=0;
			
			// Bounded case: with min 2 and max 3 over four matchable tokens, the loop stops at
			// three without trying a fourth, so Consumed is 3. If only one token matches, rep 1 is
			// below 2 and the result is false, with Consumed left at 1 for the caller to cancel.
			if(maximum>0){
				
				int rep=0;
				
				while(rep<maximum){
					if(p.Match(w)){
						rep++;
						Consumed+=p.Consumed;
						match=true;
					}
					else{
						// Only the failed attempt's tokens go back; Consumed keeps counting the
						// successful passes.
						w.Cancel(p.Consumed);
						break;
					}
				}
				
				if(minimum>0 && rep<minimum){
					match=false;
				}
				
			}
			else if(minimum<=0){
				
				while(p.Match(w)){
					Consumed+=p.Consumed;
					match=true;
					if(p.Consumed==0){break;}
				}
				// Returns the tokens taken by the last attempt, the one that failed; after a
				// zero-consumption break this cancels nothing.
				w.Cancel(p.Consumed);
				
			}
			else{

				// Unbounded with a minimum, e.g. min 3 and only two matches gives false.
				int rep=0;
				
                while(p.Match(w))
                {
					rep++;
					Consumed+=p.Consumed;
					match=true;
					if(p.Consumed==0){break;}
				}
				w.Cancel(p.Consumed);
				
				if(minimum>0 && rep<minimum){
					match=false;
				}
				
			}
			
			if(match){
				Assemble(w);}
			
			// Runs after Assemble, so a top-level repetition can assemble and still report false
			// when tokens remain.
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

		
		public override string ToString()
		{
			
			StringBuilder sb=new StringBuilder();
			
			if(Name!=null && !Name.Equals(string.Empty)){
				sb.Append(Name);
			}
			else{
				sb.Append(p.ToString());
			}
			sb.Append(PostFix(this));
			return ProcessString(sb.ToString());
			
		}
		
		/// <summary>
		/// (1,0) gives '+', (0,1) gives '?', (2,5) gives '{2,5}', (3,0) gives '{3,}' and (0,0)
		/// gives '*'.
		/// </summary>
		public static string PostFix(Repetition r){
			if(r.Minimum==1 && r.Maximum==0){return "+";}
			else if(r.Minimum==0 && r.Maximum==1){return "?";}
			else if(r.Maximum!=0){return "{"+r.Minimum+","+r.Maximum+"}";}
			else if(r.Minimum!=0){return "{"+r.Minimum+",}";}
			return "*";
		}
		
	}
	
}
