/*
 * Holds the line number margin appearance properties, the methods that raise the editor's events,
 * and the Windows Forms input overrides that drive the editing views. Property setters skip
 * unchanged values, reset the matching part of renderingCache and call ApplyInvalidation with an
 * EditorChangeKind. Keys go through OnKeyDown and OnKeyPress to ProcessKeyTyping, each with a rule
 * that keeps a key from being processed in both. Drag and drop runs DragEnter, then DragOver
 * repeatedly, then DragDrop or DragLeave, which share the dropAllowed, dropOffset and
 * dropTargetView fields. Mouse and focus events offer member list listeners the first chance, then
 * handle splitter dragging, wheel scrolling and caret visibility. Font changes recompute the
 * character width and line height, and commands go through a command router when one is set.
 */
namespace QuaneniaSoftware.SyntaxEditor
{
    using QuaneniaSoftware.WinUICore;
    using QuaneniaSoftware.WinUICore.Commands;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    #region SyntaxEditor

    /// <summary>
    /// Represents the main control of the SyntaxEditor.
    /// </summary>
    public partial class SyntaxEditor : UIControl, ICommandTarget {

        #region Properties
        
        #region LineNumberMarginBorderColor
        /// <summary>
        /// Gets or sets the Color to use when drawing the border of the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("The Color to use when drawing the border of the line number margin."),
        ]
        public Color LineNumberMarginBorderColor {
            get { return lineNumberMarginBorderColor; }
            set {
                // Setters in this region return early on an unchanged value, so assigning the same
                // value again neither drops cached drawing objects nor repaints.
                if (lineNumberMarginBorderColor == value) return;
                lineNumberMarginBorderColor = value;
                // Cached brushes and pens were built from the old color, so they are dropped to be
                // rebuilt before the Display invalidation repaints with them.
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        /// <summary>
        /// Teal is the default used by both this method and ShouldSerialize below; the property has
        /// no DefaultValue attribute, so the designer uses this pair to reset it and to decide
        /// whether to write it, and the two must change together.
        /// </summary>
        public virtual void ResetLineNumberMarginBorderColor() { LineNumberMarginBorderColor = System.Drawing.Color.Teal; }
        public virtual bool ShouldSerializeLineNumberMarginBorderColor() { return LineNumberMarginBorderColor != System.Drawing.Color.Teal; }
        #endregion

        #region LineNumberMarginBorderDashStyle
        /// <summary>
        /// Gets or sets the DashStyle to use when drawing the border of the line number
        /// margin.
        /// </summary>
        [
            Category("Appearance"),
            DefaultValue(DashStyle.Dash),
            Description("The DashStyle to use when drawing the border of the line number margin."),
        ]
        public DashStyle LineNumberMarginBorderDashStyle {
            get { return lineNumberMarginBorderDashStyle; }
            set {
                if (lineNumberMarginBorderDashStyle == value) return;
                // The dash style is part of the cached pens, so the cache is reset as for a color
                // change.
                lineNumberMarginBorderDashStyle = value;
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        #endregion

        #region LineNumberMarginFont
        /// <summary>
        /// Gets or sets the font used to draw text in the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("The font used to draw text in the line number margin."),
        ]
        public Font LineNumberMarginFont {
            get { return this.lineNumberMarginFont; }
            set {
                if (this.lineNumberMarginFont == value) return;
                this.lineNumberMarginFont = value;
                // A font change invalidates only the margin; unlike the color setters it leaves
                // the brush and pen cache alone.
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
        /// <summary>
        /// The default font is built from the resource string SyntaxEditor_Font_Name at 10 points;
        /// ShouldSerialize builds the same font to compare against, so the two must stay in step.
        /// </summary>
        public void ResetLineNumberMarginFont() { LineNumberMarginFont = new Font(SR.GetString("SyntaxEditor_Font_Name"), 10.0f); }
        /// <summary>
        /// Font.Equals compares by value, so a font equal to the default is not written by the
        /// designer.
        /// </summary>
        public bool ShouldSerializeLineNumberMarginFont() { return !LineNumberMarginFont.Equals(new Font(SR.GetString("SyntaxEditor_Font_Name"), 10.0f)); }
        #endregion

        #region LineNumberMarginForeColor
        /// <summary>
        /// Gets or sets the Color to use when drawing text in the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("The Color to use when drawing text in the line number margin."),
        ]
        public Color LineNumberMarginForeColor {
            get { return this.lineNumberMarginForeColor; }
            set {
                if (this.lineNumberMarginForeColor == value) return;
                this.lineNumberMarginForeColor = value;
                // Text brushes come from the same cache as the border pen, so it is reset here
                // too.
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        /// <summary>
        /// Teal is also the reset default for the text color and must match the ShouldSerialize
        /// check below.
        /// </summary>
        public virtual void ResetLineNumberMarginForeColor() { LineNumberMarginForeColor = System.Drawing.Color.Teal; }
        public virtual bool ShouldSerializeLineNumberMarginForeColor() { return LineNumberMarginForeColor != System.Drawing.Color.Teal; }
        #endregion

        #region LineNumberMarginTextAlignment
        /// <summary>
        /// Gets or sets the alignment of text in the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("The alignment of text in the line number margin."),
            DefaultValue(StringAlignment.Far)
        ]
        public StringAlignment LineNumberMarginTextAlignment {
            get { return this.lineNumberMarginTextAlignment; }
            set {
                if (this.lineNumberMarginTextAlignment == value) return;
                this.lineNumberMarginTextAlignment = value;
                // Alignment is held in the cached StringFormat used for margin text, so that
                // object is reset instead of the brushes.
                renderingCache.ResetStringFormat();
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
        #endregion

        #region LineNumberMarginWidth
        /// <summary>
        /// Gets or sets the width of the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("The width of the line number margin."),
            DefaultValue(42)
        ]
        public int LineNumberMarginWidth {
            get { return lineNumberMarginWidth; }
            set {
                if (lineNumberMarginWidth == value) return;
                lineNumberMarginWidth = value;
                // Only a Margin invalidation is requested; no cached drawing object is reset for a
                // width change.
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
        #endregion

        #region LineNumberMarginVisible
        /// <summary>
        /// Gets or sets whether to show the line number margin.
        /// </summary>
        [
            Category("Appearance"),
            Description("Whether to show the line number margin."),
            DefaultValue(false)
        ]
        public bool LineNumberMarginVisible {
            get { return lineNumberMarginVisible; }
            set {
                if(lineNumberMarginVisible == value) return;
                lineNumberMarginVisible = value;
                // Showing or hiding the margin takes the same Margin invalidation as a width
                // change.
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
        #endregion

        #region MinimumDisplayLineHeight
        /// <summary>
        /// Gets or sets the minimum height of a display line.
        /// </summary>
        [
            Category("Appearance"),
            Description("The minimum height of a display line."),
            DefaultValue(17)
        ]
        public int MinimumDisplayLineHeight {
            get { return this.minimumDisplayLineHeight; }
            set {
                if (this.minimumDisplayLineHeight == value) return;
                this.minimumDisplayLineHeight = value;
                // OnFontChanged is where lineHeight is computed from this minimum, so it is called
                // directly to recompute metrics and scroll to the caret even though the font
                // itself is unchanged.
                OnFontChanged(EventArgs.Empty);
            }
        }
        #endregion
        
        #endregion

        #region Events

        #region AutoReplace
        /// <summary>
        /// Each raiser below invokes its handler field only when a subscriber is attached; an
        /// override that leaves out the base call keeps subscribers from being notified.
        /// </summary>
        protected virtual void OnAutoReplacePerformed(AutoReplaceEventArgs e) {
            if (autoReplacePerformedHandler != null) autoReplacePerformedHandler(this, e);
        }
        #endregion

        #region CodeSnippetActivating
        protected virtual void OnCodeSnippetActivating(CodeSnippetEventArgs e) {
            if (codeSnippetActivatingHandler != null) codeSnippetActivatingHandler(this, e);
        }
        #endregion

        #region CodeSnippetDeactivated
        protected virtual void OnCodeSnippetDeactivated(CodeSnippetEventArgs e) {
            if (codeSnippetDeactivatedHandler != null) codeSnippetDeactivatedHandler(this, e);
        }
        #endregion

        #region CodeSnippetFieldActivated
        protected virtual void OnCodeSnippetFieldActivated(CodeSnippetFieldEventArgs e) {
            if (codeSnippetFieldActivatedHandler != null) codeSnippetFieldActivatedHandler(this, e);
        }
        #endregion

        #region CodeSnippetFieldDeactivating
        protected virtual void OnCodeSnippetFieldDeactivating(CodeSnippetFieldEventArgs e) {
            if (codeSnippetFieldDeactivatingHandler != null) codeSnippetFieldDeactivatingHandler(this, e);
        }
        #endregion

        #region Command
        /// <summary>
        /// RaiseCommand calls this when no command router is set.
        /// </summary>
        protected virtual void OnCommand(CommandEventArgs e) {
            if (commandHandler != null) commandHandler(this, e);
        }
        #endregion

        #region ContextMenuRequested
        protected virtual void OnContextMenuRequested(ContextMenuRequestEventArgs e) {
            if (contextMenuRequestedHandler != null) contextMenuRequestedHandler(this, e);
        }
        #endregion

        #region CutCopyDrag
        protected virtual void OnCutCopyDrag(CutCopyDragEventArgs e) {
            if (cutCopyDragHandler != null) cutCopyDragHandler(this, e);
        }
        #endregion

        #region DocumentChanged
        protected virtual void OnDocumentChanged(System.EventArgs e) {
            if (documentChangedHandler != null) documentChangedHandler(this, e);
        }
        #endregion

        #region DocumentIndicatorAdded
        protected virtual void OnDocumentIndicatorAdded(IndicatorEventArgs e) {
            if (documentIndicatorAddedHandler != null) documentIndicatorAddedHandler(this, e);
        }
        #endregion

        #region DocumentIndicatorRemoved
        protected virtual void OnDocumentIndicatorRemoved(IndicatorEventArgs e) {
            if (documentIndicatorRemovedHandler != null) documentIndicatorRemovedHandler(this, e);
        }
        #endregion

        #region DocumentIndicatorResized
        protected virtual void OnDocumentIndicatorResized(IndicatorEventArgs e) {
            if (documentIndicatorResizedHandler != null) documentIndicatorResizedHandler(this, e);
        }
        #endregion

        #region DocumentModifiedChanged
        protected virtual void OnDocumentModifiedChanged(System.EventArgs e) {
            if (documentModifiedChangedHandler != null) documentModifiedChangedHandler(this, e);
        }
        #endregion

        #region DocumentOutliningNodeExpandedChanged
        protected virtual void OnDocumentOutliningNodeExpandedChanged(OutliningNodeEventArgs e) {
            if (documentOutliningNodeExpandedChangedHandler != null) documentOutliningNodeExpandedChangedHandler(this, e);
        }
        #endregion

        #region DocumentSyntaxLanguageLoaded
        protected virtual void OnDocumentSyntaxLanguageLoaded(SyntaxLanguageEventArgs e) {
            if (documentSyntaxLanguageLoadedHandler != null) documentSyntaxLanguageLoadedHandler(this, e);
        }
        #endregion

        #region DocumentSyntaxLanguageLoading
        protected virtual void OnDocumentSyntaxLanguageLoading(SyntaxLanguageEventArgs e) {
            if (documentSyntaxLanguageLoadingHandler != null) documentSyntaxLanguageLoadingHandler(this, e);
        }
        #endregion

        #region DocumentTextChanged
        protected virtual void OnDocumentTextChanged(DocumentModificationEventArgs e) {
            if (documentTextChangedHandler != null) documentTextChangedHandler(this, e);
        }
        #endregion

        #region DocumentTextChanging
        protected virtual void OnDocumentTextChanging(DocumentModificationEventArgs e) {
            if (documentTextChangingHandler != null) documentTextChangingHandler(this, e);
        }
        #endregion

        #region DocumentUndoRedoStateChanged
        protected virtual void OnDocumentUndoRedoStateChanged(UndoRedoStateChangedEventArgs e) {
            if (undoRedoStateChangedHandler != null) undoRedoStateChangedHandler(this, e);
        }
        #endregion

        #region DoubleClick (Override)
        /// <summary>
        /// A left-button double-click on a splitter bar resets that split to position 0 and returns
        /// without raising the base DoubleClick; any other double-click falls through to the base.
        /// </summary>
        protected override void OnDoubleClick(System.EventArgs e) {
            // Check for horizontal divider double-click
            if (LastMouseUpButton == System.Windows.Forms.MouseButtons.Left) {
                // MousePosition is in screen coordinates while the splitter bounds are client
                // coordinates, hence the conversion.
                System.Drawing.Point pt = PointToClient(System.Windows.Forms.Control.MousePosition);
                if (HasHorizontalSplit && (HorizontalSplitterBounds.Contains(pt))) {
                    // If a splitter is present, either split divider should cause a reset
                    HorizontalSplitPosition = 0;
                    return;
                }
                else if (HasVerticalSplit && (VerticalSplitterBounds.Contains(pt))) {
                    // If a splitter is present, either split divider should cause a reset
                    VerticalSplitPosition = 0;
                    return;
                }
            }

            // Fire base event
            base.OnDoubleClick(e);
        }
        #endregion

        #region DragDrop (Override)

        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.DragDrop event.
        /// </summary>
        /// <param name="e">A DragEventArgs that provides data for the event.</param>
        protected override void OnDragDrop(System.Windows.Forms.DragEventArgs e)
        {
            // dropTargetView is set only by OnDragOver while dropping is allowed and the pointer
            // is over a view, so a drop anywhere else goes straight to the cleanup below.
            if (dropTargetView != null) {
                // Check to see if it's being dropped within the selection of the same view
                if ((dropTargetView == dragSourceView) && (dropOffset >= dragSourceOffset) && (dropOffset <= dragSourceOffset + dragSourceLength)) {
                    // Dropping onto the dragged selection itself, both ends included, does
                    // nothing: with a source at offset 10 and length 5, drops at 10 through 15
                    // give None, while 16 moves the text.
                    e.Effect = System.Windows.Forms.DragDropEffects.None;
                }
                else {
                    // Check to see if it's an internal drop
                    bool internalDrop = false;
                    // Data carrying a RegionKey whose Key equals this document's DragDropGuid
                    // counts as internal, even when dragSourceView is null.
                    RegionKey regionKey = null;
                    if (e.Data.GetDataPresent(typeof(RegionKey).FullName)) {
                        regionKey = (RegionKey)e.Data.GetData(typeof(RegionKey).FullName);
                        if (regionKey.Key == activeDocument.DragDropGuid) {
                            internalDrop = true;
                        }
                    }

                    // The text is moved in place only for an internal drop or one from a source
                    // view of this editor; a Move from anywhere else falls to the paste branch,
                    // which only inserts.
                    if ((e.Effect == System.Windows.Forms.DragDropEffects.Move) && (internalDrop || (dragSourceView != null))) {
                        // Internal move
                        if (dragSourceView == null) {
                            // Without a source view the region key's StartLine and EndLine go
                            // where the other branch passes the selection's first offset and
                            // length.
                            activeDocument.MoveText(DocumentModificationType.DragAndDrop, regionKey.StartLine, regionKey.EndLine, dropOffset);
                        }
                        else {
                            // The source view's current selection is moved to dropOffset as one
                            // DragAndDrop modification.
                            activeDocument.MoveText(DocumentModificationType.DragAndDrop, this.dragSourceView.Selection.FirstOffset, this.dragSourceView.Selection.Length, dropOffset);
                        }
                        // The effect reported back is Copy, not Move, since the text has already
                        // been moved inside the document; a drag source that removes its data
                        // after a Move result would otherwise remove text a second time.
                        e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                    }
                    else if (e.Effect != System.Windows.Forms.DragDropEffects.None) {
                        // Unicode text is preferred when unicodeEnabled is set, then plain Text;
                        // text stays null when the data has neither format.
                        string text = null;
                        
                        // Check for Unicode text support
                        if ((unicodeEnabled) && (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))) {
                            // Get the text on the clipboard
                            text = (e.Data.GetData(System.Windows.Forms.DataFormats.UnicodeText) as string);
                        }
                        else if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text)) {
                            // Get the text on the clipboard
                            text = (e.Data.GetData(System.Windows.Forms.DataFormats.Text) as string);
                        }

                        // Create the event data and fire the method to allow the caller to override
                        PasteDragDropEventArgs pasteEventArgs = new PasteDragDropEventArgs(PasteDragDropSource.DragDrop, e, text);
                        // Handlers may change or clear pasteEventArgs.Text; when it ends up null
                        // nothing is inserted.
                        RelayPasteDragDrop(pasteEventArgs);
                        if (pasteEventArgs.Text != null) {
                            // Inserts at dropOffset, replacing zero characters, as one undoable
                            // DragAndDrop change.
                            activeDocument.UndoableInsert(DocumentModificationType.DragAndDrop, dropOffset, 0, pasteEventArgs.Text);
                        }
                    }
                }
            }

            // OnDragOver forced the caret visible to mark the drop point, so after any drop it
            // goes back to blinking if the editor has focus and is hidden otherwise.
            if (this.Focused) caret.ResetBlink();
            else caret.SetVisibleState(false);

            // Clearing IsDropSite and the three drop fields returns the control to its
            // non-dragging state; OnDragEnter sets them up again for the next drag.
            if (dropTargetView != null) dropTargetView.IsDropSite = false;

            dropAllowed = false;
            dropOffset = 0;
            dropTargetView = null;
        }

        #endregion

        #region DragEnter (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.DragEnter event.
        /// </summary>
        /// <param name="e">A DragEventArgs that provides data for the event.</param>
        protected override void OnDragEnter(System.Windows.Forms.DragEventArgs e) {
            // Dropping starts as allowed only for a writable document; the &= below keeps that
            // refusal even when handlers supply text.
            dropAllowed = (!activeDocument.ReadOnly);

            // Check for unicode support
            string text = null;
            // Text is read here only so handlers can judge it; OnDragDrop reads the data again at
            // drop time.
            if ((unicodeEnabled) && (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.UnicodeText))) {
                text = (e.Data.GetData(System.Windows.Forms.DataFormats.UnicodeText) as string);
            }
            else if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.Text)) {
                text = (e.Data.GetData(System.Windows.Forms.DataFormats.Text) as string);
            }

            PasteDragDropEventArgs eventArgs = new PasteDragDropEventArgs(PasteDragDropSource.DragEnter, e, text);
            RelayPasteDragDrop(eventArgs);
            // A drop is refused when Text is null after the handlers run, so data in neither text
            // format is refused unless a handler supplies text.
            dropAllowed &= (eventArgs.Text != null);
            // Clearing offset and target makes OnDragOver find the view afresh on the first move.
            dropOffset = 0;
            dropTargetView = null;
            // The caret is shown during the drag so it can mark where text would land.
            caret.SetVisibleState(true);
        }
        #endregion

        #region DragLeave (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.DragLeave event.
        /// </summary>
        /// <param name="e">An EventArgs that provides data for the event.</param>
        protected override void OnDragLeave(System.EventArgs e) {
            if (dropTargetView != null) {
                // The caret was moved to track the drop point, so it goes back to the target
                // view's selection end.
                dropTargetView.UpdateCaretPosition(dropTargetView.Selection.EndOffset);
            }
            if (this.Focused) caret.ResetBlink();
            else caret.SetVisibleState(false);

            if (dropTargetView != null) dropTargetView.IsDropSite = false;

            // Same reset as at the end of OnDragDrop, so a later drag starts clean.
            dropAllowed = false;
            dropOffset = 0;
            dropTargetView = null;
        }

        #endregion

        #region DragOver (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.DragOver event.
        /// </summary>
        /// <param name="e">A DragEventArgs that provides data for the event.</param>
        protected override void OnDragOver(System.Windows.Forms.DragEventArgs e) {
            
            // Check access
            if (dropAllowed) {

                // DragEventArgs X and Y are screen coordinates, converted to client coordinates
                // for the hit test.
                System.Drawing.Point pt = PointToClient(new System.Drawing.Point(e.X, e.Y));
                EditorView view = dropTargetView;
                // The previous target loses its drop-site flag before the new hit test, so at most
                // one view is marked at a time.
                if (view != null) view.IsDropSite = false;
                // The hit test's element is cast to EditorView; a point with no element leaves
                // dropTargetView null and falls to the refusal at the end.
                dropTargetView = (EditorView)((HitTestResult)((IUIElement)this).HitTest(new PointHitTestParameters(pt))).Element;
                if (dropTargetView != null) {
                    dropTargetView.IsDropSite = true;
                    dropTargetView.Focus();

                    if (!caret.Visible) caret.SetVisibleState(true);
                    // dropOffset is the document offset under the pointer, found with the BestFit
                    // algorithm, and the caret moves there as the drop marker that OnDragDrop
                    // later inserts at.
                    dropOffset = dropTargetView.OffsetFromLocation(pt, LocationToOffsetAlgorithm.BestFit);
                    dropTargetView.UpdateCaretPosition(dropOffset);
                    // Check for a control key
                    if (((e.AllowedEffect & System.Windows.Forms.DragDropEffects.Move) == System.Windows.Forms.DragDropEffects.Move) && ((e.KeyState & 8) != 8))
                        e.Effect = System.Windows.Forms.DragDropEffects.Move;
                    else e.Effect = System.Windows.Forms.DragDropEffects.Copy;
                    // Move is chosen when the source allows it and Ctrl is not held (bit 8 of
                    // KeyState); otherwise Copy. Returning here skips the None effect below.
                    return;
                }
                // The pointer left every view, so the old target's caret goes back to its
                // selection end.
                if (view != null) view.UpdateCaretPosition(view.Selection.EndOffset);
            }

            // Reached when dropping is refused or no view is under the pointer: the caret is
            // hidden, the offset cleared and the effect set to None.
            if (caret.Visible) caret.SetVisibleState(false);
            dropOffset = 0;
            e.Effect = System.Windows.Forms.DragDropEffects.None;
        }
        #endregion

        #region FontChanged (Override)
        /// <summary>
        /// Raises the FontChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        /// <remarks>This cannot be overridden.  Set the MinimumDisplayLineHeight 
        ///   property to alter the line height if necessary.</remarks>
        protected sealed override void OnFontChanged(System.EventArgs e) {
            // The rendering cache takes the new font first and drops metrics measured with the old
            // one.
            renderingCache.SetFont(this.Font);
            renderingCache.ResetFontMetrics();

            Graphics graphics = this.CreateGraphics();
            // Both metrics come from the font height in pixels for this control's graphics. A
            // height of 15.3 gives a character width of (int)(15.3 / 1.831) = 8 and a line height
            // of max(17, 15 + 2) = 17; a height of 20.4 gives 11 and max(17, 22) = 22.
            characterWidth = (int)(this.Font.GetHeight(graphics) / 1.831f);
            lineHeight = Math.Max(minimumDisplayLineHeight, (int)this.Font.GetHeight(graphics) + 2);

            StringFormat stringFormat = new System.Drawing.StringFormat(System.Drawing.StringFormat.GenericTypographic);
            // A font counts as variable width when "W." and "W:" measure differently;
            // GenericTypographic keeps padding out of both measurements so equal-width glyphs give
            // equal results.
            float width = graphics.MeasureString("W.", this.Font, 1024, stringFormat).Width;
            variableWidthFont = (width != graphics.MeasureString("W:", this.Font, 1024, stringFormat).Width);
            // Both the StringFormat and the Graphics were created in this method and are released
            // here.
            stringFormat.Dispose();
            graphics.Dispose();

            // UpdateSingleLineHeight and the call to CaretNativeMethods.SetCompositionFont run
            // only after lineHeight and the font metrics are current.
            this.ApplyInvalidation(EditorChangeKind.Margin);
            UpdateSingleLineHeight();
            CaretNativeMethods.SetCompositionFont(this.Handle, this.Font);
            
            // Adjust the scroll position if needed
            if (activeView != null) activeView.ScrollToCaret();
        }
        #endregion

        #region GotFocus (Override)

        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.GotFocus event.
        /// </summary>
        /// <param name="e">An EventArgs that provides data for the event.</param>
        protected override void OnGotFocus(System.EventArgs e) {
            // The base runs first, then the selected view is told it has focus and the whole
            // control repaints; caret is checked for null before its blink is reset.
            base.OnGotFocus(e);

            SelectedView.OnViewGotFocus();
            Invalidate();

            if (caret != null) caret.ResetBlink();
        }

        #endregion

        #region IncrementalSearch
        protected virtual void OnIncrementalSearch(IncrementalSearchEventArgs e) {
            if (incrementalSearchHandler != null) incrementalSearchHandler(this, e);
        }
        #endregion

        #region IndicatorMarginClick
        protected virtual void OnIndicatorMarginClick(IndicatorMarginClickEventArgs e) {
            if (indicatorMarginClickHandler != null) indicatorMarginClickHandler(this, e);
        }
        #endregion

        #region IntelliPromptMemberListClosed
        protected virtual void OnIntelliPromptMemberListClosed(System.ComponentModel.CancelEventArgs e) {
            if (memberListClosedHandler != null) memberListClosedHandler(this, e);
        }
        #endregion

        #region IntelliPromptMemberListClosing
        protected virtual void OnIntelliPromptMemberListClosing(System.ComponentModel.CancelEventArgs e) {
            if (memberListClosingHandler != null) memberListClosingHandler(this, e);
        }
        #endregion

        #region IntelliPromptMemberListItemDescriptionRequested
        protected virtual void OnIntelliPromptMemberListItemDescriptionRequested(System.EventArgs e) {
            if (memberListDescriptionRequestedHandler != null) memberListDescriptionRequestedHandler(this, e);
        }
        #endregion

        #region IntelliPromptMemberListSelectedItemChanged
        protected virtual void OnIntelliPromptMemberListSelectedItemChanged(System.EventArgs e) {
            if (memberListSelectedItemChangedHandler != null) memberListSelectedItemChangedHandler(this, e);
        }
        #endregion

        #region KeyDown (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.KeyDown event.
        /// </summary>
        /// <param name="e">A KeyEventArgs that provides data for the event.</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e) {
            
            // Fire base event
            base.OnKeyDown(e);
            
            // Check to see if the key down was handled
            if (e.Handled) return;

            // Check for a character input process
            char charCode = (char)CaretNativeMethods.MapVirtualKey((uint)e.KeyData & 0xFFFF, 2);
            // Key down handles every key except plain printable ones, judged by the character code
            // CaretNativeMethods.MapVirtualKey returns for the low 16 bits of KeyData, which drops
            // the Shift, Ctrl and Alt flags. A printable code without Alt or Ctrl is left to
            // OnKeyPress: Ctrl+S and Alt+F are handled here, S alone is not.
            bool ignore = false;
            if (!char.IsControl(charCode) && (charCode != 0) && (!e.Alt)) {
                // Printable characters are left to KeyPress unless CTRL is down
                ignore = !e.Control;
            }

            if (!ignore) {
                // Here the key data is passed with '\0' as the character, the reverse of
                // OnKeyPress, and ProcessKeyTyping's result decides e.Handled.
                e.Handled = ProcessKeyTyping(SelectedView, e.KeyData, '\0', OverwriteMode);
            }
            
        }
        #endregion

        #region KeyPress (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.KeyPress event.
        /// </summary>
        /// <param name="e">A KeyPressEventArgs that provides data for the event.</param>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e) {
            base.OnKeyPress(e);
            if (e.Handled) return;

            // Control characters were already processed in OnKeyDown, since their mapped code
            // fails the printable test there, so they are skipped here to avoid handling them
            // twice.
            if (char.IsControl(e.KeyChar)) return;

            // CTRL+Space is handled on key down
            if ((e.KeyChar == ' ') && ((ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)) return;

            // Keys.None marks this as a character-only call to ProcessKeyTyping.
            e.Handled = ProcessKeyTyping(SelectedView, System.Windows.Forms.Keys.None, e.KeyChar, OverwriteMode);
        }
        #endregion

        #region KeyTyped
        protected virtual void OnKeyTyped(KeyTypedEventArgs e) {
            if (keyTypedHandler != null) keyTypedHandler(this, e);
        }
        #endregion

        #region KeyTyping
        protected virtual void OnKeyTyping(KeyTypingEventArgs e) {
            if (keyTypingHandler != null) keyTypingHandler(this, e);
        }
        #endregion

        #region LostFocus (Override)

        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.LostFocus event.
        /// </summary>
        /// <param name="e">An EventArgs that provides data for the event.</param>
        protected override void OnLostFocus(System.EventArgs e) {
            base.OnLostFocus(e);

            // Unlike OnGotFocus, SelectedView is checked for null here before it is notified.
            if (SelectedView != null) SelectedView.OnViewLostFocus();
            if (caret != null) caret.SetVisibleState(false);

            // Listeners are visited from last to first and the index is checked against Count each
            // time, so a listener that removes itself or others during its callback cannot push
            // the index out of range.
            int i = memberListListeners.Count - 1;
            while (i >= 0) {
                if (i < memberListListeners.Count) ((IMemberListListener)memberListListeners[i]).OnLostFocus(e);
                i--;
            }
            Invalidate();
        }

        #endregion

        #region MacroRecordingStateChanged
        protected virtual void OnMacroRecordingStateChanged(System.EventArgs e) {
            if (macroRecordingStateChangedHandler != null) macroRecordingStateChangedHandler(this, e);
        }
        #endregion
        
        #region MouseDown (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.MouseDown event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that provides data for the event.</param>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e) {

            // Check for splitter bar drag
            bool pointHit = false;

            // Every listener is called, since | does not short-circuit, and reports whether the
            // click hit it; a splitter drag starts only if none did.
            int i = memberListListeners.Count - 1;
            while (i >= 0) {
                if (i < memberListListeners.Count) pointHit = pointHit | ((IMemberListListener)memberListListeners[i]).OnMouseDown(e);
                i--;
            }
            if (!pointHit) {
                if (this.HasHorizontalSplit && (HorizontalSplitterBounds.Contains(e.X, e.Y))) {
                    // Horizontal is tested first, so where both splitter bounds contain the point
                    // the horizontal split is dragged.
                    BeginSplitterDrag(System.Windows.Forms.Orientation.Horizontal, e.X, e.Y);
                }
                else if (this.HasVerticalSplit && (VerticalSplitterBounds.Contains(e.X, e.Y))) {
                    BeginSplitterDrag(System.Windows.Forms.Orientation.Vertical, e.X, e.Y);
                }
            }

            // Allow the base control to continue handling
            base.OnMouseDown(e);

            // Check for focus
            this.Focus();
        }

        #endregion
        
        #region MouseMove (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.MouseMove event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that provides data for the event.</param>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e) {
            // Check for splitter bar drag
            if (splitterResizing) {System.Drawing.Point pointToScreen = PointToScreen(new System.Drawing.Point(e.X, e.Y));
                // While splitterResizing is set, ResizeSplitter receives screen coordinates
                // converted from the event's client point.
                ResizeSplitter(pointToScreen.X, pointToScreen.Y);
            }

            // Fire base event
            base.OnMouseMove(e); 
        }
        #endregion

        #region MouseLeave (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.MouseLeave event.
        /// </summary>
        /// <param name="e">An EventArgs that provides data for the event.</param>
        protected override void OnMouseLeave(System.EventArgs e) {
            // A visible quick info tip is hidden once the mouse leaves the control.
            if (intelliPromptControl.QuickInfo.Visible) intelliPromptControl.QuickInfo.Hide();

            // Fire base event
            base.OnMouseLeave(e);
        }
        #endregion

        #region MouseUp (Override)

        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.MouseUp event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that provides data for the event.</param>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e) {

            // Check for splitter bar drag end
            ResetSplitterPosition(false);

            // Fire base event
            base.OnMouseUp(e);
        }

