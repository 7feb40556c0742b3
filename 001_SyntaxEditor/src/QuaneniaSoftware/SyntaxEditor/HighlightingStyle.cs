namespace QuaneniaSoftware.SyntaxEditor;

using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Drawing;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Properties;
using WinUICore.Input;

/// <summary>
/// Specifies the styles with which to highlight a text category.
/// </summary>
public class HighlightingStyle : LogicalTreeNodeBase, IKeyedLogicalTreeNode {
  // Fields
  private bool bold;
  private int index;
  private string key;
  private string name;
  private bool italic;
  private object tag;
  private bool underline;
  private Color backColor = Color.Empty;
  private Color foreColor = SystemColors.WindowText;
  private ModifierKeys cursorModifierKeys = ModifierKeys.Macro;
  private Cursor cursor = null;
  private string cursorName = null;

  /// <summary>
  /// Initializes a new instance of the HighlightingStyle class.
  /// </summary>
  /// <param name="key">The key for this <see cref="HighlightingStyle"/>.</param>
  /// <param name="name">The UI name for this <see cref="HighlightingStyle"/>.</param>
  /// <param name="foreColor">The fore color used to highlight the text.</param>
  /// <param name="backColor">The background color used to highlight the text.</param>
  /// <param name="bold">A value indicating whether the text should be displayed in a bold font style.</param>
  /// <param name="italic">A value indicating whether the text should be displayed in a italic font style.</param>
  /// <param name="underline">A value indicating whether the text should be displayed with an underline.</param>
  public HighlightingStyle(string key, string name, Color foreColor, Color backColor, bool bold, bool italic, bool underline) {
    this.key = key;
    this.name = name;
    this.foreColor = foreColor;
    this.backColor = backColor;
    this.bold = bold;
    this.italic = italic;
    this.underline = underline;

    FormatName();
  }

  /// <summary>
  /// Initializes a new instance of the HighlightingStyle class based on a set of strings.
  /// </summary>
  internal HighlightingStyle(string key, string name, string foreColor, string backColor, string bold, string italic, string underline) {
    this.key = key;
    this.name = name;
    this.foreColor = (foreColor.ToLower() == "empty") ? Color.Empty : UIColor.FromWebColor(foreColor).ToColor();
    this.backColor = (backColor.ToLower() == "empty") ? Color.Empty : UIColor.FromWebColor(backColor).ToColor();
    this.bold = bold.ToLower() == "true";
    this.italic = italic.ToLower() == "true";
    this.underline = underline.ToLower() == "true";

    FormatName();
  }

  /// <summary>
  /// Formats the name string for the object.
  /// </summary>
  private void FormatName() {
    // Build the UI name from the key when no name is given
    if (name == null) {
      name = string.Empty;
      bool lastWasUpper = false;
      for (int i = 0; i < key.Length; i++) {
        if (
          (char.IsUpper(key[i])) &&
          (i > 0) &&
          (
            (!lastWasUpper) ||
            ((i < key.Length - 1) && (char.IsLower(key[i + 1])))
          ) && (
            !name.EndsWith(" ")
          )
        )
          name += " ";

        name += key[i];
        lastWasUpper = (char.IsUpper(key[i]));
      }

      if (name.EndsWith(" Style"))
        name = name.Substring(0, name.Length - 6);
    }
  }

  /// <summary>
  /// Exports the <see cref="HighlightingStyle"/> to a formatting string.
  /// </summary>
  /// <param name="prevEffectiveBackColor">The background color to use when this style has none.</param>
  /// <returns>A string that represents the formatting of the object.</returns>
  internal string ToStyleString(Color prevEffectiveBackColor) {
    string result = string.Empty;

    if (backColor != Color.Empty) {
      result += "/" + string.Format("{0:X2}{1:X2}{2:X2}", backColor.R, backColor.G, backColor.B) + "+";
    }
    else if (prevEffectiveBackColor != Color.Empty) {
      result += "/" + string.Format("{0:X2}{1:X2}{2:X2}", prevEffectiveBackColor.R, prevEffectiveBackColor.G, prevEffectiveBackColor.B) + "+";
    }
    if (foreColor != Color.Empty) {
      result += "|" + string.Format("{0:X2}{1:X2}{2:X2}", foreColor.R, foreColor.G, foreColor.B) + "|";
    }
    if (bold) {
      result += "*";
    }
    if (italic) {
      result += "~i";
    }
    if (underline) {
      result += "_";
    }

    return result;
  }

  /// <summary>
  /// Returns a value indicating whether the specified style has the same font formatting as this one.
  /// </summary>
  /// <param name="style">A <see cref="HighlightingStyle"/> to compare to this instance.</param>
  /// <returns>A value indicating whether the underlying values are equal.</returns>
  internal bool HasSameFormatting(HighlightingStyle style) {
    return ((bold == style.bold) && (italic == style.italic) && (underline == style.underline));
  }

  /// <summary>
  /// Gets or sets the index this <see cref="HighlightingStyle"/> is located at.
  /// </summary>
  /// <value>An integer index.</value>
  internal int Index {
    get { return index; }
    set { index = value; }
  }

  /// <summary>
  /// Gets or sets the highlighting background color.
  /// </summary>
  /// <value>A <see cref="Color"/>.</value>
  public Color BackColor {
    get { return backColor; }
    set {
      if (backColor != value) {
        backColor = value;
      }
    }
  }

