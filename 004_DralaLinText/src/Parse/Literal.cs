/*
 * Matches one token whose text equals a fixed string, with or without case, and offers helpers
 * that wrap such matchers into sequences, alternations and repetitions. Each static property
 * builds new instances on every read, so naming or changing one result never affects another.
 * Match reads the next token from the workspace and compares its text. On success it pushes the
 * token onto the workspace stack unless Discard is set, then runs assembly, and it fires with the
 * outcome either way. Value, Caseless and Discard are XML attributes, so the production can be
 * serialized.
 */
using System;
using System.Xml.Serialization;

namespace DralaLin.Text.Parse
{

/// <summary>
/// Represents a literal-matching productions.
/// </summary>
[XmlType("Literal")]
public class Literal : Terminal
{
	/// <summary>
	/// Returns a literal production of a space.
	/// </summary>
	public static Literal Space
	{
		get
		{
			Literal l = new Literal(" ");
			l.Name = "Space";
			return l;
		}
	}

	/// <summary>
	/// Returns a literal production of a tab.
	/// </summary>
	public static Literal Tab
	{
		get
		{
			Literal l = new Literal("\t");
			l.Name = "Tab";
			return l;
		}
	}

	/// <summary>
	/// Returns a literal production of a carriage-return.
	/// </summary>
	public static Literal Return
	{
		get
		{
			Literal l = new Literal("\r");
			l.Name = "Return";
			return l;
		}
	}

	/// <summary>
	/// Returns a literal production of a newline.
	/// </summary>
	public static Literal NewLine
	{
		get
		{
			Literal l = new Literal("\n");
			l.Name = "New Line";
			return l;
		}
	}

	/// <summary>
	/// Returns a sequence production of a CRLF.
	/// </summary>
	public static Sequence Crlf
	{
		get
		{
			// Return and NewLine are read anew here, so the sequence owns two literals that match
			// "\r" and then "\n" as separate tokens.
			Sequence s = new Sequence(Return, NewLine);
			s.Name = "CRLF";
			return s;
		}
	}

	/// <summary>
	/// Returns a repetition production of a CRLF.
	/// </summary>
	public static Repetition Crlfs
	{
		get
		{
			// Wraps a new Crlf, so each repetition owns its own Return and NewLine literals.
			Repetition r = new Repetition(Crlf);
			r.Name = "CRLFs";
			return r;
		}
	}

	/// <summary>
	/// Returns an Alternate-Literal production of a tab or space.
	/// </summary>
	public static Alternation Nbsp
	{
		get
		{
			Alternation a = new Alternation(Tab, Space);
			a.Name = "NBSP";
			return a;
		}
	}

	/// <summary>
	/// Returns a repetition production of a tab or space.
	/// </summary>
	public static Repetition Nbsps
	{
		get
		{
			Repetition p = new Repetition(Nbsp);
			p.Name = "NBSPs";
			return p;
		}
	}

	/// <summary>
	/// Returns an Alternate-Literal production of a newline, carriage-return, tab or space.
	/// </summary>
	public static Alternation Whitespace
	{
		get
		{
			Alternation a = new Alternation(
				NewLine,
				Return,
				Tab,
				Space
			);
			a.Name = "Whitespace";
			return a;
		}
	}

	/// <summary>
	/// Returns a repetition production of whitespace.
	/// </summary>
	public static new Repetition Whitespaces
	{
		// The new modifier hides an inherited Whitespaces member, so code that uses the base class
		// type still reaches that member instead.
		get
		{
			Repetition a = new Repetition(Whitespace);
			a.Name = "Whitespaces";
			return a;
		}
	}

	/// <summary>
	/// Accepts strings and constructs an Alternate-Literal production.
	/// </summary>
	/// <param name="literals">The strings to associate.</param>
	/// <returns>New literal alternation.</returns>
	public static Alternation Alternation(params string[] literals)
	{
		// Makes one case-sensitive literal per string, in the given order; an empty array gives an
		// alternation with no choices.
		Literal[] ls = new Literal[literals.Length];

		for (int i = 0; i < literals.Length; i++)
			ls[i] = new Literal(literals[i]);

		Alternation p = new Alternation(ls);
		p.Name = "Alternate Literals";
		return p;
	}

	/// <summary>
	/// Accepts strings and constructs an Alternate-Literal production.
	/// </summary>
	/// <param name="ignorecase">Whether to use case-sensitivity.</param>
	/// <param name="literals">The strings to associate.</param>
	/// <returns>New literal alternation.</returns>
	public static Alternation Alternation(bool ignorecase, params string[] literals)
	{
		Alternation p = Alternation(literals);
		// The cast to Literal holds because Alternation(literals) built every member as a Literal,
		// and each member's Caseless ends up equal to ignorecase.
		foreach (Literal l in p.Parsers)
			l.Caseless = ignorecase;
		return p;
	}

	/// <summary>
	/// Accepts strings and constructs a Sequence production.
	/// </summary>
	/// <param name="literals">The strings to associate.</param>
	/// <returns>New literal sequence.</returns>
	public static Sequence Sequence(params string[] literals)
	{
		Literal[] ls = new Literal[literals.Length];

		for (int i = 0; i < literals.Length; i++)
			ls[i] = new Literal(literals[i]);

		Sequence p = new Sequence(ls);
		p.Name = "Literal Sequence";
		return p;
	}

