/*
 * Keeps undo and redo histories. The first Do pushes a placeholder, so Undo always leaves one
 * entry and returns the new top. After Do(A) and Do(B), Undo returns A, a second Undo returns the
 * placeholder, and a third returns null.
 */
using System;
using System.Collections;

namespace DralaLin.Text.Forms
{
	public class UndoStack
	{
		private Stack undo;
		private Stack redo;
		
		public UndoStack()
		{
			undo = new Stack();
			redo = new Stack();
		}
		
		/// <summary>
		/// A null argument only clears the redo history. An action equal to the top of the undo
		/// stack is ignored.
		/// </summary>
		public void Do(object ts)
		{
			if (ts == null)
			{
				redo.Clear();
				return;
			}			

			if (undo.Count > 0)
			{
				object prevAction = undo.Peek();
				if (prevAction.Equals(ts))
					return;
			}
			else
				undo.Push(new object());			

			undo.Push(ts);	
			redo.Clear();			
		}
		
		public object Undo()
		{
			if (undo.Count > 1)
			{
				object a = undo.Pop(); //undo the frame					
				redo.Push(a);
				return undo.Peek();
			}
			return null;
		}
		
		public object Redo()
		{
			if (redo.Count > 0)
			{
				object a = redo.Pop();
				undo.Push(a);
				return a;				
			}
			return null;
		}
	}
}
