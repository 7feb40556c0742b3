namespace QuaneniaSoftware.SyntaxEditor;

using QuaneniaSoftware.Properties;
using QuaneniaSoftware.WinUICore;

/// <summary>
/// Represents a collection of <see cref="EditorView"/> objects.
/// </summary>
public class EditorViewCollection : UIElementCollection {
  /// <summary>
  /// Initializes a new instance of the EditorViewCollection class.
  /// </summary>
  /// <param name="owner">The <see cref="IUIElement"/> that owns this collection.</param>
  internal EditorViewCollection(IUIElement owner)
    : base(owner) {
  }

  /// <summary>
  /// Adds an <see cref="EditorView"/> to the end of the collection.
  /// </summary>
  /// <param name="view">An <see cref="EditorView"/> to add.</param>
  /// <returns>The index at which the value has been added.</returns>
  internal int AddView(EditorView view) {
    return base.AddCore(view);
  }

  /// <summary>
  /// Removes an <see cref="EditorView"/> from the collection.
  /// </summary>
  /// <param name="view">An <see cref="EditorView"/> to remove.</param>
  internal void RemoveView(EditorView view) {
    base.RemoveCore(view);
  }

  /// <summary>
  /// Gets a view at a specific index.
  /// </summary>
  /// <value>An <see cref="EditorView"/>.</value>
  public new EditorView this[int index] {
    get {
      return (EditorView)InnerList[index];
    }
  }
}
