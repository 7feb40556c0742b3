/*
 * Routes notifications into the SyntaxEditor control and supplies several of its layout, rendering
 * and input helpers. A keystroke is turned into an edit command and offered first to the KeyTyping
 * handler, then to the registered member-list listeners. It is then executed on the view and
 * matched against the language's key-press triggers before KeyTyped is raised. The
 * memberListListeners list is shared by the key-typing, selection, selected-view and token-hover
 * paths, which all walk it from the end so a listener can detach itself mid-loop; DetachListener
 * unhooks the host form's Deactivate event once the list empties. Other members lazily create
 * scroll bars, cursors and a pan image, move document event subscriptions when the document
 * changes, and lay out up to four split views.
 */
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Design;
using System.Security.Permissions;
using System.Windows.Forms;
using ScrollBar = QuaneniaSoftware.WinUICore.ScrollBar;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides a syntax-highlighting editor for writing source code.
	/// </summary>
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		/// <summary>
		/// Removes a member-list listener; once none remain, it also drops the host form's
		/// Deactivate subscription so the form stops calling HandleHostFormDeactivate. A listener
		/// that is not in the list is ignored, and later calls with an empty list do nothing more
		/// because isHostFormHooked is already false.
		/// </summary>
		internal void DetachListener(IMemberListListener listener)
		{
			if (memberListListeners.Contains(listener))
				memberListListeners.Remove(listener);
			if (memberListListeners.Count == 0 && isHostFormHooked)
			{
				// Any exception while unsubscribing is swallowed; the finally block still clears
				// isHostFormHooked, so the hooked flag is false after this point whatever
				// happened.
				try
				{
					if (ownerForm != null)
						ownerForm.Deactivate -= new EventHandler(HandleHostFormDeactivate);
				}
				catch
				{
				}
				finally
				{
					isHostFormHooked = false;
				}
				// ownerForm is forgotten even when it was already null or the unsubscribe threw.
				ownerForm = null;
			}
		}

		/// <summary>
		/// Forces the control to a one-line height when the active document is single-line. Returns
		/// false only when it had to change Height, so a caller can tell a resize was just started;
		/// it returns true for a missing or multiline document, or when the height already fits.
		/// </summary>
		private bool UpdateSingleLineHeight()
		{
			if (activeDocument != null && !activeDocument.Multiline)
			{
				// Example: a font 15 pixels high gives a control height of 21, since 6 pixels are
				// added to Font.Height.
				int singleLineHeight = Font.Height + 6;
				if (Height != singleLineHeight)
				{
					Height = singleLineHeight;
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Maps an EditorChangeKind to the work it needs. The five single-purpose kinds (paint
		/// suspend, paint resume and the three caret kinds) are handled alone and return at once,
		/// so they are never tested as flags below; any other value is treated as a set of flags
		/// and may trigger more than one step.
		/// </summary>
		private void ApplyInvalidation(EditorChangeKind whatChanged)
		{
			switch (whatChanged)
			{
				case EditorChangeKind.PaintSuspended:
					SuspendPainting();
					return;
				case EditorChangeKind.PaintResumed:
					ResumePainting();
					return;
				// CaretReset collapses the selection of every view to offset 0.
				case EditorChangeKind.CaretReset:
					foreach (EditorView editorView in Views)
						editorView.Selection.CollapseTo(0);
					return;
				case EditorChangeKind.CaretRefresh:
					foreach (EditorView editorView in Views)
						editorView.Selection.UpdatePreferredX();
					return;
				// CaretVisible scrolls every view, not only the selected one, to its caret.
				case EditorChangeKind.CaretVisible:
					foreach (EditorView editorView in Views)
						editorView.ScrollToCaret();
					return;
			}
			// Each flag test requires all bits of the named kind to be present, not just some, so
			// a combined value runs every step whose bits it fully contains.
			if ((whatChanged & EditorChangeKind.Text2) == EditorChangeKind.Text2)
				Invalidate((InvalidationLevels) 24, InvalidationTypes.All);
			// Wrap widths are recomputed before the rebuilds so both display-line sets are rebuilt
			// against the new widths; either set may be absent and is then skipped.
			if ((whatChanged & EditorChangeKind.Selection2) == EditorChangeKind.Selection2)
			{
				UpdateWordWrapWidths();
				if (rightDisplayLines != null)
					rightDisplayLines.Rebuild();
				if (leftDisplayLines != null)
					leftDisplayLines.Rebuild();
			}
			// Display only repaints the control, without recomputing wrapping.
			if ((whatChanged & EditorChangeKind.Display) == EditorChangeKind.Display)
				Invalidate();
		}

		/// <summary>
		/// Returns the scroll bar for one view segment and orientation, creating it on first
		/// request and adding it to Controls so WinForms shows it and disposes it with the editor.
		/// Each of the eight bars is created at most once and reused afterwards; a segment outside
		/// First to Fourth returns null and creates nothing.
		/// </summary>
		internal ScrollBar GetScrollBar(EditorDefaults segment, Orientation orientation)
		{
			if (orientation == Orientation.Vertical)
			{
				switch (segment)
				{
					case EditorDefaults.First:
						if (firstVerticalScrollBar == null)
						{
							this.firstVerticalScrollBar = new ScrollBar();
							this.firstVerticalScrollBar.Orientation = Orientation.Vertical;
							this.Controls.Add(this.firstVerticalScrollBar);
						}
						return firstVerticalScrollBar;
					case EditorDefaults.Second:
						if (secondVerticalScrollBar == null)
						{
							this.secondVerticalScrollBar = new ScrollBar();
							this.secondVerticalScrollBar.Orientation = Orientation.Vertical;
							this.Controls.Add(this.secondVerticalScrollBar);
						}
						return secondVerticalScrollBar;
					case EditorDefaults.Third:
						if (thirdVerticalScrollBar == null)
						{
							this.thirdVerticalScrollBar = new ScrollBar();
							this.thirdVerticalScrollBar.Orientation = Orientation.Vertical;
							this.Controls.Add(this.thirdVerticalScrollBar);
						}
						return thirdVerticalScrollBar;
					case EditorDefaults.Fourth:
						if (fourthVerticalScrollBar == null)
						{
							this.fourthVerticalScrollBar = new ScrollBar();
							this.fourthVerticalScrollBar.Orientation = Orientation.Vertical;
							this.Controls.Add(this.fourthVerticalScrollBar);
						}
						return fourthVerticalScrollBar;
					default:
						return null;
				}
			}
			else
			{
				// The horizontal path mirrors the vertical one with its own four fields, so a
				// segment's horizontal and vertical bars are distinct objects.
				switch (segment)
				{
					case EditorDefaults.First:
						if (firstHorizontalScrollBar == null)
						{
							this.firstHorizontalScrollBar = new ScrollBar();
							this.firstHorizontalScrollBar.Orientation = Orientation.Horizontal;
							this.Controls.Add(this.firstHorizontalScrollBar);
						}
						return firstHorizontalScrollBar;
					case EditorDefaults.Second:
						if (secondHorizontalScrollBar == null)
						{
							this.secondHorizontalScrollBar = new ScrollBar();
							this.secondHorizontalScrollBar.Orientation = Orientation.Horizontal;
							this.Controls.Add(this.secondHorizontalScrollBar);
						}
						return secondHorizontalScrollBar;
					case EditorDefaults.Third:
						if (thirdHorizontalScrollBar == null)
						{
							this.thirdHorizontalScrollBar = new ScrollBar();
							this.thirdHorizontalScrollBar.Orientation = Orientation.Horizontal;
							this.Controls.Add(this.thirdHorizontalScrollBar);
						}
						return thirdHorizontalScrollBar;
					case EditorDefaults.Fourth:
						if (fourthHorizontalScrollBar == null)
						{
							this.fourthHorizontalScrollBar = new ScrollBar();
							this.fourthHorizontalScrollBar.Orientation = Orientation.Horizontal;
							this.Controls.Add(this.fourthHorizontalScrollBar);
						}
						return fourthHorizontalScrollBar;
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Returns the first view whose Bounds contains the point, or null when none does. Views
		/// are checked in the order Views enumerates them, so where bounds overlap the earlier view
		/// wins.
		/// </summary>
		private EditorView GetViewAt(int x, int y)
		{
			System.Collections.IEnumerator enumerator = Views.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					EditorView editorView = (EditorView) enumerator.Current;
					Rectangle bounds = editorView.Bounds;
					if (bounds.Contains(new Point(x, y)))
						return editorView;
				}
				return null;
			}
			finally
			{
				// Disposes the enumerator when it supports IDisposable, as a foreach loop would,
				// including when a match returns early.
				System.IDisposable disposable = enumerator as System.IDisposable;
				if (disposable != null)
					disposable.Dispose();
			}
		}

		/// <summary>
		/// Loaded from the SyntaxEditor assembly resources on first use and cached in the field, so
		/// later reads return the same Cursor object.
		/// </summary>
		internal Cursor IncrementalSearchBackwardCursor
		{
			get
			{
				if (incrementalSearchBackwardCursor == null)
					incrementalSearchBackwardCursor = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetCursor(QuaneniaSoftware.Products.SyntaxEditor.CursorResource.IncrementalSearchBackward);
				return incrementalSearchBackwardCursor;
			}
		}

		/// <summary>
		/// Lazily loaded and cached in the same way as the backward cursor.
		/// </summary>
		internal Cursor IncrementalSearchForwardCursor
		{
			get
			{
				if (incrementalSearchForwardCursor == null)
					incrementalSearchForwardCursor = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetCursor(QuaneniaSoftware.Products.SyntaxEditor.CursorResource.IncrementalSearchForward);
				return incrementalSearchForwardCursor;
			}
		}

		/// <summary>
		/// Builds, on first use, a bitmap of the system NoMoveVert cursor and caches it for later
		/// reads.
		/// </summary>
		internal Bitmap PanVerticalImage
		{
			get
			{
				if (this.panVerticalImage == null)
				{
					// The control's Graphics is used only so the new bitmap takes the control's
					// display resolution; it is disposed before a second Graphics is opened on the
					// bitmap itself.
					Graphics graphics = CreateGraphics();
					this.panVerticalImage = new Bitmap(Cursors.NoMoveVert.Size.Width, Cursors.NoMoveVert.Size.Height, graphics);
					graphics.Dispose();
					graphics = Graphics.FromImage(this.panVerticalImage);
					// Clearing to transparent first means pixels the cursor does not draw stay
					// transparent.
					graphics.Clear(Color.Transparent);
					Cursors.NoMoveVert.Draw(graphics, new Rectangle(0, 0, this.panVerticalImage.Width, this.panVerticalImage.Height));
					graphics.Dispose();
				}
				return this.panVerticalImage;
			}
		}

		/// <summary>
		/// Handles one keystroke for a view and returns true when the event args still hold a
		/// command at the end, which is then executed. KeyData of None means a plain character and
		/// becomes a TypingCommand; any other key is looked up in commandLinks, and the first
		/// applicable link's command is used only if it is an EditCommand, otherwise Command stays
		/// null. The KeyTyping handler and then each listener may cancel, which returns false
		/// before anything is changed.
		/// </summary>
		internal bool ProcessKeyTyping(EditorView view, Keys keyData, char keyChar, bool overwrite)
		{
			KeyTypingEventArgs e = new KeyTypingEventArgs(keyData, keyChar, overwrite);
			if (e.KeyData == Keys.None)
				e.Command = new TypingCommand(e.KeyChar, e.Overwrite);
			else
			{
				CommandLink[] applicableCommandLinks = commandLinks.GetApplicableCommandLinks(e.KeyData);
				if (applicableCommandLinks.Length > 0)
					e.Command = applicableCommandLinks[0].Command as EditCommand;
			}
			OnKeyTyping(e);
			if (e.Cancel)
				return false;
			// Listeners are walked from last to first and the index is rechecked each step,
			// because a listener may detach itself or others during its callback and shrink the
			// list.
			for (int index = this.memberListListeners.Count - 1; index >= 0; --index)
			{
				if (index < this.memberListListeners.Count)
				{
					((IMemberListListener) this.memberListListeners[index]).OnKeyTyping(e);
					if (e.Cancel)
						return false;
				}
			}
			// The selection start is captured before the command runs, so the triggers below
			// inspect the token where typing began rather than where the caret ends up.
			int firstOffset = view.Selection.FirstOffset;
			// Character and key are re-read from the event args, so a handler that changed them
			// decides what is auto-replaced and which triggers fire.
			keyChar = e.KeyChar;
			keyData = e.KeyData;
			// Tab and Return are mapped to '\t' and '\r' before auto-replace; other command keys
			// skip auto-replace and keep the character they came with, while a plain character
			// (KeyData None) goes to auto-replace as typed.
			if (keyData != Keys.None)
			{
				if (keyData != Keys.Tab)
				{
					if (keyData == Keys.Return)
					{
						keyChar = '\r';
						this.HandleAutoReplaceCharacter(keyChar);
					}
				}
				else
				{
					keyChar = '\t';
					this.HandleAutoReplaceCharacter(keyChar);
				}
			}
			else
				this.HandleAutoReplaceCharacter(keyChar);
			// A null command, from an unbound key or a binding that is not an EditCommand, is
			// skipped and the method then returns false.
			if (e.Command != null)
				view.ExecuteEditCommand(e.Command, true);
			// Key-press triggers are skipped for the null character and whenever
			// keyPressTriggersEnabled is off.
			if (keyChar != char.MinValue && this.keyPressTriggersEnabled)
			{
				// The token at the captured offset supplies both the language whose triggers are
				// scanned and the lexical state a trigger must allow.
				Token token = activeDocument.Tokens[activeDocument.Tokens.IndexOf(firstOffset)];
				SyntaxLanguage language = token.Language;
				LexicalState lexicalState = token.LexicalState;
				foreach (Trigger trigger in language.Triggers)
				{
					// In a read-only document only triggers that allow read-only mode are
					// considered.
					if (activeDocument.ReadOnly && !trigger.AllowInReadOnlyMode)
						continue;
					KeyPressTrigger keyPressTrigger = trigger as KeyPressTrigger;
					// A trigger fires when it is a KeyPressTrigger for this exact character whose
					// valid states include the token's lexical state. Every matching trigger
					// fires, not just the first, and each is passed to the language's semantic
					// parser before the Trigger event is raised.
					if (keyPressTrigger != null && keyPressTrigger.Character == keyChar && ((LogicalTreeNodeCollection) keyPressTrigger.ValidLexicalStates).Contains((ILogicalTreeNode) lexicalState))
					{
						language.SemanticParser.TriggerActivatedInternal(this, keyPressTrigger);
						OnTrigger(new TriggerEventArgs(keyPressTrigger));
					}
				}
			}
			// KeyTyped reports the event args' values, which can differ from the local keyChar
			// after the Tab or Return mapping.
			OnKeyTyped(new KeyTypedEventArgs(e.KeyData, e.KeyChar, e.Overwrite, e.Command));
			return e.Command != null;
		}

		/// <summary>
		/// Called when an auto-replace has been performed.
		/// </summary>
		internal void RelayAutoReplacePerformed(AutoReplaceEventArgs e) => this.OnAutoReplacePerformed(e);

		/// <summary>Called when a code snippet is activating.</summary>
		internal void RelayCodeSnippetActivating(CodeSnippetEventArgs e) => this.OnCodeSnippetActivating(e);

		/// <summary>Called when a code snippet is deactivated.</summary>
		internal void RelayCodeSnippetDeactivated(CodeSnippetEventArgs e) => this.OnCodeSnippetDeactivated(e);

		/// <summary>Called when a code snippet field is activated.</summary>
		internal void RelayCodeSnippetFieldActivated(CodeSnippetFieldEventArgs e) => this.OnCodeSnippetFieldActivated(e);

		/// <summary>Called when a code snippet field is deactivating.</summary>
		internal void RelayCodeSnippetFieldDeactivating(CodeSnippetFieldEventArgs e) => this.OnCodeSnippetFieldDeactivating(e);

		/// <summary>
		/// Forwards the same event args object to OnCutCopyDrag, so any change a handler makes to e
		/// is visible to the caller afterwards.
		/// </summary>
		internal void RelayCutCopyDrag(CutCopyDragEventArgs e) => this.OnCutCopyDrag(e);

		/// <summary>Called when the ModifiedChanged event occurs.</summary>
		internal void RelayDocumentModifiedChanged(EventArgs e) => this.OnDocumentModifiedChanged(e);

		/// <summary>Called when incremental searching occurs.</summary>
		internal void RelayIncrementalSearch(IncrementalSearchEventArgs e) => this.OnIncrementalSearch(e);

		/// <summary>Called when the indicator margin is clicked by a mouse.</summary>
		internal void RelayIndicatorMarginClick(IndicatorMarginClickEventArgs e) => this.OnIndicatorMarginClick(e);

		/// <summary>
		/// Called when the intelli-prompt member list is closed.
		/// </summary>
		internal void RelayIntelliPromptMemberListClosed(CancelEventArgs e) => this.OnIntelliPromptMemberListClosed(e);

		/// <summary>
		/// Called when the intelli-prompt member list is closing.
		/// </summary>
		internal void RelayIntelliPromptMemberListClosing(CancelEventArgs e) => this.OnIntelliPromptMemberListClosing(e);

		/// <summary>
		/// Called when the intelli-prompt item description needs to be displayed.
		/// </summary>
		internal void RelayIntelliPromptMemberListItemDescriptionRequested(EventArgs e) => this.OnIntelliPromptMemberListItemDescriptionRequested(e);

		/// <summary>
		/// Called when the selected item has changed for the intelli-prompt member list.
		/// </summary>
		internal void RelayIntelliPromptMemberListSelectedItemChanged(EventArgs e) => this.OnIntelliPromptMemberListSelectedItemChanged(e);

		/// <summary>Called when the macro recording state has changed.</summary>
		internal void RelayMacroRecordingStateChanged(EventArgs e) => this.OnMacroRecordingStateChanged(e);

		/// <summary>
		/// Passes the same args object to OnPasteDragDrop, so a handler's changes to e reach the
		/// caller.
		/// </summary>
		internal void RelayPasteDragDrop(PasteDragDropEventArgs e) => this.OnPasteDragDrop(e);

		/// <summary>Called when the selected view changes.</summary>
		internal void RelaySelectedViewChanged(EventArgs e)
		{
			// Listeners are told first, last to first, and still run while the control is
			// disposing; only the control's own SelectedViewChanged handling is skipped then.
			for (int index = this.memberListListeners.Count - 1; index >= 0; --index)
			{
				if (index < this.memberListListeners.Count)
					((IMemberListListener) this.memberListListeners[index]).OnSelectedViewChanged(e);
			}
			if (this.isDisposing)
				return;
			OnSelectedViewChanged(e);
		}

		internal void RelaySelectionChanged(SelectionEventArgs e)
		{
			// Same reverse walk as the selected-view relay, but OnSelectionChanged runs even while
			// disposing.
			for (int index = this.memberListListeners.Count - 1; index >= 0; --index)
			{
				if (index < this.memberListListeners.Count)
					((IMemberListListener) this.memberListListeners[index]).OnSelectionChanged(e);
			}
			OnSelectionChanged(e);
		}

		internal void RelaySmartIndent(SmartIndentEventArgs e) => this.OnSmartIndent(e);

		internal void RelayTokenMouseDown(TokenMouseEventArgs e) => this.OnTokenMouseDown(e);

		internal void RelayTokenMouseEnter(TokenMouseEventArgs e) => this.OnTokenMouseEnter(e);

		/// <summary>
		/// Listeners are asked last to first; the first one returning true stops the rest from
		/// seeing the hover, yet OnTokenMouseHover is called in every case afterwards.
		/// </summary>
		internal void RelayTokenMouseHover(TokenMouseEventArgs e)
		{
			for (int index = this.memberListListeners.Count - 1; index >= 0; --index)
			{
				if (index < this.memberListListeners.Count && ((IMemberListListener) this.memberListListeners[index]).OnTokenMouseHover(e))
					break;
			}
			OnTokenMouseHover(e);
		}

		internal void RelayTokenMouseLeave(TokenMouseEventArgs e) => this.OnTokenMouseLeave(e);

		internal void RelayUserMarginMouseDown(UserMarginMouseEventArgs e) => this.OnUserMarginMouseDown(e);

		internal void RelayUserMarginMouseHover(UserMarginMouseEventArgs e) => this.OnUserMarginMouseHover(e);

		internal void RelayUserMarginPaint(UserMarginPaintEventArgs e) => this.OnUserMarginPaint(e);

		internal void RelayViewHorizontalScroll(EditorViewEventArgs e) => this.OnViewHorizontalScroll(e);

		internal void RelayViewSplitAdded(SyntaxEditorSplitEventArgs e) => this.OnViewSplitAdded(e);

		internal void RelayViewSplitMoved(SyntaxEditorSplitEventArgs e) => this.OnViewSplitMoved(e);

		internal void RelayViewSplitRemoved(SyntaxEditorSplitEventArgs e) => this.OnViewSplitRemoved(e);

		internal void RelayViewVerticalScroll(EditorViewEventArgs e) => this.OnViewVerticalScroll(e);

		/// <summary>
		/// Either flag on its own is enough to make this true.
		/// </summary>
		internal bool RenderCharacterByCharacter => this.variableWidthFont || this.unicodeEnabled;

		internal PaintCache RenderingCache => this.renderingCache;

		/// <summary>
		/// Loaded from the WinUICore assembly resources rather than this one, and cached after the
		/// first load.
		/// </summary>
		internal Cursor ReverseArrowCursor
		{
			get
			{
				if (reverseArrowCursor == null)
					reverseArrowCursor = QuaneniaSoftware.Products.WinUICore.AssemblyInfo.Instance.Resources.GetCursor(QuaneniaSoftware.Products.WinUICore.CursorResource.PanReverseArrow);
				return reverseArrowCursor;
			}
		}

		/// <summary>
		/// Switches the active document, moving all fourteen event subscriptions from the old
		/// document to the new one so the editor reacts only to the document it shows. Passing the
		/// current document does nothing; passing null unhooks the old document and leaves none,
		/// without raising DocumentChanged.
		/// </summary>
		private void SetDocument(Document newDocument)
		{
			if (activeDocument != newDocument)
			{
				if (activeDocument != null)
				{
					activeDocument.IndicatorAdded -= new IndicatorEventHandler(HandleDocumentIndicatorAdded);
					activeDocument.IndicatorRemoved -= new IndicatorEventHandler(HandleDocumentIndicatorRemoved);
					activeDocument.IndicatorResized -= new IndicatorEventHandler(HandleDocumentIndicatorResized);
					activeDocument.ModifiedChanged -= new EventHandler(HandleDocumentModifiedChanged);
					activeDocument.MultilineChanged -= new EventHandler(HandleDocumentMultilineChanged);
					activeDocument.OutliningNodeExpandedChanged -= new OutliningNodeEventHandler(HandleDocumentOutliningNodeExpandedChanged);
					activeDocument.SyntaxLanguageChanged -= new SyntaxLanguageEventHandler(RefreshHighlightingStyles);
					activeDocument.SyntaxLanguageLoaded -= new SyntaxLanguageEventHandler(HandleDocumentSyntaxLanguageLoaded);
					activeDocument.SyntaxLanguageLoading -= new SyntaxLanguageEventHandler(HandleDocumentSyntaxLanguageLoading);
					activeDocument.TextChanged -= new DocumentModificationEventHandler(HandleDocumentTextChangedEvent);
					activeDocument.TextChangedForUserInterface -= new DocumentModificationEventHandler(HandleDocumentTextChangedForUserInterface);
					activeDocument.TextChanging -= new DocumentModificationEventHandler(HandleDocumentTextChanging);
					activeDocument.UndoRedoStateChanged -= new UndoRedoStateChangedEventHandler(HandleUndoRedoStateChanged);
					activeDocument.UserInterfaceCommand -= new UserInterfaceCommandEventHandler(this.HandleDocumentUserInterfaceCommand);
				}
				this.activeDocument = newDocument;
				if (activeDocument != null)
				{
					// This list must match the unhook list above one to one; a handler added here
					// but not removed there would leave a replaced document still calling into
					// this editor.
					activeDocument.IndicatorAdded += new IndicatorEventHandler(HandleDocumentIndicatorAdded);
					activeDocument.IndicatorRemoved += new IndicatorEventHandler(HandleDocumentIndicatorRemoved);
					activeDocument.IndicatorResized += new IndicatorEventHandler(HandleDocumentIndicatorResized);
					activeDocument.ModifiedChanged += new EventHandler(HandleDocumentModifiedChanged);
					activeDocument.MultilineChanged += new EventHandler(HandleDocumentMultilineChanged);
					activeDocument.OutliningNodeExpandedChanged += new OutliningNodeEventHandler(HandleDocumentOutliningNodeExpandedChanged);
					activeDocument.SyntaxLanguageChanged += new SyntaxLanguageEventHandler(RefreshHighlightingStyles);
					activeDocument.SyntaxLanguageLoaded += new SyntaxLanguageEventHandler(HandleDocumentSyntaxLanguageLoaded);
					activeDocument.SyntaxLanguageLoading += new SyntaxLanguageEventHandler(HandleDocumentSyntaxLanguageLoading);
					activeDocument.TextChanged += new DocumentModificationEventHandler(HandleDocumentTextChangedEvent);
					activeDocument.TextChangedForUserInterface += new DocumentModificationEventHandler(HandleDocumentTextChangedForUserInterface);
					activeDocument.TextChanging += new DocumentModificationEventHandler(HandleDocumentTextChanging);
					activeDocument.UndoRedoStateChanged += new UndoRedoStateChangedEventHandler(HandleUndoRedoStateChanged);
					activeDocument.UserInterfaceCommand += new UserInterfaceCommandEventHandler(this.HandleDocumentUserInterfaceCommand);
				}
				// DocumentChanged is raised only when the new document is non-null.
				if (activeDocument == null)
					return;
				OnDocumentChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Sets the wrap width for the first view's display lines (rightDisplayLines) and, when a
		/// third view exists, for the third view's (leftDisplayLines). Width is the wrap column
		/// times characterWidth plus one, or the view's visible text width when no column is set,
		/// or int.MaxValue when wrapping is off. It is floored at five characters, then one
		/// character is subtracted.
		/// </summary>
		private void UpdateWordWrapWidths()
		{
			if (firstView != null)
				rightDisplayLines.SetWrapWidth(Math.Max(wordWrap != WordWrapType.None ? (firstView.EffectiveWordWrapColumnIndex > 0 ? firstView.EffectiveWordWrapColumnIndex * characterWidth + 1 : firstView.GetVisibleTextBounds().Width) : int.MaxValue, characterWidth * 5) - characterWidth);
			if (this.thirdView == null)
				return;
			this.leftDisplayLines.SetWrapWidth(Math.Max(this.wordWrap != WordWrapType.None ? (this.thirdView.EffectiveWordWrapColumnIndex > 0 ? this.thirdView.EffectiveWordWrapColumnIndex * this.characterWidth + 1 : this.thirdView.GetVisibleTextBounds().Width) : int.MaxValue, this.characterWidth * 5) - this.characterWidth);
		}

		/// <summary>
		/// Sets the control's cursor to the one the view under the mouse asks for. It does nothing
		/// when the mouse is outside the client area or over an element other than an EditorView.
		/// </summary>
		internal void UpdateMouseCursor()
		{
			Point point = this.PointToClient(Control.MousePosition);
			if (this.ClientRectangle.Contains(point))
			{
				PointHitTestResult pointHitTestResult = ((IUIElement) this).HitTest(new PointHitTestParameters(point));
				if (pointHitTestResult.Element is EditorView)
				{
					Cursor cursor = ((EditorView) pointHitTestResult.Element).GetCursor(point);
					// A non-null cursor field takes precedence and blocks the update; base Cursor
					// is assigned only when it differs from the view's cursor.
					if (!(this.cursor != null) && base.Cursor != cursor)
						base.Cursor = cursor;
				}
			}
		}

		/// <summary>Gets or sets whether to accept tabs as input.</summary>
		/// <value></value>
		/// <returns>A <see cref="T:System.Boolean"></see> indicating if tab characters are accepted as input. The default is <see langword="true"></see>.</returns>
		[DefaultValue(true)]
		[Description("Indicates if tab characters are accepted as input.")]
		[Category("Behavior")]
		public bool AcceptsTab
		{
			get => this.acceptsTab;
			set => this.acceptsTab = value;
		}

		/// <summary>
		/// Gets or sets whether to allow text to be dragged as a drag/drop operation.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// 	<see langword="true"></see> to allow dragging to start a drag/drop operation; otherwise, <see langword="false"></see>. The default is <see langword="true"></see>.
		/// </returns>
		[Category("Behavior")]
		[Description("Whether to allow text to be dragged to start a drag/drop operation.")]
		[DefaultValue(true)]
		public bool AllowDrag
		{
			get => this.allowDrag;
			set => this.allowDrag = value;
		}

		/// <summary>
		/// Performs layout for this <see cref="T:QuaneniaSoftware.WinUICore.UIElement" />.
		/// </summary>
		protected override void ArrangeCore()
		{
			// Views are laid out only when HasViews is true. Each split position is its ratio
			// times the client size, clamped between 0 and the size minus minimumViewSize; a
			// position of 0 means that split is absent.
			if (HasViews)
			{
				// Example: height 400 and minimumViewSize 50; ratio 0.5 gives 200, ratio 0.95
				// gives 380 clamped to 350, and a minimumViewSize larger than the height clamps
				// the result to 0.
				this.horizontalSplitPosition = (int) Math.Max(0.0f, Math.Min(this.horizontalSplitRatio * ClientRectangle.Height, ClientRectangle.Height - this.minimumViewSize));
				this.verticalSplitPosition = (int) Math.Max(0.0f, Math.Min(this.verticalSplitRatio * ClientRectangle.Width, ClientRectangle.Width - this.minimumViewSize));
				if (this.horizontalSplitPosition > 0)
				{
					// With both splits, fourthView is top-left, thirdView bottom-left, secondView
					// top-right and firstView bottom-right. Each side of a splitter gives up
					// splitterSize / 2, so a splitter of 4 at position 200 ends the upper views at
					// 198 and starts the lower ones at 202.
					if (this.verticalSplitPosition > 0)
					{
						if (this.fourthView != null)
							this.fourthView.Arrange(new Rectangle(ClientRectangle.Left, ClientRectangle.Top, this.verticalSplitPosition - this.splitterSize / 2, this.horizontalSplitPosition - this.splitterSize / 2));
						if (this.thirdView != null)
							this.thirdView.Arrange(new Rectangle(ClientRectangle.Left, ClientRectangle.Top + this.horizontalSplitPosition + this.splitterSize / 2, this.verticalSplitPosition - this.splitterSize / 2, ClientRectangle.Height - this.horizontalSplitPosition - this.splitterSize / 2));
						if (this.secondView != null)
							this.secondView.Arrange(new Rectangle(ClientRectangle.Left + this.verticalSplitPosition + this.splitterSize / 2, ClientRectangle.Top, ClientRectangle.Width - this.verticalSplitPosition - this.splitterSize / 2, this.horizontalSplitPosition - this.splitterSize / 2));
						// firstView is arranged last in every branch, so returning when it is null
						// skips no other view.
						if (this.firstView == null)
							return;
						this.firstView.Arrange(new Rectangle(ClientRectangle.Left + this.verticalSplitPosition + this.splitterSize / 2, ClientRectangle.Top + this.horizontalSplitPosition + this.splitterSize / 2, ClientRectangle.Width - this.verticalSplitPosition - this.splitterSize / 2, ClientRectangle.Height - this.horizontalSplitPosition - this.splitterSize / 2));
					}
					else
					{
						// Horizontal split only: secondView above and firstView below, both full
						// width.
						if (this.secondView != null)
							this.secondView.Arrange(new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Width, this.horizontalSplitPosition - this.splitterSize / 2));
						if (this.firstView == null)
							return;
						this.firstView.Arrange(new Rectangle(ClientRectangle.Left, ClientRectangle.Top + this.horizontalSplitPosition + this.splitterSize / 2, ClientRectangle.Width, ClientRectangle.Height - this.horizontalSplitPosition - this.splitterSize / 2));
					}
				}
				else
				{
					if (this.verticalSplitPosition > 0)
					{
						// Vertical split only: thirdView on the left and firstView on the right,
						// both full height.
						if (this.thirdView != null)
							this.thirdView.Arrange(new Rectangle(ClientRectangle.Left, ClientRectangle.Top, this.verticalSplitPosition - this.splitterSize / 2, ClientRectangle.Height));
						if (this.firstView == null)
							return;
						this.firstView.Arrange(new Rectangle(ClientRectangle.Left + this.verticalSplitPosition + this.splitterSize / 2, ClientRectangle.Top, ClientRectangle.Width - this.verticalSplitPosition - this.splitterSize / 2, ClientRectangle.Height));
					}
					else
					{
						if (this.firstView == null)
							return;
						// With no split, firstView fills the whole client area.
						this.firstView.Arrange(ClientRectangle);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether automatic replacement triggers are enabled.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// 	<see langword="true"></see> if automatic replacement triggers are enabled; otherwise, <see langword="false"></see>. The default is <see langword="true"></see>.
		/// </returns>
		[Description("Whether auto-replace triggers are enabled.")]
		[DefaultValue(true)]
		[Category("Behavior")]
		public bool AutoReplaceTriggersEnabled
		{
			get => this.autoReplaceTriggersEnabled;
			set => this.autoReplaceTriggersEnabled = value;
		}

		/// <summary>
		/// Gets or sets the collection of auto replace entries that are used to perform auto replacement.
		/// </summary>
		/// <value></value>
		/// <returns>An <see cref="T:QuaneniaSoftware.SyntaxEditor.AutoReplaceEntryCollection"></see> that contains all of the auto replace entries for this document.</returns>
		/// <exception cref="T:System.NullReferenceException">The specified value is a <see langword="null"></see> reference.</exception>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public AutoReplaceEntryCollection AutoReplace
		{
			get => this.autoReplaceEntries;
			// Null is refused with a NullReferenceException, so readers never see a null
			// collection; the given collection is stored as is.
			set
			{
				if (value == null)
					throw new NullReferenceException("Value cannot be null.");
				this.autoReplaceEntries = value;
			}
		}

		/// <summary>
		/// Gets or sets the background color of the control.
		/// </summary>
		/// <value></value>
		/// <returns>The background <see cref="T:System.Drawing.Color"></see> of the control. The default is <see cref="F:System.Drawing.SystemColors.Window"></see>.</returns>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override System.Drawing.Color BackColor
		{
			get
			{
				// A colour is read back only when the text-area fill is a solid colour fill; any
				// other fill type reports SystemColors.Window.
				return this.textAreaBackgroundFill is SolidColorBackgroundFill
					? ((SolidColorBackgroundFill) this.textAreaBackgroundFill).Color
					: SystemColors.Window;
			}
			// Setting goes through TextAreaBackgroundFill, replacing whatever fill was there,
			// including a non-solid one, with a solid fill of this colour.
			set => this.TextAreaBackgroundFill = new SolidColorBackgroundFill(value);
		}

		/// <summary>
		/// Gets or sets the background image displayed in the control.
		/// </summary>
		/// <value></value>
		/// <returns>An <see cref="T:System.Drawing.Image"></see> that represents the image to display in the background of the control, or <see langword="null"></see> if no image is set.</returns>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public override System.Drawing.Image BackgroundImage
		{
			// Passes straight through to the base control; the attributes only hide it from the
			// property grid and designer serialization.
			get => base.BackgroundImage;
			set => base.BackgroundImage = value;
		}

		/// <summary>Gets the border of the editor.</summary>
		[Description("The Border for the views in the document.")]
		[Category("Appearance")]
		public Border Border
		{
			get => this.border;
			// Null is rejected and assigning the current Border is a no-op. Otherwise the
			// PropertyChanged subscription moves from the old border to the new one, so later
			// edits to the border object still reach HandleBorderChanged.
			set
			{
				if (value == null)
					throw new ArgumentNullException();
				if (this.border == value)
					return;
				if (this.border != null)
					this.border.PropertyChanged -= new EventHandler(this.HandleBorderChanged);
				this.border = value;
				if (this.border != null)
					this.border.PropertyChanged += new EventHandler(this.HandleBorderChanged);
				// Margin is not one of the switch cases in ApplyInvalidation, so it is tested
				// there as flags against Text2, Selection2 and Display.
				this.ApplyInvalidation(EditorChangeKind.Margin);
			}
		}

		/// <summary>
		/// Gets and sets the <see cref="P:QuaneniaSoftware.SyntaxEditor.SyntaxEditor.Border" /> to its default value.
		/// </summary>
		public virtual void ResetBorder() => this.Border = new SimpleBorder(SimpleBorderStyle.ThreeDInset, SystemColors.ControlDark);

		/// <summary>
		/// Gets whether the <see cref="P:QuaneniaSoftware.SyntaxEditor.SyntaxEditor.Border" /> should be serialized.
		/// </summary>
		public virtual bool ShouldSerializeBorder()
		{
			// The default compared here must match the border ResetBorder creates; serialization
			// is skipped only when Equals reports the current border equal to that default, and a
			// null Border returns true.
			if (this.Border != null)
				return !this.Border.Equals(new SimpleBorder(SimpleBorderStyle.ThreeDInset, SystemColors.ControlDark));
			return true;
		}
	}
}
