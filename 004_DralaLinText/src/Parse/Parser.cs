/*
 * Abstract base for grammar parsers. Subclasses implement Match against a Workspace, call Assemble
 * to pass results to an optional Assembler, and call Fire to raise the match or failure event. The
 * XmlInclude list lets XmlSerializer write and read a tree of the listed parser kinds. Only Name
 * is saved, as an attribute; the assembler, consumed count and top-level flag stay out of the XML.
 * CollectionParser adds a child list, saved as elements named after each child's type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using DralaLin.Rules;

namespace DralaLin.Text.Parse
{
	[
		XmlRoot("Parser")
	,	XmlInclude(typeof(Sequence))
	,	XmlInclude(typeof(Repetition))
	,	XmlInclude(typeof(Alternation))
	,	XmlInclude(typeof(Symbol))
	,	XmlInclude(typeof(Number))
	,	XmlInclude(typeof(Word))
	,	XmlInclude(typeof(Literal))
	,	XmlInclude(typeof(Empty))
	,	XmlInclude(typeof(RegexTerminal))
	]
	public abstract class Parser 
	{
		private string name;
		private Assembler asm;
		private int consumed;
		private bool top = false;
		private ParserHandler matchHandler;
		private ParserHandler failedHandler;

		protected Parser()
		{
		}

		[XmlAttribute("name")]
		public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
		}

		[XmlIgnore]
		public Assembler Assembler {
			get {
				return asm;
			}
			set {
				asm = value;
			}
		}

		[XmlIgnore]
		public int Consumed {
			get { 
				return consumed;
			}
			set {
				consumed = value;
			}
		}

		[XmlIgnore]
		public bool TopLevel {
			get {
				return top;
			}
			set {
				top = value;
			}
		}

		public abstract bool Match(Workspace w);

		protected void Assemble(Workspace workspace)
		{
			if (asm != null)
				asm.Assemble(workspace);
		}

		/// <summary>
		/// Falls back to the object's ToString when ParserString yields empty text.
		/// </summary>
		public string Definition()
		{
			ParserString ps = new ParserString(this);
			string v = ps.ToString();
			if (v.Equals(String.Empty))
				v = this.ToString();
			return v;
		}

		public string ToXML()
		{
			ParserString ps = new ParserString(this);
			return ps.ToXML();
		}

		protected string ProcessString(string txt)
		{
			// Order matters: the starred forms are replaced first, so they become \s* instead of
			// leaving a stray *. Example: "(\t|\s)((\t|\s))*" becomes "(\t|\s)\s*", then "\s\s*",
			// then "\s+".
			txt = txt.Replace("((\\t|\\s))*","\\s*");
			txt = txt.Replace("([\\t|\\s])*","\\s*");
			txt = txt.Replace("(\\t|\\s)","\\s");
			txt = txt.Replace("[\\t|\\s]","\\s");
			txt = txt.Replace("(\\s)","\\s");
			txt = txt.Replace("\\s\\s*","\\s+");
			return txt;
		}

		public event ParserHandler OnParserMatch
		{
			// The accessors lock on the instance, so handlers can be added or removed from several
			// threads.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { matchHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { matchHandler -= value; }
		}
		public event ParserHandler OnParserFailed
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { failedHandler += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { failedHandler -= value; }
		}

		protected virtual void Fire(Workspace ws,bool success)
		{
			if (success) {
				if (matchHandler != null)
					matchHandler(this,new ParserArgs(ws,success));
			} else {
				if (failedHandler != null)
					failedHandler(this,new ParserArgs(ws,success));
			}
		}
	}

	public abstract class CollectionParser : Parser 
	{
		private Parsers parsers = new Parsers();

		protected CollectionParser()
		{
		}

		[XmlElement(typeof(Symbol))]
		[XmlElement(typeof(Repetition))]
		[XmlElement(typeof(Sequence))]
		[XmlElement(typeof(Alternation))]
		[XmlElement(typeof(Empty))]
		[XmlElement(typeof(Word))]
		[XmlElement(typeof(Number))]
		[XmlElement(typeof(Literal))]
		[XmlElement(typeof(RegexTerminal))]
		public Parsers Parsers {
			get {
				return parsers;
			}
			set {
				parsers = value;
			}
		}
	}
}
