/*
 * Tries child parsers in list order against a shared workspace and accepts the first one that
 * matches, taking that child's consumed count as its own. After each failed child, the workspace
 * is wound back by that child's consumed count, so every alternative starts from the same
 * position. On success the assembler step runs. A top-level instance also requires the workspace
 * to report all input consumed. The outcome is fired whether or not it matched.
 */
using System;
using System.Xml.Serialization;
using System.Text;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// Combines multiple parsers into a OR condition. If any of the parsers consume input, Alternation will 
	/// accept consumption.
	/// </summary>
	[XmlTypeAttribute("Alternation")]
	public class Alternation : CollectionParser
	{
		/// <summary>
		/// Matches the parser or no tokens to ensure maximum match.  Tokens will be consumed. 
		/// </summary>
		/// <param name="p">Parser to be optionally matched.</param>
		/// <returns>Alternation of parser p or Empty.</returns>
		public static Alternation OrEmpty(Parser p)
		{
			// Empty sits second, so p is tried first and Empty is reached only when p fails.
			return new Alternation( new Parser[] {p, new Empty()});
		}


		/// <summary>
		/// Default constructor.
		/// </summary>
		public Alternation() : base() {}


		/// <summary>
		/// Instantiate with a list of parsers.
		/// </summary>
		/// <param name="parsers">Series of parsers to add.</param>
		public Alternation(params Parser[] parsers) : this()
		{
			Parsers.AddRange(parsers);
		}

		/// <summary>
		/// Instantiate with a list of parsers and assign preset name.
		/// </summary>
		/// <param name="name">Preset name.</param>
		/// <param name="parsers">Series of parsers to add.</param>
		public Alternation(string name, params Parser[] parsers) : this(parsers)
		{
			this.Name = name;
		}

		/// <summary>
		/// Instantiate with an existing set of parsers.
		/// </summary>
		/// <param name="parsers">Existing set of parsers.</param>
		public Alternation(Parsers parsers) : this()
		{
			// A null set yields an Alternation with no children, and its Match always reports no
			// match.
			if (parsers != null) Parsers.AddRange(parsers);
		}

		/// <summary>
		/// Instantiate with an existing set of parsers and assign preset name.
		/// </summary>
		/// <param name="name">Preset name</param>
		/// <param name="parsers">Existing set of parsers</param>
		public Alternation(string name, Parsers parsers) : this(parsers)
		{
			this.Name = name;
		}

		/// <summary>
		/// The match is true if any child parsers are true. The first true match is used. The consumed count
		/// is the number of tokens consumed by that first true child.
		/// </summary>
		/// <param name="w">Workspace to be processed.</param>
		/// <returns>True if the current token list is matched by any of the parsers.</returns>
		public override bool Match(Workspace w)
		{
			bool match = false;
			// Reset first so that a failed run, or one with no children, reports zero consumed
			// instead of a count left over from an earlier call.
			this.Consumed = 0;

			foreach (Parser p in this.Parsers)
			{
				// A failed child may still have read tokens, so its Consumed count is handed back
				// to the workspace before the next alternative is tried from the same starting
				// point.
				match = p.Match(w);
				if (match)
				{
					this.Consumed = p.Consumed;
					break;
				}

				// must cancel 
				// must complete this expression before moving on
				w.Cancel(p.Consumed);
			}
				
			if (match) this.Assemble(w);

			// Even when a child matched, a top-level rule fails unless the workspace reports that
			// all input has been consumed.
			if ((this.TopLevel) && (!w.Complete))
				match = false;

			Fire(w, match);

			return match;
		}

		/// <summary>
		/// String displays all children parsers separated by OR symbol.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			System.Text.StringBuilder sb = new StringBuilder();

			bool first = true;

			// A non-empty Name replaces the structural form; for unnamed children x and y, the
			// text built is "(x | y)" before ProcessString handles it.
			if ((this.Name != null) && (!this.Name.Equals(String.Empty)))
				return this.Name;

			sb.Append("(");
			foreach (Parser p in this.Parsers)
			{
				if (!first) sb.Append(" | ");
				sb.Append(p.ToString());
				first = false;
			}

			sb.Append(")");

			return ProcessString(sb.ToString());
		}
	}
}
