/*
 * Base of a linked filter chain. Filter runs this link's FilterThis and hands the result to Next,
 * and the last link returns the text unchanged.
 */
namespace DralaLin.Text{
	public abstract class TextFilterChain: ITextFilter{
		
		private string name;
		private ITextFilter next;
		
		public string Name{
			get{return name;}
			set{name=value;}
		}
		
		public ITextFilter Next{
			get{ return next;}
			set{ next=value;}
		}
		
		protected abstract string FilterThis(string txt);
		
		public string Filter(string txt){
			txt=FilterThis(txt);
			return FilterNext(txt);
		}
		
		/// <summary>
		/// Virtual so that a subclass can change or stop the forwarding.
		/// </summary>
		protected virtual string FilterNext(string txt){
			if(Next==null){
				return txt;
			}
			return Next.Filter(txt);
		}
		
		
	}
	
}
