/*
 * Builds the chain HtmlFilter, WordMaskFilter, ParagraphFilter, CodeFilter, UrlFilter and returns
 * its head.
 */
namespace DralaLin.Text{
	public class TextFilterFactory:ITextFilterBuilder{
			
		public ITextFilter BuildFilter(){
			CodeFilter cf=new CodeFilter();
			ParagraphFilter pf=new ParagraphFilter();
			WordMaskFilter baf=new WordMaskFilter();
			HtmlFilter hf=new HtmlFilter();
			UrlFilter uf=new UrlFilter();
            baf.AddWord("Fuck");
            // Escaping runs first, so the br tags added later survive, and CodeFilter sees code
            // tags in their entity form.
            hf.Next=baf;
			baf.Next=pf;
			pf.Next=cf;
			cf.Next=uf;
			return hf;
		}
		
	}
	
}
