using System;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	public partial class EditorView {

		private const int SPLITBUTTONSIZE = 6;

		/// <summary>
		/// Lays out the margins, the text area, the scroll bars, the split buttons and the scroll bar corner within the bounds of the view.
		/// </summary>
		protected override void ArrangeCore() {
			Rectangle bounds = base.Bounds;
			if (isPrintView) {
				horizontalScrollBarVisible = false;
				verticalScrollBarVisible = false;
			}
			else {
				int borderWidth = editor.Border.GetBorderWidth();
				bounds.Inflate(-borderWidth, -borderWidth);
			}

			// The margins from left to right, then the text area
			bool lineNumberMarginVisible = isPrintView ? editor.PrintSettings.LineNumberMarginVisible : editor.LineNumberMarginVisible;
			indicatorMarginBounds = new Rectangle(bounds.Left, bounds.Top, (!isPrintView && editor.IndicatorMarginVisible) ? editor.IndicatorMarginWidth : 0, bounds.Height);
			lineNumberMarginBounds = new Rectangle(indicatorMarginBounds.Right, bounds.Top, lineNumberMarginVisible ? editor.LineNumberMarginWidth : 0, bounds.Height);
			userMarginBounds = new Rectangle(lineNumberMarginBounds.Right, bounds.Top, (!isPrintView && editor.UserMarginVisible) ? editor.UserMarginWidth : 0, bounds.Height);
			selectionMarginBounds = new Rectangle(userMarginBounds.Right, bounds.Top, isPrintView ? 0 : editor.SelectionMarginWidth, bounds.Height);
			textAreaBounds = new Rectangle(selectionMarginBounds.Right, bounds.Top, Math.Max(0, bounds.Right - selectionMarginBounds.Right), bounds.Height);

			// The scroll bars lie over the right and bottom edges, with the split buttons at their starts and the corner between them
			if (!isPrintView) {
				int scrollBarWidth = SystemInformation.VerticalScrollBarWidth;
				int scrollBarHeight = SystemInformation.HorizontalScrollBarHeight;
				int right = bounds.Right - (verticalScrollBarVisible ? scrollBarWidth : 0);
				int bottom = bounds.Bottom - (horizontalScrollBarVisible ? scrollBarHeight : 0);
				int verticalTop = bounds.Top + (HasHorizontalSplitDragButton ? SPLITBUTTONSIZE : 0);
				int horizontalLeft = bounds.Left + (HasVerticalSplitDragButton ? SPLITBUTTONSIZE : 0);

				horizontalSplitButton.Arrange(new Rectangle(right, bounds.Top, scrollBarWidth, SPLITBUTTONSIZE));
				verticalSplitButton.Arrange(new Rectangle(bounds.Left, bottom, SPLITBUTTONSIZE, scrollBarHeight));
				scrollBarCorner.Arrange(new Rectangle(right, bottom, scrollBarWidth, scrollBarHeight));
				if (verticalScrollBar != null)
					((Control)verticalScrollBar).Bounds = new Rectangle(right, verticalTop, scrollBarWidth, Math.Max(0, bottom - verticalTop));
				if (horizontalScrollBar != null)
					((Control)horizontalScrollBar).Bounds = new Rectangle(horizontalLeft, bottom, Math.Max(0, right - horizontalLeft), scrollBarHeight);
			}

			// The word wrap margin lies right of the word wrap column
			wordWrapMarginBounds = Rectangle.Empty;
			if ((editor.WordWrap != WordWrapType.None) && (wordWrapColumn > 0)) {
				int wordWrapX = TextStartX + wordWrapColumn * editor.CharacterWidth;
				wordWrapMarginBounds = Rectangle.Intersect(textAreaBounds, new Rectangle(wordWrapX, textAreaBounds.Top, Math.Max(0, textAreaBounds.Right - wordWrapX), textAreaBounds.Height));
			}

			// The whole lines and columns that fit
			Rectangle visibleTextBounds = GetVisibleTextBounds();
			visibleDisplayLineCount = Math.Max(0, (visibleTextBounds.Height - firstVisibleDisplayLineStartOffset) / Math.Max(1, editor.LineHeight));
			visibleColumnCount = Math.Max(0, visibleTextBounds.Width / Math.Max(1, editor.CharacterWidth));

			if (!isPrintView && (displayLines != null)) {
				UpdateScrollBars(true, true);
				UpdateCaret();
			}
		}

		/// <summary>
		/// Centers the panning image on the specified point.
		/// </summary>
		/// <param name="point">The point, in client coordinates.</param>
		private void PositionPanImage(Point point) {
			Rectangle oldBounds = panImageBounds;
			Size size = editor.PanVerticalImage.Size;
			panImageBounds = new Rectangle(point.X - size.Width / 2, point.Y - size.Height / 2, size.Width, size.Height);
			base.Invalidate(Rectangle.Union(oldBounds, panImageBounds));
		}

		/// <summary>
		/// Returns the outermost outlining node that starts on the specified display line.
		/// </summary>
		/// <param name="displayLine">The <see cref="DisplayLine"/>.</param>
		/// <returns>The <see cref="OutliningNode"/>, or <c>null</c> when none starts on the line.</returns>
		private OutliningNode GetOutliningNodeStartingOn(DisplayLine displayLine) {
			for (int offset = displayLine.StartOffset; offset <= displayLine.EndOffset; offset++) {
				OutliningNode node = editor.Document.Outlining.RootNode.FindNodeRecursive(offset);
				if ((node != null) && (node.StartOffset == offset))
					return node;
			}
			return null;
		}

		/// <summary>
		/// Selects the specified display line and starts selecting whole lines from it.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line.</param>
		private void BeginLineSelection(int displayLineIndex) {
			dragReferenceDisplayLineIndex = displayLineIndex;
			if (displayLineIndex >= displayLines.Count - 1)
				selection.SetRange(displayLines[displayLineIndex].StartOffset, editor.Document.Length);
			else
				selection.SetRange(displayLines[displayLineIndex].StartOffset, displayLines[displayLineIndex + 1].StartOffset);
			SetMouseDragMode(MouseDragMode.LineSelection);
		}

		/// <summary>
		/// Raises the MouseDown event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);

			// Count the clicks made in quick succession at one place
			Rectangle clickRectangle = new Rectangle(dragStartLocation.X - SystemInformation.DoubleClickSize.Width / 2, dragStartLocation.Y - SystemInformation.DoubleClickSize.Height / 2, SystemInformation.DoubleClickSize.Width, SystemInformation.DoubleClickSize.Height);
			if ((DateTime.Now - lastMouseDownTime).TotalMilliseconds <= SystemInformation.DoubleClickTime && clickRectangle.Contains(e.X, e.Y))
				mouseClicks++;
			else
				mouseClicks = 1;
			lastMouseDownTime = DateTime.Now;
			dragStartLocation = new Point(e.X, e.Y);

			// Make this the selected view
			Focus();

			// Middle button pans while it is held
			if (e.Button == MouseButtons.Middle) {
				if (editor.Document.Multiline && textAreaBounds.Contains(e.X, e.Y)) {
					SetMouseDragMode(MouseDragMode.Panning);
					isPanning = true;
					base.Invalidate(panImageBounds);
				}
				return;
			}

			// Indicator margin
			if (editor.IndicatorMarginVisible && indicatorMarginBounds.Contains(e.X, e.Y)) {
				int displayLineIndex = VisibleDisplayLineIndexFromLocationY(e.Y);
				if (displayLineIndex != -1)
					editor.RelayIndicatorMarginClick(new IndicatorMarginClickEventArgs(this, displayLines[displayLineIndex].DocumentLineIndex, new Point(e.X, e.Y)));
				return;
			}

			// User margin
			if (editor.UserMarginVisible && userMarginBounds.Contains(e.X, e.Y)) {
				int displayLineIndex = VisibleDisplayLineIndexFromLocationY(e.Y);
				if (displayLineIndex == -1)
					return;
				UserMarginMouseEventArgs args = new UserMarginMouseEventArgs(this, displayLineIndex, UserMarginBoundsFromDisplayLineIndex(displayLineIndex), e.Button, mouseClicks, e.X, e.Y, e.Delta);
				editor.RelayUserMarginMouseDown(args);
				if (args.ResetClickCount)
					mouseClicks = 0;
				if (args.Cancel)
					return;
			}

			if (e.Button != MouseButtons.Left) {
				if (!textAreaBounds.Contains(e.X, e.Y))
					return;
			}
			else if ((editor.LineNumberMarginVisible && lineNumberMarginBounds.Contains(e.X, e.Y)) || (editor.UserMarginVisible && userMarginBounds.Contains(e.X, e.Y)) || selectionMarginBounds.Contains(e.X, e.Y)) {

				// A margin click toggles the outlining node of a +/- box, or selects the line
				int marginOffset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
				int displayLineIndex = displayLines.IndexOf(marginOffset);
				if (GetDesiredOutliningState(e.X, e.Y, marginOffset) != OutliningState.None) {
					OutliningNode node = GetOutliningNodeStartingOn(displayLines[displayLineIndex]);
					if (node != null)
						node.ToggleExpansion();
				}
				else
					BeginLineSelection(displayLineIndex);
				return;
			}

			if (!textAreaBounds.Contains(e.X, e.Y))
				return;

			// Token clicks
			int tokenOffset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.Absolute);
			if (tokenOffset != -1) {
				bool isCollapsedText = (editor.Document.Outlining.Mode != OutliningMode.None) && (GetDisplayColumnEnd(tokenOffset) > 1);
				TokenMouseEventArgs args = new TokenMouseEventArgs(editor.Document.Tokens.GetTokenAtOffset(tokenOffset), isCollapsedText, e.Button, mouseClicks, e.X, e.Y, e.Delta);
				editor.RelayTokenMouseDown(args);
				if (args.ResetClickCount)
					mouseClicks = 0;
				if (args.Cancel)
					return;
			}

			if (e.Button != MouseButtons.Left)
				return;

			int offset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
				// Extend the selection
				dragReferenceOffset = selection.StartOffset;
				selection.SetEndOffset(offset);
				SetMouseDragMode(MouseDragMode.Selection);
			}
			else if (mouseClicks == 3)
				BeginLineSelection(displayLines.IndexOf(offset));
			else if (editor.AllowDrag && (selection.Length > 0) && selection.Contains(offset) && (mouseClicks < 2))
				SetMouseDragMode(MouseDragMode.PossibleDragDrop);
			else {
				// Place the caret
				dragReferenceOffset = offset;
				selection.CollapseTo(offset);
				SetMouseDragMode(MouseDragMode.Selection);
			}
		}

		/// <summary>
		/// Raises the DoubleClick event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnDoubleClick(MouseEventArgs e) {
			base.OnDoubleClick(e);
			if ((e.Button != MouseButtons.Left) || (!textAreaBounds.Contains(e.X, e.Y)) || ((Control.ModifierKeys & Keys.Shift) == Keys.Shift))
				return;

			// Select the word, and go on selecting whole words while the button is held
			int offset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
			Range wordRange = editor.Document.GetWordRange(offset);
			dragReferenceOffset = offset;
			selection.SetRange(wordRange.Min, wordRange.Max);
			if ((Control.MouseButtons & MouseButtons.Left) == MouseButtons.Left)
				SetMouseDragMode(MouseDragMode.WordSelection);
		}

	}
}
