/*
 * Filter that hides listed words by keeping the first and last letters and replacing the letters
 * between them with random symbols. Each word is stored in three case forms.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace DralaLin.Text
{
	public class WordMaskFilter : TextFilterChain{
		StringCollection words;
		public WordMaskFilter(){
			words=new StringCollection();
		}
		public WordMaskFilter(StringCollection words){
			this.words=words;
		}
		
		/// <summary>
		/// 'heLLo' is stored as 'Hello', 'HELLO' and 'hello'; other mixes such as 'hElLo' are not
		/// matched. An empty word makes Substring throw.
		/// </summary>
		public void AddWord(string word)
		{
			words.Add( word.Substring(0,1).ToUpper()+word.Substring(1,word.Length-1).ToLower() );
			words.Add( word.ToUpper() );
			words.Add( word.ToLower() );
		}

		public void RemoveWord(string word)
		{
			words.Remove( word.Substring(0,1).ToUpper()+word.Substring(1,word.Length-1).ToLower() );
			words.Remove( word.ToUpper() );
			words.Remove( word.ToLower() );
		}

		protected override string FilterThis(string txt)
		{
			// Builds one mask per stored word per call, so in a single call every occurrence of
			// that word gets the same mask; matches inside longer words are masked too.
			foreach(string word in words){
				txt=txt.Replace(word,Mask(word));
			}
			return txt;
		}
		
		string Mask(string word){
			if(word==null){return word;}
			// A two-letter word keeps its first letter plus '!': 'ab' becomes 'a!'. A one-letter
			// word comes back unchanged.
			if(word.Length==2){return word[0].ToString()+"!";}
			char[] maskers=new char[]{'!', '@', '#', '$', '%', '&', '*'};
			int chars=word.Length-2;
			// Seeded from the current millisecond (0 to 999), so masks built within the same
			// millisecond use the same symbols.
			Random r=new Random(DateTime.Now.Millisecond);
			char[] ret=new char[word.Length];
			ret[0]=word[0];
			// For 'hello', chars is 3, so positions 1 to 3 get symbols and the word becomes h,
			// three symbols, o.
			for(int x=1;x<chars+1;x++){
				ret[x]=maskers[r.Next(maskers.Length)];
			}
			ret[word.Length-1]=word[word.Length-1];
			StringBuilder sb=new StringBuilder();
			sb.Append(ret);
			return sb.ToString();
		}
	}
}
