/*
 * Splits a string into word, number, symbol and whitespace tokens in three passes, then marks
 * which tokens lie inside comments. The first pass groups runs of word or number characters and
 * makes every other character a one-character token. The second pass merges adjacent operator
 * tokens into multi-character symbols using the registered combinations, longest first, and
 * classifies the rest. The third pass walks the result and tracks whether a line or block comment
 * is open. SetupDefaults fills the character lists and combinations during construction, and they
 * can be replaced through properties before Tokenize is called again.
 */
using System;
using System.Collections.Specialized;
using System.Text;

namespace DralaLin.Text.Parse
{

public class CustomTokenizer : ITokenizer
{
	/// <summary>
	/// Operator runs that the second pass may merge into one symbol token; Tokenize tries four
	/// tokens, then three, then two.
	/// </summary>
	private Combinations combos;
	private string      text;
	private Tokens      tokens;
	/// <summary>
	/// Each entry is one character as a string, because the first pass tests text[i].ToString()
	/// against these lists, so a multi-character entry here never matches.
	/// </summary>
	private StringCollection wordchars;
	private StringCollection numchars;
	private StringCollection linecomment;
	private StringCollection blockcomment;
	private StringCollection endblockcomment;
	/// <summary>
	/// Holds whole token texts, and only a token whose text is listed here can start a combination,
	/// so a combination beginning with an unlisted text is never tried.
	/// </summary>
	private StringCollection operators;
	/// <summary>
	/// Texts that the second pass labels as whitespace; each whitespace character reaches that pass
	/// as its own one-character token.
	/// </summary>
	private StringCollection nonvalues;

	/// <summary>
	/// Initialize a default non-string token parser of the specified text.
	/// </summary>
	/// <param name="text">The text to parse.</param>
	public CustomTokenizer(string text) : this(text, true)
	{
	}

	/// <summary>
	/// Only SetupDefaults reads this, and it runs in the constructor, so changing Numerics later
	/// does not move digits between NumberCharacters and WordCharacters.
	/// </summary>
	private bool numerics = true;

	/// <summary>
	/// Gets or sets whether to treat characters in the NumberCharacters list as
	/// a special number literal or as part of the WordCharacters.
	/// </summary>
	public bool Numerics
	{
		get { return numerics; }
		set { numerics = value; }
	}

	private bool includewhitespaces = true;

	/// <summary>
	/// Gets or sets whether to provide whitespace tokens with text character data.
	/// </summary>
	public bool IncludeWhitespaces
	{
		get { return includewhitespaces; }
		set { includewhitespaces = value; }
	}

	private bool includecomments = true;

	/// <summary>
	/// Gets or sets whether to provide comment tokens with text character data.
	/// </summary>
	public bool IncludeComments
	{
		get { return includecomments; }
		set { includecomments = value; }
	}
	
	/// <summary>
	/// Initialize the parser by defining the text to process.
	/// </summary>
	/// <param name="text">The text to process.</param>
	/// <param name="numerics">Whether to treat characters in the NumberCharacters list as
    /// a special number literal or as part of the WordCharacters.</param>
	public CustomTokenizer(string text, bool numerics)
	{
		// Must be set before SetupDefaults, which uses it to decide whether the digits 0-9 go into
		// NumberCharacters or WordCharacters.
		this.numerics= numerics;
		
		this.combos   = new Combinations();
		
		this.wordchars       = new StringCollection();
		this.numchars        = new StringCollection();
		this.operators       = new StringCollection();
		this.nonvalues       = new StringCollection();
		this.linecomment     = new StringCollection();
		this.blockcomment    = new StringCollection();
		this.endblockcomment = new StringCollection();

		this.text = text;

		// Tokenize runs at once, so Tokens is filled as soon as the object exists; a null text
		// makes text.Length throw a NullReferenceException.
		this.SetupDefaults();

		this.Tokenize();
	}

