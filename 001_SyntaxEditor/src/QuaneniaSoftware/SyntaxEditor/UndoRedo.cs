using System;
using System.Collections;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a modification that can be undone and redone.
	/// </summary>
	public interface IUndoableModification
	{
	}

	/// <summary>
	/// Represents a group of modifications that are undone and redone as one.
	/// </summary>
	public class UndoableModificationGroup : IUndoableModification
	{
		private ArrayList modifications = new ArrayList();
		private DocumentModificationType type;

		/// <summary>
		/// Creates a new <see cref="UndoableModificationGroup"/> instance.
		/// </summary>
		/// <param name="type">The type of modification the group represents.</param>
		internal UndoableModificationGroup(DocumentModificationType type)
		{
			this.type = type;
		}

		/// <summary>
		/// Returns the modifications of the group, in the order they were made.
		/// </summary>
		/// <returns>The modifications of the group, in the order they were made.</returns>
		internal ArrayList GetModifications()
		{
			return this.modifications;
		}
	}

	/// <summary>
	/// Manages the undo and redo stacks of a <see cref="Document"/>, its modification groups and its save point.
	/// </summary>
	public class UndoRedo : DisposableObject
	{
		private Document document;
		private ArrayList undoStack = new ArrayList();
		private ArrayList redoStack = new ArrayList();
		private UndoableModificationGroup currentGroup;
		private int groupDepth;
		private IUndoableModification savePoint;

		/// <summary>
		/// Creates a new <see cref="UndoRedo"/> instance.
		/// </summary>
		/// <param name="document">The <see cref="Document"/> whose modifications are managed.</param>
		internal UndoRedo(Document document)
		{
			this.document = document;
		}

		/// <summary>
		/// Gets whether a modification can be undone.
		/// </summary>
		/// <value><b>true</b> if a modification can be undone; otherwise, <b>false</b>.</value>
		public bool CanUndo
		{
			get { return undoStack.Count > 0; }
		}

		/// <summary>
		/// Gets whether a modification can be redone.
		/// </summary>
		/// <value><b>true</b> if a modification can be redone; otherwise, <b>false</b>.</value>
		public bool CanRedo
		{
			get { return redoStack.Count > 0; }
		}

		/// <summary>
		/// Starts a group: the modifications made until the matching <see cref="EndGroup"/> are undone and redone as one.
		/// </summary>
		/// <param name="type">The type of modification the group represents.</param>
		public void StartGroup(DocumentModificationType type)
		{
			if (groupDepth++ == 0)
				currentGroup = new UndoableModificationGroup(type);
		}

		/// <summary>
		/// Ends the group started by the last <see cref="StartGroup"/>.
		/// </summary>
		public void EndGroup()
		{
			if ((groupDepth == 0) || (--groupDepth > 0))
				return;

			UndoableModificationGroup group = currentGroup;
			currentGroup = null;
			if (group.GetModifications().Count > 0)
				this.Push(group);
		}

		/// <summary>
		/// Reverts the last modification.
		/// </summary>
		public void Undo()
		{
			if (!this.CanUndo) return;

			IUndoableModification modification = (IUndoableModification)undoStack[undoStack.Count - 1];
			undoStack.RemoveAt(undoStack.Count - 1);
			redoStack.Add(modification);
			document.UndoModification(modification);
			document.RaiseUndoRedoStateChanged(new UndoRedoStateChangedEventArgs());
		}

		/// <summary>
		/// Reapplies the last modification that was reverted.
		/// </summary>
		public void Redo()
		{
			if (!this.CanRedo) return;

			IUndoableModification modification = (IUndoableModification)redoStack[redoStack.Count - 1];
			redoStack.RemoveAt(redoStack.Count - 1);
			undoStack.Add(modification);
			document.RedoModification(modification);
			document.RaiseUndoRedoStateChanged(new UndoRedoStateChangedEventArgs());
		}

		/// <summary>
		/// Marks the current state of the stack as the state of the saved document.
		/// </summary>
		internal void MarkSavePoint()
		{
			savePoint = (undoStack.Count > 0) ? (IUndoableModification)undoStack[undoStack.Count - 1] : null;
		}

		/// <summary>
		/// Clears both stacks before a programmatic replacement of the whole text.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		internal void HandleProgrammaticReplacement(DocumentModificationEventArgs e)
		{
			if (!e.Modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)) return;

			undoStack.Clear();
			redoStack.Clear();
			currentGroup = null;
			groupDepth = 0;
			savePoint = null;
			document.RaiseUndoRedoStateChanged(new UndoRedoStateChangedEventArgs());
		}

		/// <summary>
		/// Records a modification that was made (not one made by undo or redo) and updates the document's modified state.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		internal void UpdateModifiedState(DocumentModificationEventArgs e)
		{
			DocumentModification modification = e.Modification;
			if (!modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement) &&
				!modification.HasFlag(DocumentModificationFlags.Undo) && !modification.HasFlag(DocumentModificationFlags.Redo))
			{
				redoStack.Clear();
				if (currentGroup != null)
					currentGroup.GetModifications().Add(modification);
				else
				{
					DocumentModification last = (undoStack.Count > 0) ? undoStack[undoStack.Count - 1] as DocumentModification : null;
					if ((last == null) || (last == savePoint) || !last.TryMerge(modification))
						this.Push(modification);
					else
						document.RaiseUndoRedoStateChanged(new UndoRedoStateChangedEventArgs());
				}
			}

			document.Modified = (currentGroup != null && currentGroup.GetModifications().Count > 0) ||
				(((undoStack.Count > 0) ? undoStack[undoStack.Count - 1] : null) != savePoint);
		}

		/// <summary>
		/// Adds a modification to the undo stack.
		/// </summary>
		/// <param name="modification">The modification to add.</param>
		private void Push(IUndoableModification modification)
		{
			undoStack.Add(modification);
			document.RaiseUndoRedoStateChanged(new UndoRedoStateChangedEventArgs());
		}

		/// <summary>
		/// Releases the resources used by the object.
		/// </summary>
		/// <param name="disposing">Whether managed resources are released.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				undoStack.Clear();
				redoStack.Clear();
				currentGroup = null;
			}
			base.Dispose(disposing);
		}
	}
}
