using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents the user interface (UI) portion of an editor, which allows interaction with a <see cref="Document"/>.
	/// </summary>
	/// <remarks>You typically do not need to directly use the <see cref="EditorView"/> class in your code.  To
	/// interact with the editor, use the <see cref="SyntaxEditor"/> class.</remarks>
	public partial class EditorView : UIElement {

		private const int EXTRAMARGIN = 7;

		private bool isArranging;
		private BracketHighlighting bracketHighlighting;
		private DisplayLineCollection displayLines;
		private EditorViewFindReplace findReplace;
		private int firstVisibleX;
		private int firstVisibleDisplayLineIndex;
		private bool editorHasFocus;
		private Rectangle indicatorMarginBounds;
		private bool isDropSite;
		private bool isPanning;
		private bool isPrintView;
		private bool isScrolling;
		private Point dragStartLocation;
		private Rectangle lineNumberMarginBounds;
		private int mouseClicks;
		private Token mouseTokenHover;
		private bool mouseHoverCollapsedText;
		private Rectangle panImageBounds;
		private InfoTipPopup verticalScrollBarHintWindow;
		private Selection selection;
		private Rectangle selectionMarginBounds;
		private SyntaxEditor editor;
		private object tag;
		private Rectangle textAreaBounds;
		private byte firstVisibleDisplayLineStartOffset;
		private Rectangle userMarginBounds;
		private EditorDefaults viewTile;
		private int visibleColumnCount;
		private int visibleDisplayLineCount;
		private Range printRange;
		private Rectangle wordWrapMarginBounds;
		private QuaneniaSoftware.WinUICore.ScrollBar horizontalScrollBar;
		private SplitterBar horizontalSplitButton;
		private EditorBackground scrollBarCorner;
		private QuaneniaSoftware.WinUICore.ScrollBar verticalScrollBar;
		private SplitterBar verticalSplitButton;
		private int dragReferenceOffset;
		private ScrollBarType scrollBarType = ScrollBarType.ForcedBoth;
		private int wordWrapColumn = -1;
		private DateTime lastMouseDownTime = DateTime.Now;
		private bool horizontalScrollBarVisible = true;
		private bool verticalScrollBarVisible = true;
		private MouseDragMode mouseDragMode = MouseDragMode.Normal;
		private int dragReferenceDisplayLineIndex = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorView"/> class.
		/// </summary>
		/// <param name="editor">The owner <see cref="SyntaxEditor"/>.</param>
		/// <param name="viewTile">The tile position of the view.</param>
		internal EditorView(SyntaxEditor editor, EditorDefaults viewTile) : this(editor, viewTile, false, new Range(0, Int32.MaxValue)) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EditorView"/> class.
		/// </summary>
		/// <param name="editor">The owner <see cref="SyntaxEditor"/>.</param>
		/// <param name="viewTile">The tile position of the view.</param>
		/// <param name="isPrintView">Whether the view is used for printing.</param>
		/// <param name="printRange">The offset range to print.</param>
		internal EditorView(SyntaxEditor editor, EditorDefaults viewTile, bool isPrintView, Range printRange) {
			this.editor = editor;
			this.viewTile = viewTile;
			this.isPrintView = isPrintView;
			this.printRange = printRange;

			// Create the child elements
			horizontalSplitButton = new SplitterBar(System.Windows.Forms.Orientation.Horizontal);
			((ILogicalTreeNode)this).Children.Add(horizontalSplitButton);
			verticalSplitButton = new SplitterBar(System.Windows.Forms.Orientation.Vertical);
			((ILogicalTreeNode)this).Children.Add(verticalSplitButton);
			scrollBarCorner = new EditorBackground();
			((ILogicalTreeNode)this).Children.Add(scrollBarCorner);

			editor.EditorViewMouseTimer.Tick += new EventHandler(OnMouseTimerTick);

			selection = new Selection(this);
			selection.SelectionChanged += new SelectionEventHandler(OnSelectionChanged);
			bracketHighlighting = new BracketHighlighting(this);
			findReplace = new EditorViewFindReplace(this);
			editorHasFocus = false;

			if (isPrintView) {
				((IUIElement)horizontalSplitButton).Visibility = Visibility.Collapsed;
				((IUIElement)verticalSplitButton).Visibility = Visibility.Collapsed;
				((IUIElement)scrollBarCorner).Visibility = Visibility.Collapsed;
				return;
			}

			editor.Caret.Paint += new EventHandler(OnCaretPaint);

			// Attach to the scroll bars
			horizontalScrollBar = editor.GetScrollBar(viewTile, System.Windows.Forms.Orientation.Horizontal);
			verticalScrollBar = editor.GetScrollBar(viewTile, System.Windows.Forms.Orientation.Vertical);
			horizontalScrollBar.ValueChanged += new EventHandler(OnHorizontalScrollBarValueChanged);
			verticalScrollBar.ThumbScrolled += new EventHandler(OnVerticalScrollBarThumbScrolled);
			verticalScrollBar.ThumbScrolling += new EventHandler(OnVerticalScrollBarThumbScrolling);
			verticalScrollBar.ValueChanged += new EventHandler(OnVerticalScrollBarValueChanged);
		}

		/// <summary>
		/// Invalidates the display lines that contain the specified range.
		/// </summary>
		/// <param name="range">The <see cref="Range"/> to invalidate.</param>
		private void OnDisplayLinesDirty(Range range) {

			bool isToEnd = (range.Max == Int32.MaxValue);

			if ((range.Min == 0) && isToEnd)
				base.Invalidate();
			else if (range.Min == -1)
				return;
			else if (isToEnd)
				InvalidateFromOffset(range.Min);
			else
				InvalidateOffsetRange(range.Min, range.Max - range.Min);
		}

		/// <summary>
		/// Invalidates everything from the display line containing the specified offset to the bottom of the view.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		private void InvalidateFromOffset(int offset) {
			int displayLineIndex = displayLines.IndexOf(offset);
			int top = Math.Max(textAreaBounds.Top + firstVisibleDisplayLineStartOffset, textAreaBounds.Top + firstVisibleDisplayLineStartOffset + (displayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight);

			Rectangle invalidateArea = new Rectangle(base.Bounds.Left, top, base.Bounds.Width, base.Bounds.Bottom - top + 1);
			invalidateArea = Rectangle.Intersect(invalidateArea, base.Bounds);
			if ((invalidateArea.Width != 0) && (invalidateArea.Height != 0))
				base.Invalidate(invalidateArea);
		}

		/// <summary>
		/// Invalidates the display lines that contain the specified offset range.
		/// </summary>
		/// <param name="offset">The start offset.</param>
		/// <param name="length">The length of the range.</param>
		internal void InvalidateOffsetRange(int offset, int length) {
			Rectangle invalidateArea = Rectangle.Empty;
			int startIndex = displayLines.IndexOf(offset);
			int endIndex = displayLines.IndexOf(offset + length);
			int borderWidth = editor.Border.GetBorderWidth();
			Rectangle clientBounds = base.Bounds;
			clientBounds.Inflate(-borderWidth, -borderWidth);

			for (int displayLineIndex = startIndex; displayLineIndex <= endIndex; displayLineIndex++) {
				int locationY = textAreaBounds.Top + firstVisibleDisplayLineStartOffset + (displayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight;
				Rectangle lineBounds = new Rectangle(clientBounds.Left, locationY, clientBounds.Width, editor.LineHeight);

				if (editor.CurrentLineHighlightingVisible) {
					// Include the neighbouring line so that the current line border is refreshed
					if (lineBounds.Bottom == textAreaBounds.Top)
						lineBounds.Y += editor.LineHeight;
					else if (lineBounds.Top == textAreaBounds.Bottom)
						lineBounds.Y -= editor.LineHeight;
					else
						lineBounds = Rectangle.Intersect(lineBounds, clientBounds);
				}
				else
					lineBounds = Rectangle.Intersect(lineBounds, clientBounds);

				if ((lineBounds.Width != 0) && (lineBounds.Height != 0)) {
					if (invalidateArea == Rectangle.Empty)
						invalidateArea = lineBounds;
					else
						invalidateArea = Rectangle.Union(invalidateArea, lineBounds);
				}
			}

			if (invalidateArea != Rectangle.Empty)
				base.Invalidate(invalidateArea);
		}

		/// <summary>
		/// Renders the margin backgrounds, their borders and the column guides.
		/// </summary>
		/// <param name="graphics">The device context.</param>
		/// <param name="clipRectangle">The <see cref="Rectangle"/> clip region.</param>
		private void RenderMargins(Graphics graphics, Rectangle clipRectangle) {
			if (isPrintView)
				return;

			Rectangle marginClip;

			// Indicator margin
			if (editor.IndicatorMarginVisible) {
				marginClip = Rectangle.Intersect(indicatorMarginBounds, clipRectangle);
				if ((marginClip.Width != 0) && (marginClip.Height != 0)) {
					editor.RenderingCache.RenderIndicatorMarginBackground(graphics, indicatorMarginBounds);
					if ((marginClip.Right == indicatorMarginBounds.Right) && (editor.IndicatorMarginBorderDashStyle != DashStyle.Custom))
						graphics.DrawLine(editor.RenderingCache.GetIndicatorMarginBorderPen(), marginClip.Right - 1, Math.Max(indicatorMarginBounds.Top, marginClip.Top), marginClip.Right - 1, Math.Min(indicatorMarginBounds.Bottom, marginClip.Bottom));
				}
			}

			// Line number margin
			bool lineNumberMarginVisible = isPrintView ? editor.PrintSettings.LineNumberMarginVisible : editor.LineNumberMarginVisible;
			if (lineNumberMarginVisible) {
				marginClip = Rectangle.Intersect(lineNumberMarginBounds, clipRectangle);
				if ((marginClip.Width != 0) && (marginClip.Height != 0)) {
					editor.RenderingCache.RenderLineNumberMarginBackground(graphics, lineNumberMarginBounds);
					if ((marginClip.Right == lineNumberMarginBounds.Right) && (editor.LineNumberMarginBorderDashStyle != DashStyle.Custom))
						graphics.DrawLine(editor.RenderingCache.GetLineNumberMarginBorderPen(), marginClip.Right - 1, Math.Max(lineNumberMarginBounds.Top, marginClip.Top), marginClip.Right - 1, Math.Min(lineNumberMarginBounds.Bottom, marginClip.Bottom));
				}
			}

			// User margin
			if (!isPrintView && editor.UserMarginVisible) {
				marginClip = Rectangle.Intersect(userMarginBounds, clipRectangle);
				if ((marginClip.Width != 0) && (marginClip.Height != 0)) {
					editor.RenderingCache.RenderUserMarginBackground(graphics, userMarginBounds);
					if ((marginClip.Right == userMarginBounds.Right) && (editor.UserMarginBorderDashStyle != DashStyle.Custom))
						graphics.DrawLine(editor.RenderingCache.GetUserMarginBorderPen(), marginClip.Right - 1, Math.Max(userMarginBounds.Top, marginClip.Top), marginClip.Right - 1, Math.Min(userMarginBounds.Bottom, marginClip.Bottom));
				}
			}

			// Selection margin
			marginClip = Rectangle.Intersect(selectionMarginBounds, clipRectangle);
			if ((marginClip.Width != 0) && (marginClip.Height != 0)) {
				editor.RenderingCache.RenderSelectionMarginBackground(graphics, selectionMarginBounds);
				if ((marginClip.Right == selectionMarginBounds.Right) && (editor.SelectionMarginBorderDashStyle != DashStyle.Custom))
					graphics.DrawLine(editor.RenderingCache.GetSelectionMarginBorderPen(), marginClip.Right - 1, Math.Max(selectionMarginBounds.Top, marginClip.Top), marginClip.Right - 1, Math.Min(selectionMarginBounds.Bottom, marginClip.Bottom));
			}

			// Text area and column guides
			marginClip = Rectangle.Intersect(textAreaBounds, clipRectangle);
			if ((marginClip.Width != 0) && (marginClip.Height != 0)) {
				editor.RenderingCache.RenderTextAreaBackground(graphics, marginClip);

				foreach (ColumnGuide columnGuide in editor.ColumnGuides) {
					int xOffset = TextStartX;
					int xPos;
					if (columnGuide.ValueType == ColumnGuideValueType.Column)
						xPos = columnGuide.Value * editor.CharacterWidth;
					else
						xPos = columnGuide.Value;

					xPos += xOffset;

					if (marginClip.Contains(xPos, marginClip.Top)) {
						Pen pen = new Pen(columnGuide.Color);

						graphics.DrawLine(pen, xPos, marginClip.Top, xPos, marginClip.Bottom - 1);

						pen.Dispose();
					}
				}
			}

			// Word wrap margin
			marginClip = Rectangle.Intersect(wordWrapMarginBounds, clipRectangle);
			if ((marginClip.Width == 0) || (marginClip.Height == 0))
				return;

			editor.RenderingCache.RenderWordWrapMarginBackground(graphics, wordWrapMarginBounds);
			if ((marginClip.Left == wordWrapMarginBounds.Left) && (editor.WordWrapMarginBorderDashStyle != DashStyle.Custom))
				graphics.DrawLine(editor.RenderingCache.GetWordWrapMarginBorderPen(), marginClip.Left, Math.Max(wordWrapMarginBounds.Top, marginClip.Top), marginClip.Left, Math.Min(wordWrapMarginBounds.Bottom, marginClip.Bottom));
		}

		/// <summary>
		/// Renders the visible display lines along with their margins.
		/// </summary>
		/// <param name="graphics">The device context.</param>
		/// <param name="clipRectangle">The <see cref="Rectangle"/> clip region.</param>
		private void RenderDisplayLines(Graphics graphics, Rectangle clipRectangle) {

			DisplayLine	displayLine;
			Rectangle	lineBounds;
			Rectangle	displayLineClipRectangle;

			int			displayLineCount = displayLines.Count;

			int			lineHeight = editor.LineHeight;

			DocumentLine documentLine;

			bool		isFirstDisplayLine;

			int			indentationColumn = -1;

			bool		indicatorMarginVisible = editor.IndicatorMarginVisible;
			bool		lineNumberMarginVisible = isPrintView ? editor.PrintSettings.LineNumberMarginVisible : editor.LineNumberMarginVisible;
			bool		userMarginVisible = isPrintView ? false : editor.UserMarginVisible;

			int			y = textAreaBounds.Top + firstVisibleDisplayLineStartOffset;

			// Loop through each visible display line
			for (int displayLineIndex = firstVisibleDisplayLineIndex; ((displayLineIndex <= firstVisibleDisplayLineIndex + visibleDisplayLineCount - (isPrintView ? 1 : 0)) && (displayLineIndex < displayLineCount)); displayLineIndex++) {

				displayLine = displayLines[displayLineIndex];
				if (isPrintView && (displayLine.StartOffset > printRange.Max))
					break;

				documentLine = editor.Document.Lines[displayLine.DocumentLineIndex];

				lock (documentLine.Indicators.SyncRoot) {

					isFirstDisplayLine = (displayLine.StartOffset == documentLine.StartOffset);

					// Render the indicator margin
					if (indicatorMarginVisible && !isPrintView && isFirstDisplayLine) {
						lineBounds = new Rectangle(indicatorMarginBounds.Left, y, indicatorMarginBounds.Width, lineHeight);
						displayLineClipRectangle = Rectangle.Intersect(lineBounds, clipRectangle);
						displayLineClipRectangle = Rectangle.Intersect(indicatorMarginBounds, displayLineClipRectangle);
						if ((displayLineClipRectangle.Width != 0) && (displayLineClipRectangle.Height != 0)) {
							graphics.SetClip(displayLineClipRectangle);
							RenderLineIndicatorMargin(graphics, displayLineClipRectangle, documentLine, lineBounds);
							graphics.SetClip(clipRectangle);
						}
					}

					// Render the line number margin
					if (lineNumberMarginVisible && isFirstDisplayLine) {
						lineBounds = new Rectangle(lineNumberMarginBounds.Left, y, lineNumberMarginBounds.Width, lineHeight);
						displayLineClipRectangle = Rectangle.Intersect(lineBounds, clipRectangle);
						displayLineClipRectangle = Rectangle.Intersect(lineNumberMarginBounds, displayLineClipRectangle);
						if ((displayLineClipRectangle.Width != 0) && (displayLineClipRectangle.Height != 0)) {
							graphics.SetClip(displayLineClipRectangle);
							RenderLineNumberMargin(graphics, displayLineClipRectangle, documentLine.Index, documentLine.CustomLineNumber, lineBounds);
							graphics.SetClip(clipRectangle);
						}
					}

					// Render the user margin
					if (userMarginVisible) {
						lineBounds = new Rectangle(userMarginBounds.Left, y, userMarginBounds.Width, lineHeight);
						displayLineClipRectangle = Rectangle.Intersect(lineBounds, clipRectangle);
						displayLineClipRectangle = Rectangle.Intersect(userMarginBounds, displayLineClipRectangle);
						if ((displayLineClipRectangle.Width != 0) && (displayLineClipRectangle.Height != 0)) {
							graphics.SetClip(displayLineClipRectangle);
							RenderUserMargin(graphics, displayLineClipRectangle, documentLine.Index, displayLineIndex, lineBounds);
							graphics.SetClip(clipRectangle);
						}
					}

					// Render the outlining margin
					if (!isPrintView) {
						lineBounds = new Rectangle(selectionMarginBounds.Left, y, selectionMarginBounds.Width, lineHeight);
						displayLineClipRectangle = Rectangle.Intersect(lineBounds, clipRectangle);
						displayLineClipRectangle = Rectangle.Intersect(selectionMarginBounds, displayLineClipRectangle);
						if ((displayLineClipRectangle.Width != 0) && (displayLineClipRectangle.Height != 0)) {
							graphics.SetClip(displayLineClipRectangle);
							RenderOutliningMargin(graphics, displayLineClipRectangle, displayLine, lineBounds, displayLineIndex == displayLineCount - 1);
							graphics.SetClip(clipRectangle);
						}
					}

					// Render the text
					lineBounds = new Rectangle(textAreaBounds.Left, y, textAreaBounds.Width, lineHeight);
					displayLineClipRectangle = Rectangle.Intersect(lineBounds, clipRectangle);
					displayLineClipRectangle = Rectangle.Intersect(textAreaBounds, displayLineClipRectangle);
					if ((displayLineClipRectangle.Width != 0) && (displayLineClipRectangle.Height != 0)) {
						LineLayout layout = displayLines.CreateLayout(displayLineIndex);

						// Find the indentation column of a previous line if needed
						if ((indentationColumn == -1) && (layout.LastSegmentIndex >= layout.SegmentCount - 1)) {
							indentationColumn = 0;
							for (int previousIndex = displayLineIndex - 1; previousIndex >= 0; previousIndex--) {
								if (displayLines[previousIndex].Length > 1) {
									LineLayout previousLayout = displayLines.CreateLayout(previousIndex);
									if (previousLayout.LastSegmentIndex < previousLayout.SegmentCount - 1) {
										indentationColumn = previousLayout.TabStopCount;
										break;
									}
								}
							}
						}

						graphics.SetClip(displayLineClipRectangle);
						RenderDisplayLine(graphics, displayLineClipRectangle, documentLine, displayLineIndex, displayLine, layout, lineBounds, indentationColumn);
						graphics.SetClip(clipRectangle);

						if ((layout.SegmentCount > 1) && (layout.LastSegmentIndex < layout.SegmentCount - 1))
							indentationColumn = layout.TabStopCount;
					}

					// Update the Y value for the next loop
					y += lineHeight;
				}
			}

			graphics.SetClip(textAreaBounds);

			// Invert the caret
			if ((editorHasFocus || isDropSite) && (editor.SelectedView == this)) {
				Rectangle caretBounds = Rectangle.Intersect(editor.Caret.GetDisplayBounds(), textAreaBounds);
				if ((caretBounds.Width > 0) && (caretBounds.Height > 0))
					base.AddPendingGraphicsInversion(caretBounds);
			}

			// Draw the panning image
			if (isPanning && !isScrolling)
				DrawingHelper.DrawImage(graphics, (Image)editor.PanVerticalImage, panImageBounds.Left, panImageBounds.Top, 0.5f, RotateFlipType.RotateNoneFlipNone);
		}

		/// <summary>
		/// Renders the indicator glyphs of a document line.
		/// </summary>
		/// <param name="graphics">Graphics device to use.</param>
		/// <param name="clipRectangle">Visible portion of the control.</param>
		/// <param name="documentLine">The document line.</param>
		/// <param name="bounds">The position on the actual control to draw the glyphs.</param>
		private void RenderLineIndicatorMargin(Graphics graphics, Rectangle clipRectangle, DocumentLine documentLine, Rectangle bounds) {

			if (documentLine.Indicators.Count > 0) {

				// Get an array of the collection
				Indicator[]	indicatorArray = documentLine.Indicators.ToArray();

				// Loop through the array
				foreach (Indicator indicator in indicatorArray) {

					if (indicator is LineIndicator) {
						if (indicator.HasGlyph)
							indicator.DrawGlyph(graphics, new Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height));
						continue;
					}

					if (indicator is SpanIndicator) {
						if (indicator.HasGlyph) {
							if (((SpanIndicator)indicator).ContainsLine(documentLine))
								indicator.DrawGlyph(graphics, new Rectangle(bounds.Left, bounds.Top, bounds.Width - 1, bounds.Height));
						}
					}
				}
			}
		}

		/// <summary>
		/// Draws the line number text in the line number margin.
		/// </summary>
		/// <param name="graphics">Graphics device to use.</param>
		/// <param name="clipRectangle">Visible portion of the control.</param>
		/// <param name="lineNumber">The line number to render.</param>
		/// <param name="customLineNumber">The custom line number text, if any.</param>
		/// <param name="bounds">The position on the actual control to draw the text.</param>
		private void RenderLineNumberMargin(Graphics graphics, Rectangle clipRectangle, int lineNumber, string customLineNumber, Rectangle bounds) {

			// Render the text
			graphics.DrawString((customLineNumber != null ? customLineNumber : (editor.Document.AutoLineNumberingBase + lineNumber).ToString()), editor.LineNumberMarginFont, editor.RenderingCache.GetLineNumberMarginForeBrush(), new Rectangle(bounds.Left + 2, bounds.Top, bounds.Width - 5, bounds.Height), editor.RenderingCache.GetLineNumberMarginStringFormat());
		}

		/// <summary>
		/// Renders the outlining margin.
		/// </summary>
		/// <remarks>This method will render the +/- rectangles and connector lines.</remarks>
		/// <param name="graphics">Graphics device to use.</param>
		/// <param name="clipRectangle">Visible portion of the control.</param>
		/// <param name="displayLine">The <see cref="DisplayLine"/> being rendered.</param>
		/// <param name="bounds">The position on the actual control to draw.</param>
		/// <param name="lastDisplayLineIndex">Whether this is the last display line.</param>
		private void RenderOutliningMargin(Graphics graphics, Rectangle clipRectangle, DisplayLine displayLine, Rectangle bounds, bool lastDisplayLineIndex) {
			int size = Math.Max(8, Math.Min(bounds.Height - 9, bounds.Width - 6));
			int x;

			// Check for modification marking first
			if (editor.Document.LineModificationMarkingEnabled) {

				Color markingColor = editor.Document.Lines[displayLine.DocumentLineIndex].ModificationMarkColor;
				if (markingColor != Color.Empty) {

					SolidBrush brush = new SolidBrush(markingColor);
					graphics.FillRectangle(brush, bounds.Left, bounds.Top, size / 2 - 1, bounds.Height);
					brush.Dispose();
				}
			}

			if (editor.Document.Outlining.Mode != OutliningMode.None) {

				switch (displayLine.OutliningState) {

					case OutliningState.CollapsedChild:
						x = bounds.Left + size / 2 + 1;
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Top + (bounds.Height - size) / 2 + 1);
						graphics.FillRectangle(SystemBrushes.ControlLightLight, bounds.Left + 2, bounds.Top + (bounds.Height - size) / 2 + 2, size - 1, size - 1);
						graphics.DrawRectangle(SystemPens.ControlDark, bounds.Left + 1, bounds.Top + (bounds.Height - size) / 2 + 1, size, size);
						graphics.DrawLine(SystemPens.ControlDark, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size - 1, bounds.Top + bounds.Height / 2 + 1);
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + (bounds.Height - size) / 2 + 3, x, bounds.Top + (bounds.Height - size) / 2 + size - 1);
						if (!lastDisplayLineIndex)
							graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + (bounds.Height - size) / 2 + size + 1, x, bounds.Bottom);
						break;

					case OutliningState.End:
						x = bounds.Left + size / 2 + 1;
						if ((editor.ContentDividersVisible) && (displayLine.HasContentDividerAfter))
							graphics.DrawLine(editor.RenderingCache.GetContentDividerPen(), x, bounds.Top, x, bounds.Bottom);
						else {
							graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Top + bounds.Height / 2 + 1);
							graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size + 2, bounds.Top + bounds.Height / 2 + 1);
						}
						break;

					case OutliningState.Continue:
						x = bounds.Left + size / 2 + 1;
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Bottom);
						break;

					case OutliningState.ChildEnd:
						x = bounds.Left + size / 2 + 1;
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Bottom);
						if ((!editor.ContentDividersVisible) || (!displayLine.HasContentDividerAfter))
							graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size + 2, bounds.Top + bounds.Height / 2 + 1);
						break;

					case OutliningState.ExpandedChild:
						x = bounds.Left + size / 2 + 1;
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top, x, bounds.Top + (bounds.Height - size) / 2 + 1);
						graphics.FillRectangle(SystemBrushes.ControlLightLight, bounds.Left + 2, bounds.Top + (bounds.Height - size) / 2 + 2, size - 1, size - 1);
						graphics.DrawRectangle(SystemPens.ControlDark, bounds.Left + 1, bounds.Top + (bounds.Height - size) / 2 + 1, size, size);
						graphics.DrawLine(SystemPens.ControlDark, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size - 1, bounds.Top + bounds.Height / 2 + 1);
						if (!lastDisplayLineIndex)
							graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + (bounds.Height - size) / 2 + size + 1, x, bounds.Bottom);
						break;

					case OutliningState.None:
						break;

					case OutliningState.Expanded:
						graphics.FillRectangle(SystemBrushes.ControlLightLight, bounds.Left + 2, bounds.Top + (bounds.Height - size) / 2 + 2, size - 1, size - 1);
						graphics.DrawRectangle(SystemPens.ControlDark, bounds.Left + 1, bounds.Top + (bounds.Height - size) / 2 + 1, size, size);
						graphics.DrawLine(SystemPens.ControlDark, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size - 1, bounds.Top + bounds.Height / 2 + 1);
						break;

					case OutliningState.Collapsed:
						x = bounds.Left + size / 2 + 1;
						graphics.FillRectangle(SystemBrushes.ControlLightLight, bounds.Left + 2, bounds.Top + (bounds.Height - size) / 2 + 2, size - 1, size - 1);
						graphics.DrawRectangle(SystemPens.ControlDark, bounds.Left + 1, bounds.Top + (bounds.Height - size) / 2 + 1, size, size);
						graphics.DrawLine(SystemPens.ControlDark, bounds.Left + 3, bounds.Top + bounds.Height / 2 + 1, bounds.Left + size - 1, bounds.Top + bounds.Height / 2 + 1);
						graphics.DrawLine(SystemPens.ControlDark, x, bounds.Top + (bounds.Height - size) / 2 + 3, x, bounds.Top + (bounds.Height - size) / 2 + size - 1);
						break;
				}
			}

			// Draw content dividers
			if (editor.ContentDividersVisible) {
				x = bounds.Left + size / 2 + 1;
				if (displayLine.HasContentDividerBefore)
					graphics.DrawLine(editor.RenderingCache.GetContentDividerPen(), x, bounds.Top, bounds.Right - 1, bounds.Top);
				if (displayLine.HasContentDividerAfter)
					graphics.DrawLine(editor.RenderingCache.GetContentDividerPen(), x, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
			}
		}

		/// <summary>
		/// Draws the arrow that represents a visible tab character.
		/// </summary>
		/// <param name="graphics">The device context.</param>
		/// <param name="pen">The pen to draw with.</param>
		/// <param name="x">The left coordinate.</param>
		/// <param name="width">The width of the tab.</param>
		/// <param name="y">The vertical center coordinate.</param>
		private void DrawTabArrow(Graphics graphics, Pen pen, int x, int width, int y) {
			Point[] points = new Point[5];
			points[0] = new Point(x + 2, y);
			points[1] = new Point(x + width - 2, y);
			points[2] = new Point(x + width - 5, y - 3);
			points[3] = new Point(x + width - 2, y);
			points[4] = new Point(x + width - 5, y + 3);
			graphics.DrawLines(pen, points);
		}

		/// <summary>
		/// Renders a given display line.  The clip must be set to the appropriate rectangle before calling this method.
		/// </summary>
		/// <param name="graphics">Graphics device to use.</param>
		/// <param name="clipRectangle">The clip region.</param>
		/// <param name="documentLine">The document line that contains the display line.</param>
		/// <param name="displayLineIndex">The index of the display line.</param>
		/// <param name="displayLine">The display line to render.</param>
		/// <param name="layout">The layout of the display line.</param>
		/// <param name="bounds">The position on the actual control to draw the text.</param>
		/// <param name="indentationColumn">The indentation column used for indentation guides.</param>
		private void RenderDisplayLine(Graphics graphics, Rectangle clipRectangle, DocumentLine documentLine, int displayLineIndex, DisplayLine displayLine, LineLayout layout, Rectangle bounds, int indentationColumn) {

			TextPainter			painter;
			TextPainter			previousPainter;
			char				currentCharacter;
			Font				font;
			Brush				textBrush;
			HighlightingStyle	tokenHighlightingStyle;
			HighlightingStyle	previousHighlightingStyle;
			bool				renderSelected;
			string				characterString;
			int					startPosition;
			TextSegment			segment;

			// Determine if selected
			bool	hasFocus = editor.Focused || selection.PreventLossOfFocus;

			// Initialize hasCurrentLineHighlightingApplied
			bool	hasCurrentLineHighlightingApplied = false;

			// Cache some local variables
			float	renderX = bounds.Left;
			bool	renderCharacterByCharacter = editor.RenderCharacterByCharacter || isPrintView;
			bool	canRenderSelected = !editor.HideSelection ? true : hasFocus;
			Range	selectedColumnRange = selection.GetDisplayLineSelectionRange(displayLineIndex, displayLine);
			int		styleEndOffset = -1;
			StringFormat stringFormat = editor.RenderingCache.GetTextStringFormat();
			int		tabIndex = 0;

			bool	showSpaces = isPrintView ? editor.PrintSettings.WhitespaceSpacesVisible : editor.WhitespaceSpacesVisible;
			bool	showTabs   = isPrintView ? editor.PrintSettings.WhitespaceTabsVisible : editor.WhitespaceTabsVisible;

			float	renderWidth = 0;
			int		characterPosition = 0;
			int		segmentCount = layout.SegmentCount;
			int		guideColumn = (layout.LastSegmentIndex >= segmentCount - 1) ? indentationColumn : layout.TabStopCount;
			int		characterStartX = TextStartX;

			// Current line highlighting
			if (hasFocus && editor.CurrentLineHighlightingVisible && (selection.EndOffset >= layout.StartOffset) && (selection.EndOffset <= layout.EndOffset)) {
				hasCurrentLineHighlightingApplied = true;
				graphics.FillRectangle(editor.RenderingCache.GetCurrentLineBrush(), bounds);
				if (editor.CurrentLineHighlightBorderColor != Color.Empty) {
					graphics.DrawLine(editor.RenderingCache.GetCurrentLineBorderPen(), bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
					graphics.DrawLine(editor.RenderingCache.GetCurrentLineBorderPen(), bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
				}
			}
			else if (documentLine.BackColor != Color.Empty) {
				hasCurrentLineHighlightingApplied = true;
				graphics.FillRectangle(editor.RenderingCache.GetBrush(documentLine.BackColor), bounds);
			}

			// Go through until we get to the clipping point
			for (; characterPosition < segmentCount; characterPosition++) {
				segment = layout[characterPosition];

				// Obtain the current position
				renderX = characterStartX + segment.Position;
				if ((renderX + segment.Width) >= clipRectangle.Left)
					break;

				// Check for a tab
				switch (editor.Document[segment.EndOffset]) {

					case '\t':
						tabIndex += editor.Document.SpacesInTab - (tabIndex % editor.Document.SpacesInTab);
						break;

					case ' ':
						++tabIndex;
						break;

				}
			}

			// Adjust the start when printing a partial line
			if ((isPrintView) && (printRange.Min >= displayLine.StartOffset) && (printRange.Min <= displayLine.EndOffset)) {
				characterPosition = layout.FindIndexByEnd(printRange.Min);
				if (characterPosition < segmentCount)
					characterStartX = TextStartX - (int)layout[characterPosition].Position;
			}

			// Get pertinent data
			TokenCollection	tokens = editor.Document.Tokens;

			int			tokenIndex		= tokens.IndexOf(layout[Math.Min(characterPosition, layout.SegmentCount - 1)].EndOffset);
			Token		currentToken	= tokens[tokenIndex];
			SyntaxLanguage language		= currentToken.Language;

			// Render each character
			for (; characterPosition < segmentCount; characterPosition++) {

				startPosition = characterPosition;
				styleEndOffset = -1;
				currentCharacter = editor.Document[layout[characterPosition].EndOffset];

				tokenIndex = tokens.FindTokenIndex(tokenIndex, layout[characterPosition].EndOffset);
				currentToken = tokens[tokenIndex];
				language = currentToken.Language;

				if (currentToken.IsEndOfDocument) break;

				renderX = characterStartX + layout[characterPosition].Position;

				// Determine whether this character is part of a selection
				renderSelected = selectedColumnRange.Contains(layout[characterPosition].EndOffset) ? canRenderSelected : false;

				// Check for a collapsed outlining element
				if (layout[characterPosition].IsWide) {
					OutliningNode outliningNode = displayLine.Segments[displayLine.Segments.FindIndexByLine(layout[characterPosition].EndOffset)].Node;
					characterString = outliningNode.GetCollapsedText();
					renderWidth = layout[characterPosition].Width;
					tokenHighlightingStyle = editor.RenderingCache.GetCollapsedTextHighlightingStyle();
					previousHighlightingStyle = null;
				}
				else {
					characterString = currentCharacter.ToString();
					renderWidth = layout[characterPosition].Width;

					// Skip characters past the print range
					if (isPrintView) {
						if (layout[characterPosition].EndOffset >= printRange.Max)
							continue;
					}

					tokenHighlightingStyle = currentToken.HighlightingStyle;
					previousHighlightingStyle = null;

					// Check for indicator styles
					for (int indicatorIndex = documentLine.Indicators.Count - 1; indicatorIndex >= 0; indicatorIndex--) {
						Indicator indicator = documentLine.Indicators[indicatorIndex];

						if (indicator.HasStyleAssignment) {
							if (!(indicator is SpanIndicator))
								continue;

							Range indicatorRange = ((SpanIndicator)indicator).GetRange();
							if (!indicatorRange.Contains(layout[characterPosition].EndOffset))
								continue;

							styleEndOffset = indicatorRange.Max;

							HighlightingStyle indicatorStyle = indicator.GetHighlightingStyle();
							if (indicatorStyle == null)
								break;

							previousHighlightingStyle = tokenHighlightingStyle;
							tokenHighlightingStyle = indicatorStyle;
							break;
						}

						if (indicator is CodeSnippetIndicator) {
							CodeSnippetIndicator codeSnippetIndicator = (CodeSnippetIndicator)indicator;
							Range codeSnippetIndicatorRange = codeSnippetIndicator.GetRange();
							if (codeSnippetIndicatorRange.Contains(layout[characterPosition].EndOffset)) {

								styleEndOffset = codeSnippetIndicatorRange.Max;

								previousHighlightingStyle = tokenHighlightingStyle;

								if (codeSnippetIndicator.IsDependent)
									tokenHighlightingStyle = editor.RenderingCache.GetDependentFieldHighlightingStyle();
								else
									tokenHighlightingStyle = editor.RenderingCache.GetFieldHighlightingStyle();
							}
						}
					}

					if ((currentCharacter != '\t') && (currentCharacter != ' ') && (!bracketHighlighting.IsHighlightedBracket(currentToken))) {

						// See how many more of the same style we can render at a time
						for (int nextPosition = characterPosition + 1; nextPosition < segmentCount; nextPosition++) {

							if (layout[nextPosition].IsWide)
								break;

							if (isPrintView) {
								if (layout[nextPosition].EndOffset >= printRange.Max)
									break;
							}

							char nextCharacter = editor.Document[layout[nextPosition].EndOffset];
							int nextTokenIndex = tokens.FindTokenIndex(tokenIndex, layout[nextPosition].EndOffset);
							Token nextToken = tokens[nextTokenIndex];

							bool isWhitespace = ((nextCharacter == '\t') || (nextCharacter == ' '));
							if (isWhitespace || nextToken.IsEndOfDocument || ((!currentToken.HasSameDefinitionAs(nextToken)) && (((!renderSelected) && (!tokenHighlightingStyle.Equals(nextToken.HighlightingStyle))) || (!tokenHighlightingStyle.HasSameFormatting(nextToken.HighlightingStyle)))) || bracketHighlighting.IsHighlightedBracket(nextToken))
								break;

							if (canRenderSelected) {
								if (renderSelected != selectedColumnRange.Contains(layout[nextPosition].EndOffset))
									break;
							}

							if (styleEndOffset != -1) {
								if (layout[nextPosition].EndOffset >= styleEndOffset)
									break;
							}
							else {

								// Check for intersection with an indicator at this point
								bool indicatorFound = false;
								for (int indicatorIndex = documentLine.Indicators.Count - 1; indicatorIndex >= 0; indicatorIndex--) {
									Indicator indicator = documentLine.Indicators[indicatorIndex];

									if ((indicator.HasStyleAssignment) || (indicator is CodeSnippetIndicator)) {
										if (indicator is SpanIndicator) {
											if (((SpanIndicator)indicator).GetRange().Contains(layout[nextPosition].EndOffset)) {
												indicatorFound = true;
												break;
											}
										}
									}
								}

								if (indicatorFound) break;
							}

							characterString += nextCharacter;
							characterPosition++;
							renderWidth += layout[characterPosition].Width;

							if (renderX + renderWidth >= clipRectangle.Right)
								break;
						}
					}
				}

				painter = editor.RenderingCache.GetTextPainter(graphics, tokenHighlightingStyle);
				if (previousHighlightingStyle != null)
					previousPainter = editor.RenderingCache.GetTextPainter(graphics, previousHighlightingStyle);
				else
					previousPainter = null;

				// Render the background
				if (renderSelected) {
					if (hasFocus && editorHasFocus) graphics.FillRectangle(editor.RenderingCache.GetSelectionBrush(), renderX, bounds.Y, renderWidth, bounds.Height);
					else graphics.FillRectangle(editor.RenderingCache.GetInactiveSelectionBrush(), renderX, bounds.Y, renderWidth, bounds.Height);
				}
				else if (tokenHighlightingStyle.BackColor != Color.Empty)
					graphics.FillRectangle(painter.BackBrush, renderX, bounds.Y, renderWidth, bounds.Height);
				else if ((!hasCurrentLineHighlightingApplied) && (language.BackColor != Color.Empty))
					graphics.FillRectangle(editor.RenderingCache.GetBrush(language.BackColor), renderX, bounds.Y, renderWidth, bounds.Height);

				// Draw bracket, if need be
				textBrush = null;
				if ((!renderSelected) && (bracketHighlighting.IsHighlightedBracket(currentToken)) && (!layout[characterPosition].IsWide) && (editorHasFocus || editor.IntelliPrompt.MemberList.Visible)) {

					// Fill a background
					if (editor.BracketHighlightBackColor != Color.Empty)
						graphics.FillRectangle(editor.RenderingCache.GetBracketBackBrush(), renderX, bounds.Y, renderWidth, bounds.Height);

					if (editor.BracketHighlightBorderColor != Color.Empty) {

						// Draw a border around it
						Pen bPen = editor.RenderingCache.GetBracketBorderPen();
						graphics.DrawLine(bPen, renderX, bounds.Y, renderX + renderWidth - 1, bounds.Y);
						graphics.DrawLine(bPen, renderX, bounds.Bottom - 1, renderX + renderWidth - 1, bounds.Bottom - 1);

						if (currentToken.StartOffset == layout[startPosition].EndOffset)
							graphics.DrawLine(bPen, renderX, bounds.Y, renderX, bounds.Bottom - 1);
						if (currentToken.EndOffset == layout[characterPosition].EndOffset)
							graphics.DrawLine(bPen, renderX + renderWidth - 1, bounds.Y, renderX + renderWidth - 1, bounds.Bottom - 1);
					}

					// Special handling for text color, if applicable
					if (editor.BracketHighlightForeColor != Color.Empty)
						textBrush = editor.RenderingCache.GetBracketForeBrush();
				}
				else {
					if (renderSelected)
						textBrush = editor.RenderingCache.GetSelectedTextBrush();
				}

				// For collapsed elements, draw a border because the string rendering won't be of much use
				if (layout[characterPosition].IsWide) {
					Pen bPen = renderSelected ? editor.RenderingCache.GetSelectedTextPen() : new Pen(tokenHighlightingStyle.ForeColor);
					graphics.DrawLine(bPen, renderX + 1, bounds.Y, renderX + renderWidth - 2, bounds.Y);
					graphics.DrawLine(bPen, renderX, bounds.Y + 1, renderX, bounds.Bottom - 2);
					graphics.DrawLine(bPen, renderX + 1, bounds.Bottom - 1, renderX + renderWidth - 2, bounds.Bottom - 1);
					graphics.DrawLine(bPen, renderX + renderWidth - 1, bounds.Y + 1, renderX + renderWidth - 1, bounds.Bottom - 2);
					if (!renderSelected) bPen.Dispose();
				}

				font = editor.RenderingCache.GetFont(tokenHighlightingStyle);

				switch (characterString) {

					case " ":
						if (showSpaces)
							graphics.FillRectangle(renderSelected ? editor.RenderingCache.GetSelectedTextBrush() : editor.RenderingCache.GetWhitespaceBrush(), renderX + (int)(renderWidth / 2) - 1, bounds.Y + bounds.Height / 2 - 1, 2, 2);
						if (!renderSelected && editor.IndentationGuidesVisible && characterPosition > 0)
							if ((tabIndex / editor.Document.SpacesInTab) <= guideColumn)
								if ((tabIndex % editor.Document.SpacesInTab) == 0)
									graphics.DrawLine(editor.RenderingCache.GetIndentationGuidePen(), renderX, bounds.Top, renderX, bounds.Bottom);
						++tabIndex;
						break;

					case "\t":
						if (showTabs)
							DrawTabArrow(graphics, renderSelected ? editor.RenderingCache.GetSelectedTextPen() : editor.RenderingCache.GetWhitespacePen(), (int)renderX, (int)renderWidth, bounds.Y + bounds.Height / 2);
						if (!renderSelected && editor.IndentationGuidesVisible && characterPosition > 0)
							if ((tabIndex / editor.Document.SpacesInTab) <= guideColumn)
								if ((tabIndex % editor.Document.SpacesInTab) == 0)
									graphics.DrawLine(editor.RenderingCache.GetIndentationGuidePen(), renderX, bounds.Top, renderX, bounds.Bottom);
						tabIndex += editor.Document.SpacesInTab - (tabIndex % editor.Document.SpacesInTab);
						break;

					default:
						// Fix brush if null
						if (textBrush == null)
							textBrush = ((tokenHighlightingStyle.ForeColor == Color.Empty) && (previousPainter != null)) ? previousPainter.ForeBrush : painter.ForeBrush;

						// Render the text
						if (renderCharacterByCharacter) {
							if (layout[startPosition].Length > 1)
								graphics.DrawString(characterString, font, textBrush, new RectangleF(renderX, bounds.Y, 2.147484E+09F, bounds.Height), stringFormat);
							else
								RenderCharacterByCharacter(graphics, new RectangleF(renderX, bounds.Y, 2.147484E+09F, bounds.Height), characterString, font, textBrush, layout, startPosition);
						}
						else
							graphics.DrawString(characterString, font, textBrush, new RectangleF(renderX, bounds.Y, 2.147484E+09F, bounds.Height), stringFormat);

						// Manage internal character index
						renderX += renderWidth;
						tabIndex += characterString.Length;
						break;
				}

				// Stop at the edge
				if (renderX >= clipRectangle.Right)
					break;
			}

			// Render the remainder of the area with the language back color
			if (!hasCurrentLineHighlightingApplied && (language.BackColor != Color.Empty))
				graphics.FillRectangle(editor.RenderingCache.GetBrush(language.BackColor), new RectangleF(renderX, bounds.Y, clipRectangle.Right - renderX, bounds.Height));

			// Indentation guides
			if ((layout.LastSegmentIndex >= segmentCount - 1) && (editor.IndentationGuidesVisible)) {

				// See if the line has less characters than the stop tab
				if (segmentCount <= 1) {
					renderX = characterStartX + editor.Document.SpacesInTab * editor.RenderingCache.GetCharacterWidth(graphics, ' ', currentToken.HighlightingStyle);
				}
				else {

					// Determine X position of the next tab for the previous ending
					tabIndex = 0;
					for (characterPosition = 0; characterPosition < segmentCount; characterPosition++) {
						switch (editor.Document[layout[characterPosition].EndOffset]) {

							case '\t':
								tabIndex += editor.Document.SpacesInTab - (tabIndex % editor.Document.SpacesInTab);
								break;

							case ' ':
								++tabIndex;
								break;

						}
					}

					renderX = characterStartX + layout[segmentCount - 1].Position;

					// Fill the tabIndex to the next tab stop
					guideColumn -= (tabIndex - 1) / editor.Document.SpacesInTab;
					for (; tabIndex % editor.Document.SpacesInTab != 0; tabIndex++)
						renderX += editor.RenderingCache.GetCharacterWidth(graphics, ' ', currentToken.HighlightingStyle);
				}

				// Render indentation guides
				for (int guideIndex = 0; guideIndex < guideColumn; guideIndex++) {

					// Render the line
					graphics.DrawLine(editor.RenderingCache.GetIndentationGuidePen(), renderX, bounds.Top, renderX, bounds.Bottom);

					// Increment
					renderX += editor.Document.SpacesInTab * editor.RenderingCache.GetCharacterWidth(graphics, ' ', currentToken.HighlightingStyle);
				}
			}

			// Render the end of line area
			if (displayLineIndex != displayLines.Count - 1) {
				RectangleF newEol;
				if (segmentCount == 0) {
					newEol = new RectangleF(bounds.Left, bounds.Y, editor.CharacterWidth, bounds.Height);
				}
				else {
					newEol = new RectangleF(characterStartX + layout[segmentCount - 1].Position, bounds.Y, editor.CharacterWidth, bounds.Height);
					if (!displayLine.HasHardLineBreak)
						newEol.Offset(layout[segmentCount - 1].Width, 0);
				}

				bool wordWrapGlyphVisible = isPrintView ? editor.PrintSettings.WordWrapGlyphVisible : editor.WordWrapGlyphVisible;
				bool lineEndsVisible = isPrintView ? editor.PrintSettings.WhitespaceLineEndsVisible : editor.WhitespaceLineEndsVisible;

				if ((selectedColumnRange.Min <= layout.EndOffset) && (selectedColumnRange.Max > layout.EndOffset) && ((!editor.HideSelection) || hasFocus)) {
					if (wordWrapGlyphVisible) {
						if (!displayLine.HasHardLineBreak)
							RenderWordWrapGlyph(graphics, new Rectangle(GetVisibleTextBounds().Right - (isPrintView ? 0 : (int)newEol.Width), bounds.Top, (int)newEol.Width, bounds.Height));
					}
					else {
						if (hasFocus && editorHasFocus)
							graphics.FillRectangle(editor.RenderingCache.GetSelectionBrush(), newEol);
						else
							graphics.FillRectangle(editor.RenderingCache.GetInactiveSelectionBrush(), newEol);

						if (lineEndsVisible) {
							string eolCharacter;
							if (!displayLine.HasHardLineBreak)
								eolCharacter = editor.WhitespaceSoftLineEndCharacter.ToString();
							else
								eolCharacter = editor.WhitespaceHardLineEndCharacter.ToString();

							graphics.DrawString(eolCharacter, editor.RenderingCache.GetEndOfLineFont(), editor.RenderingCache.GetSelectedTextBrush(), newEol.X, newEol.Y, stringFormat);
						}
					}
				}
				else if (wordWrapGlyphVisible) {
					if (!displayLine.HasHardLineBreak)
						RenderWordWrapGlyph(graphics, new Rectangle(GetVisibleTextBounds().Right - (isPrintView ? 0 : (int)newEol.Width), bounds.Top, (int)newEol.Width, bounds.Height));
				}
				else if (lineEndsVisible) {
					string eolCharacter;
					if (!displayLine.HasHardLineBreak)
						eolCharacter = editor.WhitespaceSoftLineEndCharacter.ToString();
					else
						eolCharacter = editor.WhitespaceHardLineEndCharacter.ToString();

					graphics.DrawString(eolCharacter, editor.RenderingCache.GetEndOfLineFont(), SystemBrushes.WindowText, newEol.X, newEol.Y, stringFormat);
				}
			}

			// Draw content dividers
			if (editor.ContentDividersVisible) {

				if (displayLine.HasContentDividerBefore)
					if (editor.ContentDividerDashStyle != DashStyle.Custom)
						graphics.DrawLine(editor.RenderingCache.GetContentDividerPen(), bounds.Left, bounds.Top, bounds.Right - 1, bounds.Top);
				if (displayLine.HasContentDividerAfter)
					if (editor.ContentDividerDashStyle != DashStyle.Custom)
						graphics.DrawLine(editor.RenderingCache.GetContentDividerPen(), bounds.Left, bounds.Bottom - 1, bounds.Right - 1, bounds.Bottom - 1);
			}

			// Indicator adornments
			if (documentLine.Indicators.Count > 0) {
				Indicator[] indicators = documentLine.Indicators.ToArray();

				foreach (Indicator indicator in indicators)
					if ((indicator.HasAdornments) && (indicator is SpanIndicator)) {

						Range indicatorRange = ((SpanIndicator)indicator).GetRange();
						float indicatorStart = Int32.MaxValue;
						float indicatorEnd = 0;

						// Loop through everything
						for (characterPosition = 0; characterPosition < segmentCount; characterPosition++) {
							segment = layout[characterPosition];
							if (indicatorRange.Contains(segment.EndOffset)) {
								indicatorStart = Math.Min(indicatorStart, segment.Position);
								indicatorEnd = Math.Max(indicatorEnd, segment.Position + segment.Width);
							}
						}

						if (indicatorStart <= indicatorEnd)
							indicator.DrawMarks(graphics, new Rectangle((int)(characterStartX + indicatorStart), bounds.Top, (int)(indicatorEnd - indicatorStart), bounds.Height));
					}
			}
		}

		/// <summary>
		/// Renders the user margin for a display line.
		/// </summary>
		/// <param name="graphics">The device context.</param>
		/// <param name="clipRectangle">The clip region.</param>
		/// <param name="documentLineIndex">The index of the document line.</param>
		/// <param name="displayLineIndex">The index of the display line.</param>
		/// <param name="bounds">The bounds of the margin for the display line.</param>
		private void RenderUserMargin(Graphics graphics, Rectangle clipRectangle, int documentLineIndex, int displayLineIndex, Rectangle bounds) {

			// Determine the range of display lines belonging to the document line
			Range displayLineRange = new Range(displayLineIndex, displayLineIndex);
			for (int index = displayLineIndex - 1; index >= 0; index--) {
				if (displayLines[index].DocumentLineIndex != documentLineIndex)
					break;
				displayLineRange.Min = index;
			}
			for (int index = displayLineIndex + 1; index < displayLines.Count; index++) {
				if (displayLines[index].DocumentLineIndex != documentLineIndex)
					break;
				displayLineRange.Max = index;
			}

			UserMarginPaintEventArgs args = new UserMarginPaintEventArgs(graphics, clipRectangle, this, documentLineIndex, displayLineRange, displayLineIndex, bounds, editor.UserMarginFont, editor.UserMarginForeColor);
			editor.RelayUserMarginPaint(args);

			if (args.Text != null) {
				Brush brush = new SolidBrush(args.ForeColor);
				graphics.DrawString(args.Text, args.Font, brush, new Rectangle(bounds.Left + 2, bounds.Top, bounds.Width - 5, bounds.Height), editor.RenderingCache.GetUserMarginStringFormat());
				brush.Dispose();
			}
		}

		/// <summary>
		/// Draws the word wrap glyph.
		/// </summary>
		/// <param name="graphics">The drawing surface.</param>
		/// <param name="displayBounds">The glyph bounding rectangle.</param>
		private void RenderWordWrapGlyph(Graphics graphics, Rectangle displayBounds) {

			Size size;
			int locationX;
			int locationY;

			if (displayBounds.Width >= 8) {

				if (displayBounds.Width >= 11) {
					size = new Size(11, 10);
					locationX   = displayBounds.Left + Math.Max(0, (displayBounds.Width - size.Width) / 2);
					locationY   = displayBounds.Top + (displayBounds.Height - size.Height) / 2;

					graphics.DrawLines(editor.RenderingCache.GetWordWrapGlyphPen(),
					                   new Point[11] {
					                                 	new Point(locationX + 0, locationY + 0),
					                                 	new Point(locationX + 8, locationY + 0),
					                                 	new Point(locationX + 10, locationY + 2),
					                                 	new Point(locationX + 10, locationY + 4),
					                                 	new Point(locationX + 8, locationY + 6),
					                                 	new Point(locationX + 1, locationY + 6),
					                                 	new Point(locationX + 4, locationY + 3),
					                                 	new Point(locationX + 4, locationY + 9),
					                                 	new Point(locationX + 1, locationY + 6),
					                                 	new Point(locationX + 3, locationY + 5),
					                                 	new Point(locationX + 3, locationY + 7)
					                                 });
				}
				else {
					size = new Size(8, 7);
					locationX   = displayBounds.Left + Math.Max(0, (displayBounds.Width - size.Width) / 2);
					locationY   = displayBounds.Top + (displayBounds.Height - size.Height) / 2;

					graphics.DrawLines(editor.RenderingCache.GetWordWrapGlyphPen(),
					                   new Point[9] {
					                                	new Point(locationX + 0, locationY + 0),
					                                	new Point(locationX + 5, locationY + 0),
					                                	new Point(locationX + 7, locationY + 1),
					                                	new Point(locationX + 7, locationY + 3),
					                                	new Point(locationX + 6, locationY + 4),
					                                	new Point(locationX + 1, locationY + 4),
					                                	new Point(locationX + 3, locationY + 2),
					                                	new Point(locationX + 3, locationY + 6),
					                                	new Point(locationX + 1, locationY + 4)
					                                });
				}
			}
			else {
				size = new Size(5, 7);
				locationX   = displayBounds.Left + Math.Max(0, (displayBounds.Width - size.Width) / 2);
				locationY   = displayBounds.Top + (displayBounds.Height - size.Height) / 2;

				graphics.DrawLines(editor.RenderingCache.GetWordWrapGlyphPen(),
				                   new Point[9] {
				                                	new Point(locationX + 0, locationY + 0),
				                                	new Point(locationX + 3, locationY + 0),
				                                	new Point(locationX + 4, locationY + 1),
				                                	new Point(locationX + 4, locationY + 3),
				                                	new Point(locationX + 3, locationY + 4),
				                                	new Point(locationX + 0, locationY + 4),
				                                	new Point(locationX + 2, locationY + 2),
				                                	new Point(locationX + 2, locationY + 6),
				                                	new Point(locationX + 0, locationY + 4)
				                                });
			}
		}

		/// <summary>
		/// Called when the caret needs to be painted.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void OnCaretPaint(object sender, EventArgs e) {

			if (editorHasFocus || isDropSite || (editor.SelectedView == this) || !editor.Caret.Visible) {
				if (editor == null)
					return;

				Rectangle invalidateBounds = Rectangle.Intersect(textAreaBounds, editor.Caret.Bounds);
				if (invalidateBounds.Width <= 0)
					return;

				if (invalidateBounds.Height <= 0)
					return;

				base.Invalidate(invalidateBounds);
			}
		}

		/// <summary>
		/// Performs the mouse drag operation on timer events.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void OnMouseTimerTick(object sender, EventArgs e) {

			// Stop the timer
			editor.EditorViewMouseTimer.Enabled = false;

			Point mousePoint;
			int visibleAreaIndex;

			switch (mouseDragMode) {

				case MouseDragMode.PossibleDragDrop:
					BeginDragDrop();
					break;

				case MouseDragMode.Selection:
				case MouseDragMode.WordSelection:
				case MouseDragMode.DragMove:
				case MouseDragMode.DragCopy:
				case MouseDragMode.LineSelection: {

					mousePoint = editor.PointToClient(System.Windows.Forms.Cursor.Position);
					visibleAreaIndex = firstVisibleDisplayLineIndex;
					int adjustX = firstVisibleX;
					int locationX = mousePoint.X;
					int locationY = mousePoint.Y;

					// Adjust vertically
					if (mousePoint.Y < textAreaBounds.Top) {
						locationY = textAreaBounds.Top;
						if ((textAreaBounds.Top - mousePoint.Y) >= 10) {
							if ((textAreaBounds.Top - mousePoint.Y) >= 20)
								visibleAreaIndex -= 5;
							else
								visibleAreaIndex -= 2;
						}
						else
							visibleAreaIndex--;

						visibleAreaIndex = Math.Max(0, visibleAreaIndex);
					}
					else if (mousePoint.Y > textAreaBounds.Bottom) {
						locationY = textAreaBounds.Bottom;
						if ((mousePoint.Y - textAreaBounds.Bottom) >= 10) {
							if ((mousePoint.Y - textAreaBounds.Bottom) >= 20)
								visibleAreaIndex += 5;
							else
								visibleAreaIndex += 2;
						}
						else
							visibleAreaIndex++;
					}

					// Adjust horizontally
					if (mousePoint.X < textAreaBounds.Left) {
						locationX = textAreaBounds.Left;
						if ((textAreaBounds.Left - mousePoint.X) >= 10) {
							if ((textAreaBounds.Left - mousePoint.X) >= 20)
								adjustX -= 5 * editor.CharacterWidth;
							else
								adjustX -= 2 * editor.CharacterWidth;
						}
						else
							adjustX -= editor.CharacterWidth;

						adjustX = Math.Max(0, adjustX);
					}
					else if (mousePoint.X > textAreaBounds.Right) {
						locationX = textAreaBounds.Right;
						if ((mousePoint.X - textAreaBounds.Right) >= 10) {
							if ((mousePoint.X - textAreaBounds.Right) >= 20)
								adjustX += 5 * editor.CharacterWidth;
							else
								adjustX += 2 * editor.CharacterWidth;
						}
						else
							adjustX += editor.CharacterWidth;
					}

					if ((mouseDragMode == MouseDragMode.LineSelection) && (!textAreaBounds.Contains(mousePoint)) && (!selectionMarginBounds.Contains(mousePoint))) {

						// Select whole lines
						int lineOffset = OffsetFromLocation(new Point(locationX, locationY), LocationToOffsetAlgorithm.BestFit);
						int lineIndex = displayLines.IndexOf(lineOffset);
						if (dragReferenceDisplayLineIndex > lineIndex) {
							if (dragReferenceDisplayLineIndex >= displayLines.Count - 1)
								selection.SetRange(Math.Min(editor.Document.Length, displayLines[dragReferenceDisplayLineIndex].EndOffset + 1), displayLines[lineIndex].StartOffset);
							else
								selection.SetRange(displayLines[dragReferenceDisplayLineIndex + 1].StartOffset, displayLines[lineIndex].StartOffset);
						}
						else {
							if (lineIndex >= displayLines.Count - 1)
								selection.SetRange(displayLines[dragReferenceDisplayLineIndex].StartOffset, Math.Min(editor.Document.Length, displayLines[lineIndex].EndOffset + 1));
							else
								selection.SetRange(displayLines[dragReferenceDisplayLineIndex].StartOffset, displayLines[lineIndex + 1].StartOffset);
						}
						ScrollToPosition(visibleAreaIndex, adjustX);
					}
					else if (!textAreaBounds.Contains(mousePoint)) {
						switch (mouseDragMode) {

							case MouseDragMode.Selection:
							case MouseDragMode.WordSelection: {
								int offset = OffsetFromLocation(new Point(locationX, locationY), LocationToOffsetAlgorithm.BestFit);
								if (mouseDragMode == MouseDragMode.WordSelection) {
									Range startWordRange = editor.Document.GetWordRange(Math.Min(offset, dragReferenceOffset));
									Range endWordRange = editor.Document.GetWordRange(Math.Max(offset, dragReferenceOffset));
									selection.SetRange(startWordRange.Min, endWordRange.Max);
								}
								else
									selection.SetEndOffset(offset);
								ScrollToPosition(visibleAreaIndex, adjustX);
								break;
							}

						}
					}
					break;
				}

				case MouseDragMode.Panning:
					mousePoint = editor.PointToClient(System.Windows.Forms.Cursor.Position);
					visibleAreaIndex = firstVisibleDisplayLineIndex;

					if (mousePoint.Y < panImageBounds.Top) {

						// Scroll up
						if ((panImageBounds.Top - mousePoint.Y) >= 30) {
							if ((panImageBounds.Top - mousePoint.Y) >= 100)
								visibleAreaIndex -= 5;
							else
								visibleAreaIndex -= 2;
						}
						else
							visibleAreaIndex--;
						FirstVisibleDisplayLineIndex = visibleAreaIndex;
					}
					else if (mousePoint.Y >= panImageBounds.Bottom) {

						// Scroll down
						if ((mousePoint.Y - panImageBounds.Bottom) >= 30) {
							if ((mousePoint.Y - panImageBounds.Bottom) >= 100)
								visibleAreaIndex += 5;
							else
								visibleAreaIndex += 2;
						}
						else
							visibleAreaIndex++;
						FirstVisibleDisplayLineIndex = visibleAreaIndex;
					}
					break;
			}

			editor.EditorViewMouseTimer.Start();
		}

		/// <summary>
		/// Called when the horizontal scroll bar value changes.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void OnHorizontalScrollBarValueChanged(object sender, EventArgs e) {

			// Update to the new value
			SetFirstVisibleX(horizontalScrollBar.Value);

			// Call event
			editor.RelayViewHorizontalScroll(new EditorViewEventArgs(this));
		}

		/// <summary>
		/// Called when a selection in this view changes.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="SelectionEventArgs"/> that contains the event data.</param>
		private void OnSelectionChanged(object sender, SelectionEventArgs e) {

			// Check for bracket highlighting
			if (editor.BracketHighlightingVisible)
				bracketHighlighting.UpdateHighlighting();
			else
				bracketHighlighting.ClearHighlighting();

			// Invalidate the changed area
			OnDisplayLinesDirty(e.DirtyRange);

			// Adjust the caret
			if (editor.SelectedView == this) {
				if (editor.Caret != null)
					editor.Caret.SetVisibleState(false);
				editor.Update();
				ScrollToCaret();
				if (editor.Caret != null)
					editor.Caret.ResetBlink();
			}

			// Check for event being suspended
			if (selection.EventsSuspended) return;

			editor.RelaySelectionChanged(e);
		}

		/// <summary>
		/// Called when the vertical scroll bar thumb is released.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void OnVerticalScrollBarThumbScrolled(object sender, EventArgs e) {
			if (verticalScrollBarHintWindow != null) {
				((Control)verticalScrollBarHintWindow).Hide();
				((System.ComponentModel.Component)verticalScrollBarHintWindow).Dispose();
				verticalScrollBarHintWindow = null;
			}
		}

		/// <summary>
		/// Called when the vertical scroll bar thumb begins to be dragged.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void OnVerticalScrollBarThumbScrolling(object sender, EventArgs e) {
			if (verticalScrollBarHintWindow != null) {
				((Control)verticalScrollBarHintWindow).Hide();
				((System.ComponentModel.Component)verticalScrollBarHintWindow).Dispose();
				verticalScrollBarHintWindow = null;
			}

			if (!editor.VerticalScrollBarHintEnabled) return;

			verticalScrollBarHintWindow = new InfoTipPopup(editor.IntelliPrompt);
			Rectangle screenRectangle = ((Control)verticalScrollBar).RectangleToScreen(((Control)verticalScrollBar).ClientRectangle);
			verticalScrollBarHintWindow.SetMaxWidth(Screen.FromRectangle(screenRectangle).WorkingArea.Width);

			// Size the window for the largest possible text
			verticalScrollBarHintWindow.SetTipText(string.Format(editor.VerticalScrollBarHintDefaultText, editor.Document.Lines.Count, editor.Document.Lines.Count));
			verticalScrollBarHintWindow.FitToContent();
			verticalScrollBarHintWindow.SetTipText(string.Format(editor.VerticalScrollBarHintDefaultText, displayLines[FirstVisibleDisplayLineIndex].DocumentLineIndex + 1, editor.Document.Lines.Count));

			((Control)verticalScrollBarHintWindow).Location = new Point((screenRectangle.Left - ((Control)verticalScrollBarHintWindow).Width) - 1, screenRectangle.Top + screenRectangle.Height / 2);
			verticalScrollBarHintWindow.ShowPopup((Control)editor, false);
		}

		/// <summary>
		/// Called when the vertical scroll bar value changes.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void OnVerticalScrollBarValueChanged(object sender, EventArgs e) {

			// Update to the new value
			SetFirstVisibleDisplayLineIndex(verticalScrollBar.Value);

			if (verticalScrollBarHintWindow != null)
				verticalScrollBarHintWindow.SetTipText(string.Format(editor.VerticalScrollBarHintDefaultText, displayLines[FirstVisibleDisplayLineIndex].DocumentLineIndex + 1, editor.Document.Lines.Count));

			editor.RelayViewVerticalScroll(new EditorViewEventArgs(this));
		}

		/// <summary>
		/// Sets the mouse drag mode of the editor view.
		/// </summary>
		/// <param name="mode">The new <see cref="MouseDragMode"/>.</param>
		private void SetMouseDragMode(MouseDragMode mode) {

			// Kill the mouse timer
			editor.EditorViewMouseTimer.Enabled = false;

			editor.RefreshViews();

			mouseDragMode = mode;

			switch (mouseDragMode) {

				case MouseDragMode.Selection:
				case MouseDragMode.WordSelection:
				case MouseDragMode.DragMove:
				case MouseDragMode.DragCopy:
				case MouseDragMode.LineSelection:
					editor.EditorViewMouseTimer.Interval = 50;
					editor.EditorViewMouseTimer.Start();
					break;

				case MouseDragMode.Panning:
					PositionPanImage(editor.PointToClient(Control.MousePosition));

					editor.EditorViewMouseTimer.Interval = 75;
					editor.EditorViewMouseTimer.Start();
					break;

				case MouseDragMode.PossibleDragDrop:
					editor.EditorViewMouseTimer.Interval = 500;
					editor.EditorViewMouseTimer.Start();
					break;

			}
		}

		/// <summary>
		/// Starts a drag and drop operation for the selected text.
		/// </summary>
		private void BeginDragDrop() {
			SetMouseDragMode(MouseDragMode.Normal);
			base.ReleaseMouseCapture();
			editor.SetSelectedViewReference(this);
		}

		/// <summary>
		/// Renders the given string character by character.
		/// </summary>
		/// <param name="g">The device context.</param>
		/// <param name="bounds">The rectangle to use for rendering.</param>
		/// <param name="text">The string of text to render.</param>
		/// <param name="font">The font to render with.</param>
		/// <param name="brush">The brush to use to draw with.</param>
		/// <param name="layout">The layout of the display line.</param>
		/// <param name="segmentIndex">The index of the segment of the first character.</param>
		private void RenderCharacterByCharacter(Graphics g, RectangleF bounds, string text, Font font, Brush brush, LineLayout layout, int segmentIndex) {
			float x = bounds.Left;
			float y = bounds.Top;
			int length = text.Length;
			int position = 0;

			while (position < length) {
				g.DrawString(text[position].ToString(), font, brush, x, y, editor.RenderingCache.GetTextStringFormat());
				x += layout[segmentIndex + position].Width;
				position++;
			}
		}

		/// <summary>
		/// Gets the effective column index used for word wrapping, or -1 if none is used.
		/// </summary>
		internal int EffectiveWordWrapColumnIndex {
			get { return wordWrapColumn; }
		}

		/// <summary>
		/// Returns the index of the display line at the specified Y coordinate.
		/// </summary>
		/// <param name="locationY">The Y coordinate.</param>
		/// <returns>The index of the display line at the specified point, or -1.</returns>
		private int VisibleDisplayLineIndexFromLocationY(int locationY) {

			// Ensure a valid index
			int displayLineIndex = firstVisibleDisplayLineIndex + (locationY - (textAreaBounds.Top + firstVisibleDisplayLineStartOffset)) / editor.LineHeight;
			if (displayLineIndex < 0) displayLineIndex = -1;
			else if (displayLineIndex >= displayLines.Count) displayLineIndex = -1;

			return displayLineIndex;
		}

		/// <summary>
		/// Gets the length of the display segment at the specified document offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <returns>The length of the display segment at the specified document offset.</returns>
		internal int GetDisplayColumnEnd(int offset) {

			int displayLineIndex = displayLines.IndexOf(offset);
			LineLayout layout = displayLines.CreateLayout(displayLineIndex);

			return layout[layout.FindIndexByEnd(offset)].Length;
		}

		/// <summary>
		/// Gets the text to insert for a tab based on the user options and the specified offset.
		/// </summary>
		/// <param name="offset">The document offset, or -1.</param>
		internal string GetTabReplacement(int offset) {
			if (editor != null) {
				if (editor.ConvertTabsToSpaces) {

					if (offset == -1) {
						// Add the entire number of spaces for the tab stop
						return new String(' ', editor.Document.SpacesInTab);
					}
					else {
						// Only add the number of spaces needed to make up the tab stop
						return new String(' ', editor.Document.SpacesInTab - (GetCharacterColumn(offset) % editor.Document.SpacesInTab));
					}
				}
			}

			// Regular tab replacement
			return "";
		}

		/// <summary>
		/// Gets the area that represents the indicator margin, excluding the horizontal scroll bar.
		/// </summary>
		internal Rectangle GetIndicatorMarginBounds() {
			Rectangle bounds = indicatorMarginBounds;
			if (horizontalScrollBarVisible)
				bounds.Height -= SystemInformation.HorizontalScrollBarHeight;
			return bounds;
		}

		/// <summary>
		/// Gets the area that represents the selection margin, excluding the horizontal scroll bar.
		/// </summary>
		internal Rectangle GetSelectionMarginBounds() {
			Rectangle bounds = selectionMarginBounds;
			if (horizontalScrollBarVisible)
				bounds.Height -= SystemInformation.HorizontalScrollBarHeight;
			return bounds;
		}

		/// <summary>
		/// Gets the area that represents the visible text area, excluding the scroll bars.
		/// </summary>
		internal Rectangle GetVisibleTextBounds() {
			Rectangle bounds = textAreaBounds;

			if (verticalScrollBarVisible)
				bounds.Width = Math.Min(bounds.Width, horizontalSplitButton.Bounds.Left - bounds.Left);
			if (horizontalScrollBarVisible)
				bounds.Height -= SystemInformation.HorizontalScrollBarHeight;

			return bounds;
		}

		/// <summary>
		/// Returns the bounds of the user margin for the specified display line index.
		/// </summary>
		/// <param name="displayLineIndex">The index to determine the bounds for.</param>
		private Rectangle UserMarginBoundsFromDisplayLineIndex(int displayLineIndex) {

			// Check for index out of bounds
			if (displayLineIndex < 0 || displayLineIndex >= displayLines.Count) return Rectangle.Empty;

			// Determine top
			int y = textAreaBounds.Top + firstVisibleDisplayLineStartOffset + (displayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight;

			// Return new rectangle
			return new Rectangle(userMarginBounds.Left, y, userMarginBounds.Width, editor.LineHeight);
		}

		/// <summary>
		/// Gets whether the editor has focus.
		/// </summary>
		internal bool HasFocus {
			get { return editorHasFocus; }
		}

		/// <summary>
		/// Gets a value indicating whether this view contains the horizontal drag-to-split button.
		/// </summary>
		private bool HasHorizontalSplitDragButton {
			get {
				if (!isPrintView) {
					if (verticalScrollBarVisible && editor.Document.Multiline) {
						if ((editor.SplitType != SyntaxEditorSplitType.None) && (editor.SplitType != SyntaxEditorSplitType.DualVertical) && (!editor.HasHorizontalSplit))
							return (viewTile == EditorDefaults.First);
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this view contains the vertical drag-to-split button.
		/// </summary>
		private bool HasVerticalSplitDragButton {
			get {
				if (!isPrintView) {
					if (horizontalScrollBarVisible && editor.Document.Multiline && (editor.WordWrap == WordWrapType.None)) {
						if ((editor.SplitType != SyntaxEditorSplitType.None) && (editor.SplitType != SyntaxEditorSplitType.DualHorizontal) && (!editor.HasVerticalSplit))
							return (viewTile == EditorDefaults.First);
					}
				}

				return false;
			}
		}

		/// <summary>
		/// Returns the outlining state that a click at the specified location would act upon.
		/// </summary>
		/// <param name="x">The X coordinate.</param>
		/// <param name="y">The Y coordinate.</param>
		/// <param name="offset">The document offset at the location.</param>
		/// <returns>The <see cref="OutliningState"/> based on the X and Y position.</returns>
		private OutliningState GetDesiredOutliningState(int x, int y, int offset) {

			// In the bounds of the margin
			if (selectionMarginBounds.Contains(x, y)) {

				int displayLineIndex = displayLines.IndexOf(offset);

				switch (displayLines[displayLineIndex].OutliningState) {

					// States with a box
					case OutliningState.Expanded:
					case OutliningState.Collapsed:
					case OutliningState.ExpandedChild:
					case OutliningState.CollapsedChild:
						if (x > (selectionMarginBounds.Right - 6))
							return OutliningState.None;
						return displayLines[displayLineIndex].OutliningState;

				}
			}

			// Return the default
			return OutliningState.None;
		}

		/// <summary>
		/// Gets or sets whether this editor view is the target of a drag and drop operation.
		/// </summary>
		internal bool IsDropSite {
			get { return isDropSite; }
			set { isDropSite = value; }
		}

		/// <summary>
		/// Gets whether this view is in panning mode.
		/// </summary>
		internal bool IsPanning {
			get { return isPanning; }
		}

		/// <summary>
		/// Given the specified modification, determines what areas of the editor are dirty.
		/// </summary>
		/// <param name="args">The <see cref="DocumentModificationEventArgs"/> instance containing the event data.</param>
		internal void OnDocumentModified(DocumentModificationEventArgs args) {

			// Get dirty range
			Range	dirtyRange = new Range(args.DirtyRange.Min, args.DirtyRange.Max);

			// Determine if lines were added or removed
			if (args.Modification.LinesDeleted + args.Modification.LinesInserted > 0)
				dirtyRange.Max = Int32.MaxValue;

			// Invalidate affected document range
			OnDisplayLinesDirty(dirtyRange);

			// Determine whether to scroll to the caret
			switch (editor.WordWrap) {

				case WordWrapType.Token:
				case WordWrapType.Word:
					if (args.Modification.InsertedText.Length == 0)
						if (args.Modification.DeletedText.Length == 1) {
							ScrollToCaret();
							break;
						}
					break;

			}
		}

		/// <summary>
		/// Raises the token mouse events if the mouse moves over a new token.
		/// </summary>
		/// <param name="token">The <see cref="Token"/> under the mouse at the time of the event.</param>
		/// <param name="isCollapsedText">Whether the mouse is over collapsed outlining text.</param>
		/// <param name="mouseEventArgs">The original mouse event arguments.</param>
		private void UpdateMouseTokenHoverState(Token token, bool isCollapsedText, MouseEventArgs mouseEventArgs) {

			// Check for difference
			if (mouseTokenHover == token)
				return;

			if (editor == null)
				return;

			if (mouseTokenHover != null)
				editor.RelayTokenMouseLeave(new TokenMouseEventArgs(mouseTokenHover, mouseHoverCollapsedText, mouseEventArgs.Button, mouseEventArgs.Clicks, mouseEventArgs.X, mouseEventArgs.Y, mouseEventArgs.Delta));

			mouseTokenHover = token;
			mouseHoverCollapsedText = isCollapsedText;

			if (mouseTokenHover != null)
				editor.RelayTokenMouseEnter(new TokenMouseEventArgs(mouseTokenHover, mouseHoverCollapsedText, mouseEventArgs.Button, mouseEventArgs.Clicks, mouseEventArgs.X, mouseEventArgs.Y, mouseEventArgs.Delta));
		}

		/// <summary>
		/// Renders a page of the view and advances to the next page.
		/// </summary>
		/// <param name="g">The <see cref="Graphics"/> used in painting.</param>
		/// <returns><c>true</c> if there are more display lines to render; otherwise, <c>false</c>.</returns>
		internal bool RenderPage(Graphics g) {
			base.Render(new PaintEventArgs(g, base.Bounds));

			firstVisibleDisplayLineIndex += visibleDisplayLineCount;
			return (firstVisibleDisplayLineIndex < displayLines.Count);
		}

		/// <summary>
		/// Executes an edit command through the macro recording.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> instance.</param>
		/// <param name="rerecording">Whether the command is being re-recorded.</param>
		internal bool ExecuteEditCommand(EditCommand command, bool rerecording) {

			return editor.MacroRecording.RecordOrExecute(command, new EditCommandContext(selection, rerecording));
		}

		/// <summary>
		/// Updates the view after outlining has changed for the specified display line range.
		/// </summary>
		/// <param name="startIndex">The start index.</param>
		/// <param name="count">The count.</param>
		internal void OnOutliningChanged(int startIndex, int count) {

			displayLines.RemoveLineRange(startIndex, count);
			base.Invalidate();

			// Update scroll bars
			UpdateScrollBars(true, true);

			// Move the caret out of a collapsed node
			OutliningNode outliningNode = editor.Document.Outlining.RootNode.FindNodeRecursive(selection.EndOffset);
			if (outliningNode != null) {
				if ((!outliningNode.Expanded) && (outliningNode.Contains(selection.EndOffset)))
					selection.CollapseTo(outliningNode.StartOffset);
			}

			UpdateCaret();
		}

		/// <summary>
		/// Scrolls the view to the specified first visible display line and horizontal position.
		/// </summary>
		/// <param name="displayLineIndex">The first visible display line index, or -1 to keep it.</param>
		/// <param name="locationX">The first visible X position, or -1 to keep it.</param>
		internal void ScrollToPosition(int displayLineIndex, int locationX) {

			if ((locationX >= 0) && (firstVisibleX == locationX))
				locationX = -1;

			// Horizontal scrolling is not allowed with word wrap in multiline mode
			if ((editor.WordWrap != WordWrapType.None) && (wordWrapColumn == 0) && (editor.Document.Multiline) && (locationX > 0))
				locationX = -1;

			if (displayLineIndex >= 0) {
				if (!editor.Document.Multiline)
					displayLineIndex = 0;
				else if (firstVisibleDisplayLineIndex == displayLineIndex)
					displayLineIndex = -1;
			}

			if (displayLineIndex < 0) {
				if (locationX >= 0)
					SetFirstVisibleX(locationX);
				return;
			}

			if (locationX < 0) {
				SetFirstVisibleDisplayLineIndex(displayLineIndex);
				return;
			}

			if (isScrolling)
				return;

			// Hide the tooltip
			if (editor.IntelliPrompt.InfoTip.Visible)
				editor.IntelliPrompt.InfoTip.Hide();

			isScrolling = true;

			int oldDisplayLineIndex = firstVisibleDisplayLineIndex;
			int oldX = firstVisibleX;

			// Update vertical position
			if (verticalScrollBar != null)
				displayLineIndex = Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, displayLineIndex));
			firstVisibleDisplayLineIndex = displayLineIndex;
			if ((verticalScrollBar != null) && (verticalScrollBar.Value != displayLineIndex))
				verticalScrollBar.Value = displayLineIndex;

			UpdateScrollBars(true, false);

			// Update horizontal position
			if (horizontalScrollBar != null)
				locationX = Math.Max(horizontalScrollBar.Minimum, Math.Min(horizontalScrollBar.Maximum, locationX));
			firstVisibleX = locationX;
			if ((horizontalScrollBar != null) && (horizontalScrollBar.Value != locationX))
				horizontalScrollBar.Value = locationX;

			if (editor.Caret != null)
				editor.Caret.SetVisibleState(false);

			base.AddPendingScrollOperation(GetVisibleTextBounds(), oldX - firstVisibleX, (oldDisplayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight);
			base.Invalidate(Rectangle.Union(GetIndicatorMarginBounds(), GetSelectionMarginBounds()));

			// Line up the caret
			UpdateCaret();
			if (editor.Caret != null)
				editor.Caret.ResetBlink();

			isScrolling = false;
		}

		/// <summary>
		/// Scrolls the view horizontally to the specified position.
		/// </summary>
		/// <param name="locationX">The new first visible X position.</param>
		private void SetFirstVisibleX(int locationX) {

			if (firstVisibleX == locationX)
				return;

			// Horizontal scrolling is not allowed with word wrap in multiline mode
			if ((editor.WordWrap != WordWrapType.None) && (wordWrapColumn == 0) && (editor.Document.Multiline) && (locationX > 0))
				return;

			if (isScrolling)
				return;

			// If scrolling, hide the tooltip
			if (editor.IntelliPrompt.InfoTip.Visible)
				editor.IntelliPrompt.InfoTip.Hide();

			isScrolling = true;

			int oldX = firstVisibleX;
			if (horizontalScrollBar != null)
				locationX = Math.Max(horizontalScrollBar.Minimum, Math.Min(horizontalScrollBar.Maximum, locationX));
			firstVisibleX = locationX;
			if ((horizontalScrollBar != null) && (horizontalScrollBar.Value != locationX))
				horizontalScrollBar.Value = locationX;

			if (editor.Caret != null)
				editor.Caret.SetVisibleState(false);

			base.AddPendingScrollOperation(GetVisibleTextBounds(), System.Windows.Forms.Orientation.Horizontal, oldX - firstVisibleX);

			// Line up the caret
			UpdateCaret();
			if (editor.Caret != null)
				editor.Caret.ResetBlink();

			isScrolling = false;
		}

		/// <summary>
		/// Scrolls the view vertically to the specified display line.
		/// </summary>
		/// <param name="displayLineIndex">The new first visible display line index.</param>
		private void SetFirstVisibleDisplayLineIndex(int displayLineIndex) {

			if (firstVisibleDisplayLineIndex == displayLineIndex)
				return;

			if (isScrolling)
				return;

			// If scrolling, hide the tooltip
			if (editor.IntelliPrompt.InfoTip.Visible)
				editor.IntelliPrompt.InfoTip.Hide();

			isScrolling = true;

			int oldDisplayLineIndex = firstVisibleDisplayLineIndex;
			if (!editor.Document.Multiline)
				displayLineIndex = 0;

			if (verticalScrollBar != null)
				displayLineIndex = Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, displayLineIndex));
			firstVisibleDisplayLineIndex = displayLineIndex;
			if ((verticalScrollBar != null) && (verticalScrollBar.Value != displayLineIndex))
				verticalScrollBar.Value = displayLineIndex;

			UpdateScrollBars(true, false);

			if (editor.Caret != null)
				editor.Caret.SetVisibleState(false);

			base.AddPendingScrollOperation(Rectangle.Union(GetIndicatorMarginBounds(), GetVisibleTextBounds()), System.Windows.Forms.Orientation.Vertical, (oldDisplayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight);

			// Line up the caret
			UpdateCaret();
			if (editor.Caret != null)
				editor.Caret.ResetBlink();

			if (isPanning) {

				// Force an update to the screen
				editor.Update();

				// Repaint the pan image
				Rectangle panArea = panImageBounds;
				panArea.Offset(0, (oldDisplayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight);
				panArea = Rectangle.Union(panArea, panImageBounds);

				base.Invalidate(panArea);
			}

			isScrolling = false;
		}

		/// <summary>
		/// Moves the caret to the specified offset if this view owns it.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		internal void UpdateCaretPosition(int offset) {
			if (editor != null) {
				if (editorHasFocus || isDropSite) {
					if (editor.SelectedView == this)
						editor.Caret.Bounds = GetCharacterBounds(offset);
				}
			}
		}

		/// <summary>
		/// Sets the display line collection used by the view.
		/// </summary>
		/// <param name="displayLines">The <see cref="DisplayLineCollection"/>.</param>
		internal void SetDisplayLines(DisplayLineCollection displayLines) {
			this.displayLines = displayLines;
		}

		/// <summary>
		/// Ends panning mode.
		/// </summary>
		internal void StopPanning() {
			if (!isPanning) return;
			isPanning = false;
			base.Invalidate();
		}

		/// <summary>
		/// Gets the area that represents the text area.
		/// </summary>
		internal Rectangle TextAreaBounds {
			get { return textAreaBounds; }
		}

		/// <summary>
		/// Gets the X coordinate at which text starts, accounting for horizontal scrolling.
		/// </summary>
		private int TextStartX {
			get { return textAreaBounds.Left - firstVisibleX; }
		}

		/// <summary>
		/// Inserts typed text at the selection, handling line breaks with indentation.
		/// </summary>
		/// <param name="characters">The characters to insert.</param>
		internal void HandleTextInput(string characters) {

			// Check for a line break
			if (characters == Module.DecryptString("", 17)) {

				// Handle hard carriage returns
				if (!editor.AcceptsReturn) return;

				// Grab the current document line
				int		lineNumber		= editor.Document.Lines.IndexOf(selection.EndOffset);
				DocumentLine	documentLine		= editor.Document.Lines[lineNumber];
				SmartIndentEventArgs args = new SmartIndentEventArgs();

				// Determine how to indent
				if (editor.IndentType == IndentType.Smart) {
					args.PerformIndent	= true;
					args.IndentAmount	= documentLine.GetTabStopLevel();
				}
				editor.RelaySmartIndent(args);

				bool isMidLine = (selection.EndOffset != documentLine.EndOffset);

				try {

					// Start modifications
					selection.SuspendEvents();

					// Group
					if (!isMidLine)
						editor.Document.UndoRedo.StartGroup(DocumentModificationType.Enter);

					// Insert the line break
					InsertUndoable(DocumentModificationType.Enter, characters);

					// Perform the indent operation
					if (args.PerformIndent) {

						// Find the whitespace that follows the caret
						int whitespaceOffset = selection.EndOffset;
						int whitespaceEndOffset = selection.EndOffset;
						while (whitespaceOffset < editor.Document.Length) {
							char character = editor.Document[whitespaceOffset++];
							if ((character != '\t') && (character != ' '))
								break;
							whitespaceEndOffset++;
						}

						if ((selection.EndOffset != whitespaceEndOffset) || (args.IndentAmount > 0)) {

							// Replace the whitespace with the indent
							selection.SetRange(selection.EndOffset, whitespaceEndOffset);
							string indentText = string.Empty;
							for (int i = 0; i < args.IndentAmount; i++) {
								if (editor.ConvertTabsToSpaces)
									indentText += new string(' ', editor.Document.SpacesInTab);
								else
									indentText += '\t';
							}

							InsertUndoable(DocumentModificationType.AutoIndent, indentText);
						}
					}
				}
				finally {
					// End modifications
					if (!isMidLine) editor.Document.UndoRedo.EndGroup();
					selection.EndSuspendEvents();
				}
			}
			else
				InsertUndoable(DocumentModificationType.Typing, characters);
		}

		/// <summary>
		/// Replaces the selection with the specified text as an undoable modification.
		/// </summary>
		/// <param name="modificationType">The type of modification.</param>
		/// <param name="characters">The characters to add.</param>
		internal void InsertUndoable(DocumentModificationType modificationType, string characters) {
			editor.Document.UndoableInsert(modificationType, selection.FirstOffset, selection.Length, characters);
		}

		/// <summary>
		/// Updates the caret location for the end of the selection.
		/// </summary>
		private void UpdateCaret() {
			UpdateCaretPosition(selection.EndOffset);
		}

		/// <summary>
		/// Updates the horizontal and/or vertical scroll bars.
		/// </summary>
		/// <param name="horz">Whether to update the horizontal scroll bar.</param>
		/// <param name="vert">Whether to update the vertical scroll bar.</param>
		internal void UpdateScrollBars(bool horz, bool vert) {

			// Horizontal scroll bar
			if (horz && (horizontalScrollBar != null)) {
				if ((editor.WordWrap != WordWrapType.None) && (wordWrapColumn > 0)) {
					horizontalScrollBar.Maximum = Math.Max(0, (wordWrapColumn - visibleColumnCount) * editor.CharacterWidth);
					horizontalScrollBar.LargeChange = Math.Max(3, textAreaBounds.Width);
					horizontalScrollBar.SmallChange = Math.Max(1, Math.Min(editor.CharacterWidth, horizontalScrollBar.LargeChange / 5));
				}
				else {
					float maximumLineLength = 0;
					int lastIndex = Math.Min(firstVisibleDisplayLineIndex + visibleDisplayLineCount + (horizontalScrollBarVisible ? 1 : 0), displayLines.Count - 1);
					for (int i = firstVisibleDisplayLineIndex; i <= lastIndex; i++) {
						LineLayout layout = displayLines.CreateLayout(i);
						maximumLineLength = Math.Max(maximumLineLength, layout.Width);
					}

					horizontalScrollBar.Maximum = Math.Max(horizontalScrollBar.Value, (int)maximumLineLength - textAreaBounds.Width + 10 * editor.CharacterWidth);
					horizontalScrollBar.LargeChange = Math.Max(3, textAreaBounds.Width);
					horizontalScrollBar.SmallChange = Math.Max(1, Math.Min(editor.CharacterWidth, horizontalScrollBar.LargeChange / 5));
				}

				((Control)horizontalScrollBar).Enabled = !(horizontalScrollBar.Minimum == horizontalScrollBar.Maximum);

				if (!isArranging) {
					switch (scrollBarType) {

						case ScrollBarType.ForcedVertical:
						case ScrollBarType.Vertical:
						case ScrollBarType.None:
							horizontalScrollBarVisible = false;
							break;

						case ScrollBarType.Both:
						case ScrollBarType.Horizontal:
							horizontalScrollBarVisible = ((Control)horizontalScrollBar).Enabled;
							break;

						default:
							horizontalScrollBarVisible = true;
							break;

					}
				}

				if (verticalScrollBar != null) {
					Visibility cornerVisibility = (horizontalScrollBarVisible && verticalScrollBarVisible && !isPrintView) ? Visibility.Visible : Visibility.Collapsed;
					if (((IUIElement)scrollBarCorner).Visibility != cornerVisibility) {
						((IUIElement)scrollBarCorner).Visibility = cornerVisibility;
						scrollBarCorner.Invalidate();
					}
				}

				Visibility desiredVisibility = HasVerticalSplitDragButton ? Visibility.Visible : Visibility.Collapsed;
				if (((IUIElement)verticalSplitButton).Visibility != desiredVisibility) {
					((IUIElement)verticalSplitButton).Visibility = desiredVisibility;
					verticalSplitButton.Invalidate();
				}

				if (((Control)horizontalScrollBar).Visible != horizontalScrollBarVisible) {
					((Control)horizontalScrollBar).Visible = horizontalScrollBarVisible;
					if (!isArranging) {
						isArranging = true;
						base.Arrange(base.Bounds);
						isArranging = false;
					}
				}
			}

			// Vertical scroll bar
			if (vert && (verticalScrollBar != null)) {
				int numLines = Math.Max(3, (textAreaBounds.Height / editor.LineHeight) - 1);

				verticalScrollBar.Maximum = Math.Max(0, displayLines.Count - (editor.ScrollPastEndOfDocument ? 1 : visibleDisplayLineCount));
				verticalScrollBar.LargeChange = numLines;
				((Control)verticalScrollBar).Enabled = (firstVisibleDisplayLineIndex > 0 || displayLines.Count > visibleDisplayLineCount);

				int curSelection = Math.Max(verticalScrollBar.Minimum, Math.Min(verticalScrollBar.Maximum, verticalScrollBar.Value));
				if (curSelection != verticalScrollBar.Value)
					verticalScrollBar.Value = curSelection;

				if (!isArranging) {
					switch (scrollBarType) {

						case ScrollBarType.ForcedHorizontal:
						case ScrollBarType.Horizontal:
						case ScrollBarType.None:
							verticalScrollBarVisible = false;
							break;

						case ScrollBarType.Both:
						case ScrollBarType.Vertical:
							verticalScrollBarVisible = ((Control)verticalScrollBar).Enabled;
							break;

						default:
							verticalScrollBarVisible = true;
							break;

					}
				}

				if (horizontalScrollBar != null) {
					Visibility cornerVisibility = (horizontalScrollBarVisible && verticalScrollBarVisible && !isPrintView) ? Visibility.Visible : Visibility.Collapsed;
					if (((IUIElement)scrollBarCorner).Visibility != cornerVisibility) {
						((IUIElement)scrollBarCorner).Visibility = cornerVisibility;
						scrollBarCorner.Invalidate();
					}
				}

				Visibility desiredVisibility = HasHorizontalSplitDragButton ? Visibility.Visible : Visibility.Collapsed;
				if (((IUIElement)horizontalSplitButton).Visibility != desiredVisibility) {
					((IUIElement)horizontalSplitButton).Visibility = desiredVisibility;
					horizontalSplitButton.Invalidate();
				}

				if (((Control)verticalScrollBar).Visible != verticalScrollBarVisible) {
					((Control)verticalScrollBar).Visible = verticalScrollBarVisible;
					if (!isArranging) {
						isArranging = true;
						base.Arrange(base.Bounds);
						isArranging = false;
					}
				}
			}
		}

		/// <summary>
		/// Determines the effective word wrap column and scroll bar type and updates the scroll bars.
		/// </summary>
		internal void RefreshScrollBarType() {

			// Calculate the effective column index for word wrapping
			wordWrapColumn = (isPrintView ? -1 : editor.WordWrapColumnIndex);

			firstVisibleDisplayLineStartOffset = (byte)(editor.Document.Multiline ? 0 : 1);

			// Determine the scroll bar type
			scrollBarType = editor.ScrollBarType;
			if (isPrintView || !editor.Document.Multiline)
				scrollBarType = ScrollBarType.None;
			else if (editor.WordWrap != WordWrapType.None) {
				if (wordWrapColumn > 0) {
					switch (scrollBarType) {

						case ScrollBarType.Both:
							scrollBarType = ScrollBarType.ForcedBoth;
							break;

						case ScrollBarType.Vertical:
							scrollBarType = ScrollBarType.ForcedVertical;
							break;

						case ScrollBarType.Horizontal:
							scrollBarType = ScrollBarType.ForcedHorizontal;
							break;

					}
				}
				else {
					switch (scrollBarType) {

						case ScrollBarType.Both:
						case ScrollBarType.ForcedBoth:
						case ScrollBarType.Vertical:
							scrollBarType = ScrollBarType.ForcedVertical;
							break;

						case ScrollBarType.ForcedHorizontal:
						case ScrollBarType.Horizontal:
							scrollBarType = ScrollBarType.None;
							break;

					}
				}
			}

			UpdateScrollBars(true, true);
		}

		/// <summary>
		/// Gets the maximum value of the vertical scroll bar.
		/// </summary>
		internal int VerticalScrollBarMaximum {
			get {
				if (verticalScrollBar != null)
					return verticalScrollBar.Maximum;
				return 0;
			}
		}

		/// <summary>
		/// Deletes the character before the caret.
		/// </summary>
		public void Backspace() {
			RaiseEditCommand(new BackspaceCommand());
		}

		/// <summary>
		/// Deletes back to the start of the previous word.
		/// </summary>
		public void BackspaceToPreviousWord() {
			RaiseEditCommand(new BackspaceToPreviousWordCommand());
		}

		/// <summary>
		/// Gets the bracket highlighting of the view.
		/// </summary>
		public BracketHighlighting BracketHighlighting {
			get { return bracketHighlighting; }
		}

		/// <summary>
		/// Gets whether the clipboard contains text that can be pasted.
		/// </summary>
		public bool CanPaste {
			get {
				IDataObject dataObject = null;
				try {
					dataObject = Clipboard.GetDataObject();
				}
				catch {
					// Retry once since the clipboard may be locked by another process
					try {
						dataObject = Clipboard.GetDataObject();
					}
					catch {
						return false;
					}
				}

				if (dataObject == null)
					return false;

				string text = null;
				if ((editor.UnicodeEnabled) && (dataObject.GetDataPresent(DataFormats.UnicodeText)))
					text = dataObject.GetData(DataFormats.UnicodeText) as string;
				else if (dataObject.GetDataPresent(DataFormats.Text))
					text = dataObject.GetData(DataFormats.Text) as string;

				PasteDragDropEventArgs args = new PasteDragDropEventArgs(PasteDragDropSource.CanPaste, dataObject, text);
				editor.RelayPasteDragDrop(args);
				return (args.Text != null);
			}
		}

		/// <summary>
		/// Gets whether the mouse is captured when a button is pressed.
		/// </summary>
		protected override bool CaptureMouseWhenPressed {
			get { return true; }
		}

		/// <summary>
		/// Changes the character casing of the selection.
		/// </summary>
		/// <param name="casing">The casing to apply.</param>
		public void ChangeCharacterCasing(CharacterCasing casing) {
			RaiseEditCommand(new ChangeCharacterCasingCommand(casing));
		}

		/// <summary>
		/// Creates an outlining node that spans the selection.
		/// </summary>
		/// <param name="parseData">The parse data of the node.</param>
		/// <returns>The new <see cref="OutliningNode"/>.</returns>
		public OutliningNode CreateOutliningNodeFromSelection(IOutliningNodeParseData parseData) {
			int endOffset = selection.LastOffset - 1;
			if (editor.Document[endOffset] == '\n')
				endOffset--;
			return editor.Document.Outlining.Add(parseData, selection.FirstOffset, endOffset);
		}

		/// <summary>
		/// Comments the selected lines.
		/// </summary>
		/// <param name="commentText">The comment text.</param>
		public void CommentLines(string commentText) {
			RaiseEditCommand(new CommentLinesCommand(commentText));
		}

		/// <summary>
		/// Copies the selection to the clipboard.
		/// </summary>
		public void CopyToClipboard() {
			RaiseEditCommand(new CopyToClipboardCommand());
		}

		/// <summary>
		/// Creates the collection of child elements.
		/// </summary>
		protected override IList CreateChildren() {
			return new UIElementCollection((IUIElement)this);
		}

		/// <summary>
		/// Gets the document line that contains the caret.
		/// </summary>
		public DocumentLine CurrentDocumentLine {
			get {
				int lineIndex = editor.Document.Lines.IndexOf(selection.EndOffset);
				return editor.Document.Lines[lineIndex];
			}
		}

		/// <summary>
		/// Cuts the selection to the clipboard.
		/// </summary>
		public void CutToClipboard() {
			RaiseEditCommand(new CutToClipboardCommand());
		}

		/// <summary>
		/// Deletes the character after the caret or the selection.
		/// </summary>
		public void Delete() {
			RaiseEditCommand(new DeleteCommand());
		}

		/// <summary>
		/// Deletes the horizontal whitespace around the caret.
		/// </summary>
		public void DeleteHorizontalWhitespace() {
			RaiseEditCommand(new DeleteHorizontalWhitespaceCommand());
		}

		/// <summary>
		/// Deletes up to the start of the next word.
		/// </summary>
		public void DeleteToNextWord() {
			RaiseEditCommand(new DeleteToNextWordCommand());
		}

		/// <summary>
		/// Gets the display lines of the view.
		/// </summary>
		public DisplayLineCollection DisplayLines {
			get { return displayLines; }
		}

		/// <summary>
		/// Releases the resources used by the view.
		/// </summary>
		/// <param name="disposing">Whether managed resources should be released.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (!isPrintView) {
					editor.Caret.Paint -= new EventHandler(OnCaretPaint);

					if (horizontalScrollBar != null) {
						horizontalScrollBar.ValueChanged -= new EventHandler(OnHorizontalScrollBarValueChanged);
						((Control)horizontalScrollBar).Visible = false;
						horizontalScrollBar = null;
					}

					if (verticalScrollBar != null) {
						verticalScrollBar.ThumbScrolled -= new EventHandler(OnVerticalScrollBarThumbScrolled);
						verticalScrollBar.ThumbScrolling -= new EventHandler(OnVerticalScrollBarThumbScrolling);
						verticalScrollBar.ValueChanged -= new EventHandler(OnVerticalScrollBarValueChanged);
						((Control)verticalScrollBar).Visible = false;
						verticalScrollBar = null;
					}
				}

				editor.EditorViewMouseTimer.Tick -= new EventHandler(OnMouseTimerTick);
				editor = null;
				findReplace = null;
				bracketHighlighting = null;

				if (selection != null) {
					selection.SelectionChanged -= new SelectionEventHandler(OnSelectionChanged);
					selection.Dispose();
					selection = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Scrolls the view so that the specified offset is visible.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		/// <param name="expandOutlining">Whether to expand collapsed outlining nodes that contain the offset.</param>
		public void EnsureVisible(int offset, bool expandOutlining) {
			if (expandOutlining) {
				switch (editor.Document.Outlining.Mode) {

					case OutliningMode.Manual:
					case OutliningMode.Automatic:
						editor.Document.Outlining.EnsureVisible(offset, offset);
						break;

				}
			}

			int displayLineIndex = displayLines.IndexOf(offset);
			LineLayout layout = displayLines.CreateLayout(displayLineIndex);
			int segmentIndex = layout.FindIndexByEnd(offset);
			int newDisplayLineIndex = -1;
			int newX = -1;

			// Determine the vertical position
			if ((displayLineIndex < firstVisibleDisplayLineIndex) || (visibleDisplayLineCount == 0))
				newDisplayLineIndex = displayLineIndex;
			else if (displayLineIndex > firstVisibleDisplayLineIndex + visibleDisplayLineCount - 1)
				newDisplayLineIndex = Math.Max(0, displayLineIndex - (visibleDisplayLineCount - 1));

			// Determine the horizontal position
			if ((editor.WordWrap == WordWrapType.None) || (wordWrapColumn > 0) || (!editor.Document.Multiline)) {
				float segmentX = layout[segmentIndex].Position;
				if ((segmentX < firstVisibleX) || (TextStartX + segmentX + 2 * editor.CharacterWidth > textAreaBounds.Right))
					newX = Math.Max(0, (int)segmentX - (int)(visibleColumnCount * 0.75f * editor.CharacterWidth));
			}

			ScrollToPosition(newDisplayLineIndex, newX);
		}

		/// <summary>
		/// Finds the next document line that has a line indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		/// <returns>The index of the document line, or -1.</returns>
		public int FindNextLineIndicator(string name) {
			int lineIndex = editor.Document.Lines.IndexOf(selection.LastOffset);
			return editor.Document.SearchLineIndicatorForward(lineIndex, name, true);
		}

		/// <summary>
		/// Finds the next span indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public SpanIndicator FindNextSpanIndicator(string name) {
			return editor.Document.SearchSpanIndicatorForward(selection.LastOffset, name, true);
		}

		/// <summary>
		/// Finds the previous document line that has a line indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		/// <returns>The index of the document line, or -1.</returns>
		public int FindPreviousLineIndicator(string name) {
			int lineIndex = editor.Document.Lines.IndexOf(selection.FirstOffset);
			return editor.Document.SearchLineIndicatorBackward(lineIndex, name, true);
		}

		/// <summary>
		/// Finds the previous span indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public SpanIndicator FindPreviousSpanIndicator(string name) {
			return editor.Document.SearchSpanIndicatorBackward(selection.FirstOffset, name, true);
		}

		/// <summary>
		/// Gets the find/replace functionality of the view.
		/// </summary>
		public EditorViewFindReplace FindReplace {
			get { return findReplace; }
		}

		/// <summary>
		/// Gets or sets the first visible X position.
		/// </summary>
		public int FirstVisibleX {
			get { return firstVisibleX; }
			set { SetFirstVisibleX(value); }
		}

		/// <summary>
		/// Gets or sets the index of the first visible display line.
		/// </summary>
		public int FirstVisibleDisplayLineIndex {
			get { return firstVisibleDisplayLineIndex; }
			set { SetFirstVisibleDisplayLineIndex(value); }
		}

		/// <summary>
		/// Makes this view the selected view of the editor.
		/// </summary>
		public void Focus() {
			if (editor.SelectedView != this)
				editor.SetSelectedView(this);
		}

		/// <summary>
		/// Gets the bounds of the character at the specified offset.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		public Rectangle GetCharacterBounds(int offset) {
			int x = TextStartX;
			int displayLineIndex = displayLines.IndexOf(offset);
			LineLayout layout = displayLines.CreateLayout(displayLineIndex);
			int segmentIndex = layout.FindIndexByEnd(offset);
			return new Rectangle(x + (int)layout[segmentIndex].Position, textAreaBounds.Top + firstVisibleDisplayLineStartOffset + (displayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight, (int)layout[segmentIndex].Width, editor.LineHeight);
		}

		/// <summary>
		/// Gets the column of the specified offset within its display line, with tabs expanded.
		/// </summary>
		/// <param name="offset">The document offset.</param>
		public int GetCharacterColumn(int offset) {
			int displayLineIndex = displayLines.IndexOf(offset);
			DisplayLine displayLine = displayLines[displayLineIndex];
			int column = 0;

			for (int index = displayLine.StartOffset; index < offset; index++) {
				if (editor.Document[index] == '\t')
					column += editor.Document.SpacesInTab - (column % editor.Document.SpacesInTab);
				else
					column++;
			}

			return column;
		}

		/// <summary>
		/// Gets the token at the caret.
		/// </summary>
		public Token GetCurrentToken() {
			return editor.Document.Tokens.GetTokenAtOffset(selection.EndOffset);
		}

		/// <summary>
		/// Gets the range of the word at the caret.
		/// </summary>
		public Range GetCurrentWordRange() {
			return editor.Document.GetWordRange(selection.EndOffset);
		}

		/// <summary>
		/// Gets the text of the word at the caret.
		/// </summary>
		public string GetCurrentWordText() {
			Range wordRange = GetCurrentWordRange();
			return editor.Document.GetSubstring(wordRange.Min, wordRange.Length);
		}

		/// <summary>
		/// Gets the cursor to display at the specified point.
		/// </summary>
		/// <param name="point">The point.</param>
		public override System.Windows.Forms.Cursor GetCursor(Point point) {

			// Incremental search
			if (editorHasFocus && findReplace.IncrementalSearch.Active) {
				Rectangle bounds = base.Bounds;
				bounds.Inflate(-editor.Border.GetBorderWidth(), -editor.Border.GetBorderWidth());
				if (!bounds.Contains(point))
					return null;
				if (findReplace.IncrementalSearch.SearchUp)
					return editor.IncrementalSearchBackwardCursor;
				return editor.IncrementalSearchForwardCursor;
			}

			switch (mouseDragMode) {

				case MouseDragMode.Panning:
					if (point.Y < panImageBounds.Top)
						return Cursors.PanNorth;
					if (point.Y < panImageBounds.Bottom)
						return Cursors.NoMoveVert;
					return Cursors.PanSouth;

				case MouseDragMode.Selection:
				case MouseDragMode.WordSelection:
				case MouseDragMode.DragMove:
				case MouseDragMode.DragCopy:
					return Cursors.IBeam;

			}

			if (textAreaBounds.Contains(point)) {

				// Get character at the location
				int offset = OffsetFromLocation(point, LocationToOffsetAlgorithm.Block);
				if (mouseDragMode == MouseDragMode.Normal) {

					// Determine if a drag drop is possible
					if (editor.AllowDrag && selection.Contains(offset))
						return Cursors.Arrow;
				}
				else if (mouseDragMode == MouseDragMode.PossibleDragDrop)
					return Cursors.Arrow;

				// Check the token under the cursor
				Token token = editor.Document.Tokens.GetTokenAtOffset(offset);
				if (token.HighlightingStyle.Cursor != null) {

					// Check the modifier keys
					QuaneniaSoftware.WinUICore.Input.ModifierKeys modifierKeys = token.HighlightingStyle.CursorModifierKeys;
					QuaneniaSoftware.WinUICore.Input.ModifierKeys currentKeys = CommandLinkCollection.GetCurrentModifierKeys();
					if ((currentKeys & modifierKeys) == currentKeys)
						return token.HighlightingStyle.Cursor;
				}
				return Cursors.IBeam;
			}

			// Margins
			if ((editor.LineNumberMarginVisible && lineNumberMarginBounds.Contains(point)) || (editor.UserMarginVisible && userMarginBounds.Contains(point)) || selectionMarginBounds.Contains(point)) {
				int marginOffset = OffsetFromLocation(point, LocationToOffsetAlgorithm.BestFit);
				if (GetDesiredOutliningState(point.X, point.Y, marginOffset) == OutliningState.None)
					return editor.ReverseArrowCursor;
				return Cursors.Arrow;
			}

			return null;
		}

		/// <summary>
		/// Gets the token before the one at the caret.
		/// </summary>
		public Token GetPreviousToken() {
			int tokenIndex = editor.Document.Tokens.IndexOf(selection.EndOffset);
			if (tokenIndex == 0)
				return null;
			return editor.Document.Tokens[tokenIndex - 1];
		}

		/// <summary>
		/// Moves the caret to the start of the specified document line.
		/// </summary>
		/// <param name="documentLineIndex">The document line index.</param>
		public void GoToLine(int documentLineIndex) {
			GoToLine(documentLineIndex, -1);
		}

		/// <summary>
		/// Moves the caret to the start of the specified document line.
		/// </summary>
		/// <param name="documentLineIndex">The document line index.</param>
		/// <param name="displayLinesAbove">The number of display lines to show above the line, or -1 to scroll minimally.</param>
		public void GoToLine(int documentLineIndex, int displayLinesAbove) {
			int offset = editor.Document.Lines[documentLineIndex].StartOffset;
			editor.Document.Outlining.EnsureVisible(offset, offset);
			selection.CollapseTo(offset);
			if (displayLinesAbove >= 0) {
				FirstVisibleDisplayLineIndex = displayLines.IndexOf(offset) - displayLinesAbove;
				return;
			}
			ScrollToCaret();
		}

		/// <summary>
		/// Moves the caret to the next document line that has a line indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public void GotoNextLineIndicator(string name) {
			int lineIndex = editor.Document.Lines.IndexOf(selection.LastOffset);
			lineIndex = editor.Document.SearchLineIndicatorForward(lineIndex, name, false);
			if (lineIndex != -1)
				GoToLine(lineIndex);
		}

		/// <summary>
		/// Selects the next span indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public void GotoNextSpanIndicator(string name) {
			SpanIndicator spanIndicator = editor.Document.SearchSpanIndicatorForward(selection.LastOffset, name, false);
			if (spanIndicator != null) {
				selection.SetRange(spanIndicator.Offset, spanIndicator.Offset + spanIndicator.Length);
				ScrollToCaret();
			}
		}

		/// <summary>
		/// Moves the caret to the previous document line that has a line indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public void GotoPreviousLineIndicator(string name) {
			int lineIndex = editor.Document.Lines.IndexOf(selection.FirstOffset);
			lineIndex = editor.Document.SearchLineIndicatorBackward(lineIndex, name, false);
			if (lineIndex != -1)
				GoToLine(lineIndex);
		}

		/// <summary>
		/// Selects the previous span indicator with the specified name.
		/// </summary>
		/// <param name="name">The indicator name.</param>
		public void GotoPreviousSpanIndicator(string name) {
			SpanIndicator spanIndicator = editor.Document.SearchSpanIndicatorBackward(selection.FirstOffset, name, false);
			if (spanIndicator != null) {
				selection.SetRange(spanIndicator.Offset, spanIndicator.Offset + spanIndicator.Length);
				ScrollToCaret();
			}
		}

		/// <summary>
		/// Gets whether the horizontal scroll bar is visible.
		/// </summary>
		public bool HorizontalScrollbarVisible {
			get { return horizontalScrollBarVisible; }
		}

		/// <summary>
		/// Indents the selected lines.
		/// </summary>
		public void Indent() {
			RaiseEditCommand(new IndentCommand());
		}

		/// <summary>
		/// Inserts a line break at the caret.
		/// </summary>
		public void InsertLineBreak() {
			RaiseEditCommand(new InsertLineBreakCommand());
		}

		/// <summary>
		/// Surrounds the selection with the specified text.
		/// </summary>
		/// <param name="preText">The text to insert before the selection.</param>
		/// <param name="postText">The text to insert after the selection.</param>
		public void InsertSurroundingText(string preText, string postText) {
			try {
				selection.SuspendEvents();
				string text = preText + SelectedText + postText;
				HandleTextInput(text);
				selection.CollapseTo(selection.EndOffset - postText.Length);
			}
			finally {
				selection.EndSuspendEvents();
			}
		}

		/// <summary>
		/// Inserts text at the selection.
		/// </summary>
		/// <param name="text">The text to insert.</param>
		public void InsertText(string text) {
			HandleTextInput(text);
		}

		/// <summary>
		/// Invalidates the bounds of the specified display line.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line.</param>
		public void InvalidateDisplayLine(int displayLineIndex) {
			if (displayLineIndex >= 0) {
				int locationY = textAreaBounds.Top + firstVisibleDisplayLineStartOffset + (displayLineIndex - firstVisibleDisplayLineIndex) * editor.LineHeight;
				Rectangle invalidateArea = Rectangle.Intersect(base.Bounds, new Rectangle(base.Bounds.Left, locationY, base.Bounds.Width, editor.LineHeight));

				if (!invalidateArea.IsEmpty)
					base.Invalidate(invalidateArea);
			}
		}

		/// <summary>
		/// Invalidates the user margin of the specified display line index or all display lines.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line, or -1 for all.</param>
		public void InvalidateUserMargin(int displayLineIndex) {
			if (!editor.UserMarginVisible) return;

			// Check for all
			if (displayLineIndex == -1) {
				base.Invalidate(userMarginBounds);
				return;
			}

			Rectangle area = UserMarginBoundsFromDisplayLineIndex(displayLineIndex);
			
			// Check for empty
			if (area.IsEmpty) return;
			base.Invalidate(area);
		}

		/// <summary>
		/// Gets the offset within the document text from a client coordinate using the specified methodology.
		/// </summary>
		/// <returns>
		/// The offset, or -1 if none was found.
		/// </returns>
		public int OffsetFromLocation(Point location, LocationToOffsetAlgorithm algorithm) {

			// Obtain the vertical component
			int visibleAreaIndex = firstVisibleDisplayLineIndex + (location.Y - (textAreaBounds.Top + firstVisibleDisplayLineStartOffset)) / editor.LineHeight;

			if (algorithm == LocationToOffsetAlgorithm.Absolute) {
				if (visibleAreaIndex < 0) return -1;
				if (visibleAreaIndex >= displayLines.Count) return -1;
			}

			// Normalize the visible index
			visibleAreaIndex = Math.Max(0, Math.Min(displayLines.Count - 1, visibleAreaIndex));
			LineLayout layout = displayLines.CreateLayout(visibleAreaIndex);

			int segmentIndex;
			switch (algorithm) {

				case LocationToOffsetAlgorithm.BestFit:
					segmentIndex = layout.FindNearestIndex(location.X - TextStartX);
					break;

				case LocationToOffsetAlgorithm.Absolute:
					if (location.X - TextStartX < 0) return -1;
					if (location.X - TextStartX > layout.Width) return -1;
					segmentIndex = layout.FindIndexAtX(location.X - TextStartX);
					if (segmentIndex == -1) return -1;
					break;

				default:
					segmentIndex = layout.FindIndexAtX(location.X - TextStartX);
					break;

			}

			return layout[segmentIndex].EndOffset;
		}

		/// <summary>
		/// Called when the view gains focus.
		/// </summary>
		internal void OnViewGotFocus() {
			editorHasFocus = true;
			UpdateCaret();
		}

		/// <summary>
		/// Called when the view loses focus.
		/// </summary>
		internal void OnViewLostFocus() {
			editorHasFocus = false;
			if (mouseDragMode != MouseDragMode.Normal)
				SetMouseDragMode(MouseDragMode.Normal);
		}

		/// <summary>
		/// Raises the MouseHover event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseHover(MouseEventArgs e) {
			base.OnMouseHover(e);
			if (e.Button != MouseButtons.None) return;

			bool hideQuickInfo = true;

			if (editor.IntelliPrompt.InfoTip.Visible) return;

			IntelliPromptQuickInfo quickInfo = editor.IntelliPrompt.QuickInfo;

			// Get the offset and token
			int offset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.Absolute);
			Token token = null;
			if (offset != -1)
				token = editor.Document.Tokens.GetTokenAtOffset(offset);

			bool isCollapsedText;
			if (editor.Document.Outlining.Mode == OutliningMode.None)
				isCollapsedText = false;
			else
				isCollapsedText = (GetDisplayColumnEnd(offset) > 1);

			// Update state
			UpdateMouseTokenHoverState(token, isCollapsedText, e);

			if (mouseTokenHover != null) {
				hideQuickInfo = false;
				if ((!quickInfo.Visible) || (quickInfo.LastToken != mouseTokenHover)) {
					if (quickInfo.LastMousePosition != Control.MousePosition) {
						Rectangle tokenBounds = GetCharacterBounds(mouseTokenHover.StartOffset);
						Point tokenLocation   = new Point(Math.Max(textAreaBounds.Left, tokenBounds.Left), Math.Min(textAreaBounds.Bottom, tokenBounds.Bottom + 2));

						TokenMouseEventArgs args = new TokenMouseEventArgs(mouseTokenHover, isCollapsedText, e.Button, e.Clicks, e.X, e.Y, e.Delta);

						// Collapsed text shows its content
						if (isCollapsedText) {
							int column = GetDisplayColumnEnd(offset);
							args.ToolTipText = editor.IntelliPrompt.QuickInfo.GetFormattedText(offset, column);
						}

						editor.RelayTokenMouseHover(args);
						if (args.ToolTipText != null)
							quickInfo.ShowAtToken(mouseTokenHover, tokenLocation, args.ToolTipText);
						else
							hideQuickInfo = true;
					}
				}
			}
			else if (editor.UserMarginVisible) {
				if (userMarginBounds.Contains(e.X, e.Y)) {

					// Show a tip for the user margin
					int visibleAreaIndex = VisibleDisplayLineIndexFromLocationY(e.Y);
					if (visibleAreaIndex != -1) {
						hideQuickInfo = false;
						if ((!quickInfo.Visible) || (quickInfo.LastDisplayLineIndex != visibleAreaIndex)) {
							if (quickInfo.LastMousePosition != Control.MousePosition) {
								UserMarginMouseEventArgs args = new UserMarginMouseEventArgs(this, visibleAreaIndex, UserMarginBoundsFromDisplayLineIndex(visibleAreaIndex), e.Button, mouseClicks, e.X, e.Y, e.Delta);
								editor.RelayUserMarginMouseHover(args);
								if (args.ToolTipText != null)
									quickInfo.ShowAtDisplayLine(visibleAreaIndex, new Point(e.X + 16, e.Y + 16), args.ToolTipText);
								else
									hideQuickInfo = true;
							}
						}
					}
				}
			}

			if (hideQuickInfo && quickInfo.Visible)
				quickInfo.Hide();
		}

		/// <summary>
		/// Raises the MouseLeave event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseLeave(MouseEventArgs e) {
			base.OnMouseLeave(e);
			UpdateMouseTokenHoverState(null, false, e);
		}

		/// <summary>
		/// Raises the MouseMove event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);

			// Get the offset
			int offset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.Absolute);

			// Get the mouse token
			Token token = null;
			if (offset != -1)
				token = editor.Document.Tokens.GetTokenAtOffset(offset);

			bool isCollapsedText;
			if (editor.Document.Outlining.Mode == OutliningMode.None)
				isCollapsedText = false;
			else
				isCollapsedText = (GetDisplayColumnEnd(offset) > 1);

			// Hide the quick info if the mouse moved away from its target
			IntelliPromptQuickInfo quickInfo = editor.IntelliPrompt.QuickInfo;
			if (quickInfo.Visible) {
				if (quickInfo.LastToken != null) {
					if ((token == null) || (quickInfo.LastToken != token))
						quickInfo.Hide();
				}
				else if (quickInfo.LastDisplayLineIndex != -1) {
					int visibleAreaIndex = VisibleDisplayLineIndexFromLocationY(e.Y);
					if ((visibleAreaIndex == -1) || (quickInfo.LastDisplayLineIndex != visibleAreaIndex) || (!editor.UserMarginVisible) || (!userMarginBounds.Contains(e.X, e.Y)))
						quickInfo.Hide();
				}
			}

			UpdateMouseTokenHoverState(token, isCollapsedText, e);

			// Start a drag and drop once the mouse leaves the drag rectangle
			if (mouseDragMode == MouseDragMode.PossibleDragDrop) {
				Rectangle dragRectangle = new Rectangle(dragStartLocation.X - SystemInformation.DragSize.Width / 2, dragStartLocation.Y - SystemInformation.DragSize.Height / 2, SystemInformation.DragSize.Width, SystemInformation.DragSize.Height);
				if (!dragRectangle.Contains(e.X, e.Y))
					BeginDragDrop();
			}

			if (textAreaBounds.Contains(e.X, e.Y)) {
				switch (mouseDragMode) {

					case MouseDragMode.Selection:
					case MouseDragMode.WordSelection:
					case MouseDragMode.LineSelection: {
						int selectionOffset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
						if (mouseDragMode == MouseDragMode.WordSelection) {
							Range startWordRange = editor.Document.GetWordRange(Math.Min(selectionOffset, dragReferenceOffset));
							Range endWordRange   = editor.Document.GetWordRange(Math.Max(selectionOffset, dragReferenceOffset));
							selection.SetRange(startWordRange.Min, endWordRange.Max);
						}
						else
							selection.SetEndOffset(selectionOffset);
						return;
					}

					default:
						return;
				}
			}

			// Check the margins
			if ((editor.LineNumberMarginVisible && lineNumberMarginBounds.Contains(e.X, e.Y)) || (editor.UserMarginVisible && userMarginBounds.Contains(e.X, e.Y)) || selectionMarginBounds.Contains(e.X, e.Y)) {
				if (mouseDragMode != MouseDragMode.LineSelection)
					return;

				// Select whole lines
				int lineOffset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
				int visibleAreaIndex = displayLines.IndexOf(lineOffset);
				if (dragReferenceDisplayLineIndex > visibleAreaIndex) {
					if (dragReferenceDisplayLineIndex < displayLines.Count - 1)
						selection.SetRange(displayLines[dragReferenceDisplayLineIndex + 1].StartOffset, displayLines[visibleAreaIndex].StartOffset);
					else
						selection.SetRange(editor.Document.Length, displayLines[visibleAreaIndex].StartOffset);
				}
				else {
					if (visibleAreaIndex >= displayLines.Count - 1)
						selection.SetRange(displayLines[dragReferenceDisplayLineIndex].StartOffset, editor.Document.Length);
					else
						selection.SetRange(displayLines[dragReferenceDisplayLineIndex].StartOffset, displayLines[visibleAreaIndex + 1].StartOffset);
				}
			}
		}

		/// <summary>
		/// Raises the MouseUp event.
		/// </summary>
		/// <param name="e">A <see cref="MouseEventArgs"/> that contains the event data.</param>
		protected override void OnMouseUp(MouseEventArgs e) {

			// A click inside the selection without dragging moves the caret
			if ((e.Button == MouseButtons.Left) && (textAreaBounds.Contains(e.X, e.Y)) && (mouseDragMode == MouseDragMode.PossibleDragDrop) && (Control.ModifierKeys == Keys.None)) {
				int offset = OffsetFromLocation(new Point(e.X, e.Y), LocationToOffsetAlgorithm.BestFit);
				selection.CollapseTo(offset);
			}

			// Release mouse
			SetMouseDragMode(MouseDragMode.Normal);
			base.OnMouseUp(e);
		}

		/// <summary>
		/// Renders the view.
		/// </summary>
		/// <param name="e">The <see cref="PaintEventArgs"/> instance containing the event data.</param>
		protected override void OnRender(PaintEventArgs e) {

			// Render the margins
			RenderMargins(e.Graphics, e.ClipRectangle);

			// Draw border
			if (!isPrintView)
				editor.Border.Draw(e.Graphics, base.Bounds);

			// Render the display lines
			RenderDisplayLines(e.Graphics, e.ClipRectangle);

			e.Graphics.SetClip(e.ClipRectangle);
		}

		/// <summary>
		/// Inserts a new line after the caret without moving it.
		/// </summary>
		public void OpenLine() {
			RaiseEditCommand(new OpenLineCommand());
		}

		/// <summary>
		/// Outdents the selected lines.
		/// </summary>
		public void Outdent() {
			RaiseEditCommand(new OutdentCommand());
		}

		/// <summary>
		/// Pastes the clipboard contents at the selection.
		/// </summary>
		public void PasteFromClipboard() {
			RaiseEditCommand(new PasteFromClipboardCommand());
		}

		/// <summary>
		/// Pastes the specified data at the selection.
		/// </summary>
		/// <param name="clipboardData">The data to paste.</param>
		public void PasteFromClipboard(IDataObject clipboardData) {
			RaiseEditCommand(new PasteFromClipboardCommand(clipboardData));
		}

		/// <summary>
		/// Performs an auto-replace at the caret if an entry matches.
		/// </summary>
		/// <returns><c>true</c> if a replacement was made; otherwise, <c>false</c>.</returns>
		public bool PerformAutoReplace() {
			selection.CollapseLeft();
			int offset = selection.EndOffset;
			Token token = editor.Document.Tokens.GetTokenAtOffset(offset);
			SyntaxLanguage language = token.Language;
			AutoReplaceEventArgs args = language.AutoReplace.CreateAutoReplaceArgs(editor.Document, offset, editor.Document[offset]);

			if (args != null) {
				try {
					selection.SuspendEvents();
					int caretOffset = selection.EndOffset;
					selection.SetRange(args.Offset, args.Offset + args.Length);
					InsertUndoable(DocumentModificationType.AutoReplace, args.AutoReplaceEntry.ReplaceText);
					selection.SetCollapsedOffsetCore(caretOffset);
				}
				finally {
					selection.EndSuspendEvents();
				}

				editor.RelayAutoReplacePerformed(args);
			}

			return (args != null);
		}

		/// <summary>
		/// Types the specified character in insert mode.
		/// </summary>
		/// <param name="ch">The character.</param>
		public void PerformInsertTyping(char ch) {
			editor.ProcessKeyTyping(this, Keys.None, ch, false);
		}

		/// <summary>
		/// Types the specified character in overwrite mode.
		/// </summary>
		/// <param name="ch">The character.</param>
		public void PerformOverwriteTyping(char ch) {
			editor.ProcessKeyTyping(this, Keys.None, ch, true);
		}

		/// <summary>
		/// Gets the position within the document text from a client coordinate using the specified methodology.
		/// </summary>
		/// <returns>
		/// The position within the document text.
		/// </returns>
		public Position PositionFromLocation(Point location, LocationToOffsetAlgorithm algorithm) {
			return editor.Document.OffsetToPosition(OffsetFromLocation(location, algorithm));
		}

		/// <summary>
		/// Raises the specified edit command.
		/// </summary>
		/// <param name="command">The <see cref="EditCommand"/> to raise.</param>
		public bool RaiseEditCommand(EditCommand command) {
			return ExecuteEditCommand(command, false);
		}

		/// <summary>
		/// Scrolls the view so that the caret is visible.
		/// </summary>
		public void ScrollToCaret() {
			EnsureVisible(selection.EndOffset, false);
			UpdateCaret();
		}

		/// <summary>
		/// Gets the selection of the view.
		/// </summary>
		public Selection Selection {
			get { return selection; }
		}

		/// <summary>
		/// Gets or sets the selected text.
		/// </summary>
		public string SelectedText {
			get {
				if (selection.Length == 0)
					return string.Empty;
				return editor.Document.GetSubstring(selection.FirstOffset, selection.Length);
			}
			set {
				editor.Document.UndoableInsert(DocumentModificationType.Typing, selection.FirstOffset, selection.Length, value);
			}
		}

		/// <summary>
		/// Gets the owner <see cref="SyntaxEditor"/>.
		/// </summary>
		public SyntaxEditor SyntaxEditor {
			get { return editor; }
		}

		/// <summary>
		/// Gets or sets an object that contains data about the view.
		/// </summary>
		public object Tag {
			get { return tag; }
			set { tag = value; }
		}

		/// <summary>
		/// Uncomments the selected lines.
		/// </summary>
		/// <param name="commentText">The comment text.</param>
		public void UncommentLines(string commentText) {
			RaiseEditCommand(new UncommentLinesCommand(commentText));
		}

		/// <summary>
		/// Gets whether the vertical scroll bar is visible.
		/// </summary>
		public bool VerticalScrollbarVisible {
			get { return verticalScrollBarVisible; }
		}

		/// <summary>
		/// Gets the number of visible columns.
		/// </summary>
		public int VisibleColumnCount {
			get { return visibleColumnCount; }
		}

		/// <summary>
		/// Gets the number of visible display lines.
		/// </summary>
		public int VisibleDisplayLineCount {
			get { return visibleDisplayLineCount; }
		}

	}
}
