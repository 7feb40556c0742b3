namespace QuaneniaSoftware.SyntaxEditor;

using System.Drawing;

/// <summary>
/// Represents the event arguments for the <see cref="EditorView.IndicatorMarginClick"/> event.
/// </summary>
public class IndicatorMarginClickEventArgs : EditorViewEventArgs {
  // Fields
  private int lineIndex;
  private Point mouseLocation;

  /// <summary>
  /// Initializes a new instance of the IndicatorMarginClickEventArgs class.
  /// </summary>
  /// <param name="view">The <see cref="EditorView"/> that owns the margin being clicked.</param>
  /// <param name="lineIndex">The zero-based line index at which the margin was clicked.</param>
  /// <param name="mouseLocation">A <see cref="Point"/> that represents the location of the mouse in client coordinates.</param>
  public IndicatorMarginClickEventArgs(EditorView view, int lineIndex, Point mouseLocation)
    : base(view) {
    this.lineIndex = lineIndex;
    this.mouseLocation = mouseLocation;
  }

  /// <summary>
  /// Gets the zero-based line index at which the margin was clicked.
  /// </summary>
  /// <value>An integer line index.</value>
  public int LineIndex {
    get { return lineIndex; }
  }

  /// <summary>
  /// Gets a <see cref="Point"/> object which represents the location of the mouse in client coordinates.
  /// </summary>
  /// <value>The location of the mouse in client coordinates.</value>
  public Point MouseLocation {
    get { return mouseLocation; }
  }

  /// <summary>
  /// Returns a string representation of the object.
  /// </summary>
  /// <returns>A string representation of the object.</returns>
  public override string ToString() {
    return base.ToString() + string.Format(" [LineIndex={0}]", lineIndex);
  }
}