	private void SetupDefaults()
	{
		for (int i = 'A'; i <= 'Z'; i++)
			wordchars.Add(Convert.ToString((char)i));

		wordchars.Add(Convert.ToString('_'));
		
		for (int i = 'a'; i <= 'z'; i++)
			wordchars.Add(Convert.ToString((char)i));

		// With numerics off, digits become word characters, so "x1" and "12" each come out as a
		// single word token.
		for (int i = 0; i < 10; i++)
			if (this.numerics)
				numchars.Add(i.ToString());
			else
				wordchars.Add(i.ToString());
			
		operators.Add(Convert.ToString('"'));
		operators.Add("'");

		operators.AddRange(new string[] {
											"+",
											"-",
											"*",
											"/",
											"%",
											"&",
											"",
											"^",
											"!",
											"~",
											"<",
											">",
											"=",
											"[",
											"]",
											"(",
											")",
											"{",
											"}",
											"?",
											":",
											".",
											"<<",
											"<<=",
											">>",
											">>=",
											"<=",
											"/>",
											">=",
											"&&",
											"&=",
											"||",
											"|=",
											"++",
											"+=",
											"--",
											"-=",
											"->",
											"==",
											"!=",
											"*=",
											"/=",
											"%=",
											"^=",
											"</",
											"//",
											"///",
											"/*",
											"*/",
											"/>",
											@"\"
										});

		operators.AddRange(new string[] {
											"@",
											"#",
											"$",
											"*",
											"|",
											"~",
											","
										});

		nonvalues.AddRange(new string[] {
											"\r",
											"\r\n",
											"\n",
											"\t",
											" ",
											new string(Convert.ToChar(9), 1)
										});
		
		// Indicators are compared with whole token texts, so a multi-character indicator is
		// recognised only when a combination below yields a token with that text.
		linecomment.AddRange(new string[] { "//", "///" });
		blockcomment.Add("/*");
		endblockcomment.Add("*/");

		// Template tokens whose positions are zero; they only say which texts a combination joins.
		Token ltoken    = new Token(0, 0, "<");
		Token gtoken    = new Token(0, 0, ">");
		Token eqtoken   = new Token(0, 0, "=");
		Token ftoken    = new Token(0, 0, @"/");
		Token amptoken  = new Token(0, 0, @"&");
		Token piptoken  = new Token(0, 0, @"|");
		Token plustoken = new Token(0, 0, "+");
		Token dashtoken = new Token(0, 0, "-");
		Token extoken   = new Token(0, 0, "!");
		Token astertoken= new Token(0, 0, "*");
		Token pctoken   = new Token(0, 0, "%");
		Token carettoken= new Token(0, 0, "^");

		// Three-token forms sit beside their two-token prefixes (< < = and < <), and Tokenize
		// tries the longer one first, so "<<=" becomes one symbol rather than "<<" and then "=".
		combos.Add(new Combination(ftoken, ftoken, ftoken));
		combos.Add(new Combination(ltoken, ltoken, eqtoken));
		combos.Add(new Combination(gtoken, gtoken, eqtoken));
		combos.Add(new Combination(ltoken, ltoken));
		combos.Add(new Combination(gtoken, gtoken));
		combos.Add(new Combination(ltoken, gtoken));
		combos.Add(new Combination(ltoken, eqtoken));
		combos.Add(new Combination(ftoken, gtoken));
		combos.Add(new Combination(gtoken, eqtoken));
		combos.Add(new Combination(amptoken, amptoken));
		combos.Add(new Combination(amptoken, eqtoken));
		combos.Add(new Combination(piptoken, piptoken));
		combos.Add(new Combination(piptoken, eqtoken));
		combos.Add(new Combination(plustoken, plustoken));
		combos.Add(new Combination(plustoken, eqtoken));
		combos.Add(new Combination(dashtoken, dashtoken));
		combos.Add(new Combination(dashtoken, eqtoken));
		combos.Add(new Combination(dashtoken, gtoken));
		combos.Add(new Combination(eqtoken, eqtoken));
		combos.Add(new Combination(extoken, eqtoken));
		combos.Add(new Combination(astertoken, eqtoken));
		combos.Add(new Combination(ftoken, eqtoken));
		combos.Add(new Combination(pctoken, eqtoken));
		combos.Add(new Combination(carettoken, eqtoken));
		combos.Add(new Combination(ltoken, ftoken));
		combos.Add(new Combination(ftoken, ftoken));
		combos.Add(new Combination(ftoken, astertoken));
		combos.Add(new Combination(astertoken, ftoken));
		// The only four-token combination, which joins < ! - - into one symbol.
		combos.Add(new Combination(ltoken, extoken, dashtoken, dashtoken));
		combos.Add(new Combination(dashtoken, dashtoken, gtoken));
	}

	/// <summary>
	/// Provide the word characters as a list.
	/// </summary>
	public StringCollection WordCharacters
	{
		get { return wordchars; }
		set { wordchars = value; }
	}

	/// <summary>
	/// Provide the number characters as a list.
	/// </summary>
	public StringCollection NumberCharacters
	{
		get { return numchars; }
		set { numchars = value; }
	}

	/// <summary>
	/// Provide the operator characters as a list.
	/// </summary>
	public StringCollection OperatorCharacters
	{
		get { return operators; }
		set { operators = value; }
	}

