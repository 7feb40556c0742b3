/*
 * Serves a string or character list one character at a time by moving each character from a
 * remaining list to a consumed list and counting the index up. Cancel reverses the most recent
 * moves, so the two lists together keep the input in order. Index equals the consumed count as
 * long as only Next and Cancel change them. Reaching the end makes Next return null and mark the
 * workspace complete.
 */
using System;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// Workspace for an array of Characters.  This is an example of a primitive workspace to specify the smallest unit
	/// which can be worked on with a Parser.
	/// </summary>
	public class CharacterWorkspace : Workspace
	{
		#region CharacterWorkspace Constructors and Members
		/// <summary>
		/// Constructor for building a CharacterWorkspace from a String.
		/// </summary>
		/// <param name="text">The text to be parsed.</param>
		public CharacterWorkspace(string text)
		{
			this.Text = text;
            this.stack = new System.Collections.Stack();
			// A null text throws here through ToCharArray.
			this.startingtokens = new Characters(text.ToCharArray());
		}

		/// <summary>
		/// Constructor for building a CharacterWorkspace from a Collection of Characters.
		/// </summary>
		/// <param name="tokens"></param>
		public CharacterWorkspace(Characters tokens)
		{
			this.Text = tokens.ToString();
            this.stack = new System.Collections.Stack();
			// The given collection is kept, not copied, so Next removes characters from the
			// caller's collection.
			this.startingtokens = tokens;
		}

		/// <summary>
		/// A Collection of Characters to be consumed.
		/// </summary>
		public Characters RemainingCharacters
		{
			get
			{
				return this.startingtokens;
			}
			set
			{
				this.startingtokens = value;
			}
		}

		/// <summary>
		/// A Collection of Characters that have been consumed.
		/// </summary>
		public Characters ConsumedCharacters
		{
			get
			{
				return this.consumedtokens;
			}
			set
			{
				this.consumedtokens = value;
			}
		}

		/// <summary>
		/// Gets the next Character. The first remaining Character is removed and placed into the
		/// consumed Characters collection.
		/// </summary>
		/// <returns></returns>
		public override object Next()
		{
			if (startingtokens.Count == 0) 
			{
				complete = true;
				return null;
			}

			char token = startingtokens[0];
			// Remove drops the first equal character, which is the one at position 0, so input
			// with duplicates such as "aab" still loses its front character.
			startingtokens.Remove(token);
			consumedtokens.Add(token);
			this.index++;
			return token;
		}

		/// <summary>
		/// Overrides Workspace Cancel to removed Characters from ConsumedCharacters and put them back in RemainingCharacters
		/// </summary>
		/// <param name="count"></param>
		public override void Cancel(int count)
		{
			for (int i=0; i<count; i++)
			{
				// Characters come back from the end of the consumed list and go to the front,
				// which restores the original order: after two reads of "abc", Cancel(2) moves 'b'
				// and then 'a', leaving "abc" remaining with index 0. The count must not exceed
				// the consumed count, or the read at index -1 throws.
				char token = consumedtokens[consumedtokens.Count-1];
				consumedtokens.RemoveAt(consumedtokens.Count-1);
				startingtokens.Insert(0, token);
				complete = false;
				this.index--;
			}
		}

		/// <summary>
		/// Returns the text with consume portion marked with a carrot.
		/// </summary>
		/// <returns>Marked up string representation.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			foreach(char token in consumedtokens) sb.Append(System.Convert.ToString(token));
			// Only consumed characters are shown, followed by a caret; with "ab" consumed from
			// "abc" the result is "ab^", and nothing consumed gives an empty string.
			if (consumedtokens.Count > 0) sb.Append("^");

			return sb.ToString();
		}
		#endregion

		#region CharacterWorkspace Members
		/// <summary>
		/// Characters not consumed yet.
		/// </summary>
		private Characters startingtokens = new Characters();
		/// <summary>
		/// Characters which have been consumed.
		/// </summary>
		private Characters consumedtokens = new Characters();
		#endregion
	}
}
