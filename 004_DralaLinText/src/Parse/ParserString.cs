/*
 * Renders a parser tree as grammar text, one 'name = definition' line per named parser, or as XML.
 * ToString walks the tree from the root through DefineNames, which records each named parser once
 * in the names collection with a body built by DefineName. Inside a body, named parsers appear by
 * name and unnamed ones are expanded inline. Spaces in names become underscores both when stored
 * and when referenced.
 */
using System;
using System.Text;
using System.Collections.Specialized;
using System.Xml;
using System.Xml.Serialization;
using DralaLin.Xml;

namespace DralaLin.Text.Parse{
	public class ParserString{
		
		Parser root;
		NameValueCollection names;
		
		public ParserString(Parser root){
			this.root=root;
			names=new NameValueCollection();
		}
		
		/// <summary>
		/// Compares against the stored key form, where spaces are underscores, so 'my rule' and
		/// 'my_rule' count as the same name.
		/// </summary>
		bool IsNamed(string name){
			foreach(string key in names.Keys){
				if(key.Equals(name.Replace(" ","_"))){
					return true;
				}
			}
			return false;
		}
		
		bool Name(Parser p, string def){
			if(!HasName(p)){
				return false;
			}
			names.Add(p.Name.Replace(" ","_"),def);
			return true;
		}
		
		bool HasName(Parser p){
			return (p.Name!=null && !p.Name.Equals(string.Empty));
		}
		
		/// <summary>
		/// A parser whose name is already recorded returns at once, so a named rule met again, even
		/// through a cycle, is neither redefined nor walked twice. Only CollectionParser and
		/// Repetition children are visited; unnamed parsers are walked but not listed.
		/// </summary>
		void DefineNames(Parser p){
			
			if(HasName(p)){
				if(IsNamed(p.Name)){return;}
				Name(p,DefineName(p));
			}
			
			if(p is CollectionParser){
				foreach(Parser child in ((CollectionParser)p).Parsers){
					DefineNames(child);
				}
			}
			else if(p is Repetition){
				DefineNames(((Repetition)p).Parser);
			}
			
		}
		
		/// <summary>
		/// An Alternation of a rule named 'a' and an unnamed Sequence of Word and Number gives '[a
		/// | word number]'; a Sequence adds no brackets of its own, and any other parser falls back
		/// to its ToString.
		/// </summary>
		string DefineName(Parser p){
			
			StringBuilder sb=new StringBuilder();
			
			if(p is Alternation){
				
                CollectionParser cp=p as CollectionParser;
				bool first=true;
				sb.Append("[");
				foreach(Parser child in cp.Parsers){
					if(first){first=false;}
					else{sb.Append(" | ");}
					if(HasName(child)){
						sb.Append(child.Name.Replace(" ","_"));}
					else{
						sb.Append(DefineName(child));}
				}
				sb.Append("]");
			}
			
			else if(p is Sequence){
			
				CollectionParser cp=p as CollectionParser;
				bool first=true;
				foreach(Parser child in cp.Parsers){
					if(first){first=false;}
					else{sb.Append(" ");}
					if(HasName(child)){
						sb.Append(child.Name.Replace(" ","_"));}
					else{
						sb.Append(DefineName(child));}
				}
				
			}
			
			else if(p is Repetition){
				
				Repetition r=p as Repetition;
				
				Parser rp=r.Parser;
				
				sb.Append("(");
				if(HasName(rp)){
					sb.Append(rp.Name.Replace(" ","_"));
				}
				else{
					sb.Append(DefineName(rp));
				}
				
				// Appends the Repetition.PostFix suffix, e.g. '(word)+' for minimum 1 and maximum
				// 0.
				sb.Append(")"+Repetition.PostFix(r));
			}
			
			else{
				sb.Append(p.ToString());
			}
			
			return sb.ToString();
		}
		
        public override string ToString()
        {
			// The root is listed only if it has a name. Entries come out in the order DefineNames
			// added them, separated by CRLF, and a second call adds nothing because recorded names
			// are skipped.
			DefineNames(root);
			StringBuilder sb=new StringBuilder();
			bool first=true;
			foreach(string name in names.Keys){
				if(first){
					first=false;
				}
				else{
					sb.Append("\r\n");
				}
				sb.Append(name);
				sb.Append(" = ");
				sb.Append(names[name]);
			}
			return sb.ToString();
        }

		public string ToXML(){
			IXmlObjectConverter xc=new XmlSerializationUtility(typeof(Parser));
			XmlNode n=xc.Serialize(root);
			return n.OuterXml;
		}
		
	}
	
}