	/// <summary>
	/// Provide the comment indicators as a list.
	/// </summary>
	public StringCollection LineCommentIndicators
	{
		get { return linecomment; }
		set { linecomment = value; }
	}

	/// <summary>
	/// Provide the start-block-comment indicators as a list.
	/// </summary>
	public StringCollection StartBlockCommentIndicators
	{
		get { return blockcomment; }
		set { blockcomment = value; }
	}

	/// <summary>
	/// Provide the end-block-comment indicators as a list.
	/// </summary>
	public StringCollection EndBlockCommentIndicators
	{
		get { return endblockcomment; }
		set { endblockcomment = value; }
	}

	/// <summary>
	/// Provide a definition of a character token combination to resolve.
	/// </summary>
	/// <param name="combo">Token (character) combination.</param>
	public void AddCombination(Tokens combo)
	{
		// The new combination is tried only if its first token's text is in OperatorCharacters.
		combos.Add(new Combination(combo));
	}
	
	public void ClearCombinations()
	{
		// With no combinations, every operator character stays a separate symbol token, and
		// multi-character comment indicators no longer match any token.
		combos.Clear();
	}
	
	/// <summary>
	/// Replaces the text, runs Tokenize again and returns a filtered copy chosen by
	/// IncludeWhitespaces and IncludeComments; with both true it returns the Tokens list itself.
	/// </summary>
	public Tokens Tokenize(string txt)
	{
		this.text = txt;
		
		this.Tokenize();
		
		if (!includewhitespaces && !includecomments)
			return this.NonCommentNonWhitespaceTokens;
		else if (!includewhitespaces)
			return this.NonWhitespaceTokens;
		else if (!includecomments)
			return this.NonCommentTokens;
		
		return this.Tokens;
	}
	
	/// <summary>
	/// Retrieve the text.
	/// </summary>
	public string Text
	{
		// Setting Text does not tokenize again, so Tokens keeps the earlier result until Tokenize
		// is called.
		get { return text; }
		set { text = value; }
	}

	/// <summary>
	/// Retrieve the Token list.
	/// </summary>
	public Tokens Tokens
	{
		get { return tokens; }
	}

	/// <summary>
	/// Retrieve the Token list without white space tokens.
	/// </summary>
	public Tokens NonWhitespaceTokens
	{
		get
		{
			// Builds a new list on every read and leaves Tokens unchanged; the two filtered
			// properties below work the same way.
			Tokens usable = new Tokens();

			foreach (Token token in tokens)
				if (token.TokenType != TokenType.Whitespace)
					usable.Add(token);
				
			return usable;
		}
	}

	/// <summary>
	/// Retrieve the Token list without comment tokens.
	/// </summary>
	public Tokens NonCommentTokens
	{
		get
		{
			Tokens usable = new Tokens();

			foreach (Token token in tokens)
				if (token.TokenState != TokenState.Comment)
					usable.Add(token);
				
			return usable;
		}
	}

	/// <summary>
	/// Retrieve the Token list without comment tokens and white space tokens.
	/// </summary>
	public Tokens NonCommentNonWhitespaceTokens
	{
		get
		{
			Tokens usable = new Tokens();

			foreach (Token token in tokens)
				if (token.TokenState != TokenState.Comment && token.TokenType != TokenType.Whitespace)
					usable.Add(token);
				
			return usable;
		}
	}

