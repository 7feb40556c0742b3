/*
 * Turns text into tokens in two passes. The first splits on the word-character set: runs of word
 * characters become one token, and every other character becomes a token of its own. The second
 * marks tokens whose text is in the operator set as symbols and merges an operator with the one or
 * two tokens after it when that sequence is a registered combination. The word set, operator set
 * and combinations are shared state, filled with defaults at construction and read by every
 * Tokenize call.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace DralaLin.Text.Parse
{
	/// <summary>Tokenizes generic input.</summary>
	public class GenericTokenizer : ITokenizer
	{
		#region Constructors

		/// <summary>Default constructor.</summary>
		public GenericTokenizer()
		{
			combos = new Combinations();
			delimiters = new StringCollection();
			operators = new StringCollection();

			// The collections must exist before SetupDefaults fills them.
			SetupDefaults();
		}

		/// <summary>Constructor that tokenizes the given text.</summary>
		public GenericTokenizer( string text ) : this() {
			// Chaining to the default constructor guarantees the defaults are in place before this
			// first Tokenize runs.
			this.text = text;
			Tokenize( text );
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Despite the field name, delimiters holds the word characters: A–Z, underscore, a–z and
		/// the digits 0–9, each as a one-character string.
		/// </summary>
		private void SetupDefaults() {

			// default delimiters
			for( int i = (int)'A'; i <= (int)'Z'; i++ )
				delimiters.Add( Convert.ToString( (char)i ) );
			delimiters.Add( Convert.ToString( '_' ) );
			for( int i = (int)'a'; i <= (int)'z'; i++ )
				delimiters.Add( Convert.ToString( (char)i ) );
			for( int i = 0; i < 10; i++ )
				delimiters.Add( i.ToString() );

			// default operators
			operators.AddRange( new string[]{
				"+",  "-",  "*",  "/",  "%",  "&",  "|",  "'",  "^",  "!",  "~",  "<",  ">",  "=",  "[",  "]",
				"(",  ")",  "{",  "}",  "?",  ":",  ".",  "<<", "<<=" , ">>", ">>=", "<=",
				"/>", ">=", "&&", "&=", "||", "|=", "++", "+=", "--", "-=", "->", "==",
				"!=", "*=", "/=", "%=", "^=", "</", "//", "///","/*",  "*/", "/>", "\\"
			} );

			// default combinations
			Token lt = new Token(0,0,"<"), gt = new Token(0,0,">"), eq = new Token(0,0,"="),
				fs = new Token(0,0,"/"), bs = new Token(0,0,"\\"), amp = new Token(0,0,"&"),
				pipe = new Token(0,0,"|"), add = new Token(0,0,"+"), sub = new Token(0,0,"-"),
				not = new Token(0,0,"!"), mult = new Token(0,0,"*"), mod = new Token(0,0,"%"),
				exp = new Token(0,0,"^");

			// test three-symbol combinations first
			combos.Add( new Combination( fs, fs, fs ) );
			// These combinations are tokens of one character each. Tokenize checks three-token
			// matches before two-token ones, so "<<=" is taken whole rather than as "<<" followed
			// by "=".
			combos.Add( new Combination( lt, lt, eq ) );
			combos.Add( new Combination( gt, gt, eq ) );
			combos.Add( new Combination( lt, lt ) );
			combos.Add( new Combination( gt, gt ) );
			combos.Add( new Combination( lt, gt ) );
			combos.Add( new Combination( lt, eq ) );
			combos.Add( new Combination( fs, gt ) );
			combos.Add( new Combination( gt, eq ) );
			combos.Add( new Combination( amp, amp ) );
			combos.Add( new Combination( amp, eq ) );
			combos.Add( new Combination( pipe, pipe ) );
			combos.Add( new Combination( pipe, eq ) );
			combos.Add( new Combination( add, add ) );
			combos.Add( new Combination( add, eq ) );
			combos.Add( new Combination( sub, sub ) );
			combos.Add( new Combination( sub, eq ) );
			combos.Add( new Combination( sub, gt ) );
			combos.Add( new Combination( eq, eq ) );
			combos.Add( new Combination( not, eq ) );
			combos.Add( new Combination( mult, eq ) );
			combos.Add( new Combination( fs, eq ) );
			combos.Add( new Combination( mod, eq ) );
			combos.Add( new Combination( exp, eq ) );
			combos.Add( new Combination( lt, fs ) );
			combos.Add( new Combination( fs, fs ) );
			combos.Add( new Combination( fs, mult ) );
			combos.Add( new Combination( mult, fs ) );
		}

		#endregion


		private Combinations combos;
		private string text;
		private Tokens tokens;
		private StringCollection delimiters;
		private StringCollection operators;


		#region ITokenizer Members

		public string Text {
			get { return text; }
			set { text = value; }
		}

		public Tokens Tokens {
			get { return tokens; }
		}

		/// <summary>
		/// Replacing either collection takes effect on the next Tokenize call; tokens already
		/// produced are not changed.
		/// </summary>
		public StringCollection WordCharacters {
			get { return delimiters; }
			set { delimiters = value; }
		}

		public StringCollection OperatorCharacters {
			get { return operators; }
			set { operators = value; }
		}

		#endregion

		/// <summary>Adds the given combination to the collection.</summary>
		public void AddCombination( Tokens combo ) {
			combos.Add( new Combination( combo ) );
		}

		/// <summary>Removes all combinations from the combination collection.</summary>
		public void ClearCombinations() {
			combos.Clear();
		}

		/// <summary>Generically tokenizes the given text.</summary>
		public virtual Tokens Tokenize( string text ) {
			// Text is overwritten here, so the Text property always reflects the most recent
			// Tokenize input.
			this.text = text;
			StringBuilder wbuild = new StringBuilder();

			tokens = new Tokens();

			// split out tokens initially, forming words
			bool prevdel = true; int wstart = 0;
			// prevdel starts true, so a leading word character does not flush the still-empty
			// buffer. An empty string skips the loop, and the final flush yields one token with
			// empty text.
			for( int i = 0; i < text.Length; i++ ) {
				// Consecutive word characters accumulate in wbuild; only the switch from a
				// non-word character to a word character flushes the buffer.
				if( delimiters.Contains( text[i].ToString() ) ) {
					// word break, but only if it is a change
					if( !prevdel ) {
						tokens.Add( new Token( wstart, i, wbuild.ToString() ) );
						wbuild = new StringBuilder();
						wstart = i;
					}
					prevdel = true;
				} else {
					// Every non-word character flushes a non-empty buffer, so each one, including
					// spaces, ends up as its own single-character token.
					prevdel = false;
					// word break
					if( wbuild.Length > 0 )
						tokens.Add( new Token( wstart, i, wbuild.ToString() ) );
					wbuild = new StringBuilder();
					wstart = i;
				}

				// Each character is appended after any flush, so it starts or extends the new
				// buffer. For "a+=b" this gives tokens a, +, = and b.
				wbuild.Append( text[i] );
			}
			// finish token off
			tokens.Add( new Token( wstart, text.Length, wbuild.ToString() ) );

			// coming through this, we now have words -in tokens[]
			// we need to combine them
			// first we do symbol combinations
			Tokens newtokens = new Tokens();
			for( int i = 0; i < tokens.Count; i++ ) {
				if( operators.Contains( tokens[i].Text ) ) {
					// operator
					Token opt = tokens[i];
					// Near the end of the list the missing neighbours are passed as null.
					Token nextt = (i + 1 < tokens.Count ? tokens[i+1] : null );
					Token next2t = ( i + 2 < tokens.Count ? tokens[i+2] : null );

					// For the tokens "+", "=", "b" the three-token combination is not registered
					// but "+" with "=" is, so the two are replaced by one symbol token.
					Combination comb = new Combination( opt, nextt, next2t ), comb2 = new Combination( opt, nextt );

					// use three symbols first
					if( combos.Contains( comb ) ) {
						// got a match
						Token t = comb.Token;
						t.TokenType = TokenType.Symbol;
						t.TokenState = TokenState.Block;	// lock for a code block
						newtokens.Add( t );
						// Skips the two tokens already merged into the combined token.
						i += 2;
					} else if( combos.Contains( comb2 ) ) {
						// got a match
						Token t = comb2.Token;
						t.TokenType = TokenType.Symbol;
						t.TokenState = TokenState.Block;		// lock for a code block
						newtokens.Add( t );
						// Skips the one token merged into the combined token.
						i++;
					} else {
						// just add token
						opt.TokenType = TokenType.Symbol;
						opt.TokenState = TokenState.Block;
						newtokens.Add( opt );
					}
				} else {
					// Tokens not in the operator set, such as words and spaces, keep their type
					// and are only given the Block state.
					tokens[i].TokenState = TokenState.Block;
					newtokens.Add( tokens[i] );
				}
			}

			// The merged list replaces the raw split, so Tokens only ever exposes the combined
			// result.
			tokens = newtokens;

			return tokens;
		}
	}
}