        #endregion

        #region MouseWheel (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.MouseWheel event.
        /// </summary>
        /// <param name="e">A MouseEventArgs that provides data for the event.</param>
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e) {
            // A standard 120-unit notch scrolls three display lines, so 40 units count as one
            // line, and smaller deltas are raised to one line: Delta 120 gives 3 lines, Delta -240
            // gives -6, Delta 10 still gives 1.
            int scrollLines = 3;
            int standardDelta = 120;

            // Make sure they're all initialized
            RefreshViews();

            // Member list listeners get the wheel first; if any reports a hit the view does not
            // scroll, though the base event still fires.
            bool pointHit = false;
            for (int i = memberListListeners.Count - 1; i >= 0; i--) {
                if (i < memberListListeners.Count) pointHit |= ((IMemberListListener)memberListListeners[i]).OnMouseWheel(e);
            }

            if (e.Delta != 0) {
                int minDeltaPerLine = standardDelta / scrollLines;
                int mouseWheelDelta;
                if (e.Delta > 0) mouseWheelDelta = Math.Max(minDeltaPerLine, e.Delta);
                else mouseWheelDelta = Math.Min(-minDeltaPerLine, e.Delta);
                int numVerticalLinesPerNotch = mouseWheelDelta / minDeltaPerLine;

                if (!pointHit) {
                    EditorView view = this.SelectedView;
                    // A positive delta lowers the first visible display line index, clamped to 0
                    // through VerticalScrollBarMaximum: index 10 with Delta 120 becomes 7, and
                    // index 2 becomes 0.
                    view.FirstVisibleDisplayLineIndex = Math.Max(0, Math.Min(view.VerticalScrollBarMaximum, view.FirstVisibleDisplayLineIndex - numVerticalLinesPerNotch));
                }
            }
            
            // Fire base event
            base.OnMouseWheel(e);
        }
        #endregion

        #region OverwriteModeChanged
        /// <summary>
        /// Raises the OverwriteModeChanged event.
        /// </summary>
        protected virtual void OnOverwriteModeChanged(System.EventArgs e) {
            // Called from the OverwriteMode setter only when the caret's mode actually changes.
            if (overwriteModeChangedHandler != null) overwriteModeChangedHandler(this, e);
        }
        #endregion

        #region ParentChanged (Override)
        /// <summary>
        /// Raises the ParentChanged event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected override void OnParentChanged(EventArgs e) {
            // The flag is cleared before unhooking so the Deactivate handler is not removed twice;
            // an exception from the removal is ignored and ownerForm is cleared either way, before
            // the base handles the new parent.
            if (isHostFormHooked) {
                isHostFormHooked = false;
                try {
                    if (ownerForm != null) ownerForm.Deactivate -= new EventHandler(HandleHostFormDeactivate);
                }
                catch {}
                this.ownerForm = null;
            }
            base.OnParentChanged(e);
        }
        #endregion

        #region PasteDragDrop
        /// <summary>
        /// Handlers can replace or clear e.Text, which the drag code in this class reads back after
        /// RelayPasteDragDrop.
        /// </summary>
        protected virtual void OnPasteDragDrop(PasteDragDropEventArgs e) {
            if (pasteDragDropHandler != null) pasteDragDropHandler(this, e);
        }
        #endregion

        #region Render (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.Render event.
        /// </summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that provides data for the event.</param>
        protected override void OnRender(System.Windows.Forms.PaintEventArgs e) {
            // Only the splitter bars are painted here, each limited to its intersection with the
            // clip rectangle rounded outward by Ceiling and skipped when that intersection is
            // empty.
            if (this.HasHorizontalSplit) {
                System.Drawing.Rectangle splitterBounds = System.Drawing.Rectangle.Intersect(HorizontalSplitterBounds, System.Drawing.Rectangle.Ceiling(e.Graphics.ClipBounds));
                if ((splitterBounds.Width != 0) && (splitterBounds.Height != 0)) e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, splitterBounds);
            }
            if (this.HasVerticalSplit) {
                System.Drawing.Rectangle splitterBounds = System.Drawing.Rectangle.Intersect(VerticalSplitterBounds, System.Drawing.Rectangle.Ceiling(e.Graphics.ClipBounds));
                if ((splitterBounds.Width != 0) && (splitterBounds.Height != 0)) e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Control, splitterBounds);
            }
        }
        #endregion

        #region Resize (Override)
        /// <summary>
        /// Raises the QuaneniaSoftware.WinUICore.UIControl.Resize event.
        /// </summary>
        /// <param name="e">A System.EventArgs that provides data for the event.</param>
        protected override void OnResize(EventArgs e) {
            // Base resize handling and the word-wrap invalidation run only when
            // UpdateSingleLineHeight returns true.
            if (UpdateSingleLineHeight()) {
                base.OnResize(e);

                // With word wrap on, a new width can change where lines break, so selection and
                // text layout are invalidated along with the display.
                if (wordWrap != WordWrapType.None) {
                    this.ApplyInvalidation(EditorChangeKind.Selection2);
                    this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Display);
                }
            }
        }
        #endregion

        #region SelectedViewChanged
        /// <summary>
        /// Raises the SelectedViewChanged event.
        /// </summary>
        protected virtual void OnSelectedViewChanged(System.EventArgs e) {
            if (selectedViewChangedHandler != null) selectedViewChangedHandler(this, e);
        }
        #endregion

        #region SelectionChanged
        protected virtual void OnSelectionChanged(SelectionEventArgs e) {
            if (selectionChangedHandler != null) selectionChangedHandler(this, e);
        }
        #endregion

        #region SmartIndent
        protected virtual void OnSmartIndent(SmartIndentEventArgs e) {
            if (smartIndentHandler != null) smartIndentHandler(this, e);
        }
        #endregion

        #region TokenMouseDown
        protected virtual void OnTokenMouseDown(TokenMouseEventArgs e) {
            if (tokenMouseDownHandler != null) tokenMouseDownHandler(this, e);
        }
        #endregion

        #region TokenMouseEnter
        protected virtual void OnTokenMouseEnter(TokenMouseEventArgs e) {
            if (tokenMouseEnterHandler != null) tokenMouseEnterHandler(this, e);
        }
        #endregion

        #region TokenMouseHover
        protected virtual void OnTokenMouseHover(TokenMouseEventArgs e) {
            if (tokenMouseHoverHandler != null) tokenMouseHoverHandler(this, e);
        }
        #endregion

        #region TokenMouseLeave
        protected virtual void OnTokenMouseLeave(TokenMouseEventArgs e) {
            if (tokenMouseLeaveHandler != null) tokenMouseLeaveHandler(this, e);
        }
        #endregion
        
        #region Trigger
        protected virtual void OnTrigger(TriggerEventArgs e) {
            if (triggerHandler != null) triggerHandler(this, e);
        }
        #endregion

        #region UserMarginMouseDown
        protected virtual void OnUserMarginMouseDown(UserMarginMouseEventArgs e) {
            if (userMarginMouseDownHandler != null) userMarginMouseDownHandler(this, e);
        }
        #endregion

        #region UserMarginMouseHover
        protected virtual void OnUserMarginMouseHover(UserMarginMouseEventArgs e) {
            if (userMarginMouseHoverHandler != null) userMarginMouseHoverHandler(this, e);
        }
        #endregion

        #region UserMarginPaint
        protected virtual void OnUserMarginPaint(UserMarginPaintEventArgs e) {
            if (userMarginPaintHandler != null) userMarginPaintHandler(this, e);
        }
        #endregion

        #region ViewHorizontalScroll
        protected virtual void OnViewHorizontalScroll(EditorViewEventArgs e) {
            if (viewHorizontalScrollHandler != null) viewHorizontalScrollHandler(this, e);
        }
        #endregion

        #region ViewSplitAdded
        protected virtual void OnViewSplitAdded(SyntaxEditorSplitEventArgs e) {
            if (viewSplitAddedHandler != null) viewSplitAddedHandler(this, e);
        }
        #endregion

        #region ViewSplitMoved
        protected virtual void OnViewSplitMoved(SyntaxEditorSplitEventArgs e) {
            if (viewSplitMovedHandler != null) viewSplitMovedHandler(this, e);
        }
        #endregion

        #region ViewSplitRemoved
        protected virtual void OnViewSplitRemoved(SyntaxEditorSplitEventArgs e) {
            if (viewSplitRemovedHandler != null) viewSplitRemovedHandler(this, e);
        }
        #endregion

        #region ViewVerticalScroll
        /// <summary>
        /// Raises the ViewVerticalScroll event.
        /// </summary>
        protected virtual void OnViewVerticalScroll(EditorViewEventArgs e) {
            if (viewVerticalScrollHandler != null) viewVerticalScrollHandler(this, e);
        }
        #endregion

        #region WordWrapChanged
        /// <summary>
        /// Raises the WordWrapChanged event.
        /// </summary>
        protected virtual void OnWordWrapChanged(System.EventArgs e) {
            if (wordWrapChangedHandler != null) wordWrapChangedHandler(this, e);
        }
        #endregion

        #region OverwriteMode
        /// <summary>
        /// Gets or sets whether text is to be inserted in overwrite mode or normal insert mode.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool OverwriteMode {
            // The mode lives on the caret, not in a field of the control, so caret must exist
            // before this is read or set.
            get { return caret.OverwriteMode; }
            set {
                // Assigning the current value does not raise OverwriteModeChanged.
                if (caret.OverwriteMode == value) return;
                caret.OverwriteMode = value;
                OnOverwriteModeChanged(EventArgs.Empty);
            }
        }
        #endregion
        
        #region Print
        /// <summary>
        /// Prints the document.
        /// </summary>
        /// <param name="showDialog">true to show a print dialog box and allow the user to specify print options; otherwise, false.</param>
        public void Print(bool showDialog)
        {
            if (showDialog)
            {
                // The dialog edits the same PrintDocument that is printed below, so choices such
                // as a page range or the selection apply to that print.
                PrintDialog dialog = new PrintDialog();
                dialog.Document = this.PrintSettings.PrintDocument;
                dialog.AllowSomePages = true;
                dialog.AllowSelection = true;
                // Cancel ends without printing; any other result goes on to print.
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;
            }
            // Without a dialog the document prints with whatever settings PrintSettings already
            // holds.
            this.PrintSettings.PrintDocument.Print();
        }
        #endregion
        
        #region PrintPreview
        /// <summary>
        /// Shows a print preview of the document.
        /// </summary>
        public void PrintPreview()
        {
            // The preview renders from the same PrintDocument that Print uses and is shown
            // modally.
            PrintPreviewDialog dialog = new PrintPreviewDialog();
            dialog.Document = this.PrintSettings.PrintDocument;
            dialog.ShowDialog();
        }
        #endregion
        
        #region PrintSettings
        /// <summary>
        /// Gets the printer settings to use when printing.
        /// </summary>
        [
        Category("Behavior"),
        Description("Provides settings for controlling printer output."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public PrintSettings PrintSettings {
            get { return printOptions; }
        }
        #endregion
        
        #region ShouldSerializePrintSettings
        public virtual bool ShouldSerializePrintSettings() {
            // The designer writes the settings only when they differ from a fresh PrintSettings
            // built for this editor.
            return !this.PrintSettings.Equals(new PrintSettings(this));
        }
        #endregion
        
        #region RaiseCommand
        /// <summary>
        /// Raises the command specified on this command target.
        /// </summary>
        /// <param name="command">The command to raise.</param>
        /// <returns>
        /// true if the command was handled by the target; otherwise, false.
        /// </returns>
        public virtual bool RaiseCommand(Command command)
        {
            // With a command router its result is returned; without one the Command event is
            // raised and true is returned whether or not any handler is attached.
            if (commandRouter != null) return commandRouter.RaiseCommand(command);
            else {
                OnCommand(new CommandEventArgs(command));
                return true;
            }
        }
        #endregion

        #endregion
    }

    #endregion
}
