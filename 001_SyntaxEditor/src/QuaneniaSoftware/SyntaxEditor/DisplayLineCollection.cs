using System;
using System.Collections;
using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a collection of <b>DisplayLine</b> instances.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Any document line may be wrapped into however many display lines are required to fit within the viewable
	/// area of an editor.  Collapsed outlining nodes are shown as their collapsed text.
	/// </para>
	/// <para>
	/// The segments of each display line are grouped under a <see cref="DisplayLine"/> instance.  That display
	/// line instance is then placed in this collection.
	/// </para>
	/// </remarks>
	public class DisplayLineCollection: System.Collections.ReadOnlyCollectionBase {

		private bool isPrinting;				// True if the lines are laid out for printing
		private SyntaxEditor editor;			// The owner editor
		private int wrapWidth = int.MaxValue;	// The internal wrap width

		/// <summary>
		/// Recalculates the collection of <see cref="DisplayLine"/> instances.
		/// </summary>
		internal void Rebuild() {
			// Calculate DisplayLines
			int lineIndex2 = editor.Document.Lines.Count;
			base.InnerList.Clear();
			this.RenderLines(0, 0, lineIndex2 - 1);

			// Update outlining information
			if (editor.Document.Outlining.Mode != OutliningMode.Disabled) this.UpdateOutliningStates(0, Count - 1);
		}

		internal void SetWrapWidth(int width) {
			wrapWidth = width;
		}

		/// <summary>
		/// Removes the <see cref="DisplayLine"/> instances covering the specified range and renders them again.
		/// </summary>
		/// <param name="minOffset">The document offset at the start of the range.</param>
		/// <param name="maxOffset">The document offset at the end of the range.</param>
		internal void RemoveLineRange(int minOffset, int maxOffset) {
			int lineIndex1 = editor.Document.Lines.IndexOf(minOffset);
			int lineIndex2 = editor.Document.Lines.IndexOf(maxOffset);
			int displayLineIndex1;
			int displayLineIndex2;
			int count;
			bool hardLineBreak;

			// Make sure to remove everything to the end of the last line
			if (editor.Document[maxOffset] == '\n') lineIndex2++;

			// Remove the existing DisplayLines
			displayLineIndex1 = this.IndexOf(editor.Document.Lines[lineIndex1].StartOffset);
			displayLineIndex2 = this.IndexOf(editor.Document.Lines[lineIndex2].EndOffset);
			lineIndex1 = this[displayLineIndex1].DocumentLineIndex;
			count = displayLineIndex2 - displayLineIndex1 + 1;
			hardLineBreak = this[displayLineIndex2].HasHardLineBreak;

			// Remove lines from collection
			while ((count > 0) && (displayLineIndex1 < base.InnerList.Count)) {
				base.InnerList.RemoveAt(displayLineIndex1);
				count--;
			}
			while ((displayLineIndex1 < base.InnerList.Count) && (!hardLineBreak)) {
				hardLineBreak = this[displayLineIndex1].HasHardLineBreak;
				base.InnerList.RemoveAt(displayLineIndex1);
			}

			// Render the lines again
			lineIndex1 = this.RenderLines(displayLineIndex1, lineIndex1, lineIndex2);

			// Update outlining information
			if (editor.Document.Outlining.Mode != OutliningMode.Disabled) this.UpdateOutliningStates(displayLineIndex1, lineIndex1 - 1);
		}

		/// <summary>
		/// Updates the collection of display lines to account for a document modification.
		/// </summary>
		/// <param name="e">The document modification.</param>
		internal void HandleDocumentModified(DocumentModificationEventArgs e) {
			int displayLineIndex1, displayLineIndex2;
			int displayLineCount = base.InnerList.Count;

			if (e.Modification.HasFlag(DocumentModificationFlags.TextReplacement)) {
				// Calculate the DisplayLines
				this.Rebuild();
				displayLineIndex1 = 0;
				displayLineIndex2 = this.Count - 1;
			}
			else {
				// Find the range of lines within which the change has occurred...
				int minOffset = e.Modification.StartOffset, maxOffset = Math.Max(e.Modification.DeletionEndOffset, e.Modification.InsertionEndOffset);
				if ((editor.Document.Outlining.Mode == OutliningMode.Automatic) && (!e.Modification.OutliningParseOffsetRange.IsEmpty)) {
					// Need to ensure to render lines to the ends of the outlining parse range
					minOffset = Math.Min(minOffset, e.Modification.OutliningParseOffsetRange.Min);
					maxOffset = Math.Max(maxOffset, e.Modification.OutliningParseOffsetRange.Max);
				}
				int lineIndex1 = editor.Document.Lines.IndexOf(minOffset);
				int lineIndex2 = editor.Document.Lines.IndexOf(maxOffset);

				// Find the displayLines which cover the physical lines we've found the indexes for...
				displayLineIndex1 = this.IndexOf(editor.Document.Lines[lineIndex1].StartOffset);
				displayLineIndex2 = this.IndexOf(maxOffset);
				lineIndex1 = this[displayLineIndex1].DocumentLineIndex;
				int displayLineIndex = this.IndexOf(e.Modification.StartOffset);

				// First, adjust the offsets of the DisplayLines from the modification onwards
				if (e.Modification.LinesDelta == 0) {
					while (displayLineIndex < base.InnerList.Count) {
						// Move the segments
						this[displayLineIndex].Segments.ShiftLinesFrom(0, e.Modification.LengthDelta);
						displayLineIndex++;
					}

				} else {
					// Lines were added/removed, so the DocumentLineIndex member of all following display lines must be adjusted too...
					while (displayLineIndex < base.InnerList.Count) {
						// Move the segments
						this[displayLineIndex].Segments.ShiftLinesFrom(0, e.Modification.LengthDelta);
						// Adjust the DocumentLineIndex member
						this[displayLineIndex].DocumentLineIndex += e.Modification.LinesDelta;
						displayLineIndex++;
					}
				}

				// Next, remove the DisplayLine instances within the modification...
				while (displayLineIndex1 < base.InnerList.Count) {
					if (this[displayLineIndex1].DocumentLineIndex > lineIndex2) break;
					base.InnerList.RemoveAt(displayLineIndex1);
				}

				// ...and render them again
				displayLineIndex2 = this.RenderLines(displayLineIndex1, lineIndex1, lineIndex2) - 1;
				switch (isPrinting ? editor.PrintSettings.WordWrap : editor.WordWrap) {
					case WordWrapType.Token:
					case WordWrapType.Word:
						// After word wrapping, the first DisplayLine may end before the modification
						if (this[displayLineIndex1].EndOffset < e.Modification.StartOffset)
							e.DirtyRange.Min = Math.Min(this[displayLineIndex1].StartOffset, e.DirtyRange.Min);
						break;
				}

				// Update outlining information
				if ((editor.Document.Outlining.Mode == OutliningMode.Manual) ||
					((editor.Document.Outlining.Mode == OutliningMode.Automatic) && (!e.Modification.OutliningParseOffsetRange.IsEmpty))) {
					this.UpdateOutliningStates(displayLineIndex1, displayLineIndex2);
					e.DirtyRange.Min = Math.Min(this[displayLineIndex1].StartOffset, e.DirtyRange.Min);
					e.DirtyRange.Max = Math.Max(this[displayLineIndex2].EndOffset, e.DirtyRange.Max);
				}
			}

			// When lines were added/deleted, dirty out to the end
			if (base.InnerList.Count != displayLineCount) e.DirtyRange.Max = int.MaxValue;
			if (e.DirtyRange.Max == int.MaxValue) return;

			// Dirty out to the end of the document line that holds the modification
			for (int i = displayLineIndex1; i < this.Count; i++) {
				e.DirtyRange.Max = Math.Max(this[i].EndOffset, e.DirtyRange.Max);
				if (this[i].HasHardLineBreak) break;
			}
		}

		/// <summary>
		/// Returns the offset of the first non-whitespace character in the specified display line.
		/// </summary>
		/// <param name="displayLineIndex">The index of the display line to examine.</param>
		/// <returns>The offset of the first non-whitespace character in the specified display line.</returns>
		internal int GetFirstNonWhitespaceOffset(int displayLineIndex) {
			DisplayLine displayLine = this[displayLineIndex];
			TextStream textStream = editor.Document.GetTextStream(displayLine.StartOffset);
			int minOffset = displayLine.EndOffset + 1;

			while ((!textStream.IsPastEnd) && (textStream.Position < minOffset)) {
				char c = textStream.Read();
				if (!(char.IsWhiteSpace(c))) return textStream.Position - 1;
			}
			return (textStream.IsPastEnd ? textStream.Length : minOffset - 1);
		}

		/// <summary>
		/// Returns a <see cref="LineLayout"/> with information about the character positions for the specified <see cref="DisplayLine"/> index.
		/// </summary>
		/// <param name="displayLineIndex">The <see cref="DisplayLine"/> index for which to populate the layout.</param>
		/// <returns>A populated <see cref="LineLayout"/>.</returns>
		internal LineLayout CreateLayout(int displayLineIndex) {
			DisplayLine displayLine = this[displayLineIndex];
			LineLayout hitTestInfo = new LineLayout(displayLine.StartOffset, editor.Document.SpacesInTab);
			float[] charWidths = displayLine.CharWidths;
			int lineStartOffset = displayLine.StartOffset;

			float currentOffset = 0;
			int correctionFactor = 0;
			foreach (FoldRegion textSegment in displayLine.Segments) {
				// Hidden segments are represented by a single placeholder character
				if (!textSegment.IsVisible) {
					hitTestInfo.AddSegment('@', new TextSegment(textSegment.StartLine, currentOffset, charWidths[textSegment.StartLine - correctionFactor - lineStartOffset], textSegment.Level));
					currentOffset += charWidths[textSegment.StartLine - correctionFactor - lineStartOffset];
					correctionFactor += textSegment.Level - 1;
				} else {
					for (int i = textSegment.StartLine; i < textSegment.StartLine + textSegment.Level; i++) {
						hitTestInfo.AddSegment(editor.Document[i], new TextSegment(i, currentOffset, charWidths[i - correctionFactor - lineStartOffset]));
						currentOffset += charWidths[i - correctionFactor - lineStartOffset];
					}
				}
			}

			if (displayLineIndex == base.InnerList.Count - 1) hitTestInfo.AddSegment('\n', new TextSegment(editor.Document.Length, currentOffset, editor.CharacterWidth));
			return hitTestInfo;
		}

		/// <summary>
		/// Updates the outlining state of the specified range of display lines.
		/// </summary>
		/// <param name="displayLineIndex1">The index of the first display line to update.</param>
		/// <param name="displayLineIndex2">The index of the last display line to update.</param>
		private void UpdateOutliningStates(int displayLineIndex1, int displayLineIndex2) {
			OutliningNode node;
			ArrayList nodeList;
			int startOffset, endOffset;
			OutliningNodeFlags flags;
			bool rootLevel, nodeEnd, expandedStart, collapsedStart;
			bool nodeSkipped = false;

			editor.Document.Outlining.GetNodePath(this[displayLineIndex1].StartOffset, out node, out nodeList);
			flags = (node.IsRoot ? OutliningNodeFlags.RootLevel : OutliningNodeFlags.None);
			if (!node.IsRoot) {
				if (node.StartOffset == this[displayLineIndex1].StartOffset) {
					if (node.ParentNode.IsRoot) flags |= OutliningNodeFlags.RootLevel;
					if ((node.ParseData == null) || (node.ParseData.IndicatorVisible)) {
						if (node.Expanded) flags |= OutliningNodeFlags.ExpandedNodeStart;
						else flags |= OutliningNodeFlags.CollapsedNodeStart;
					}
				}
				else if (node.EndOffset == this[displayLineIndex1].StartOffset) {
					if ((node.ParseData == null) || (node.ParseData.IndicatorVisible)) flags |= OutliningNodeFlags.NodeEnd;
				}
			}

			for (int displayLineIndex = displayLineIndex1; displayLineIndex <= displayLineIndex2; displayLineIndex++) {
				startOffset = this[displayLineIndex].StartOffset;
				endOffset = this[displayLineIndex].EndOffset;

				// A collapsed node was skipped, so check whether the next node starts on this line
				if (nodeSkipped) {
					nodeSkipped = false;
					if ((!node.IsRoot) && (node.StartOffset == startOffset)) {
						if (node.ParentNode.IsRoot) flags |= OutliningNodeFlags.RootLevel;
						if ((node.ParseData == null) || (node.ParseData.IndicatorVisible)) {
							if (node.Expanded) flags |= OutliningNodeFlags.ExpandedNodeStart;
							else flags |= OutliningNodeFlags.CollapsedNodeStart;
						}
					}
				}

				// Scan the characters of the line
				for (int offset = startOffset; offset <= endOffset; offset++) {
					if ((node != null) && (!node.Expanded)) {
						offset = node.EndOffset + 1;
						editor.Document.Outlining.GetNodePath(offset, out node, out nodeList);
						nodeSkipped = true;
					}
					else
						editor.Document.Outlining.ComputeIndicators(offset, ref node, ref nodeList, ref flags);
				}

				// Determine the state of the line
				rootLevel = ((flags & OutliningNodeFlags.RootLevel) == OutliningNodeFlags.RootLevel);
				nodeEnd = ((flags & OutliningNodeFlags.NodeEnd) == OutliningNodeFlags.NodeEnd);
				expandedStart = ((flags & OutliningNodeFlags.ExpandedNodeStart) == OutliningNodeFlags.ExpandedNodeStart);
				collapsedStart = ((flags & OutliningNodeFlags.CollapsedNodeStart) == OutliningNodeFlags.CollapsedNodeStart);
				if (nodeEnd || expandedStart || collapsedStart) {
					if (rootLevel) {
						if (collapsedStart) this[displayLineIndex].OutliningState = OutliningState.Collapsed;
						else this[displayLineIndex].OutliningState = (expandedStart ? OutliningState.Expanded : OutliningState.End);
					}
					else {
						if (collapsedStart) this[displayLineIndex].OutliningState = OutliningState.CollapsedChild;
						else this[displayLineIndex].OutliningState = (expandedStart ? OutliningState.ExpandedChild : OutliningState.ChildEnd);
					}
				}
				else
					this[displayLineIndex].OutliningState = (rootLevel ? OutliningState.None : OutliningState.Continue);

				flags = (node.IsRoot ? OutliningNodeFlags.RootLevel : OutliningNodeFlags.None);
			}
		}

		/// <summary>
		/// Calculates the <see cref="DisplayLine"/> instances for a range of document lines.
		/// </summary>
		/// <param name="displayLineIndex1">The 0 based index of the displayLine where the range is to be inserted.</param>
		/// <param name="lineIndex1">The 0 based index of the document line which defines the start of the range to render.</param>
		/// <param name="lineIndex2">The 0 based index of the document line which defines the end of the range to render.</param>
		/// <returns>The index following the last display line that was inserted.</returns>
		private int RenderLines(int displayLineIndex1, int lineIndex1, int lineIndex2) {
			// Grab data
			char c;
			int spacesInTab = editor.Document.SpacesInTab;
			PaintCache cache = editor.RenderingCache;
			Graphics font = editor.CreateGraphics();
			TextStream textStream = editor.Document.GetTextStream(editor.Document.Lines[lineIndex1].StartOffset);
			WordWrapType wordWrapType = (isPrinting ? editor.PrintSettings.WordWrap : editor.WordWrap);
			bool expandOutliningNodes = (isPrinting ? editor.PrintSettings.ExpandOutliningNodes : false);
			int lineCount = editor.Document.Lines.Count - 1;
			int nextLineStartOffset = (lineIndex1 == lineCount ? -1 : editor.Document.Lines[lineIndex1 + 1].StartOffset);
			float totalWidth = 0;
			float charWidth = 0;
			int charCount = 0;
			int totalWidthIndex = 0;
			int wordLength = 0;
			int documentLength = editor.Document.Length;
			bool previousCharWasLet = false;
			bool currentCharIsLet = false;
			SyntaxLanguage syntaxLanguage = editor.Document.Language;
			OutliningNodeFlags outliningFlags = OutliningNodeFlags.None;
			ArrayList charWidthList = new ArrayList();

			// Create the first display line
			DisplayLine displayLine = new DisplayLine(lineIndex1, editor.Document.Lines[lineIndex1].StartOffset);
			FoldRegion textSegment = displayLine.Segments[0];
			base.InnerList.Insert(displayLineIndex1++, displayLine);

			OutliningNode previousNode;
			ArrayList nodeList;
			editor.Document.Outlining.GetNodePath(textStream.Position, out previousNode, out nodeList);
			bool nodeSkipped = false;

			// Loop through the contents of textStream
			while (!textStream.IsPastEnd) {
				Token currentToken = textStream.CurrentToken;
				editor.Document.Outlining.ComputeIndicators(textStream.Position, ref previousNode, ref nodeList, ref outliningFlags);

				// Process a collapsed outlining node
				if ((!nodeSkipped) && (!expandOutliningNodes) && (textStream.Position < documentLength) &&
					(!previousNode.IsRoot) && (!previousNode.Expanded)) {
					string collapsedText = previousNode.GetCollapsedText();
					float collapsedTextWidth = cache.GetStringWidth(font, collapsedText, cache.GetCollapsedTextHighlightingStyle());
					textSegment.Level = textStream.Position - textSegment.StartLine;

					if (displayLine.Length > 0) {
						if (totalWidth + collapsedTextWidth > wrapWidth) {
							// Close up a logical line
							displayLine.SetCharWidths(charWidthList);

							// Create a new display line
							displayLine = new DisplayLine(lineIndex1, textStream.Position);
							textSegment = displayLine.Segments[0];
							charWidthList.Clear();
							base.InnerList.Insert(displayLineIndex1++, displayLine);
							totalWidth = 0;
							charCount = 0;
							totalWidthIndex = 0;
						}
						else if (textSegment.Level > 0) {
							// Make a new text segment
							textSegment = new FoldRegion(textStream.Position);
							displayLine.Segments.Add(textSegment);
						}
					}

					// The segment shows the collapsed text of the node
					textSegment.Node = previousNode;
					textSegment.IsVisible = false;
					charWidth = collapsedTextWidth;
					if ((textStream.Position - displayLine.StartOffset) < charWidthList.Count) {
						charWidthList[textStream.Position - displayLine.StartOffset] = charWidth;
					} else {
						charWidthList.Add(charWidth);
					}

					// Skip to end of node
					textStream.Position = previousNode.EndOffset;
					nodeSkipped = true;
					if ((textStream.Peek() != '\n') || (previousNode.ParseData == null) || (previousNode.ParseData.IsLanguageTransition)) {
						textStream.Read();
						nodeSkipped = false;
					}
					editor.Document.Outlining.GetNodePath(textStream.Position, out previousNode, out nodeList);

					int nodeLength = textStream.Position - textSegment.StartLine;
					totalWidth += collapsedTextWidth;
					charCount += nodeLength;
					totalWidthIndex += collapsedText.Length;
					switch (wordWrapType) {
						case WordWrapType.None:
						case WordWrapType.Character:
							wordLength = 0;
							break;
						default:
							wordLength += nodeLength;
							break;
					}

					// The node may span several document lines
					lineIndex1 = editor.Document.Lines.IndexOf(textStream.Position);
					nextLineStartOffset = (lineIndex1 < lineCount ? editor.Document.Lines[lineIndex1 + 1].StartOffset : -1);

					// Start a new text segment after the node
					textSegment.Level = textStream.Position - textSegment.StartLine;
					textSegment = new FoldRegion(textStream.Position);
					displayLine.Segments.Add(textSegment);
					continue;
				}

				nodeSkipped = false;
				c = textStream.Read();
				if (c == '\t') {
					// Char width for tabs depend on total width
					charWidth = (spacesInTab - (totalWidthIndex % spacesInTab)) * cache.GetCharacterWidth(font, ' ', currentToken.HighlightingStyle);
					if ((spacesInTab - (totalWidthIndex % spacesInTab)) > 1) {
						totalWidthIndex += (spacesInTab - (totalWidthIndex % spacesInTab)) - 1;
					}
				}
				else {
					// Check for content dividers
					switch (currentToken.ContentDividerTypeResolved) {
						case TokenContentDividerType.Before:
							if (currentToken.StartOffset == textStream.Position - 1) {
								displayLine.HasContentDividerBefore = true;
							}
							break;
						case TokenContentDividerType.After:
							if (currentToken.EndOffset == textStream.Position - 1) {
								displayLine.HasContentDividerAfter = true;
							}
							break;
					}
					charWidth = (c == '\n' ? editor.CharacterWidth : cache.GetCharacterWidth(font, c, currentToken.HighlightingStyle));
				}

				// Add char width to char width list
				if ((textStream.Position - displayLine.StartOffset) < charWidthList.Count) {
					charWidthList[textStream.Position - displayLine.StartOffset] = charWidth;
				} else {
					charWidthList.Add(charWidth);
				}

				totalWidth += charWidth;
				charCount++;
				totalWidthIndex++;
				wordLength++;

				// Close up the display line at the end of a document line or when it is too wide
				if ((textStream.Position == nextLineStartOffset) || (totalWidth > wrapWidth)) {
					if (textStream.Position == nextLineStartOffset) {
						textSegment.IsCollapsed = true;
						lineIndex1++;
						nextLineStartOffset = (lineIndex1 < lineCount ? editor.Document.Lines[lineIndex1 + 1].StartOffset : -1);
					}
					else {
						// Move back to the wrap point
						textSegment.IsCollapsed = false;
						if (charCount > wordLength) {
							charCount -= wordLength;
							textStream.Seek(-1 * wordLength);
						}
						else if (charCount > 1) {
							textStream.Seek(-1);
						}
						wordLength = 0;
					}

					// Update this line's data
					textSegment.Level = textStream.Position - textSegment.StartLine;
					displayLine.SetCharWidths(charWidthList);
					if (lineIndex1 > lineIndex2) break;

					// Create a new display line
					displayLine = new DisplayLine(lineIndex1, textStream.Position);
					textSegment = displayLine.Segments[0];
					charWidthList.Clear();
					base.InnerList.Insert(displayLineIndex1++, displayLine);
					totalWidth = 0;
					charCount = 0;
					totalWidthIndex = 0;
				}

				// Track the possible wrap points
				switch (wordWrapType) {
					case WordWrapType.Word:
						previousCharWasLet = currentCharIsLet;
						currentCharIsLet = (char.IsLetterOrDigit(c) || syntaxLanguage.WordContainsAdditionalCharacters.Contains(c));
						if (previousCharWasLet != currentCharIsLet) wordLength = 1;
						break;
					case WordWrapType.None:
					case WordWrapType.Character:
						wordLength = 0;
						break;
					default:
						if ((c != '\n') && (currentToken.StartOffset == textStream.Position - 1)) wordLength = 1;
						break;
				}
			}

			// Update the last line's data
			textSegment.Level = textStream.Position - textSegment.StartLine;
			displayLine.SetCharWidths(charWidthList);

			font.Dispose();
			return displayLineIndex1;
		}

		#region Public Subroutines & Functions

		/// <summary>
		/// Scans the collection to find the index of the display line containing the character specified by the given offset.
		/// </summary>
		/// <param name="offset">The physical offset to locate.</param>
		/// <returns>The index of the display line containing the specified offset.</returns>
		public int IndexOf(int offset) {
			int loIndex = 0;
			int hiIndex = this.Count - 1;
			if (loIndex == hiIndex) return loIndex;
			if ((offset <= 0) || (hiIndex == -1)) return 0;
			if (offset >= this[hiIndex].StartOffset) return hiIndex;

			while (loIndex < hiIndex) {
				int pivotIndex = (hiIndex + loIndex) / 2;
				if (offset < this[pivotIndex].StartOffset) hiIndex = pivotIndex - 1;
				else if (offset == this[pivotIndex].StartOffset) return pivotIndex;
				else loIndex = pivotIndex + 1;
			}
			return (this[loIndex].StartOffset > offset ? loIndex - 1 : loIndex);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets the count of items in the collection.
		/// </summary>
		/// <value>The count of items in the collection.</value>
		public int Count {
			get {
				return base.Count;
			}
		}

		/// <summary>
		/// Gets the associated <see cref="SyntaxEditor"/> control.
		/// </summary>
		/// <value>The associated <see cref="SyntaxEditor"/> control.</value>
		public SyntaxEditor SyntaxEditor {
			get {
				return editor;
			}
		}

		/// <summary>
		/// Gets the <see cref="DisplayLine"/> at the specified display line index.
		/// </summary>
		/// <param name="index">The display line index for which information should be returned.</param>
		/// <value>The information about the display line at the specified display line index.</value>
		public DisplayLine this[int index] {
			get {
				return (DisplayLine)base.InnerList[index];
			}
		}

		#endregion

		#region Construction/Destruction
		internal DisplayLineCollection(SyntaxEditor syntaxEditor, bool printing) {
			editor = syntaxEditor;
			isPrinting = printing;
			this.Rebuild();
		}

		#endregion
	}

}