	/// <summary>
	/// Tokenize the text.
	/// </summary>
	public virtual void Tokenize()
	{
		// sb collects the current run's characters, and index marks where that run began in text.
		StringBuilder  sb = new StringBuilder();
		int            index = 0;
		int            i;
		Tokens         defined_tokens;

		tokens = new Tokens();
		
		// newtype flags that the character just read starts a different kind of run, so the run in
		// sb must be closed first.
		bool  newtype = false;
		TokenType ttype = TokenType.Word;
		
		// Basic tokenizing

		for (i = 0; i < text.Length; i++)
		{
			// Kept so that a closed run gets the kind it had before this character switched it.
			TokenType old = ttype;
			
			string t = text[i].ToString();
			
			if (this.numchars.Contains(t))
			{
				if (ttype != TokenType.Number)
					newtype = true;
				ttype = TokenType.Number;
			}
			else if (this.wordchars.Contains(t))
			{
				if (ttype != TokenType.Word)
					newtype = true;
				ttype = TokenType.Word;
			}
			else
			{
				// Any other character closes the current run and starts a one-character run, which
				// the next character closes; this is why every operator and whitespace character
				// becomes a separate token.
				newtype = false;
				tokens.Add(new Token(index, i, sb.ToString()));
				sb = new StringBuilder();
				index = i;
				ttype = TokenType.Whitespace;
			}

			if (newtype)
			{
				// Finish last token;
				
				newtype = false;
				// Example: for "a+=1", "a" [0,1) and "+" [1,2) are closed by the branch above,
				// while here the digit closes "=" [2,3) with the kind Whitespace it had.
				Token run = new Token(index, i, sb.ToString());
				run.TokenType = old;
				tokens.Add(run);
				sb = new StringBuilder();
				index = i;
				sb.Append(t);
			}
			else
			{
				sb.Append(t);
			}
		}

		// The last run is closed after the loop; for empty text this adds an empty token that ends
		// at 0.
		Token lastRun = new Token(index, text.Length, sb.ToString());
		lastRun.TokenType = ttype;
		tokens.Add(lastRun);
		
		// Now assign symbols

		defined_tokens = new Tokens();

		int  j;

		// Tokens ending at position 0 are the empty ones made when text is empty or begins with a
		// digit or a non-word character, and this pass drops them.
		for (j = 0; j < tokens.Count; j++)
			if (tokens[j].EndPosition != 0)
			{
				if (operators.Contains(tokens[j].Text))
				{
					Token f =     tokens[j];
					// Up to three following tokens are examined; past the end of the list they are
					// null, so near the end the longer combinations are built with null members.
					Token n = j+1 < tokens.Count ? tokens[j+1] : null;
					Token n2 = j+2 < tokens.Count ? tokens[j+2] : null;
					Token n3 = j+3 < tokens.Count ? tokens[j+3] : null;
					
					Combination c4 = new Combination(f, n, n2, n3);
					Combination c3 = new Combination(f, n, n2);
					Combination c2 = new Combination(f, n);
					
					// On a match, j skips the tokens absorbed into the combination's token, so
					// they are not emitted again.
					if (combos.Contains(c4))
					{
						Token m = c4.Token;
						m.TokenType = TokenType.Symbol;
						defined_tokens.Add(m);
						j += 3;
					}
					else if (combos.Contains(c3))
					{
						Token m = c3.Token;
						m.TokenType = TokenType.Symbol;
						defined_tokens.Add(m);
						j += 2;
					}
					else if (combos.Contains(c2))
					{
						Token m = c2.Token;
						m.TokenType = TokenType.Symbol;
						defined_tokens.Add(m);
						j++;
					}
					else
					{
						// An operator that starts no registered combination stays a single symbol
						// token.
						f.TokenType = TokenType.Symbol;
						defined_tokens.Add(f);

					}
				}
				else if (this.nonvalues.Contains(tokens[j].Text))
				{
					tokens[j].TokenType = TokenType.Whitespace;
					defined_tokens.Add(tokens[j]);
				}
				else
				{
					if (tokens[j].Text == null || tokens[j].Text.Length == 0)
					{
						tokens[j].TokenType = TokenType.Empty;
					}
					else
					{
						// The first character decides the kind: a run starting with a number
						// character is a Number, and anything else left here, including an
						// unlisted character such as ';', is a Word.
						if (tokens[j].Text.Length > 0)
							if (this.numchars.Contains(tokens[j].Text[0].ToString()))
								tokens[j].TokenType = TokenType.Number;
							else
								tokens[j].TokenType = TokenType.Word;
					}
					defined_tokens.Add(tokens[j]);
				}
			}
				
		// Third pass: state is the label given to each token, and blockbegan says whether the open
		// comment ends at an end-block indicator rather than at a newline.
		TokenState state = TokenState.Block;
		bool   blockbegan = false;

		// Now label comments.

		TokenState oldtype = state;
		foreach (Token token in defined_tokens)
		{
			if (state != TokenState.Comment && this.linecomment.Contains(token.Text))
			{
				state = TokenState.Comment;
				blockbegan = false;
			}
			else if (state != TokenState.Comment && this.blockcomment.Contains(token.Text))
			{
				state = TokenState.Comment;
				blockbegan = true;
			}

			// oldtype always equals state here, so the checks below test the label just given; the
			// opening indicator and the token that closes the comment are both labelled Comment.
			oldtype = state;

			token.TokenState = state;

			// A line comment ends after the "\n" token: in "// x\ny", the newline is still Comment
			// and "y" is Block, while a lone "\r" does not end it.
			if (oldtype == TokenState.Comment && !blockbegan && token.Text.Equals("\n"))
				state = TokenState.Block;
			else if (oldtype == TokenState.Comment && blockbegan && this.endblockcomment.Contains(token.Text))
			{
				state = TokenState.Block;
				blockbegan = false;
			}
		}
		
		// The first-pass list is discarded, and Tokens now holds the classified and labelled
		// tokens.
		tokens = defined_tokens;
	}
}

}
