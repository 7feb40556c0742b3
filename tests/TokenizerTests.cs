/*
 * Tests for three tokenizers. Show renders each token as bracketed text and type, adds " c" when
 * the token is in a comment, and escapes newlines, so each assertion compares a single line.
 * CustomTokenizer merges multi-character operators, marks line and block comments, and offers
 * filtered token views. CharacterTokenizer gives one token per character, and GenericTokenizer
 * merges pipe combinations.
 */
using DralaLin.Text.Parse;
using Xunit;

namespace RegeXPath.Tests
{
  public class TokenizerTests
  {
    static string Show(Tokens tokens)
    {
      string s = string.Empty;
      foreach(Token t in tokens)
        s += "[" + t.Text.Replace("\n", "\\n") + " " + t.TokenType + (t.TokenState == TokenState.Comment ? " c" : "") + "]";
      return s;
    }

    [Fact]
    public void CustomTokenizerMergesOperatorsMarksCommentsAndFiltersTokens()
    {
      CustomTokenizer tokenizer = new CustomTokenizer("a<<=1 // b\n/* c */ d||e");
      Assert.Equal("[a Word][<<= Symbol][1 Number][  Whitespace][// Symbol c][  Whitespace c][b Word c][\\n Whitespace c]"
        + "[/* Symbol c][  Whitespace c][c Word c][  Whitespace c][*/ Symbol c][  Whitespace][d Word][|| Symbol][e Word]", Show(tokenizer.Tokens));
      // The 17 tokens, less the 6 whitespace tokens inside and outside comments, leave 11.
      Assert.Equal(11, tokenizer.NonWhitespaceTokens.Count);
      Assert.Equal("[a Word][<<= Symbol][1 Number][  Whitespace][  Whitespace][d Word][|| Symbol][e Word]", Show(tokenizer.NonCommentTokens));
      Assert.Equal("[a Word][<<= Symbol][1 Number][d Word][|| Symbol][e Word]", Show(tokenizer.NonCommentNonWhitespaceTokens));
      Assert.Equal("[c Word]", Show(new CustomTokenizer("// a /* b\nc").NonCommentNonWhitespaceTokens));
      Assert.Equal("[d Word]", Show(new CustomTokenizer("/* a // b\nc */ d").NonCommentNonWhitespaceTokens));
      Assert.Equal("[c Word]", Show(new CustomTokenizer("// a */ b\nc").NonCommentNonWhitespaceTokens));
      // Turning off IncludeWhitespaces affects later Tokenize calls, so the whitespace between
      // operands is dropped.
      tokenizer.IncludeWhitespaces = false;
      Assert.Equal("[x Word][+= Symbol][y Word]", Show(tokenizer.Tokenize("x += y")));
    }

    [Fact]
    public void CharacterTokenizerGivesOneTokenPerCharacterAndMarksComments()
    {
      // The two slashes stay separate Symbol tokens, yet both are marked as comment, and the
      // newline ends the comment before "+".
      Assert.Equal("[a Word][1 Number][  Whitespace][/ Symbol c][/ Symbol c][c Word c][\\n Whitespace c][+ Symbol]",
        Show(new CharacterTokenizer("a1 //c\n+").Tokens));
      Assert.Equal("[a Word][/ Symbol c][/ Symbol c][b Word c]", Show(new CharacterTokenizer("a//b").Tokens));
    }

    [Fact]
    public void GenericTokenizerMergesPipeCombinations()
    {
      // The space here is expected as a Word token, unlike in CustomTokenizer, and "|=" merges
      // even right after a space.
      Assert.Equal("[a Word][|| Symbol][b Word][  Word][|= Symbol][c Word]", Show(new GenericTokenizer("a||b |=c").Tokens));
      Assert.Equal("[|= Symbol][c Word]", Show(new GenericTokenizer("|=c").Tokens));
    }
  }
}
