/*
 * Serializes and deserializes objects of one given type through XmlSerializer, collecting messages
 * into Errors about XML the type doesn't map instead of failing. Serialize writes to a string,
 * loads it into an XmlDocument, then drops the declaration and the xsd and xsi namespace
 * declarations on the root. Errors is cleared at the start of each Deserialize and each
 * serialization, so it only reflects the latest call.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Specialized;

namespace DralaLin.Xml
{
	public class XmlSerializationUtility: IXmlObjectConverter
	{
		private StringCollection errors	 = null;
		private XmlSerializer s = null;
		private Type type = null;
		
		public XmlSerializationUtility(Type type)
		{
			this.errors = new StringCollection();			
			this.type = type;
			this.s = new XmlSerializer(this.type);
			// These events fire during Deserialize for content the type has no member for. The
			// serializer skips that content and goes on, so the handlers only record it.
			this.s.UnknownAttribute += new XmlAttributeEventHandler(UnknownAttribute);
			this.s.UnknownElement += new XmlElementEventHandler(UnknownElement);
			this.s.UnknownNode += new XmlNodeEventHandler(UnknownNode);
			this.s.UnreferencedObject += new UnreferencedObjectEventHandler(UnreferencedObject);
		}
		
		/// <summary>
		/// A collection of errors from the deserialize process.
		/// </summary>
		public StringCollection Errors
		{get{return this.errors;}}

		public object Deserialize(XmlDocument doc)
		{
			TextReader reader = new StringReader(doc.OuterXml);
			return this.Deserialize(reader);
		}
				
		public object Deserialize(string xml)
		{
			TextReader reader = new StringReader(xml);
			return this.Deserialize(reader);
		}

		public object Deserialize(TextReader reader)
		{
			this.errors.Clear();
			object rs = this.s.Deserialize(reader);
			// The reader is closed here even when it came from the caller.
			reader.Close();
			return rs;
		}
		
		public XmlDocument Serialize(object o)
		{
			string str = this.StringSerialize(o);
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.LoadXml(str);
			doc = this.Clean(doc);
			return doc;
		}

		internal string StringSerialize(object o)
		{
			TextWriter writer = WriterSerialize(o);
			string rs = writer.ToString();
			writer.Close();
			return rs;
		}

		internal TextWriter WriterSerialize(object o)
		{
			this.errors.Clear();
			TextWriter writer = new StringWriter();
			this.s.Serialize(writer, o);
			writer.Flush();
			return writer;
		}

		internal XmlDocument Clean(XmlDocument doc)
		{
			// Removes the declaration that serializing to a string writes first. It then finds the
			// first element, skipping any whitespace nodes kept by PreserveWhitespace.
			doc.RemoveChild (doc.FirstChild);
			XmlNode newRoot = doc.FirstChild;
			foreach(XmlNode node in doc.ChildNodes)
			{
				if(node.NodeType == XmlNodeType.Element)
				{				
					newRoot = node;
					break;
				}

			}
			//remove the first ns
			if(newRoot.Attributes!=null)
				{
				XmlAttribute xa = null;
				xa = newRoot.Attributes["xmlns:xsd"];
				if(xa!=null)
					newRoot.Attributes.Remove(xa);
				xa = newRoot.Attributes["xmlns:xsi"];
				if(xa!=null)
					newRoot.Attributes.Remove(xa);
				}
			return doc;
		}
		
		private void UnknownAttribute(object sender, XmlAttributeEventArgs e)
		{
			StringBuilder msg = new StringBuilder();
			msg.Append("Unknown attribute: ");
			msg.Append(e.Attr.Name);
			msg.Append(" encountered in object ");
			msg.Append(e.ObjectBeingDeserialized.GetType().ToString());
			msg.Append(" at line ");
			msg.Append(e.LineNumber.ToString());
			msg.Append(" position ");
			msg.Append(e.LinePosition.ToString());
			this.errors.Add(msg.ToString());
		}

		private void UnknownElement(object sender, XmlElementEventArgs e)
		{
			StringBuilder msg = new StringBuilder();
			msg.Append("Unknown element: ");
			msg.Append(e.Element.Name);
			msg.Append(" encountered in object ");
			msg.Append(e.ObjectBeingDeserialized.GetType().ToString());
			msg.Append(" at line ");
			msg.Append(e.LineNumber.ToString());
			msg.Append(" position ");
			msg.Append(e.LinePosition.ToString());
			this.errors.Add(msg.ToString());
		}

		/// <summary>
		/// Also records the node type and its text, so text or comment nodes can be told apart from
		/// elements.
		/// </summary>
		private void UnknownNode(object sender, XmlNodeEventArgs e)
		{
			StringBuilder msg = new StringBuilder();
			msg.Append("Unknown ");
			msg.Append(e.NodeType.ToString());
			msg.Append(" node: ");
			msg.Append(e.Name);
			msg.Append(" encountered in object ");
			msg.Append(e.ObjectBeingDeserialized.GetType().ToString());
			msg.Append(" at line ");
			msg.Append(e.LineNumber.ToString());
			msg.Append(" position ");
			msg.Append(e.LinePosition.ToString());
			msg.Append(" with text ");
			msg.Append(e.Text);
			this.errors.Add(msg.ToString());			
		}

		/// <summary>
		/// Only the id and the object's type are recorded; this event carries no line position.
		/// </summary>
		private void UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
		{
			StringBuilder msg = new StringBuilder();
			msg.Append("Unreferenced object: ");
			msg.Append(e.UnreferencedId);
			msg.Append(" encountered in object ");
			msg.Append(e.UnreferencedObject.GetType().ToString());
			this.errors.Add(msg.ToString());			
		}
	}
}
