/*
 * Wraps a Tokens list so a group of tokens can be handled as a single unit. The Token property
 * merges the group into one Token that spans from the first token's start position to the last
 * token's end position, with their texts joined; ToString joins the same texts. Equals compares
 * the text of the wrapped list against the text of a Token, a Tokens list or another Combination,
 * and treats any other object as unequal.
 */
using System;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// A Combination is a group of Tokens with an independent interface. Although this class is a simple extension of the
	/// Tokens Collection, it serves an independent role. To put it simply, a Line is a combination of Parts which are 
	/// combinations of Phrases, which are combinations of Words and Orthography which are combinations of Tokens. Creating
	/// this independent class abstraction allows a system to be built in hierarchy without concerns about the
	/// Type of descendant or the order of building.
	/// </summary>
	public class Combination
	{
		#region Combination Constructors and Members
		/// <summary>
		/// Constructor from Tokens.
		/// </summary>
		/// <param name="combo">Tokens to be added to the new instance of Combination.</param>
		public Combination(Tokens combo)
		{
			// The list is kept, not copied, so later changes to it show in this Combination.
			this.combo = combo;
		}

		/// <summary>
		/// Constructor from array of Tokens.
		/// </summary>
		/// <param name="tokens">Array of Tokens to be placed in the Combination; no null values.</param>
		public Combination(params Token[] tokens)
		{
			this.combo = new Tokens();
			// Null entries are skipped, so Combination(a, null, b) holds two tokens; a null array
			// itself throws in foreach.
			foreach(Token t in tokens) if (t != null) this.combo.Add(t);
		}

		/// <summary>
		/// Creates a virtual Token from the Tokens in the Combination in order to stuff it into the structure of a Parser
		/// or other structure which works with Tokens.
		/// </summary>
		public Token Token
		{
			get
			{
				// An empty group gives a Token from 0 to 0 with empty text; otherwise, with a
				// first token starting at 4 and a last token ending at 9, the Token spans 4 to 9.
				int start = ((combo.Count > 0) ? combo[0].StartPosition : 0);
				int end   = ((combo.Count > 0) ? combo[combo.Count-1].EndPosition : 0);
				string text = "";
				foreach(Token t in combo) text += t.Text;
				return new Token(start, end, text);
			}
		}

		/// <summary>
		/// Check to see if this Combination is a representation of any object.  This method was created to do a check to 
		/// see if a hashtable called GazetteerHashtable had a key containing an AlphabetOrthography that was an object 
		/// Equal to a Combination object.
		/// </summary>
		/// <param name="obj">Object which may have a string representation.</param>
		/// <returns>The result of the comparison.</returns>
		public override bool Equals(object obj)
		{
			string combotext = combo.ToString();

			if (obj is Token) 
			{
				Token tok = obj as Token;
				return combotext.ToString().Equals(tok.Text);
			}

			if (obj is Tokens) 
			{
				Tokens toks = obj as Tokens;
				string tokstext = toks.ToString();
				return combotext.ToString().Equals(tokstext);
			}

			if (obj is Combination)
			{
				Combination com = obj as Combination;
				return combotext.ToString().Equals(com.ToString());
			}

			// Strings and other types never compare equal, even when their text matches.
			return false;
		}

		/// <summary>
		/// Returns the all the Tokens.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(Token t in combo) sb.Append(t.Text);
			return sb.ToString();
		}

		/// <summary>
		/// Returns a unique hash code represetative of the current state.
		/// </summary>
		/// <returns>Integer hashcode of the Combination's joined text.</returns>
		public override int GetHashCode()
		{
			// Hashes the joined text so that Combinations that are Equal share a hashcode.
			return ToString().GetHashCode();
		}
		#endregion

		#region Combination Protected Members
		private Tokens combo;
		#endregion
	}
}