	/// <summary>
	/// Accepts strings and constructs a Sequence production.
	/// </summary>
	/// <param name="ignorecase">Whether to use case-sensitivity.</param>
	/// <param name="literals">The strings to associate.</param>
	/// <returns>New literal sequence.</returns>
	public static Sequence Sequence(bool ignorecase, params string[] literals)
	{
		Sequence p = Sequence(literals);
		foreach (Literal l in p.Parsers)
			l.Caseless = ignorecase;
		return p;
	}

	/// <summary>
	/// Accepts a string and constructs a Repetition production.
	/// </summary>
	/// <param name="literal">The string to repeat for a literal.</param>
	/// <returns>New literal repetition.</returns>
	public static Repetition Repetition(string literal)
	{
		Repetition p = new Repetition(new Literal(literal));
		p.Name = "Literal Repetition";
		return p;
	}

	/// <summary>
	/// Accepts a string and constructs a Repetition production.
	/// </summary>
	/// <param name="ignorecase">Whether to use case sensitivity.</param>
	/// <param name="literal">The string to repeat for a literal.</param>
	/// <returns>New literal repetition.</returns>
	public static Repetition Repetition(bool ignorecase, string literal)
	{
		// Unlike the Alternation and Sequence overloads, this one passes the case flag straight to
		// the constructor.
		Repetition p = new Repetition(new Literal(literal, ignorecase));
		p.Name = "Literal Repetition";
		return p;
	}

	private bool caseless;
	private string  val;

	/// <summary>
	/// Constructor.
	/// </summary>
	public Literal() : this("literal", false) { }

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="val">Desired string to match.</param>
	public Literal(string val) : this(val, false)
	{
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">Desired name of this production.</param>
	/// <param name="val">Desired string to match.</param>
	public Literal(string name, string val) : this(val)
	{
		base.Name = name;
	}

	/// <summary>
	/// When true, a matched token is not pushed onto the workspace stack, but Assemble and Fire
	/// still run.
	/// </summary>
	private bool discard = false;

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="val">Desired string to match.</param>
	/// <param name="ignorecase">Flag to determine case-sensitive matching.</param>
	public Literal(string val, bool ignorecase)
	{
		this.val    = val;
		this.caseless = ignorecase;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">Desired name of this production.</param>
	/// <param name="val">Desired string to match.</param>
	/// <param name="ignorecase">Flag to determine case-sensitive matching.</param>
	public Literal(string name, string val, bool ignorecase) : this(val, ignorecase)
	{
		base.Name = name;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="val">Desired string to match.</param>
	/// <param name="ignorecase">Flag to determine case-sensitive matching.</param>
	/// <param name="discard">Flag to determine whether it takes part in assembly or error stacking.</param>
	public Literal(string val, bool ignorecase, bool discard) : this(val, ignorecase)
	{
		this.discard = discard;
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="name">Desired name of this production.</param>
	/// <param name="val">Desired string to match.</param>
	/// <param name="ignorecase">Flag to determine case-sensitive matching.</param>
	/// <param name="discard">Flag to determine whether it takes part in assembly or error stacking.</param>
	public Literal(string val, string name, bool ignorecase, bool discard) : this(val, ignorecase, discard)
	{
		// This overload takes the value before the name, the reverse of the order in
		// Literal(string name, string val).
		base.Name = name;
	}

	/// <summary>
	/// String value of literal.
	/// </summary>
	[XmlAttribute("value")]
	public string Value
	{
		get { return val; }
		set { val = value; }
	}

	/// <summary>
	/// Flag to determine case-sensitive matching.
	/// </summary>
	[XmlAttribute("caseless")]
	public bool Caseless
	{
		get { return caseless; }
		set { caseless = value; }
	}

	/// <summary>
	/// Set to discard this production on match.
	/// </summary>
	[XmlAttribute("discard")]
	public bool Discard
	{
		get { return discard; }
		set { discard = value; }
	}

	/// <summary>
	/// This method returns whether the next object's
	/// string value matches this Literal's string value.
	/// </summary>
	/// <param name="w">Workspace to evaluate.</param>
	public override bool Match(Workspace w)
	{
		// Consumed is reset first, so a call with no next token reports zero; any token read
		// counts as one consumed, even when its text does not match.
		Consumed = 0;

		Token next = w.Next() as Token;

		if (next == null)
			return false;

		Consumed = 1;

		bool r = true;
		
		// Both sides are lowercased with the current culture, so a value of "Select" matches
		// "SELECT" and "select".
		if (this.caseless)
			r = next.Text.ToLower().Equals(this.val.ToLower());
		else
			r = next.Text.Equals(this.val);
			
		// The push comes before Assemble, so the matched token is already on the stack when
		// Assemble runs, unless Discard kept it off.
		if (r == true)
			if (!this.discard)
				w.Stack.Push(next);
			
		if (r == true)
			this.Assemble(w);

		// Fire runs for both outcomes and receives the match result.
		this.Fire(w, r);

		return r;
	}
	
	public override string ToString()
	{
		// Whitespace values print as escape forms (\t, \n, \r, and \s for a space); any other
		// value is wrapped in double quotes as it is, with nothing escaped.
		if (this.val.Equals("\t"))
			return "\\t";
		else if (this.val.Equals("\n"))
			return "\\n";
		else if (this.val.Equals("\r"))
			return "\\r";
		else if (this.val.Equals(" "))
			return "\\s";
		else
			return "\"" + this.val + "\"";
	}
}

}
