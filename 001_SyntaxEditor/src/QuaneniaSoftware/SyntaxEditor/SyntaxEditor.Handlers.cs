using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
    /// <summary>
    /// Represents the control that allows text editing within Win32 Forms.
    /// </summary>
    public partial class SyntaxEditor : UIControl, ICommandTarget
    {
        #region Event Declarations

        /// <summary>
        /// Occurs when a view split is moved.
        /// </summary>
        [Description("Occurs when a view split is moved.")]
        [Category("Action")]
        public event SyntaxEditorSplitEventHandler ViewSplitMoved
        {
            add { this.viewSplitMovedHandler += value; }
            remove { this.viewSplitMovedHandler -= value; }
        }

        /// <summary>
        /// Occurs when a view split is removed.
        /// </summary>
        [Description("Occurs when a view split is removed.")]
        [Category("Action")]
        public event SyntaxEditorSplitEventHandler ViewSplitRemoved
        {
            add { this.viewSplitRemovedHandler += value; }
            remove { this.viewSplitRemovedHandler -= value; }
        }

        /// <summary>
        /// Occurs when an <see cref="EditorView"/> is scrolled vertically.
        /// </summary>
        [Description("Occurs when an EditorView is scrolled vertically.")]
        [Category("Action")]
        public event EditorViewEventHandler ViewVerticalScroll
        {
            add { this.viewVerticalScrollHandler += value; }
            remove { this.viewVerticalScrollHandler -= value; }
        }

        /// <summary>
        /// Occurs when the <see cref="WordWrap"/> property is changed.
        /// </summary>
        [Description("Occurs when the WordWrap property is changed.")]
        [Category("Action")]
        public event EventHandler WordWrapChanged
        {
            add { this.wordWrapChangedHandler += value; }
            remove { this.wordWrapChangedHandler -= value; }
        }

        #endregion

        #region SyntaxEditor

        /// <summary>
        /// Initializes a new instance of the <see cref="SyntaxEditor"/> class.
        /// </summary>
        public SyntaxEditor()
        {
            this.acceptsTab = true;
            this.allowDrag = true;
            this.autoReplaceTriggersEnabled = true;
            this.bracketHighlightingInclusive = false;
            this.bracketHighlightingVisible = false;
            this.characterWidth = 12;
            this.columnGuides = new ColumnGuideCollection();
            this.commandLinks = new CommandLinkCollection();
            this.contentDividersVisible = true;
            this.convertTabsToSpaces = false;
            this.currentLineHighlightingVisible = false;
            this.cutCopyDragWithRtf = true;
            this.cutCopyToBlankLineWhenNoSelection = true;
            this.defaultContextMenuEnabled = true;
            this.isDisposing = false;
            this.memberListListeners = new ArrayList();
            this.hideSelection = false;
            this.indentationGuidesVisible = true;
            this.indicatorMarginWidth = 18;
            this.indicatorMarginVisible = true;
            this.indentStyle = IndentType.Smart;
            this.keyPressTriggersEnabled = true;
            this.lineNumberMarginTextAlignment = StringAlignment.Far;
            this.lineNumberMarginWidth = 42;
            this.lineNumberMarginVisible = false;
            this.minimumDisplayLineHeight = 17;
            this.scrollBarMode = ScrollBarType.ForcedBoth;
            this.scrollPastEndOfDocument = false;
            this.selectionMarginWidth = 14;
            this.unicodeEnabled = false;
            this.useDisabledRenderingForReadOnlyMode = false;
            this.userMarginWidth = 75;
            this.userMarginTextAlignment = StringAlignment.Near;
            this.userMarginVisible = false;
            this.variableWidthFont = false;
            this.verticalScrollBarHintDefaultText = "";
            this.verticalScrollBarHintEnabled = false;
            this.whitespaceHardLineEndCharacter = (char)0x00B6;
            this.whitespaceLineEndsVisible = false;
            this.whitespaceSoftLineEndCharacter = (char)0x00B6;
            this.whitespaceSpacesVisible = false;
            this.whitespaceTabsVisible = false;
            this.wordWrap = WordWrapType.None;
            this.wordWrapColumnIndex = -1;
            this.wordWrapGlyphVisible = false;
            this.contentDividerDashStyle = DashStyle.Solid;
            this.indicatorMarginBorderDashStyle = DashStyle.Solid;
            this.lineNumberMarginBorderDashStyle = DashStyle.Dot;
            this.selectionMarginBorderDashStyle = DashStyle.Custom;
            this.userMarginBorderDashStyle = DashStyle.Solid;
            this.wordWrapMarginBorderDashStyle = DashStyle.Solid;
            this.horizontalSplitRatio = 0f;
            this.horizontalSplitPosition = 0;
            this.minimumViewSize = SystemInformation.HorizontalScrollBarHeight * 3;
            this.splitOrientation = Orientation.Horizontal;
            this.splitType = SyntaxEditorSplitType.FourWay;
            this.splitterSize = 5;
            this.verticalSplitRatio = 0f;
            this.verticalSplitPosition = 0;

            base.SetStyle(ControlStyles.Selectable, true);
            base.SetStyle(ControlStyles.Opaque, true);
            this.renderingCache = new PaintCache(this);

            this.ResetBorder();
            this.ResetFont();
            this.ResetBracketHighlightBackColor();
            this.ResetBracketHighlightBorderColor();
            this.ResetBracketHighlightForeColor();
            this.ResetCommandLinks();
            this.ResetContentDividerColor();
            this.ResetCurrentLineHighlightBackColor();
            this.ResetCurrentLineHighlightBorderColor();
            this.ResetIndentationGuideColor();
            this.ResetIndicatorMarginBackgroundFill();
            this.ResetIndicatorMarginBorderColor();
            this.ResetLineNumberMarginBackgroundFill();
            this.ResetLineNumberMarginBorderColor();
            this.ResetLineNumberMarginDisabledBackgroundFill();
            this.ResetLineNumberMarginFont();
            this.ResetLineNumberMarginForeColor();
            this.ResetSelectedTextBackColor();
            this.ResetSelectedTextForeColor();
            this.ResetSelectionMarginBackgroundFill();
            this.ResetSelectionMarginBorderColor();
            this.ResetSelectionMarginDisabledBackgroundFill();
            this.ResetTextAreaBackgroundFill();
            this.ResetTextAreaDisabledBackgroundFill();
            this.ResetUserMarginBackgroundFill();
            this.ResetUserMarginBorderColor();
            this.ResetUserMarginDisabledBackgroundFill();
            this.ResetUserMarginFont();
            this.ResetUserMarginForeColor();
            this.ResetWhitespaceSpaceForeColor();
            this.ResetWhitespaceTabForeColor();
            this.ResetWordWrapGlyphColor();
            this.ResetWordWrapMarginBackgroundFill();
            this.ResetWordWrapMarginBorderColor();

            this.hoverTimer = new System.Windows.Forms.Timer();
            this.caret = new Caret(this);
            this.SetDocument(new Document());
            this.ResetViews();

            autoReplaceEntries = new AutoReplaceEntryCollection();
            intelliPromptControl = new IntelliPrompt(this);
            macroRecorder = new MacroRecording(this);
            printOptions = new PrintSettings(this);

            QuaneniaLicenseProvider.EnsureLicenseProvider(this, typeof(SyntaxEditorLicenseProvider));
            license = LicenseManager.Validate(typeof(SyntaxEditor), this) as QuaneniaLicense;
        }

        #endregion

        #region Events

        #region HandleDocumentIndicatorAdded

        /// <summary>
        /// Handles when an <see cref="Indicator"/> is added.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="IndicatorEventArgs"/> describing the event arguments.</param>
        private void HandleDocumentIndicatorAdded(object sender, IndicatorEventArgs eventArgs) {
            if (eventArgs.Indicator is CodeSnippetIndicator) return;
            this.OnDocumentIndicatorAdded(eventArgs);
        }
        #endregion

        #region HandleDocumentIndicatorRemoved

        /// <summary>
        /// Handles when an <see cref="Indicator"/> is removed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="IndicatorEventArgs"/> describing the event arguments.</param>
        private void HandleDocumentIndicatorRemoved(object sender, IndicatorEventArgs eventArgs)
        {
            if (eventArgs.Indicator is CodeSnippetIndicator) return;
            this.OnDocumentIndicatorRemoved(eventArgs);
        }
        #endregion

        #region HandleDocumentIndicatorResized

        /// <summary>
        /// Handles when an <see cref="Indicator"/> is resized.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="IndicatorEventArgs"/> describing the event arguments.</param>
        private void HandleDocumentIndicatorResized(object sender, IndicatorEventArgs eventArgs)
        {
            if (eventArgs.Indicator is CodeSnippetIndicator) return;
            this.OnDocumentIndicatorResized(eventArgs);
        }
        #endregion

        #region HandleDocumentModifiedChanged

        /// <summary>
        /// Handles when <see cref="Document"/>'s <see cref="Document.Modified"/> property changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="EventArgs"/> containing the event data.</param>
        private void HandleDocumentModifiedChanged(object sender, EventArgs eventArgs)
        {
            this.OnDocumentModifiedChanged(eventArgs);
        }
        #endregion

        #region HandleDocumentMultilineChanged

        /// <summary>
        /// Handles when the <see cref="Document"/> switches between single-line and multiline.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleDocumentMultilineChanged(object sender, EventArgs eventArgs)
        {
            foreach (EditorView view in this.Views)
                view.RefreshScrollBarType();

            this.ApplyInvalidation(EditorChangeKind.Margin);

            this.UpdateSingleLineHeight();
        }
        #endregion

        #region HandleDocumentOutliningNodeExpandedChanged

        /// <summary>
        /// Handles when the <see cref="Document"/> has its <see cref="OutliningNode"/> <see cref="OutliningNode.Collapsed"/> or <see cref="OutliningNode.Expanded"/> state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="OutliningNodeEventArgs"/> containing the event data.</param>
        private void HandleDocumentOutliningNodeExpandedChanged(object sender, OutliningNodeEventArgs eventArgs)
        {
            foreach (EditorView view in this.Views)
                view.OnOutliningChanged(eventArgs.OutliningNode.StartOffset, eventArgs.OutliningNode.EndOffset);

            this.OnDocumentOutliningNodeExpandedChanged(eventArgs);
        }
        #endregion

        #region RefreshHighlightingStyles

        /// <summary>
        /// Refreshes the highlighting styles used by the editor from the <see cref="Document"/>'s <see cref="SyntaxLanguage"/>.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="SyntaxLanguageEventArgs"/> containing the event data.</param>
        private void RefreshHighlightingStyles(object sender, SyntaxLanguageEventArgs eventArgs) {
            this.renderingCache.ResetFontMetrics();
            this.renderingCache.ResetFonts();

            if(this.activeDocument.Language.HighlightingStyles.Contains("CollapsedText")) {
                this.renderingCache.SetCollapsedTextHighlightingStyle(activeDocument.Language.HighlightingStyles["CollapsedText"]);
            } else {
                this.renderingCache.SetCollapsedTextHighlightingStyle(null);
            }

            if(this.activeDocument.Language.HighlightingStyles.Contains("CodeSnippetField")) {
                this.renderingCache.SetFieldHighlightingStyle(activeDocument.Language.HighlightingStyles["CodeSnippetField"]);
            } else {
                this.renderingCache.SetFieldHighlightingStyle(null);
            }

            if(this.activeDocument.Language.HighlightingStyles.Contains("CodeSnippetDependentField")) {
                this.renderingCache.SetDependentFieldHighlightingStyle(activeDocument.Language.HighlightingStyles["CodeSnippetDependentField"]);
            } else {
                this.renderingCache.SetDependentFieldHighlightingStyle(null);
            }
        }

        #endregion

        #region HandleDocumentSyntaxLanguageLoaded

        /// <summary>
        /// Handles when the <see cref="Document"/> has had its <see cref="SyntaxLanguage"/> loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="SyntaxLanguageEventArgs"/> containing the event data.</param>
        private void HandleDocumentSyntaxLanguageLoaded(object sender, SyntaxLanguageEventArgs eventArgs)
        {
            this.RefreshHighlightingStyles(sender, eventArgs);
            this.OnDocumentSyntaxLanguageLoaded(eventArgs);
        }

        #endregion

        #region HandleDocumentSyntaxLanguageLoading

        /// <summary>
        /// Handles when the <see cref="Document"/> is going to have its  <see cref="SyntaxLanguage"/> changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="SyntaxLanguageEventArgs"/> containing the event data.</param>
        private void HandleDocumentSyntaxLanguageLoading(object sender, SyntaxLanguageEventArgs eventArgs)
        {
            this.OnDocumentSyntaxLanguageLoading(eventArgs);
        }

        #endregion

        #region HandleDocumentTextChangedEvent

        /// <summary>
        /// Handles when the <see cref="Document"/> text has been modified.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="DocumentModificationEventArgs"/> containing the event data.</param>
        private void HandleDocumentTextChangedEvent(object sender, DocumentModificationEventArgs eventArgs)
        {
            this.OnDocumentTextChanged(eventArgs);

            foreach (EditorView view in this.Views)
                view.OnDocumentModified(eventArgs);
        }
        #endregion

        #region HandleDocumentTextChangedForUserInterface

        /// <summary>
        /// Updates the display lines and views for a modification of the <see cref="Document"/> text.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="DocumentModificationEventArgs"/> containing the event data.</param>
        private void HandleDocumentTextChangedForUserInterface(object sender, DocumentModificationEventArgs eventArgs)
        {
            if (this.lineNumberMarginVisible)
            {
                // Repaint everything when the number of digits in the line count changes
                int lineCount = this.activeDocument.Lines.Count;
                int digitCount = lineCount.ToString().Length;
                lineCount = this.activeDocument.Lines.Count - eventArgs.Modification.LinesDelta;
                if (digitCount != lineCount.ToString().Length)
                {
                    eventArgs.DirtyRange.Min = 0;
                    eventArgs.DirtyRange.Max = int.MaxValue;
                    this.ApplyInvalidation(EditorChangeKind.Text2);
                }
            }

            if (this.leftDisplayLines != null)
                this.leftDisplayLines.HandleDocumentModified(eventArgs);

            if (this.rightDisplayLines != null)
                this.rightDisplayLines.HandleDocumentModified(eventArgs);

            foreach (EditorView view in this.Views)
            {
                view.UpdateScrollBars(true, true);
                view.Selection.HandleDocumentModification(eventArgs);
            }
        }
        #endregion

        #region HandleDocumentTextChanging

        /// <summary>
        /// Handles when the <see cref="Document"/> text is about to be modified.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">A <see cref="DocumentModificationEventArgs"/> containing the event data.</param>
        private void HandleDocumentTextChanging(object sender, DocumentModificationEventArgs eventArgs)
        {
            // Notify the listeners in reverse order
            for (int index = this.memberListListeners.Count - 1; index >= 0; index--)
            {
                if (index < this.memberListListeners.Count)
                { // a listener may have removed itself
                    ((IMemberListListener)this.memberListListeners[index]).OnBeforeDocumentModified(eventArgs);
                }
            }

            this.OnDocumentTextChanging(eventArgs);
        }
        #endregion

        #region HandleUndoRedoStateChanged

        /// <summary>
        /// Handles when <see cref="Document"/>'s <see cref="UndoRedoStack"/> has its undo or redo state changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="UndoRedoStateChangedEventArgs"/> containing the event data.</param>
        private void HandleUndoRedoStateChanged(object sender, UndoRedoStateChangedEventArgs eventArgs)
        {
            this.OnDocumentUndoRedoStateChanged(eventArgs);
        }
        #endregion

        #region HandleDocumentUserInterfaceCommand

        /// <summary>
        /// Handles when an edit notification is raised.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">The <see cref="EditNotification"/> instance containing the event data.</param>
        private void HandleDocumentUserInterfaceCommand(object sender, EditNotification eventArgs)
        {
            this.ApplyInvalidation(eventArgs.Kind);
        }
        #endregion

        #region HandleBorderChanged

        /// <summary>
        /// Occurs when the control's border or colors are changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleBorderChanged(object sender, EventArgs eventArgs)
        {
            this.renderingCache.ResetBackgroundFills();

            if (sender is Border)
                this.ApplyInvalidation(EditorChangeKind.Margin);
            else
                this.ApplyInvalidation(EditorChangeKind.Display);
        }
        #endregion

        #region HandleHostFormDeactivate

        /// <summary>
        /// Handles when the form containing this control is deactivated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleHostFormDeactivate(object sender, EventArgs eventArgs)
        {
            if (this.ownerForm != null)
            { // the form was hooked
                if (Form.ActiveForm == this.ownerForm)
                    return;

                for (int index = this.memberListListeners.Count - 1; index >= 0; index--)
                { // check the listeners in reverse order
                    if (index < this.memberListListeners.Count)
                    { // a listener may have removed itself
                        if (((IMemberListListener)this.memberListListeners[index]).HideOnParentFormDeactivate)
                            ((IMemberListListener)this.memberListListeners[index]).OnParentFormDeactivate();
                    }
                }
            }
        }
        #endregion

        #region HandleCopyClick

        /// <summary>
        /// Handles when the copy menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleCopyClick(object sender, EventArgs eventArgs)
        {
            this.SelectedView.CopyToClipboard();
        }
        #endregion

        #region HandleCutClick

        /// <summary>
        /// Handles when the cut menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleCutClick(object sender, EventArgs eventArgs)
        {
            this.SelectedView.CutToClipboard();
        }
        #endregion

        #region HandleDeleteClick

        /// <summary>
        /// Handles when the delete menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleDeleteClick(object sender, EventArgs eventArgs)
        {
            this.SelectedView.Delete();
        }
        #endregion

        #region HandlePasteClick

        /// <summary>
        /// Handles when the paste menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandlePasteClick(object sender, EventArgs eventArgs)
        {
            this.SelectedView.PasteFromClipboard();
        }
        #endregion

        #region HandleRedoClick

        /// <summary>
        /// Handles when the redo menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleRedoClick(object sender, EventArgs eventArgs)
        {
            this.activeDocument.UndoRedo.Redo();
        }
        #endregion

        #region HandleSelectAllClick

        /// <summary>
        /// Handles when the select all menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleSelectAllClick(object sender, EventArgs eventArgs)
        {
            this.SelectedView.Selection.SelectAll();
        }
        #endregion

        #region HandleUndoClick

        /// <summary>
        /// Handles when the undo menu item is clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="eventArgs">An <see cref="EventArgs"/> containing the event data.</param>
        private void HandleUndoClick(object sender, EventArgs eventArgs)
        {
            this.activeDocument.UndoRedo.Undo();
        }
        #endregion

        #region HandleAutoReplaceCharacter

        /// <summary>
        /// Handles when a key is typed and a lookup and replacement is made.
        /// </summary>
        /// <param name="typedCharacter">The character that caused the auto replace event.</param>
        private void HandleAutoReplaceCharacter(char typedCharacter) {
            if (this.autoReplaceTriggersEnabled && !this.activeDocument.ReadOnly) {
                int caretOffset = this.SelectedView.Selection.FirstOffset;
                Token token = this.activeDocument.Tokens[this.activeDocument.Tokens.IndexOf(caretOffset)];
                SyntaxLanguage language = token.Language;
                LexicalState lexicalState = token.LexicalState;
                foreach (Trigger trigger in language.Triggers) {
                    if (trigger is AutoReplaceTrigger) {
                        AutoReplaceTrigger autoReplaceTrigger = (AutoReplaceTrigger)trigger;
                        if (autoReplaceTrigger.Characters.Contains(typedCharacter) && autoReplaceTrigger.ValidLexicalStates.Contains(lexicalState)) {
                            AutoReplaceEventArgs autoReplaceEventArgs = language.AutoReplace.CreateAutoReplaceArgs(this.activeDocument, caretOffset, typedCharacter);
                            if (autoReplaceTrigger.AllowGlobalLookup && autoReplaceEventArgs == null)
                                autoReplaceEventArgs = this.autoReplaceEntries.CreateAutoReplaceArgs(this.activeDocument, caretOffset, typedCharacter);
                            if (autoReplaceEventArgs != null) {
                                language.SemanticParser.TriggerActivatedInternal(this, autoReplaceTrigger);
                                this.OnTrigger(new TriggerEventArgs(autoReplaceTrigger));

                                Selection oldSelection = this.SelectedView.Selection;
                                try {
                                    oldSelection.SuspendEvents();
                                    this.SelectedView.Selection.SetRange(autoReplaceEventArgs.Offset, autoReplaceEventArgs.Offset + autoReplaceEventArgs.Length);
                                    this.SelectedView.InsertUndoable(DocumentModificationType.AutoReplace, autoReplaceEventArgs.AutoReplaceEntry.ReplaceText);
                                } finally {
                                    oldSelection.EndSuspendEvents();
                                }
                                this.OnAutoReplacePerformed(autoReplaceEventArgs);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region ShowContextMenu

        /// <summary>
        /// Opens the context menu.
        /// </summary>
        /// <param name="fromMouse">Indicates whether the menu was requested with the mouse.</param>
        private void ShowContextMenu(bool fromMouse)
        {
            // Calculate caret position
            Point mousePosition = this.PointToClient(Control.MousePosition);
            Point popupPosition = mousePosition;

            if (!fromMouse)
            {
                Rectangle caretBounds = this.SelectedView.GetCharacterBounds(this.SelectedView.Selection.EndOffset);
                popupPosition = new Point(Math.Max(this.ClientRectangle.Left, Math.Min(this.ClientRectangle.Right - 1, caretBounds.Left)), Math.Max(this.ClientRectangle.Top, Math.Min(this.ClientRectangle.Bottom - 1, caretBounds.Bottom)));
            }

            this.OnContextMenuRequested(new ContextMenuRequestEventArgs(popupPosition, mousePosition, fromMouse));
            if (!this.defaultContextMenuEnabled)
                return;
            if (this.ContextMenu != null)
                return;

            System.Windows.Forms.ContextMenu menu = this.GetDefaultContextMenu();
            menu.Show(this, popupPosition);
        }
        #endregion

        #region SetSelectedView

        /// <summary>
        /// Handles when an <see cref="EditorView"/> is selected.
        /// </summary>
        /// <param name="selectedView">The selected editor view.</param>
        internal void SetSelectedView(EditorView selectedView)
        {
            if (selectedView == null)
                return;
            if (selectedView == this.activeView)
                return;

            this.SelectedView.OnViewLostFocus();
            this.activeView = selectedView;
            this.SelectedView.OnViewGotFocus();

            this.RelaySelectedViewChanged(EventArgs.Empty);

            this.Invalidate();
        }
        #endregion

        #region CreateView

        /// <summary>
        /// Creates the <see cref="EditorView"/> for the specified pane.
        /// </summary>
        /// <param name="position">The position.</param>
        private void CreateView(EditorDefaults position)
        {
            if (this.HasView(position))
            { // specified view already exists
                return;
            }

            EditorView view = new EditorView(this, position);

            DisplayLineCollection viewDisplayLines;
            switch (position)
            {
                case EditorDefaults.Third:
                case EditorDefaults.Fourth:
                    if (this.leftDisplayLines == null)
                        this.leftDisplayLines = new DisplayLineCollection(this, false);
                    viewDisplayLines = this.leftDisplayLines;
                    break;

                default:
                    if (this.rightDisplayLines == null)
                        this.rightDisplayLines = new DisplayLineCollection(this, false);
                    viewDisplayLines = this.rightDisplayLines;
                    break;
            }

            view.SetDisplayLines(viewDisplayLines);
            view.RefreshScrollBarType();
            this.Views.AddView(view);

            switch (position)
            {
                case EditorDefaults.First:
                    this.firstView = view;
                    break;
                case EditorDefaults.Fourth:
                    this.fourthView = view;
                    break;
                case EditorDefaults.Second:
                    this.secondView = view;
                    break;
                case EditorDefaults.Third:
                    this.thirdView = view;
                    break;
            }

            // Get the Selection from the selected view
            if (this.activeView != null)
                view.Selection.SetRange(this.activeView.Selection.StartOffset, this.activeView.Selection.EndOffset);
        }
        #endregion

        #region RemoveView

        /// <summary>
        /// Removes the <see cref="EditorView"/> of the specified pane.
        /// </summary>
        /// <param name="position">The position.</param>
        private void RemoveView(EditorDefaults position)
        {
            if (!this.HasView(position))
                return;

            EditorView view = this.GetView(position);
            switch (position)
            {
                case EditorDefaults.Third:
                    this.thirdView = null;
                    break;

                case EditorDefaults.Fourth:
                    this.fourthView = null;
                    break;

                case EditorDefaults.Second:
                    this.secondView = null;
                    break;

                case EditorDefaults.First:
                    this.firstView = null;
                    break;
            }
            if (this.Views.IndexOf(view) == 0)
                this.activeView = null;
            else
                this.SetSelectedView(this.Views[0]);

            // Remove from collection first so all events are fired for it being removed
            this.Views.RemoveView(view);

            // Dispose of view
            view.Dispose();
            view = null;

            if (this.leftDisplayLines != null && this.thirdView == null && this.fourthView == null)
                this.leftDisplayLines = null;

            if (this.rightDisplayLines != null && this.firstView == null && this.secondView == null)
                this.rightDisplayLines = null;
        }
        #endregion

        #region SetSelectedViewReference

        /// <summary>
        /// Starts a drag and drop operation with the selected text of the specified view.
        /// </summary>
        /// <param name="view">The <see cref="EditorView"/> whose selection is dragged.</param>
        internal void SetSelectedViewReference(EditorView view)
        {
            this.dragSourceView = view;
            this.dragSourceOffset = this.dragSourceView.Selection.FirstOffset;
            this.dragSourceLength = this.dragSourceView.Selection.LastOffset - this.dragSourceView.Selection.FirstOffset;

            IDataObject dataObject = new DataObject();
            if (this.cutCopyDragWithRtf)
                dataObject.SetData(DataFormats.Rtf, true, this.activeDocument.GetSubstringAsRtf(this.Font, this.dragSourceView.Selection.FirstOffset, this.dragSourceView.Selection.Length, LineEndStyle.CarriageReturnNewline));
            dataObject.SetData(DataFormats.UnicodeText, true, this.dragSourceView.SelectedText);
            dataObject.SetData(DataFormats.Text, true, this.dragSourceView.SelectedText);

            CutCopyDragEventArgs dragEventArgs = new CutCopyDragEventArgs(CutCopyDragSource.Drag, dataObject);
            this.OnCutCopyDrag(dragEventArgs);

            RegionKey regionKey = new RegionKey(this.dragSourceView.Selection.FirstOffset, this.dragSourceView.Selection.Length);
            this.activeDocument.DragDropGuid = regionKey.Key;
            dragEventArgs.DataObject.SetData(typeof(RegionKey).FullName, false, regionKey);

            this.ResumePainting();

            DragDropEffects effect;
            if (!this.activeDocument.ReadOnly)
                effect = this.DoDragDrop(dragEventArgs.DataObject, DragDropEffects.Copy | DragDropEffects.Move);
            else
                effect = this.DoDragDrop(dragEventArgs.DataObject, DragDropEffects.Copy);

            switch (effect)
            {
                case DragDropEffects.None:
                    this.dragSourceView.ScrollToCaret();
                    break;
                case DragDropEffects.Move:
                    this.activeDocument.UndoableDelete(DocumentModificationType.DragAndDrop, this.dragSourceOffset, this.dragSourceLength);
                    break;
            }

            this.dragSourceView = null;
            this.dragSourceOffset = 0;
            this.dragSourceLength = 0;
        }
        #endregion

        #region RegisterTextChangeHandler

        /// <summary>
        /// Registers a listener and hooks the deactivation of its host form when required.
        /// </summary>
        /// <param name="listener">The listener to register.</param>
        internal void RegisterTextChangeHandler(IMemberListListener listener)
        {
            if (this.memberListListeners.Contains(listener))
                return;

            this.memberListListeners.Add(listener);
            if (this.isHostFormHooked)
                return;
            if (!listener.HideOnParentFormDeactivate)
                return;

            this.ownerForm = this.FindForm();
            while (this.ownerForm != null && !this.ownerForm.TopLevel && this.ownerForm.Parent != null)
                this.ownerForm = this.ownerForm.Parent.FindForm();

            if (this.ownerForm == null)
                return;

            if (this.ownerForm.IsMdiChild && this.ownerForm.MdiParent != null)
                this.ownerForm = this.ownerForm.MdiParent;

            this.ownerForm.Deactivate += new EventHandler(this.HandleHostFormDeactivate);
            this.isHostFormHooked = true;
        }
        #endregion
        #endregion

        #region SplitterResizing

        /// <summary>
        /// Gets a value indicating whether the control is in the process of resizing a splitter.
        /// </summary>
        /// <value><c>true</c> if a splitter is being resized; otherwise, <c>false</c>.</value>
        internal bool SplitterResizing {
            get { return this.splitterResizing; }
        }

        #endregion

        #region GetView

        internal System.Windows.Forms.Timer EditorViewMouseTimer {
            get { return this.hoverTimer; }
        }

        /// <summary>
        /// Gets the editor view of the specified pane.
        /// </summary>
        /// <param name="position">The position where the view is located.</param>
        /// <returns>An <see cref="EditorView"/> which is located in the specifed position.</returns>
        private EditorView GetView(EditorDefaults position)
        {
            switch (position)
            {
                case EditorDefaults.Third:
                    return this.thirdView;
                case EditorDefaults.Second:
                    return this.secondView;
                case EditorDefaults.Fourth:
                    return this.fourthView;
                case EditorDefaults.First:
                    return this.firstView;
                default:
                    return null;
            }
        }
        #endregion

        #region HasViews

        /// <summary>
        /// Indicates whether at least one view is displaying content.
        /// </summary>
        private bool HasViews
        {
            get
            {
                return (this.firstView != null || this.secondView != null || this.thirdView != null || this.fourthView != null);
            }
        }
        #endregion

        #region HorizontalSplitterBounds

        /// <summary>
        /// Gets the bounding rectangle of the horizontal splitter bar.
        /// </summary>
        /// <value>The bounding <see cref="Rectangle"/>.</value>
        private Rectangle HorizontalSplitterBounds
        {
            get
            {
                if (this.HasHorizontalSplit)
                    return new Rectangle(this.ClientRectangle.Left, this.ClientRectangle.Top + this.horizontalSplitPosition - this.splitterSize / 2, this.ClientRectangle.Width, this.splitterSize);
                return Rectangle.Empty;
            }
        }
        #endregion

        #region BeginSplitterDrag

        /// <summary>
        /// Initializes the splitter drag.
        /// </summary>
        /// <param name="dragOrientation">The orientation.</param>
        /// <param name="mousePositionWindowsX">The mouse position windows x.</param>
        /// <param name="mousePositionWindowsY">The mouse position windows y.</param>
        /// <returns><c>true</c> if a splitter is being resized; otherwise, <c>false</c>.</returns>
        internal bool BeginSplitterDrag(Orientation dragOrientation, int mousePositionWindowsX, int mousePositionWindowsY)
        {
            this.splitOrientation = dragOrientation;
            this.splitterDragOrigin = this.PointToScreen(new Point(mousePositionWindowsX, mousePositionWindowsY));
            this.splitterDragOffset = 0;
            Rectangle screenBounds = this.RectangleToScreen(this.ClientRectangle);

            if (this.splitOrientation != Orientation.Horizontal)
            { // we're resizing the vertical splitter
                this.splitterDragRange = new Range(screenBounds.Left - this.splitterDragOrigin.X + (int)Math.Ceiling((float)splitterSize / 2), screenBounds.Right - this.splitterDragOrigin.X - this.minimumViewSize);
            }
            else
            { // we're resizing the horizontal splitter
                this.splitterDragRange = new Range(screenBounds.Top - this.splitterDragOrigin.Y + (int)Math.Ceiling((float)splitterSize / 2), screenBounds.Bottom - this.splitterDragOrigin.Y - this.minimumViewSize);
            }

            // If there is enough room to resize the splitter based on its current position, 
            // then we're good and we allow the resize operation to begin
            if (this.splitterDragRange.Min < this.splitterDragRange.Max)
                this.splitterResizing = true;

            return this.splitterResizing;
        }
        #endregion

        #region ResizeSplitter

        /// <summary>
        /// Handles the splitter drag.
        /// </summary>
        /// <param name="dragPositionX">The position x.</param>
        /// <param name="dragPositionY">The position y.</param>
        internal void ResizeSplitter(int dragPositionX, int dragPositionY)
        {
            if (this.splitterResizing)
            {
                this.SuspendPainting();

                try
                {
                    if (this.splitOrientation == Orientation.Horizontal)
                    {
                        this.splitterDragOffset = Math.Max(this.splitterDragRange.Min, Math.Min(this.splitterDragRange.Max, dragPositionY - this.splitterDragOrigin.Y));
                        this.HorizontalSplitPosition = this.PointToClient(new Point(0, this.splitterDragOrigin.Y)).Y + this.splitterDragOffset;
                    }
                    else
                    {
                        this.splitterDragOffset = Math.Max(this.splitterDragRange.Min, Math.Min(this.splitterDragRange.Max, dragPositionX - this.splitterDragOrigin.X));
                        this.VerticalSplitPosition = this.PointToClient(new Point(this.splitterDragOrigin.X, 0)).X + this.splitterDragOffset;
                    }
                }
                finally
                {
                    this.ResumePainting();
                }

                this.Update();
                if (this.firstHorizontalScrollBar != null)
                    this.firstHorizontalScrollBar.Update();
                if (this.secondHorizontalScrollBar != null)
                    this.secondHorizontalScrollBar.Update();
                if (this.thirdHorizontalScrollBar != null)
                    this.thirdHorizontalScrollBar.Update();
                if (this.fourthHorizontalScrollBar != null)
                    this.fourthHorizontalScrollBar.Update();
                if (this.firstVerticalScrollBar != null)
                    this.firstVerticalScrollBar.Update();
                if (this.secondVerticalScrollBar != null)
                    this.secondVerticalScrollBar.Update();
                if (this.thirdVerticalScrollBar != null)
                    this.thirdVerticalScrollBar.Update();
                if (this.fourthVerticalScrollBar != null)
                    this.fourthVerticalScrollBar.Update();
            }
        }
        #endregion

        #region ResetSplitterPosition

        /// <summary>
        /// Finalizes the splitter drag.
        /// </summary>
        /// <param name="moveSplitter">if set to <c>true</c> [move splitter].</param>
        internal void ResetSplitterPosition(bool moveSplitter) {
            if(this.splitterResizing) {
                this.splitterResizing = false;

                if(this.splitOrientation != Orientation.Horizontal) {
                    // check to see if the splitter would be closer than 1/6 of the left window
                    if(this.VerticalSplitPosition < Math.Floor((double)(this.minimumViewSize / 6)))
                        this.VerticalSplitPosition = 0;
                } else {
                    // check to see if the splitter would be closer than 1/6 of the top window
                    if(this.HorizontalSplitPosition < Math.Floor((double)(this.minimumViewSize / 6)))
                        this.HorizontalSplitPosition = 0;
                }
            }
        }
        #endregion

        #region RefreshViews

        /// <summary>
        /// Stops panning in all views.
        /// </summary>
        internal void RefreshViews()
        {
            if (this.firstView != null)
                this.firstView.StopPanning();
            if (this.secondView != null)
                this.secondView.StopPanning();
            if (this.thirdView != null)
                this.thirdView.StopPanning();
            if (this.fourthView != null)
                this.fourthView.StopPanning();
        }
        #endregion

        #region VerticalSplitterBounds

        /// <summary>
        /// Gets the bounding rectangle of the vertical splitter bar.
        /// </summary>
        /// <value>The bounding <see cref="Rectangle"/>.</value>
        private Rectangle VerticalSplitterBounds
        {
            get
            {
                if (this.HasVerticalSplit)
                    return new Rectangle(this.ClientRectangle.Left + this.verticalSplitPosition - this.splitterSize / 2, this.ClientRectangle.Top, this.splitterSize, this.ClientRectangle.Height);
                return Rectangle.Empty;
            }
        }
        #endregion

        #region HasView

        /// <summary>
        /// Indicates whether the specified view is displaying content.
        /// </summary>
        /// <param name="position">The position where the view is located.</param>
        /// <returns><c>True</c> if the specified view contains content display; otherwise, <c>false</c>.</returns>
        private bool HasView(EditorDefaults position)
        {
            return (this.GetView(position) != null);
        }
        #endregion

        #region AcceptsReturn

        /// <summary>
        /// Indicates if ENTER keypresses are accepted as input.
        /// </summary>
        /// <value>
        ///     <c>true</c> if [accepts return]; otherwise, <c>false</c>.
        /// </value>
        [Description("Indicates if ENTER keypresses are accepted as input.")]
        [Category("Behavior")]
        [DefaultValue(true)]
        internal bool AcceptsReturn {
            get { 
                return this.activeDocument.Multiline; 
            }
        }
        #endregion
    }
}
