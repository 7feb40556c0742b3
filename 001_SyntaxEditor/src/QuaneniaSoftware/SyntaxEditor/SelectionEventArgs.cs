using QuaneniaSoftware.Drawing;
using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the arguments for various events handled by the <see cref="Selection"/> class.
	/// </summary>
	public class SelectionEventArgs : System.EventArgs {
		private int characterColumn;
		private Range dirtyRange;
		private Position lastPosition;
		private Position position;
		private Selection selection;

		/// <summary>
		/// Initializes a new instance of the <see cref="SelectionEventArgs"/> class.
		/// </summary>
		internal SelectionEventArgs(Selection selection, Range dirtyRange) {
			this.selection = selection;
			this.dirtyRange = dirtyRange;
		}
		/// <summary>
		/// Gets an <see cref="Range"/> that represents the range of text that the selection has changed within.
		/// </summary>
		internal Range DirtyRange {
			get {
				return this.dirtyRange;
			}
		}
		/// <summary>
		/// Sets the event data.
		/// </summary>
		/// <param name="lastPosition">The end <see cref="Position" /> of the Selection prior to the change.</param>
		/// <param name="position">The end <see cref="Position" /> of the Selection after the change.</param>
		/// <param name="characterColumn">The character column of the current <see cref="Selection" />.</param>
		internal void SetCaretPositions(Position lastPosition, Position position, int characterColumn) {
			this.lastPosition = lastPosition;
			this.position = position;
			this.characterColumn = characterColumn;
		}
		/// <summary>
		/// Gets the zero-based character column of the <see cref="Selection" /> end position.
		/// </summary>
		public int CharacterColumn {
			get {
				return characterColumn;
			}
		}
		/// <summary>
		/// Gets the one-based character column of the <see cref="Selection" /> end position.
		/// </summary>
		public int DisplayCharacterColumn {
			get {
				return characterColumn + 1;
			}
		}
		/// <summary>
		/// Gets the one-based line and character information of the <see cref="Selection" /> end position.
		/// </summary>
		public Position DisplayPosition {
			get {
				return new Position(position.Line + 1, position.Character + 1);
			}
		}
		/// <summary>
		/// Gets the end <see cref="Position" /> of the previous <see cref="Selection" />.
		/// </summary>
		public Position LastPosition {
			get {
				return lastPosition;
			}
		}
		/// <summary>
		/// Gets the end <see cref="Position" /> of the current <see cref="Selection" />.
		/// </summary>
		public Position Position {
			get {
				return position;
			}
		}
		/// <summary>
		/// Gets the <see cref="Selection"/> that this event is for.
		/// </summary>
		public Selection Selection {
			get {
				return selection;
			}
		}
	}

	/// <summary>
	/// Represents the method that will handle the <see cref="Selection.SelectionChanged"/> events.
	/// </summary>
	/// <param name="sender">The sender of the event.</param>
	/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
	public delegate void SelectionEventHandler(object sender, SelectionEventArgs e);

}
