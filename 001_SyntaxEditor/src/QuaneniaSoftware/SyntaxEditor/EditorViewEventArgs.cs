namespace QuaneniaSoftware.SyntaxEditor;

using System;

/// <summary>
/// Represents the event arguments for a single <see cref="EditorView"/> object.
/// </summary>
public class EditorViewEventArgs : EventArgs {
  // Fields
  private EditorView view;

  /// <summary>
  /// Initializes a new instance of the EditorViewEventArgs class.
  /// </summary>
  /// <param name="view">The <see cref="EditorView"/> involved in the event.</param>
  public EditorViewEventArgs(EditorView view) {
    this.view = view;
  }

  /// <summary>
  /// Gets a reference to the <see cref="EditorView"/> involved in the event.
  /// </summary>
  /// <value>The <see cref="EditorView"/> involved in the event.</value>
  public EditorView View {
    get { return view; }
  }
}