  /// <summary>
  /// Gets or sets a value indicating whether the bold font style is applied to the text.
  /// </summary>
  /// <value><c>true</c> if the bold font style is applied to the text; otherwise, <c>false</c>.</value>
  public bool Bold {
    get { return bold; }
    set {
      if (bold != value) {
        bold = value;
      }
    }
  }

  /// <summary>
  /// Returns a copy of the object.
  /// </summary>
  /// <returns>An object that is a copy of this instance.</returns>
  public virtual HighlightingStyle Clone() {
    HighlightingStyle result = new HighlightingStyle(this.key, this.name, this.foreColor, this.backColor, this.bold, this.italic, this.underline);
    result.cursor = this.cursor;
    result.cursorModifierKeys = this.cursorModifierKeys;
    result.cursorName = this.cursorName;
    result.tag = this.tag;

    return result;
  }

  /// <summary>
  /// Gets or sets the mouse cursor to use when the user moves the mouse over this <see cref="HighlightingStyle"/> while the configured modifier keys are down.
	/// </summary>
	/// <value>A <see cref="Cursor"/> instance.</value>
	public Cursor Cursor {
    get { return this.cursor; }
    set {
      this.cursor = value;
      this.cursorName = null;
    }
  }

  /// <summary>
  /// Gets or sets the modifier key combination that need to be down when the user moves the mouse over this <see cref="HighlightingStyle"/>.
  /// </summary>
  /// <value>A <see cref="ModifierKeys"/> enumeration member.</value>
  public ModifierKeys CursorModifierKeys {
    get { return cursorModifierKeys; }
    set { cursorModifierKeys = value; }
  }

  /// <summary>
  /// Gets or sets the name of the mouse cursor to use when the user moves the mouse over this <see cref="HighlightingStyle"/> while the configured modifier keys are down.
  /// </summary>
  /// <value>A string name which refers to a valid <see cref="Cursor"/> instance.</value>
  public string CursorName {
    get { return cursorName; }
    set {
      Cursor cursor = null;
      if (value != null) {
        PropertyInfo pi = typeof(Cursors).GetProperty(value);
        cursor = (pi != null) ? pi.GetValue(typeof(Cursors), null) as Cursor : null;

        if (cursor == null)
          throw new ApplicationException(String.Format(LanguageResources.CursorNameInvalid_Error, value));
      }

      this.cursor = cursor;
      cursorName = value;
    }
  }

  /// <summary>
  /// Releases all resources used by this object.
  /// </summary>
  /// <param name="disposing"><c>true</c> if the method has been called directly or indirectly by a user's code; <c>false</c> if called by the runtime from inside the finalizer and you should not reference other objects.</param>
  protected override void Dispose(bool disposing) {
    if (disposing) {
      // Release the cursor reference
      if (this.cursor != null) {
        this.cursor = null;
      }
    }

    base.Dispose(disposing);
  }

  /// <summary>
  /// Returns a value indicating whether the specified object is equal to this one.
  /// </summary>
  /// <param name="obj">An object to compare with this instance.</param>
  /// <returns><c>true</c> if <i>obj</i> is equal to this instance; otherwise, <c>false</c>.</returns>
  public override bool Equals(object obj) {
    if ((obj != null) && (obj is HighlightingStyle)) {
      HighlightingStyle style = (HighlightingStyle)obj;

      return (
        (style.Key == this.Key) &&
        (style.name == this.name) &&
        (style.foreColor == this.foreColor) &&
        (style.backColor == this.backColor) &&
        (style.bold == this.bold) &&
        (style.italic == this.italic) &&
        (style.underline == this.underline) &&
        (style.cursorModifierKeys == this.cursorModifierKeys) &&
        (style.cursor == this.cursor) &&
        (style.cursorName == this.cursorName)
      );
    } else
      return false;
  }

  /// <summary>
  /// Gets or sets the highlighting color.
  /// </summary>
  /// <value>A <see cref="Color"/>.</value>
  public Color ForeColor {
    get { return foreColor; }
    set {
      if (foreColor != value) {
        foreColor = value;
      }
    }
  }

  /// <summary>
  /// Returns a hash code for this object.
  /// </summary>
  /// <returns>A hash code for the object.</returns>
  public override int GetHashCode() {
    return (key == null ? base.GetHashCode() : key.GetHashCode());
  }

  /// <summary>
  /// Gets or sets a value indicating whether the italic font style is applied to the text.
  /// </summary>
  /// <value><c>true</c> if the italic font style is applied to the text; otherwise, <c>false</c>.</value>
  public bool Italic {
    get { return italic; }
    set {
      if (italic != value) {
        italic = value;
      }
    }
  }

  /// <summary>
  /// Gets the unique string key for the <see cref="HighlightingStyle"/>.
  /// </summary>
  /// <value>A unique string key.</value>
  public string Key {
    get { return key; }
  }

  /// <summary>
  /// Gets or sets the UI name for this <see cref="HighlightingStyle"/>.
  /// </summary>
  /// <value>A UI name string.</value>
  public string Name {
    get { return name; }
    set {
      if (name != value) {
        name = value;
      }
    }
  }

  /// <summary>
  /// Gets or sets the object data associated with the highlighting style.
  /// </summary>
  /// <value>An object.</value>
  public object Tag {
    get { return tag; }
    set { tag = value; }
  }

  /// <summary>
  /// Gets or sets a value inidicating whether the text should be underlined.
  /// </summary>
  /// <value><c>true</c> if the text should be underlined; otherwise, <c>false</c>.</value>
  public bool Underline {
    get { return underline; }
    set {
      if (underline != value) {
        underline = value;
      }
    }
  }
}
