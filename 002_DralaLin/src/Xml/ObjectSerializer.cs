/*
 * Turns objects into XML documents and back with an XmlSerializer built for System.Object, and
 * reads or writes that XML to files. Serialize writes to a string and loads it into an
 * XmlDocument. It then strips the first node and the xsd and xsi namespace declarations from the
 * root.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace DralaLin.Xml
{
	public class ObjectSerializer
	{
		private XmlSerializer s = null;
		private Type type = null;
		
		public ObjectSerializer()
		{
			this.type = typeof(object);
			this.s = new XmlSerializer(this.type);
		}

		public object Deserialize(string xml)
		{
			TextReader reader = new StringReader(xml);
			return this.Deserialize(reader);
		}
		
		public object Deserialize(XmlDocument doc)
		{
			TextReader reader = new StringReader(doc.OuterXml);
			return this.Deserialize(reader);
		}

		/// <summary>
		/// Closes the reader it is given, including one passed in by the caller.
		/// </summary>
		public object Deserialize(TextReader reader)
		{
			object rs = this.s.Deserialize(reader);
			reader.Close();
			return rs;
		}
		
		public XmlDocument Serialize(object obj)
		{
			string str = this.StringSerialize(obj);
			
			XmlDocument doc = new XmlDocument();
			doc.PreserveWhitespace = true;
			doc.LoadXml(str);
			doc = this.Clean(doc);
			return doc;
		}

		private string StringSerialize(object obj)
		{
			TextWriter writer = this.WriterSerialize(obj);
			string rs = writer.ToString();
			writer.Close();
			return rs;
		}

		private TextWriter WriterSerialize(object obj)
		{
			TextWriter writer = new StringWriter();
			this.s.Serialize(writer, obj);
			writer.Flush();			
			return writer;
		}
		
		//cleans the first element of ns stuff
		private XmlDocument Clean(XmlDocument doc)
		{
			// Drops the first child, which in serializer output is the XML declaration. Whitespace
			// is preserved, so the loop then looks for the first element rather than trusting
			// FirstChild.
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
		
		/// <summary>
		/// Any failure, such as a missing file or XML that doesn't deserialize, is swallowed, and a
		/// new plain object is returned instead.
		/// </summary>
		public static object ReadFile(string file)
		{
			ObjectSerializer os = new ObjectSerializer();
			try
			{
				string cfgBuffer = string.Empty;
				using(StreamReader sr = new StreamReader(file))
				{
					cfgBuffer = sr.ReadToEnd();
					sr.Close();
				}
				return os.Deserialize(cfgBuffer);
			}
			catch {}
			return new object();	
		}
		
		/// <summary>
		/// Overwrites the file. Returns false if serializing or writing throws.
		/// </summary>
		public static bool WriteFile(string file, object config)
		{
			bool good = false;
			ObjectSerializer os = new ObjectSerializer();
			try
			{
				XmlDocument doc = os.Serialize(config);
				using(StreamWriter sw = new StreamWriter(file, false ))
				{
					sw.Write(doc.OuterXml);
					sw.Flush();
					sw.Close();
				}
				good = true;
			}
			catch {}
			return good;
		}	
	}
}
