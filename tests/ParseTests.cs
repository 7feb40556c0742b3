/*
 * Builds small grammars from the DralaLin parser classes and matches them against tokenised
 * sentences. The tests check the events fired, the tokens left on the workspace stack,
 * backtracking, top-level matching that must use up all input, and the printed definition and its
 * XML round trip. Grammar builds the shared grammar: a name, an equals sign, a number or lowercase
 * word, up to five symbols and an optional exclamation mark.
 */
using System.Collections;
using DralaLin.Text.Parse;
using DralaLin.Xml;
using Xunit;

namespace RegeXPath.Tests
{
  public class ParseTests
  {
    static Parser Grammar()
    {
      return new Sequence("assignment", new Word("name"), new Literal("="),
        new Alternation("value", new Number(), new RegexTerminal("text", "^[a-z]+$")),
        new Repetition(new Symbol(), 0, 5), Alternation.OrEmpty(new Literal("!")));
    }

    [Fact]
    public void AGrammarMatchesASentenceFiresItsEventsAndStacksTheTokens()
    {
      Parser grammar = Grammar();
      ArrayList fired = new ArrayList();
      grammar.OnParserMatch += delegate(Parser p, ParserArgs a) { fired.Add("match " + p.Name); };
      grammar.OnParserFailed += delegate(Parser p, ParserArgs a) { fired.Add("failed " + p.Name); };
      // Without TopLevel the match stops after x = abc +, consuming four tokens and leaving ;
      // unread; the stack then holds the matched tokens joined with no spaces.
      TokenWorkspace w = new TokenWorkspace("x = abc + ;", false, true);
      Assert.True(grammar.Match(w));
      Assert.Equal(4, grammar.Consumed);
      Assert.Equal("x=abc+", ((TokenStack)w.Stack).PopAllTokens().ToString());
      // Once TopLevel is set, the trailing ; makes the match fail and fire the failed event, while
      // the same sentence without it matches.
      grammar.TopLevel = true;
      Assert.False(grammar.Match(new TokenWorkspace("y = 42 ;", false, true)));
      Assert.True(grammar.Match(new TokenWorkspace("y = 42", false, true)));
      Assert.Equal(new object[] { "match assignment", "failed assignment", "match assignment" }, fired.ToArray());
      // + is neither a number nor a lowercase word, so value cannot match.
      Assert.False(grammar.Match(new TokenWorkspace("y = +", false, true)));
    }

    [Fact]
    public void ARepetitionGivesBackTheTokenOfItsFailedLastTry()
    {
      // In each case the repetition's last attempt fails on b, and b must still be there for the
      // Literal that follows.
      Parser p = new Sequence(new Repetition(new Literal("a")), new Literal("b"));
      Assert.True(p.Match(new TokenWorkspace("a a b", false, true)));
      p = new Sequence(new Repetition(new Literal("a"), 1, 3), new Literal("b"));
      Assert.True(p.Match(new TokenWorkspace("a a b", false, true)));
      p = new Sequence(new Repetition(Alternation.OrEmpty(new Literal("a"))), new Literal("b"));
      Assert.True(p.Match(new TokenWorkspace("a a b", false, true)));
      p = new Sequence(new Repetition(Alternation.OrEmpty(new Literal("a")), 1, 0), new Literal("b"));
      Assert.True(p.Match(new TokenWorkspace("a a b", false, true)));
    }

    [Fact]
    public void ATopLevelParserRefusesLeftoverInputAfterBacktracking()
    {
      // The first alternative consumes a and then fails on b. The second matches a alone, but
      // TopLevel still rejects the match because b remains.
      Parser p = new Alternation(new Sequence(new Literal("a"), new Literal("x")), new Literal("a"));
      p.TopLevel = true;
      Assert.False(p.Match(new TokenWorkspace("a b", false, true)));
    }

    [Fact]
    public void DefinitionPrintsTheGrammarAndToXmlReadsBack()
    {
      Parser grammar = Grammar();
      // Named parsers each get a line of their own, while literals, word, number, symbol and empty
      // show inline; {0,5} is printed as written.
      string definition = "assignment = name \"=\" value repetition [\"!\" | empty]\r\nname = word\r\nvalue = [number | text]\r\n"
        + "text = regex{'^[a-z]+$'}\r\nrepetition = (symbol){0,5}";
      Assert.Equal(definition, grammar.Definition());
      Parser back = (Parser)new XmlSerializationUtility(typeof(Parser)).Deserialize(grammar.ToXML());
      Assert.Equal(definition, back.Definition());
      Assert.True(back.Match(new TokenWorkspace("x = abc", false, true)));
    }

    [Fact]
    public void DefinitionOfAGrammarThatRefersToItselfNamesItOnce()
    {
      Sequence list = new Sequence("list", new Word("item"));
      // list refers to itself through the repetition, so the definition must name list once
      // instead of expanding it endlessly, and {0,1} prints as ?.
      list.Parsers.Add(new Repetition(new Sequence(new Literal(","), list), 0, 1));
      Assert.True(list.Match(new TokenWorkspace("a , b , c", false, true)));
      Assert.Equal("list = item repetition\r\nitem = word\r\nrepetition = (\",\" list)?", list.Definition());
    }
  }
}
