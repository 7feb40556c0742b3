/*
 * Breaks a string into one token per character, assigns each a type from configurable character
 * sets, and then uses regular expressions to mark every token that falls inside a line or block
 * comment. The constructor fills the default sets and tokenizes straight away, so the Tokens
 * property is ready on return. Calling Tokenize(string) replaces the text, rebuilds all tokens and
 * returns a copy filtered by the IncludeWhitespaces and IncludeComments flags.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Text;
using System.Text.RegularExpressions;

namespace DralaLin.Text.Parse
{
  /// <summary>
  /// A tokenizer that supports words, symbols, combinations of words and symbols, white space, and comments.
  /// </summary>
  public class CharacterTokenizer : ITokenizer
  {
    private string text;
    private Tokens tokens;
    /// <summary>
    /// Each set holds single-character strings, because the tokenizer looks up each character by
    /// its string form.
    /// </summary>
    private StringCollection wordchars;
    private StringCollection numchars;
    /// <summary>
    /// Every line-comment marker becomes its own pattern, and the patterns' matches are added
    /// together.
    /// </summary>
    private StringCollection linecomment;
    /// <summary>
    /// Start and end block markers are paired by index, so this list and endblockcomment must have
    /// the same count.
    /// </summary>
    private StringCollection blockcomment;
    private StringCollection endblockcomment;
    private StringCollection operators;
    private StringCollection nonvalues;

    public CharacterTokenizer(string text)
      : this(text, true)
    { }

    private bool numerics = true;
    private bool includewhitespaces = true;
    private bool includecomments = true;

    /// <summary>
    /// The collections are created before SetupDefaults fills them, and the text is stored before
    /// Tokenize reads it. A null text makes Tokenize throw when it reads the length.
    /// </summary>
    public CharacterTokenizer(string text, bool numerics)
    {
      this.numerics = numerics;
      wordchars = new StringCollection();
      numchars = new StringCollection();
      operators = new StringCollection();
      nonvalues = new StringCollection();
      linecomment = new StringCollection();
      blockcomment = new StringCollection();
      endblockcomment = new StringCollection();

      this.text = text;

      SetupDefaults();

      Tokenize();
    }

    /// <summary>
    /// Configures default properties.
    /// </summary>
    private void SetupDefaults()
    {
      // The default word characters are A to Z, the underscore and a to z.
      for (int i = (int)'A'; i <= (int)'Z'; i++) { wordchars.Add(Convert.ToString((char)i)); }
      wordchars.Add(Convert.ToString('_'));
      for (int i = (int)'a'; i <= (int)'z'; i++) { wordchars.Add(Convert.ToString((char)i)); }
      for (int i = 0; i < 10; i++)
      {
        // The numerics flag is read only here, during construction, so changing Numerics later
        // does not move the digits from one set to the other.
        if (numerics)
        {
          // With numerics on, "x1" yields a Word token and a Number token. With numerics off, both
          // are Word tokens.
          numchars.Add(i.ToString());
        }
        else
        {
          wordchars.Add(i.ToString());
        }
      }

      this.operators.AddRange(new string[] { 
        "+", "-", "*", "/", "%", "&", "", "^", "!", "~", "<", ">", "=", "[", "]", "(", ")", "{", "}", "?", ":", ".", 
        "<<", "<<=", ">>", ">>=", "<=", "/>", ">=", "&&", "&=", "||", "|=", "++", "+=", "--", 
				"-=", "->", "==", "!=", "*=", "/=", "%=", "^=", "</", "//", "///", "/*", "*/", "/>", @"\"
      });
      this.operators.AddRange(new string[] { "@", "#", "$", "*", "|", "~", "," });
      this.nonvalues.AddRange(new string[] { "\r", "\r\n", "\n", "\t", " ", new string(new char[] { Convert.ToChar(9) }) });

      this.linecomment.AddRange(new string[] { "//", "///" });
      this.blockcomment.Add("/*");
      this.endblockcomment.Add("*/");
    }

    /// <summary>
    /// Returns or sets the text to be tokenized.
    /// </summary>
    public string Text
    {
      get { return this.text; }
      // Setting the text does not rebuild the tokens. That happens only when Tokenize runs.
      set { this.text = value; }
    }

    /// <summary>
    /// Returns or sets whether numbers are to be evaluated.
    /// </summary>
    public bool Numerics
    {
      get { return this.numerics; }
      set { this.numerics = value; }
    }

    /// <summary>
    /// Returns or sets whether white spaces are to be included in token collections.
    /// </summary>
    public bool IncludeWhitespaces
    {
      get { return this.includewhitespaces; }
      set { this.includewhitespaces = value; }
    }

    /// <summary>
    /// Returns or sets whether comments are to be included in token collections.
    /// </summary>
    public bool IncludeComments
    {
      get { return this.includecomments; }
      set { this.includecomments = value; }
    }

    /// <summary>
    /// Returns a collection of tokens.
    /// </summary>
    public Tokens Tokens
    {
      // Never null after construction, because the constructor has already run Tokenize.
      get { return this.tokens; }
    }

    /// <summary>
    /// Returns a collection of tokens minus all white space.
    /// </summary>
    public Tokens NonWhitespaceTokens
    {
      get
      {
        // Each access builds a new collection holding the same Token objects, so the work is
        // repeated on every read.
        Tokens result = new Tokens();
        foreach (Token token in tokens)
        {
          if (token.TokenType != TokenType.Whitespace) { result.Add(token); }
        }
        return result;
      }
    }

    /// <summary>
    /// Returns a collection of tokens minus all comments.
    /// </summary>
    public Tokens NonCommentTokens
    {
      get
      {
        Tokens result = new Tokens();
        foreach (Token token in tokens)
        {
          if (token.TokenState != TokenState.Comment) { result.Add(token); }
        }
        return result;
      }
    }

    /// <summary>
    /// Returns a collection of tokens minus all comments and white space.
    /// </summary>
    public Tokens NonCommentNonWhitespaceTokens
    {
      get
      {
        Tokens result = new Tokens();
        foreach (Token token in tokens)
        {
          if (token.TokenState != TokenState.Comment && token.TokenType != TokenType.Whitespace) { result.Add(token); }
        }
        return result;
      }
    }

    /// <summary>
    /// Returns or sets the characters that consititute words.
    /// </summary>
    public StringCollection WordCharacters
    {
      get { return this.wordchars; }
      set { this.wordchars = value; }
    }

    /// <summary>
    /// Returns or sets the characters that consititute numbers.
    /// </summary>
    public StringCollection NumberCharacters
    {
      get { return this.numchars; }
      set { this.numchars = value; }
    }

    /// <summary>
    /// Returns or sets the characters that consititute operators.
    /// </summary>
    public StringCollection OperatorCharacters
    {
      get { return this.operators; }
      set { this.operators = value; }
    }

    /// <summary>
    /// Returns or sets the characters that consititute line comment indicators.
    /// </summary>
    public StringCollection LineCommentIndicators
    {
      get { return this.linecomment; }
      set { this.linecomment = value; }
    }

    /// <summary>
    /// Returns or sets the characters that consititute blockcomment indicators.
    /// </summary>
    public StringCollection StartBlockCommentIndicators
    {
      get { return this.blockcomment; }
      set { this.blockcomment = value; }
    }

    /// <summary>
    /// Returns or sets the characters that consititute endblockcomment indicators.
    /// </summary>
    public StringCollection EndBlockCommentIndicators
    {
      get { return this.endblockcomment; }
      set { this.endblockcomment = value; }
    }

    public void AddCombination(Tokens combo)
    {

    }

    public void ClearCombinations()
    {

    }

    /// <summary>
    /// Returns the individual character tokens on a string.
    /// </summary>
    public Tokens Tokenize(string txt)
    {
      text = txt;
      Tokenize();

      // When both flags are false, the combined filter is used so that white space and comment
      // tokens are dropped in a single pass.
      if (!includewhitespaces && !includecomments) { return this.NonCommentNonWhitespaceTokens; }
      else if (!includewhitespaces) { return this.NonWhitespaceTokens; }
      else if (!includecomments) { return this.NonCommentTokens; }

      return this.Tokens;
    }

    /// <summary>
    /// Analyzes the text and builds the individual tokens. This overloaded method utilizes a class-level variable as the source
		/// of the text being parsed.
    /// </summary>
    protected virtual void Tokenize()
    {
      StringBuilder sb = new StringBuilder();
      // A new collection replaces the old one, so any collection obtained earlier keeps the old
      // tokens.
      tokens = new Tokens();

      for (int i = 0; i < text.Length; i++)
      {
        string character = text[i].ToString();
        TokenType tokenType = TokenType.Word;
        // Number is checked before Word, so a character placed in both sets is typed as a number.
        // Any character found in none of the sets becomes a Symbol.
        if (numchars.Contains(character)) { tokenType = TokenType.Number; }
        else if (wordchars.Contains(character)) { tokenType = TokenType.Word; }
        else if (nonvalues.Contains(character)) { tokenType = TokenType.Whitespace; }
        else if (character == null || character.Length == 0) { tokenType = TokenType.Empty; }
        else { tokenType = TokenType.Symbol; }

        // The end position is exclusive. The character at index 3 gets the span 3 to 4.
        Token token = new Token(i, i + 1, character);
        token.TokenType = tokenType;

        tokens.Add(token);
      }

      ArrayList positions = new ArrayList();

      // Configure line comment position
      foreach (string lc in linecomment)
      {
        // IgnorePatternWhitespace discards the spaces in the pattern. Because Singleline is not
        // set, ".*" stops at a line break, and a match ends with a closing "\n" or the end of the
        // text. In "a//b\n" the match starts at index 1 and is 4 long.
        string reg = string.Format(@"({0} .* (?:\n|\z))", Escape(lc));
        Regex regex = new Regex(reg, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
        if (regex.IsMatch(text))
        {
          MatchCollection matches = regex.Matches(text);
          foreach (Match match in matches) { positions.Add(new Position(match.Index, match.Length)); }
        }
      }

      for (int i = 0; i < blockcomment.Count; i++)
      {
        // The check runs inside the loop, so it only throws when at least one start marker exists.
        if (endblockcomment.Count != blockcomment.Count) { throw new ArgumentException("Block Comment identifiers must be the same length as End Block Comment identifiers."); }

        string escapedStart = Escape(blockcomment[i]);
        string escapedEnd = Escape(endblockcomment[i]);

        string reg = string.Format(@"({0} (?:.|\n)*? {1})", escapedStart, escapedEnd);
        Regex regex = new Regex(reg, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.Compiled | RegexOptions.IgnorePatternWhitespace);
        if (regex.IsMatch(text))
        {
          MatchCollection matches = regex.Matches(text);
          // Overlapping matches, such as a "///" comment that the "//" pattern also finds, both go
          // into the list. Marking a token twice changes nothing.
          foreach (Match match in matches) { positions.Add(new Position(match.Index, match.Length)); }
        }
      }

      // Configure comment token types
      foreach (Position position in positions)
      {
        foreach (Token token in tokens)
        {
          // A token is marked only if its whole span lies inside the match. For the match at index
          // 1 with length 4, tokens 1 through 4 are marked, and that includes the trailing
          // newline.
          if (token.StartPosition >= position.Start && token.EndPosition <= position.Start + position.Length) // within comment block
          {
            // Only TokenState changes, so a comment character keeps its Word, Number, Symbol or
            // Whitespace type.
            token.TokenState = TokenState.Comment;
          }
        }
      }
    }

    /// <summary>
    /// Adds a backslash to certain regular expression characters.
    /// </summary>
    private string Escape(string reg)
    {
      StringCollection chars = new StringCollection();
      chars.Add(@"\");
      chars.Add("+");
      chars.Add("*");
      chars.Add("?");
      chars.Add("[");
      chars.Add("]");
      chars.Add("(");
      chars.Add(")");
      chars.Add("{");
      chars.Add("}");

      // Replace acts on every occurrence, so a marker such as "**" becomes "\*\*".
      foreach (string ch in chars) { if (reg.IndexOf(ch) > -1) { reg = reg.Replace(ch, @"\" + ch); } }
      return reg;
    }
  }
}
