/*
 * Runs three short demonstrations of the text library and prints each result to the console. The
 * first builds a filter from the factory and applies it to markup that contains tags, a line break
 * and a tab. The second assembles a grammar from combined parsers and matches it against a short
 * sentence. The third lists the non-whitespace tokens of a code line and marks the tokens that lie
 * in a comment.
 */
using System;
using DralaLin.Text;
using DralaLin.Text.Parse;

namespace Examples
{
  /// <summary>004 DralaLin.Text: the filter chain, a parser-combinator grammar and tokens of a code line.</summary>
  public class Part004
  {
    public static void Run()
    {
      ITextFilter filter = new TextFilterFactory().BuildFilter();
      Console.WriteLine("filtered: " + filter.Filter("<b>bold</b> and\n\t<code>x = 1;</code>"));

      Parser sentence = new Sequence("sentence", new Literal("the", "the", true), new Word("noun"),
        new Alternation("verb", new Literal("sat"), new Literal("ran")), new Repetition(new Word(), 0, 3));
      TokenWorkspace w = new TokenWorkspace("The cat sat down", false, true);
      Console.WriteLine("'The cat sat down' matched: " + sentence.Match(w) + ", tokens consumed " + sentence.Consumed);
      Console.WriteLine(sentence.Definition());

      Console.Write("tokens:");
      foreach(Token token in new CustomTokenizer("if (a >= 10) b += 2; // done").NonWhitespaceTokens)
        Console.Write(" [" + token.Text + " " + token.TokenType + (token.TokenState == TokenState.Comment ? ", comment" : "") + "]");
      Console.WriteLine();
    }
  }
}
