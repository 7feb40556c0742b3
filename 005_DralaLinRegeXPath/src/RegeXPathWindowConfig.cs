/*
 * Defines the object graph that XmlSerializer maps to and from the window-settings XML. The root
 * element RegeXPathWindowConfig holds one AppWindow element, which has a state attribute and
 * Location, Size and TreeDisplay child elements, plus an Options array of named boolean flags.
 * Field initializers and the root constructor supply defaults, so a new AppWindowConfig is already
 * a complete configuration.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;
using System.Windows.Forms;

namespace DralaLin.RegeXPath
{
  [XmlRoot(ElementName="RegeXPathWindowConfig")]
  public class AppWindowConfig
  {

    private AppWindow element_appwindow;
    private Option[] element_options;
    
    public AppWindowConfig()
    {
      element_appwindow = new AppWindow();
      element_appwindow.Location = new WindowLocation();
      element_appwindow.Size = new WindowSize();
      element_appwindow.TreeDisplay = new TreeDisplay();
      // These five defaults exist only until deserialization, when the Options setter replaces the
      // array with the entries read from the file.
      element_options = new Option[5]
      {
        new Option("TreeDisplay", false),
        new Option("CaptureExpression", true),
        new Option("CaptureInput", true),
        new Option("CaptureOutput", false),
        new Option("WordWrap", false)
      };
    }
    
    [XmlElement("AppWindow")]
    public AppWindow AppWindow
    {
      get{return element_appwindow;}
      set{element_appwindow = value;}
    }
    
    /// <summary>
    /// Linear scan comparing names with string.Equals, so matching is exact and case-sensitive:
    /// this["WordWrap"] finds the default entry, while this["wordwrap"] returns null.
    /// </summary>
    public Option this[string name]
    {
      get
      {
        foreach(Option option in element_options)
          if(option.Name.Equals(name))
            return option;
        return null;
      }
    }
    
    [XmlArray(ElementName="Options")]
    [XmlArrayItem("Option", Type=typeof(Option))]
    public Option[] Options
    {
      get{return element_options;}
      set{element_options = value;}
    }
    
  }
  
  public class AppWindow
  {
    
    /// <summary>
    /// Left at the enum's zero value, FormWindowState.Normal, unless the state attribute supplies
    /// another value.
    /// </summary>
    private FormWindowState attribute_state;
    private WindowLocation element_location;
    private WindowSize element_size;
    private TreeDisplay element_treedisplay;
    
    [XmlAttribute("state")]
    public FormWindowState State
    {
      get{return attribute_state;}
      set{attribute_state = value;}
    }
    
    [XmlElement(ElementName="Location")]
    public WindowLocation Location
    {
      get{return element_location;}
      set{element_location = value;}
    }
    
    [XmlElement(ElementName="Size")]
    public WindowSize Size
    {
      get{return element_size;}
      set{element_size = value;}
    }
    
    [XmlElement(ElementName="TreeDisplay")]
    public TreeDisplay TreeDisplay
    {
      get{return element_treedisplay;}
      set{element_treedisplay = value;}
    }
    
  }
  
  public class WindowLocation
  {
    
    /// <summary>
    /// If the x or y attribute is missing from the XML, the initializer value 100 remains.
    /// </summary>
    private int attribute_x = 100;
    [XmlAttribute("x")]
    public int X
    {
      get{return attribute_x;}
      set{attribute_x = value;}
    }
    
    private int attribute_y = 100;
    [XmlAttribute("y")]
    public int Y
    {
      get{return attribute_y;}
      set{attribute_y = value;}
    }
    
  }
  
  public class WindowSize
  {
    
    /// <summary>
    /// A missing height or width attribute leaves 400 or 450 in place.
    /// </summary>
    private int attribute_height = 400;
    [XmlAttribute("height")]
    public int Height
    {
      get{return attribute_height;}
      set{attribute_height = value;}
    }
    
    private int attribute_width = 450;
    [XmlAttribute("width")]
    public int Width
    {
      get{return attribute_width;}
      set{attribute_width = value;}
    }
    
  }
  
  public class TreeDisplay
  {
    
    /// <summary>
    /// A missing width attribute keeps the default of 150.
    /// </summary>
    private int attribute_width = 150;
    [XmlAttribute("width")]
    public int Width
    {
      get{return attribute_width;}
      set{attribute_width = value;}
    }
    
  }
  
  public class Option
  {
    
    private string attribute_name;
    private bool attribute_checked;
    
    /// <summary>
    /// XmlSerializer calls this constructor. Name stays null and Checked false until the name and
    /// checked attributes are read.
    /// </summary>
    public Option()
    {
    }
    public Option(string name, bool ischecked)
    {
      attribute_name = name;
      attribute_checked = ischecked;
    }
    
    [XmlAttribute("name")]
    public string Name
    {
      get{return attribute_name;}
      set{attribute_name = value;}
    }
    
    [XmlAttribute("checked")]
    public bool Checked
    {
      get{return attribute_checked;}
      set{attribute_checked = value;}
    }
    
  }
  
}
