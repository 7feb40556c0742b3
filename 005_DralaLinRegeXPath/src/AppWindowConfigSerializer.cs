using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;

namespace DralaLin.RegeXPath
{
  /// <summary>Serializes AppWindowConfig</summary>
  public class AppWindowConfigSerializer
  {

    private XmlSerializer s = null;
    private Type type = null;

    /// <summary>Constructor of AppWindowConfigSerializer
    /// <para>Use this constructor if serializing is specific to this type</para>
    /// </summary>
    public AppWindowConfigSerializer()
    {
      type = typeof(AppWindowConfig);
      s = new XmlSerializer(type);
    }

    /// <summary>Deserializes an xml string to a AppWindowConfig</summary>
    /// <param name="xml">the xml to deserialize</param>
    public AppWindowConfig Deserialize(string xml)
    {
      TextReader reader = new StringReader(xml);
      return Deserialize(reader);
    }

    /// <summary>Deserializes an xml doc to a AppWindowConfig</summary>
    /// <param name="doc">the xmldocument to deserialize</param>
    public AppWindowConfig Deserialize(XmlDocument doc)
    {
      TextReader reader = new StringReader(doc.OuterXml);
      return Deserialize(reader);
    }

    /// <summary>Deserializes a xml TextReader to a AppWindowConfig</summary>
    /// <param name="reader">TextReader of xml to deserialize</param>
    /// <returns>AppWindowConfig</returns>
    public AppWindowConfig Deserialize(TextReader reader)
    {
      AppWindowConfig appwindowconfig = (AppWindowConfig)s.Deserialize(reader);
      reader.Close();
      return appwindowconfig;
    }

    /// <summary>Serializes an AppWindowConfig to an xml doc</summary>
    /// <param name="appwindowconfig">AppWindowConfig to serialize</param>
    public XmlDocument Serialize(AppWindowConfig appwindowconfig)
    {
      string xml = StringSerialize(appwindowconfig);
      XmlDocument xdoc = new XmlDocument();
      xdoc.PreserveWhitespace = true;
      xdoc.LoadXml(xml);
      xdoc = Clean(xdoc);
      return xdoc;
    }

    private string StringSerialize(AppWindowConfig appwindowconfig)
    {
      TextWriter writer = WriterSerialize(appwindowconfig);
      string xml = writer.ToString();
      writer.Close();
      return xml;
    }

    private TextWriter WriterSerialize(AppWindowConfig appwindowconfig)
    {
      TextWriter writer = new StringWriter();
      s.Serialize(writer, appwindowconfig);
      writer.Flush();
      return writer;
    }

    private XmlDocument Clean(XmlDocument doc)
    {
      doc.RemoveChild(doc.FirstChild); // remove xml header
      XmlNode node = doc.FirstChild;
      foreach(XmlNode cnode in doc.ChildNodes)
      {
        if(cnode.NodeType == XmlNodeType.Element)
        {
          node = cnode;
          break;
        }
      }
      if(node.Attributes != null)
      {
        XmlAttribute attr = null;
        attr = node.Attributes["xmlns:xsd"];
        if(attr != null)
          node.Attributes.Remove(attr);
        attr = node.Attributes["xmlns:xsi"];
        if(attr != null)
          node.Attributes.Remove(attr);
      }
      return doc;
    }

    /// <summary>Read the window config from a file.</summary>
    /// <param name="file">where to read it from</param>
    public static AppWindowConfig ReadFile(string file)
    {
      AppWindowConfigSerializer serializer = new AppWindowConfigSerializer();
      try
      {
        string xml = string.Empty;
        using(StreamReader sr = new StreamReader(file))
        {
          xml = sr.ReadToEnd();
          sr.Close();
        }
        return serializer.Deserialize(xml);
      }
      catch{}
      return new AppWindowConfig();
    }

    /// <summary>Write the window config to a file.</summary>
    /// <param name="file">where to write it to</param>
    public static bool WriteFile(string file, AppWindowConfig config)
    {
      bool success = false;
      AppWindowConfigSerializer serializer = new AppWindowConfigSerializer();
      try
      {
        XmlDocument xmldoc = serializer.Serialize(config);
        string s = xmldoc.OuterXml;

        using(StreamWriter sw = new StreamWriter(file, false))
        {
          sw.Write(s);
          sw.Flush();
          sw.Close();
        }
        success = true;
      }
      catch{}
      return success;
    }

  }
}
