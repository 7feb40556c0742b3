namespace QuaneniaSoftware.SyntaxEditor;

using System;
using System.Drawing;
using System.Xml;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Properties;

/// <summary>
/// Represents a collection of <see cref="HighlightingStyle"/> objects which can be referred to by a string key.
/// </summary>
public class HighlightingStyleCollection : KeyedLogicalTreeNodeCollection {
  /// <summary>
  /// Initializes a new instance of the HighlightingStyleCollection class using the default settings.
  /// </summary>
  public HighlightingStyleCollection()
    : this(null) {
  }

  /// <summary>
  /// Initializes a new instance of the HighlightingStyleCollection class using the default settings.
  /// </summary>
  /// <param name="owner">The <see cref="ILogicalTreeNode"/> that owns this collection.</param>
  public HighlightingStyleCollection(ILogicalTreeNode owner)
    : base(owner) {

    // Add "Default" style
    Add(
      new HighlightingStyle("Default", "Default", Color.Black, Color.Empty, false, false, false)
    );
  }

  /// <summary>
  /// Adds a style to the collection.
  /// </summary>
  /// <param name="style">A <see cref="HighlightingStyle"/> to add.</param>
  /// <returns>The index at which the value has been added.</returns>
  public int Add(HighlightingStyle style) {
    // Check for a duplicate
    int i = IndexOf(style.Key);
    if (i != -1) {
      this[i].BackColor = style.BackColor;
      this[i].Bold = style.Bold;
      this[i].ForeColor = style.ForeColor;
      this[i].Italic = style.Italic;
      this[i].Name = style.Name;
      this[i].Tag = style.Tag;
      this[i].Underline = style.Underline;
      this[i].Cursor = style.Cursor;
      if (style.CursorName != null) this[i].CursorName = style.CursorName;
      this[i].CursorModifierKeys = style.CursorModifierKeys;

      return i;
    }

    // Insert new
    i = this.Count;

    base.InsertCore(i, style);
    return i;
  }

  /// <summary>
  /// Raises the ObjectAdded event.
  /// </summary>
  /// <param name="index">The zero-based index of the object that was added.</param>
  /// <param name="value">The object that was added.</param>
  protected override void OnObjectAdded(int index, ILogicalTreeNode value) {
    base.OnObjectAdded(index, value);

    // Update the index value
    ((HighlightingStyle)value).Index = IndexOf(value);
  }

  /// <summary>
  /// Exports an XML element tree which represents the style settings for the collection.
  /// </summary>
  /// <returns>An <see cref="XmlNode"/> that holds the style settings.</returns>
  public XmlNode ExportStyleSettings() {
    XmlDocument doc = new XmlDocument();
    XmlElement rootNode = doc.CreateElement("HighlightingStyles");

    foreach (HighlightingStyle style in this) {
      XmlElement node = doc.CreateElement("HighlightingStyle");
      node.SetAttribute("Key", style.Key);
      node.SetAttribute("Name", style.Name);
      node.SetAttribute("ForeColor", string.Format("0x{0:X2}{1:X2}{2:X2}", style.ForeColor.R, style.ForeColor.G, style.ForeColor.B));

      if (style.BackColor != Color.Empty) {
        node.SetAttribute("BackColor", string.Format("0x{0:X2}{1:X2}{2:X2}", style.BackColor.R, style.BackColor.G, style.BackColor.B));
      } else
        node.SetAttribute("BackColor", "Empty");

      node.SetAttribute("Bold", style.Bold.ToString());
      node.SetAttribute("Italic", style.Italic.ToString());
      node.SetAttribute("Underline", style.Underline.ToString());

      rootNode.AppendChild(node);
    }

    return rootNode;
  }

  /// <summary>
  /// Imports an XML element tree which represents the style settings for the collection.
  /// </summary>
  /// <param name="node">An <see cref="XmlNode"/> of from an XML element tree.</param>
  public void ImportStyleSettings(XmlNode node) {
    if (this.OwnerCore is SyntaxLanguage)
      ((SyntaxLanguage)this.OwnerCore).IsUpdating = true;

    // Enumerate style nodes
    foreach (XmlNode styleNode in node.ChildNodes) {
      if (styleNode is XmlElement) {
        XmlElement styleElement = (XmlElement)styleNode;

        // Check for valid key
        if (!styleElement.HasAttribute("Key"))
          throw new ApplicationException(LanguageResources.AddStylesInvalidKey_Error);

        // Get the key
        string key = styleElement.GetAttribute("Key");

        if (!this.Contains(key))
          continue;

        // Get the style settings
        string name = styleElement.GetAttribute("Name");
        string foreColor = styleElement.GetAttribute("ForeColor");
        if (foreColor == null) foreColor = "Empty";
        string backColor = styleElement.GetAttribute("BackColor");
        if (backColor == null) backColor = "Empty";
        string underline = styleElement.GetAttribute("Underline");
        if (underline == null) underline = "False";
        string bold = styleElement.GetAttribute("Bold");
        if (bold == null) bold = "False";
        string italic = styleElement.GetAttribute("Italic");
        if (italic == null) italic = "False";

        Add(new HighlightingStyle(key, name, foreColor, backColor, bold, italic, underline));
      }
    }

    if (this.OwnerCore is SyntaxLanguage)
      ((SyntaxLanguage)this.OwnerCore).IsUpdating = false;
  }

  /// <summary>
  /// Gets the highlighting style at the specified index.
  /// </summary>
  /// <value>A <see cref="HighlightingStyle"/>.</value>
  public new HighlightingStyle this[int index] {
    get { return (HighlightingStyle)InnerList[index]; }
  }

  /// <summary>
  /// Gets the style that matches the specified key.
  /// </summary>
  /// <value>A <see cref="HighlightingStyle"/> that matches the specified key.</value>
  public new HighlightingStyle this[string key] {
    get {
      int index = this.IndexOf(key);
      if (index != -1)
        return this[index];

      return null;
    }
  }
}
