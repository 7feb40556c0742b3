namespace QuaneniaSoftware.SyntaxEditor;

using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.SyntaxEditor.Commands;

/// <summary>
/// Represents the event arguments for a character being typed into a SyntaxEditor object.
/// </summary>
public class KeyTypingEventArgs : CancelEventArgs {
  // Instance Fields
  private EditCommand command;
  private char keyChar = '\x0000';
  private Keys keyData = Keys.None;
  private bool overwrite;

  /// <summary>
  /// Initializes a new instance of the KeyTypingEventArgs class.
  /// </summary>
  /// <param name="keyData">A <see cref="Keys"/> enumeration member which represents the key combination data that was typed.</param>
  /// <param name="keyChar">The character that was typed.</param>
  /// <param name="overwrite"><c>true</c> if the typed character should overwrite an existing character, if possible; <c>false</c> otherwise.</param>
  public KeyTypingEventArgs(Keys keyData, char keyChar, bool overwrite) {
    this.keyData = keyData;
    this.keyChar = keyChar;
    this.overwrite = overwrite;
  }

  /// <summary>
  /// Gets an assigns a <see cref="EditCommand"/> that represents the command to be performed based on the key or key combination typed.
  /// </summary>
  /// <value>A <see cref="EditCommand"/> derived class instance.</value>
  public EditCommand Command {
    get { return command; }
    set { command = value; }
  }

  /// <summary>
  /// Gets the character for the key that was typed.
  /// </summary>
  /// <value>The character for the key that was typed.</value>
  public char KeyChar {
    get { return keyChar; }
  }

  /// <summary>
  /// Gets the keyboard code for a <see cref="KeyTyping"/> event.
  /// </summary>
  /// <value>A <see cref="Keys"/> enumeration member which represents the key combination data that was typed.</value>
  public Keys KeyData {
    get { return keyData; }
  }

  /// <summary>
  /// Gets a value indicating whether the typed character should overwrite an existing character, if possible.
  /// </summary>
  /// <value><c>true</c> if the typed character should overwrite an existing character, if possible; otherwise, <c>false</c>.</value>
  public bool Overwrite {
    get { return overwrite; }
  }

  /// <summary>
  /// Returns a string representation of the object.
  /// </summary>
  /// <returns>A string representation of the object.</returns>
  public override string ToString() {
    return base.ToString() + string.Format(" [KeyData={0}, KeyChar={1}, Overwrite={2}]", keyData, (keyChar == '\x0000' ? "None" : keyChar.ToString()), overwrite);
  }
}
