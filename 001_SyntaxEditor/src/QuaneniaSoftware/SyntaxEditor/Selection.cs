using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor.Commands;
using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the selected text in an <see cref="EditorView" />.
	/// </summary>
	public class Selection : DisposableObject {
		private float preferredPixelX = 0;
		private int endOffset = 0;
		private float lineEndPixelX = 0;
		private float lineStartPixelX = 0;
		private bool isBlockSelection = false;
		private bool isFindReplaceSelection = false;
		private bool preventLossOfFocus = false;
		private int startOffset = 0;
		private byte suspendEventsCount = 0;
		private SelectionEventHandler selectionChangedHandlers;
		private SelectionEventArgs suspendedSelectionEventArgs = null;
		private ModificationRange findReplaceSelectionOffsetRange = ModificationRange.Empty;
		private Position lastPosition = Position.Zero;
		private EditorView view = null;

		/// <summary>
		/// Occurs when the selection has changed.
		/// </summary>
		internal event SelectionEventHandler SelectionChanged {
			add {
				selectionChangedHandlers += value;
			}
			remove {
				selectionChangedHandlers -= value;
			}
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="Selection"/> class.
		/// </summary>
		/// <param name="view">The <see cref="EditorView"/> that owns the <see cref="Selection"/>.</param>
		internal Selection(EditorView view) {
			this.view = view;
		}
		/// <summary>
		/// Adjusts the selection offsets to accomodate specified document modification.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that specifies the modification that has been made.</param>
		internal void HandleDocumentModification(DocumentModificationEventArgs e) {
			bool refreshView = false;
			bool scrollToCaret = false;

			// Update the find/replace range
			if (isFindReplaceSelection)
				findReplaceSelectionOffsetRange.ApplyModification(e.Modification, true);

			try {
				// Start suspending events
				SuspendEvents();

				// Track the dirty range when text is deleted with an empty selection
				if ((e.Modification.HasFlag(DocumentModificationFlags.Delete)) && (Length == 0)) {
					if (suspendedSelectionEventArgs != null)
						refreshView = true;
					else {
						int displayLineIndex = view.DisplayLines.IndexOf(EndOffset);
						suspendedSelectionEventArgs = new SelectionEventArgs(this, new Range(EndOffset, view.DisplayLines[displayLineIndex].EndOffset));
					}
				}

				if (e.Modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)) {
					refreshView = true;
					scrollToCaret = true;
					CollapseTo(0);
				}
				else if ((view.SyntaxEditor.SelectedView != view) || (e.Modification.HasFlag(DocumentModificationFlags.RetainSelection))) {

					// Keep existing selection ranges
					int deletionDelta = 0;
					bool deletionEndedAtSelection = false;
					if (e.Modification.HasFlag(DocumentModificationFlags.Delete)) {
						if (e.Modification.DeletionEndOffset <= FirstOffset) {
							// Deletion occurred before the selection
							deletionEndedAtSelection = (e.Modification.DeletionEndOffset == FirstOffset);
							SetRange(FirstOffset - e.Modification.DeletedText.Length, LastOffset - e.Modification.DeletedText.Length);
						}
						else if ((e.Modification.StartOffset >= FirstOffset) && (e.Modification.DeletionEndOffset <= LastOffset)) {
							// Deletion occurred within the selection
							deletionDelta = e.Modification.StartOffset - FirstOffset;
							SetRange(FirstOffset, LastOffset - e.Modification.DeletedText.Length);
						}
						else if (e.Modification.StartOffset < LastOffset) {
							// Deletion overlaps the selection
							deletionDelta = FirstOffset - e.Modification.StartOffset;
							CollapseTo(Math.Min(EndOffset, view.SyntaxEditor.Document.Length));
						}
					}

					if (e.Modification.HasFlag(DocumentModificationFlags.Insert)) {
						if (((deletionEndedAtSelection) && (e.Modification.StartOffset == FirstOffset)) ||
							(e.Modification.StartOffset < FirstOffset + ((deletionDelta > 0) ? 1 : 0))) {
							// Insertion occurred before the selection
							SetRange(FirstOffset + e.Modification.InsertedText.Length - deletionDelta, LastOffset + e.Modification.InsertedText.Length - deletionDelta);
						}
						else if ((e.Modification.StartOffset >= FirstOffset + 1) && (e.Modification.StartOffset < LastOffset)) {
							// Insertion occurred within the selection
							SetRange(FirstOffset, LastOffset + e.Modification.InsertedText.Length);
						}
					}
				}
				else if (e.Modification.HasFlag(DocumentModificationFlags.Undo)) {
					if (e.Modification.InsertedText.Equals(""))
						CollapseTo(e.Modification.StartOffset);
					else
						SetRange(e.Modification.StartOffset, e.Modification.InsertionEndOffset);
				}
				else if (e.Modification.HasFlag(DocumentModificationFlags.Redo)) {
					CollapseTo(e.Modification.InsertionEndOffset);
				}
				else if (e.Modification.HasFlag(DocumentModificationFlags.Insert)) {
					CollapseTo(e.Modification.InsertionEndOffset);
				}
				else if (e.Modification.HasFlag(DocumentModificationFlags.Delete)) {
					CollapseTo(e.Modification.StartOffset);
				}

			} finally {
				// Resume processing
				ResumeEventsCore(refreshView);
				if (scrollToCaret) view.ScrollToCaret();
			}
		}
		/// <summary>
		/// Resumes processing of selection events.
		/// </summary>
		/// <param name="refreshView">If <see langword="true"/>, the entire view will be refreshed.</param>
		internal void ResumeEventsCore(bool refreshView) {
			if (suspendEventsCount > 0)
				suspendEventsCount--;

			// If still suspended, make sure a pending event exists
			if (EventsSuspended) {
				if (suspendedSelectionEventArgs == null) suspendedSelectionEventArgs = new SelectionEventArgs(this, new Range(0, int.MaxValue));
				return;
			}

			if (refreshView) OnSelectionChanged(new SelectionEventArgs(this, new Range(0, int.MaxValue)));
			else if (suspendedSelectionEventArgs != null) OnSelectionChanged(suspendedSelectionEventArgs);
			suspendedSelectionEventArgs = null;
		}
		/// <summary>
		/// Sets the selection end offset.
		/// </summary>
		/// <param name="offset">The new end offset.</param>
		internal void SetEndOffsetCore(int offset) {
			// Normalize values
			offset = Math.Max(0, Math.Min(view.SyntaxEditor.Document.Length, offset));

			// Check for no changes
			if ((endOffset == offset) && (!this.isBlockSelection)) return;

			// Record changes
			int    oldStartOffset = this.startOffset;
			int    oldEndOffset = this.endOffset;

			// Make adjustments
			this.endOffset = offset;
			this.isBlockSelection = false;

			// Raise event
			OnSelectionChanged(oldStartOffset, oldEndOffset);
		}
		/// <summary>
		/// Sets the offset range for block <see cref="Selection"/>.
		/// </summary>
		/// <param name="firstOffset">The start offset in the document.</param>
		/// <param name="lastOffset">The end offset in the document.</param>
		private void SetBlockRangeCore(int firstOffset, int lastOffset) {

			// Check for no changes
			if ((startOffset == firstOffset) && (endOffset == lastOffset) && (isBlockSelection)) return;

			// Record changes
			int    oldStartOffset = this.startOffset;
			int    oldEndOffset = this.endOffset;

			// Make adjustments
			this.startOffset = firstOffset;
			this.endOffset = lastOffset;
			this.isBlockSelection = true;
			RestoreSelections();

			// Raise event
			OnSelectionChanged(oldStartOffset, oldEndOffset);
		}
		/// <summary>
		/// Sets the offset range for <see cref="Selection"/>.
		/// </summary>
		/// <param name="firstOffset">The start offset in the document.</param>
		/// <param name="lastOffset">The end offset in the document.</param>
		internal void SetRangeCore(int firstOffset, int lastOffset) {

			// Normalize values
			firstOffset = Math.Max(0, Math.Min(view.SyntaxEditor.Document.Length, firstOffset));
			lastOffset = Math.Max(0, Math.Min(view.SyntaxEditor.Document.Length, lastOffset));

			// Check for no changes
			if ((startOffset == firstOffset) && (endOffset == lastOffset) && (!isBlockSelection)) return;

			// Record changes
			int    oldStartOffset = this.startOffset;
			int    oldEndOffset = this.endOffset;

			// Make adjustments
			this.startOffset = firstOffset;
			this.endOffset = lastOffset;
			this.isBlockSelection = false;

			// Raise event
			OnSelectionChanged(oldStartOffset, oldEndOffset);
		}
		/// <summary>
		/// Collapses the <see cref="Selection"/> to the specified offset.
		/// </summary>
		/// <param name="offset">The offset of the caret.</param>
		internal void SetCollapsedOffsetCore(int offset) {

			// Normalize values
			offset = Math.Max(0, Math.Min(view.SyntaxEditor.Document.Length, offset));

			// Check for no changes
			if ((startOffset == offset) && (endOffset == offset) && (!isBlockSelection)) return;

			// Record changes
			int    oldStartOffset = this.startOffset;
			int    oldEndOffset = this.endOffset;

			// Make adjustments
			this.startOffset = this.endOffset = offset;
			this.isBlockSelection = false;

			// Raise event
			OnSelectionChanged(oldStartOffset, oldEndOffset);

		}
		/// <summary>
		/// Returns a value indicating if events are suspended.
		/// </summary>
		internal bool EventsSuspended {
			get {
				return (suspendEventsCount > 0);
			}
		}
		/// <summary>
		/// Returns the end offset of the segment nearest to the preferred X position.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line that is being evaluated.</param>
		internal int GetDisplayLineEndOffset(int displayLineIndex) {
			LineLayout lineInfo = view.DisplayLines.CreateLayout(displayLineIndex);
			if (lineInfo.SegmentCount <= 1) return lineInfo.StartOffset;

			// Get hit test results for the text
			int index = lineInfo.FindNearestIndex(preferredPixelX);
			return lineInfo[index].EndOffset;
		}
		/// <summary>
		/// Sets the offset range of the find/replace selection.
		/// </summary>
		internal ModificationRange FindReplaceSelectionOffsetRange {
			set {
				findReplaceSelectionOffsetRange = value;
			}
		}
		/// <summary>
		/// Returns a value indicating if the find/replace selection offset range has been set.
		/// </summary>
		internal bool FindReplaceSelectionOffsetRangeIsSet {
			get {
				return (!findReplaceSelectionOffsetRange.IsEmpty);
			}
		}
		/// <summary>
		/// Returns the selection range within the specified <see cref="DisplayLine"/>.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line that is being evaluated.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> that information is requested for.</param>
		/// <returns>An <see cref="QuaneniaSoftware.Drawing.Range"/> that represents the selection range within the specified <see cref="DisplayLine"/>.</returns>
		internal Range GetDisplayLineSelectionRange(int displayLineIndex, DisplayLine displayLine) {
			if (isBlockSelection) {
				// If this method was called for a line beyond the current selection line
				if (displayLine.StartOffset > LastOffset) return Range.Empty;

				// Check end offset
				if (displayLine.EndOffset < FirstOffset) return Range.Empty;

				// Cache the line info's matching text
				LineLayout lineInfo = view.DisplayLines.CreateLayout(displayLineIndex);

				// Calculate pixel positions for the text
				if (lineInfo.SegmentCount > 1) {
					// Get hit test results for the text
					int startIndex = lineInfo.FindNearestIndex(lineStartPixelX);
					int endIndex = lineInfo.FindNearestIndex(lineEndPixelX);
					return new Range(lineInfo[startIndex].EndOffset, lineInfo[endIndex].EndOffset);
				}
				return Range.Empty;
			}
			return new Range(FirstOffset, LastOffset);
		}
		/// <summary>
		/// Gets a value indicating if the selection is a block selection.
		/// </summary>
		internal bool IsBlockSelection {
			get {
				return isBlockSelection;
			}
		}
		/// <summary>
		/// Gets or sets a value indicating if the selection is a find/replace selection.
		/// </summary>
		internal bool IsFindReplaceSelection {
			get {
				return isFindReplaceSelection;
			}
			set {
				isFindReplaceSelection = value;
			}
		}
		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		private void OnSelectionChanged(SelectionEventArgs e) {
			// Calculate the position information
			Position realPosition = this.EndPosition;
			if (
				(view.SyntaxEditor.Document.AutoCaseCorrectEnabled) && 
				(realPosition.Line != lastPosition.Line) && 
				(lastPosition.Line < view.SyntaxEditor.Document.Lines.Count) &&
				((!view.SyntaxEditor.Document.AutoCaseCorrectOnlyOnModification) || 
				((view.SyntaxEditor.Document.LastModificationTextRange.Start >= view.SyntaxEditor.Document.Lines[lastPosition.Line].StartOffset) && 
				(view.SyntaxEditor.Document.LastModificationTextRange.Start + view.SyntaxEditor.Document.LastModificationTextRange.Length <= view.SyntaxEditor.Document.Lines[lastPosition.Line].EndOffset)))
			) {
				// Correct the case of the line that was left
				Range textRange = view.SyntaxEditor.Document.CaseCorrectText(lastPosition.Line, lastPosition.Line);

				if (!textRange.IsEmpty) {
					if (textRange.Min < e.DirtyRange.Min) e.DirtyRange.Min = textRange.Min;
					if ((e.DirtyRange.Max != -1) && (textRange.Max > e.DirtyRange.Max)) e.DirtyRange.Max = textRange.Max;
				}
			}

			e.SetCaretPositions(lastPosition, realPosition, view.GetCharacterColumn(endOffset));
			lastPosition = realPosition;
			if (selectionChangedHandlers == null) return;

			// If it's a big change, just force a refresh
			if (e.DirtyRange.Min > view.SyntaxEditor.Document.Length) {
				e.DirtyRange.Min = 0;
				e.DirtyRange.Max = int.MaxValue;
			}
			else if ((e.DirtyRange.Max == -1) || (e.DirtyRange.Max > view.SyntaxEditor.Document.Length))
				e.DirtyRange.Max = int.MaxValue;

			selectionChangedHandlers(this, e);
		}
		/// <summary>
		/// Gets a value indicating if the selection should be preserved.
		/// </summary>
		internal bool PreventLossOfFocus {
			get {
				return preventLossOfFocus;
			}
		}
		/// <summary>
		/// Raises the <see cref="SelectionChanged"/> event.
		/// </summary>
		/// <param name="oldStartOffset">The old start offset.</param>
		/// <param name="oldEndOffset">The old end offset.</param>
		private void OnSelectionChanged(int oldStartOffset, int oldEndOffset) {
			if (!isFindReplaceSelection) findReplaceSelectionOffsetRange = ModificationRange.Empty;
			preventLossOfFocus = isFindReplaceSelection;

			// Clear find/replace
			view.FindReplace.ClearMatch();

			// Determine range of potential changes
			int newFirstOffset = FirstOffset;
			int newLastOffset = LastOffset;
			bool refreshAll = false;

			// Calculate dirty range for view
			int oldMin = Math.Min(oldStartOffset, oldEndOffset);
			int oldMax = Math.Max(oldStartOffset, oldEndOffset);
			bool newIsEmpty = (startOffset == endOffset);
			bool oldIsEmpty = (oldStartOffset == oldEndOffset);

			if ((!newIsEmpty) || (!oldIsEmpty)) {
				if (newIsEmpty) {
					// The old selection area is dirty
					newFirstOffset = oldMin;
					newLastOffset = oldMax;
				}
				else if (oldIsEmpty) {
					// The new selection area is dirty
					newFirstOffset = FirstOffset;
					newLastOffset = LastOffset;
				}
				else if (startOffset == oldStartOffset) {
					// Same start, only the end moved
					newFirstOffset = Math.Min(oldEndOffset, endOffset);
					newLastOffset = Math.Max(oldEndOffset, endOffset);
				}
				else if ((FirstOffset > oldMax) || (oldMin > LastOffset)) {
					newFirstOffset = Math.Min(oldMin, FirstOffset);
					newLastOffset = Math.Max(oldMax, LastOffset);
				}
				else
					refreshAll = true;
			}

			if (EventsSuspended) {
				if (suspendedSelectionEventArgs == null) suspendedSelectionEventArgs = new SelectionEventArgs(this, new Range(-1, -1));
				if (suspendedSelectionEventArgs.DirtyRange.Min == -1)
					suspendedSelectionEventArgs.DirtyRange.Min = newFirstOffset;
				else
					suspendedSelectionEventArgs.DirtyRange.Min = Math.Min(suspendedSelectionEventArgs.DirtyRange.Min, newFirstOffset);

				if (suspendedSelectionEventArgs.DirtyRange.Max == -1)
					suspendedSelectionEventArgs.DirtyRange.Max = newLastOffset;
				else
					suspendedSelectionEventArgs.DirtyRange.Max = Math.Max(suspendedSelectionEventArgs.DirtyRange.Max, newLastOffset);

				if (refreshAll) {
					suspendedSelectionEventArgs.DirtyRange.Min = 0;
					suspendedSelectionEventArgs.DirtyRange.Max = int.MaxValue;
				}
			}
			else {
				SelectionEventArgs e = new SelectionEventArgs(this, new Range((refreshAll) ? 0 : newFirstOffset, (refreshAll) ? int.MaxValue : newLastOffset));
				OnSelectionChanged(e);
			}
		}
		/// <summary>
		/// Resumes processing of selection events.
		/// </summary>
		internal void EndSuspendEvents() {
			ResumeEventsCore(false);
		}
		/// <summary>
		/// Sets a block selection range and updates the preferred X position.
		/// </summary>
		/// <param name="anchorOffset">The start offset of the block selection.</param>
		/// <param name="activeOffset">The end offset of the block selection.</param>
		internal void SetAnchorAndEnd(int anchorOffset, int activeOffset) {
			SetBlockRangeCore(anchorOffset, activeOffset);
			UpdatePreferredX();
		}
		/// <summary>
		/// Sets the selection range and updates the preferred X position.
		/// </summary>
		/// <param name="firstOffset">The start offset in the document.</param>
		/// <param name="lastOffset">The end offset in the document.</param>
		internal void SetRange(int firstOffset, int lastOffset) {
			SetRangeCore(firstOffset, lastOffset);
			UpdatePreferredX();
		}
		/// <summary>
		/// Sets the selection end offset and updates the preferred X position.
		/// </summary>
		/// <param name="offset">The new end offset.</param>
		internal void SetEndOffset(int offset) {
			SetEndOffsetCore(offset);
			UpdatePreferredX();
		}
		/// <summary>
		/// Collapses the selection to the specified offset and updates the preferred X position.
		/// </summary>
		/// <param name="offset">The offset of the caret.</param>
		internal void CollapseTo(int offset) {
			SetCollapsedOffsetCore(offset);
			UpdatePreferredX();
		}
		/// <summary>
		/// Suspends processing of selection events.
		/// </summary>
		internal void SuspendEvents() {
			suspendEventsCount = (byte)Math.Min(suspendEventsCount + 1, byte.MaxValue);
		}
		/// <summary>
		/// Calculates the pixel bounds of a block selection.
		/// </summary>
		private void RestoreSelections() {
			if (!isBlockSelection) return;

			// Cache the line info's matching text
			int realStartingLineInfoIndex = view.DisplayLines.IndexOf(FirstOffset);
			LineLayout realStartingLineInfo = view.DisplayLines.CreateLayout(realStartingLineInfoIndex);
			TextSegment start = realStartingLineInfo[realStartingLineInfo.FindIndexByEnd(FirstOffset)];

			int realEndingLineInfoIndex = view.DisplayLines.IndexOf(LastOffset);
			LineLayout realEndingLineInfo = view.DisplayLines.CreateLayout(realEndingLineInfoIndex);
			TextSegment end = realEndingLineInfo[realEndingLineInfo.FindIndexByEnd(LastOffset)];

			if (start.Position < end.Position) {
				lineStartPixelX = start.Position;
				lineEndPixelX = end.Position + end.Width - 1;
			}
			else {
				lineEndPixelX = start.Position + start.Width - 1;
				lineStartPixelX = end.Position;
			}
		}
		/// <summary>
		/// Caches the caret's X position.
		/// </summary>
		internal void UpdatePreferredX() {
			int displayIndex = view.DisplayLines.IndexOf(endOffset);
			LineLayout lineInfo = view.DisplayLines.CreateLayout(displayIndex);
			if (lineInfo.SegmentCount == 0) preferredPixelX = 0;
			int index = lineInfo.FindIndexByEnd(endOffset);
			preferredPixelX = lineInfo[index].Position;
		}
		#region Public Methods
		/// <summary>
		/// Collapses the <see cref="Selection"/> to the left.
		/// </summary>
		public void CollapseLeft() {
			StartOffset = FirstOffset;
		}
		/// <summary>
		/// Collapses the <see cref="Selection"/> to the right.
		/// </summary>
		public void CollapseRight() {
			CollapseTo(LastOffset);
		}
		/// <summary>
		/// Returns a value indicating if the specified offset is contained in the <see cref="Selection"/> range.
		/// </summary>
		/// <param name="offset">The offset to test.</param>
		/// <remarks>If the specified offset is equal to the end of the selection, this method will return
		/// <c>False</c>.</remarks>
		public bool Contains(int offset) {
			return ((FirstOffset <= offset) && (offset < LastOffset));
		}
		/// <summary>
		/// Gets or sets the end offset of the selection.
		/// </summary>
		public int EndOffset {
			get {
				return endOffset;
			}
			set {
				SetEndOffset(value);
			}
		}
		/// <summary>
		/// Gets the <see cref="Position"/> corresponding to the end offset of the selection.
		/// </summary>
		public Position EndPosition {
			get {
				int line = view.SyntaxEditor.Document.Lines.IndexOf(endOffset);
				return new Position(line, view.SyntaxEditor.Document.Lines[line].ToRelativeOffset(endOffset));
			}
		}
		/// <summary>
		/// Gets the first offset of the selection.
		/// </summary>
		public int FirstOffset {
			get {
				return Math.Min(startOffset, endOffset);
			}
		}
		/// <summary>
		/// Gets the <see cref="Position"/> corresponding to the first offset of the selection.
		/// </summary>
		public Position FirstPosition {
			get {
				int firstOffset = FirstOffset;
				int line = view.SyntaxEditor.Document.Lines.IndexOf(firstOffset);
				return new Position(line, view.SyntaxEditor.Document.Lines[line].ToRelativeOffset(firstOffset));
			}
		}
		/// <summary>
		/// Gets the last offset of the selection.
		/// </summary>
		public int LastOffset {
			get {
				return Math.Max(startOffset, endOffset);
			}
		}
		/// <summary>
		/// Gets the <see cref="Position"/> corresponding to the last offset of the selection.
		/// </summary>
		public Position LastPosition {
			get {
				int lastOffset = LastOffset;
				int line = view.SyntaxEditor.Document.Lines.IndexOf(lastOffset);
				return new Position(line, view.SyntaxEditor.Document.Lines[line].ToRelativeOffset(lastOffset));
			}
		}
		/// <summary>
		/// Gets the length of the selection.
		/// </summary>
		public int Length {
			get {
				return Math.Abs(endOffset - startOffset);
			}
		}
		/// <summary>
		/// Performs the <see cref="MoveDownCommand"/> edit action.
		/// </summary>
		public void MoveDown() {
			view.RaiseEditCommand(new MoveDownCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveLeftCommand"/> edit action.
		/// </summary>
		public void MoveLeft() {
			view.RaiseEditCommand(new MoveLeftCommand());
		}
		/// <summary>
		/// Performs the <see cref="MovePageDownCommand"/> edit action.
		/// </summary>
		public void MovePageDown() {
			view.RaiseEditCommand(new MovePageDownCommand());
		}
		/// <summary>
		/// Performs the <see cref="MovePageUpCommand"/> edit action.
		/// </summary>
		public void MovePageUp() {
			view.RaiseEditCommand(new MovePageUpCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveRightCommand"/> edit action.
		/// </summary>
		public void MoveRight() {
			view.RaiseEditCommand(new MoveRightCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToDocumentEndCommand"/> edit action.
		/// </summary>
		public void MoveToDocumentEnd() {
			view.RaiseEditCommand(new MoveToDocumentEndCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToDocumentStartCommand"/> edit action.
		/// </summary>
		public void MoveToDocumentStart() {
			view.RaiseEditCommand(new MoveToDocumentStartCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToLineEndCommand"/> edit action.
		/// </summary>
		public void MoveToLineEnd() {
			view.RaiseEditCommand(new MoveToLineEndCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToLineStartCommand"/> edit action.
		/// </summary>
		public void MoveToLineStart() {
			view.RaiseEditCommand(new MoveToLineStartCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToMatchingBracketCommand"/> edit action.
		/// </summary>
		public void MoveToMatchingBracket() {
			view.RaiseEditCommand(new MoveToMatchingBracketCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToNextWordCommand"/> edit action.
		/// </summary>
		public void MoveToNextWord() {
			view.RaiseEditCommand(new MoveToNextWordCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToPreviousWordCommand"/> edit action.
		/// </summary>
		public void MoveToPreviousWord() {
			view.RaiseEditCommand(new MoveToPreviousWordCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToVisibleBottomCommand"/> edit action.
		/// </summary>
		public void MoveToVisibleBottom() {
			view.RaiseEditCommand(new MoveToVisibleBottomCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveToVisibleTopCommand"/> edit action.
		/// </summary>
		public void MoveToVisibleTop() {
			view.RaiseEditCommand(new MoveToVisibleTopCommand());
		}
		/// <summary>
		/// Performs the <see cref="MoveUpCommand"/> edit action.
		/// </summary>
		public void MoveUp() {
			view.RaiseEditCommand(new MoveUpCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectAllCommand"/> edit action.
		/// </summary>
		public void SelectAll() {
			view.RaiseEditCommand(new SelectAllCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectDownCommand"/> edit action.
		/// </summary>
		public void SelectDown() {
			view.RaiseEditCommand(new SelectDownCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectLeftCommand"/> edit action.
		/// </summary>
		public void SelectLeft() {
			view.RaiseEditCommand(new SelectLeftCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectPageDownCommand"/> edit action.
		/// </summary>
		public void SelectPageDown() {
			view.RaiseEditCommand(new SelectPageDownCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectPageUpCommand"/> edit action.
		/// </summary>
		public void SelectPageUp() {
			view.RaiseEditCommand(new SelectPageUpCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectRightCommand"/> edit action.
		/// </summary>
		public void SelectRight() {
			view.RaiseEditCommand(new SelectRightCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToDocumentEndCommand"/> edit action.
		/// </summary>
		public void SelectToDocumentEnd() {
			view.RaiseEditCommand(new SelectToDocumentEndCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToDocumentStartCommand"/> edit action.
		/// </summary>
		public void SelectToDocumentStart() {
			view.RaiseEditCommand(new SelectToDocumentStartCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToLineEndCommand"/> edit action.
		/// </summary>
		public void SelectToLineEnd() {
			view.RaiseEditCommand(new SelectToLineEndCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToLineStartCommand"/> edit action.
		/// </summary>
		public void SelectToLineStart() {
			view.RaiseEditCommand(new SelectToLineStartCommand());
		}

		/// <summary>
		/// Performs the <see cref="SelectToMatchingBracketCommand"/> edit action.
		/// </summary>
		public void SelectToMatchingBracket() {
			view.RaiseEditCommand(new SelectToMatchingBracketCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToNextWordCommand"/> edit action.
		/// </summary>
		public void SelectToNextWord() {
			view.RaiseEditCommand(new SelectToNextWordCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToPreviousWordCommand"/> edit action.
		/// </summary>
		public void SelectToPreviousWord() {
			view.RaiseEditCommand(new SelectToPreviousWordCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToVisibleBottomCommand"/> edit action.
		/// </summary>
		public void SelectToVisibleBottom() {
			view.RaiseEditCommand(new SelectToVisibleBottomCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectToVisibleTopCommand"/> edit action.
		/// </summary>
		public void SelectToVisibleTop() {
			view.RaiseEditCommand(new SelectToVisibleTopCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectUpCommand"/> edit action.
		/// </summary>
		public void SelectUp() {
			view.RaiseEditCommand(new SelectUpCommand());
		}
		/// <summary>
		/// Performs the <see cref="SelectWordCommand"/> edit action.
		/// </summary>
		public void SelectWord() {
			view.RaiseEditCommand(new SelectWordCommand());
		}

		/// <summary>
		/// Selects the specified range.
		/// </summary>
		/// <param name="offset">The offset of the range to select.</param>
		/// <param name="length">The length of the range to select.</param>
		public void SelectRange(int offset, int length) {
			this.SetRange(offset, offset + length);
		}
		/// <summary>
		/// Gets or sets the start offset of the selection.
		/// </summary>
		public int StartOffset {
			get {
				return startOffset;
			}
			set {
				CollapseTo(value);
			}
		}
		/// <summary>
		/// Gets the <see cref="Position"/> corresponding to the start offset of the selection.
		/// </summary>
		public Position StartPosition {
			get {
				int line = view.SyntaxEditor.Document.Lines.IndexOf(startOffset);
				return new Position(line, view.SyntaxEditor.Document.Lines[line].ToRelativeOffset(startOffset));
			}
		}
		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString() {
			return string.Format("[StartOffset = {0}, Length = {1}]", startOffset, this.Length);
		}
		/// <summary>
		/// Gets the <see cref="EditorView"/> that created this instance.
		/// </summary>
		public EditorView View {
			get {
				return view;
			}
		}
		#endregion

	}

}
