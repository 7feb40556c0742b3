/*
 * Filter that replaces every occurrence of each key with its value, case-sensitively, in Hashtable
 * enumeration order.
 */
using System;
using System.Collections;

namespace DralaLin.Text
{
	public class WordFilter : TextFilterChain
	{
		private Hashtable words;
		public WordFilter()
		{
			words = new Hashtable();
		}

		/// <summary>
		/// Keeps the caller's table, so later AddWord and RemoveWord calls change it.
		/// </summary>
		public WordFilter(Hashtable words)
		{
			this.words = words;
		}

		public void AddWord(string word, string replace)
		{
			// Hashtable.Add throws ArgumentException when the word is already a key.
			words.Add(word,replace);
		}

		public void RemoveWord(string word)
		{
			words.Remove(word);
		}

		protected override string FilterThis(string txt)
		{
			// Plain substring replacement, so a key also matches inside longer words.
			foreach (string key in words.Keys)
			{
				txt = txt.Replace(key,words[key].ToString());
			}
			return txt;
		}

	}

}
