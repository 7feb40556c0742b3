/*
 * Keeps text snapshots for undo and redo. Do records a state, Undo steps back to the previous one
 * and Redo replays the last one undone. A returned position of -1 means there was nothing to
 * return.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Forms
{
	public struct TextState 
	{
		private string text;
		private int position;
		private int length;

		public TextState(string text, int position, int selectionlength)
		{
			this.text = text;
			this.position = position;
			this.length = selectionlength;
		}

		public string Text
		{
			get {
				return text;
			}
			set {
				text = value;
			}
		}

		public int Position
		{
			get {
				return position;
			}
			set {
				position = value;
			}
		}

		public int SelectionLength
		{
			get {
				return length;
			}
			set {
				length = value;
			}
		}
	}

	public class UndoStack
	{
		private Stack undo;
		private Stack redo;
		
		public UndoStack()
		{
			undo = new Stack();
			redo = new Stack();
		}

		public void Do(TextState ts)
		{
			// An empty text is never stored; it only clears the redo stack.
			if (ts.Text.Equals(String.Empty)) {
				redo.Clear();
				return;
			}
			if (undo.Count > 0) {
				if (((TextState)undo.Peek()).Text.Equals(ts.Text))
					return;
			} else {
				// The first real snapshot sits on an empty sentinel, which Undo never pops because
				// it needs more than one entry. A text equal to the one on top is not pushed
				// twice.
				undo.Push(new TextState(String.Empty,0,0));
			}
			undo.Push(ts);
			redo.Clear();
		}

		public TextState Undo()
		{
			if (undo.Count > 1) {
				redo.Push(undo.Pop());
				return (TextState)undo.Peek();
			} else {
				return new TextState(String.Empty,-1,0);
			}
		}

		public TextState Redo()
		{
			if (redo.Count > 0) {
				TextState ts = (TextState)redo.Pop();
				undo.Push(ts);
				return ts;
			} else {
				return new TextState(String.Empty,-1,0);
			}
		}
	}
}
