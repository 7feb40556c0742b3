using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a Windows control for styled text editing.
	/// </summary>
	[ToolboxBitmap(typeof(SyntaxEditor))]
	[LicenseProvider(typeof(SyntaxEditorLicenseProvider))]
	[ToolboxItem(true)]
	[Designer(typeof(SyntaxEditorDesigner))]
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
	//*********************************************************
	// Fields
	//*********************************************************

		bool acceptsTab;
		bool allowDrag;
		bool isHostFormHooked;
		bool autoReplaceTriggersEnabled;
		bool bracketHighlightingInclusive;
		bool bracketHighlightingVisible;
		int characterWidth;
		ColumnGuideCollection columnGuides;
		CommandLinkCollection commandLinks;
		bool contentDividersVisible;
		bool convertTabsToSpaces;
		bool currentLineHighlightingVisible;
		System.Windows.Forms.Cursor cursor;
		bool cutCopyDragWithRtf;
		bool cutCopyToBlankLineWhenNoSelection;
		bool defaultContextMenuEnabled;
		bool isDisposing;
		ArrayList memberListListeners;
		ICommandTarget commandRouter;
		bool hideSelection;
		bool indentationGuidesVisible;
		int indicatorMarginWidth;
		bool indicatorMarginVisible;
		IndentType indentStyle;
		bool keyPressTriggersEnabled;
		int lineHeight;
		StringAlignment lineNumberMarginTextAlignment;
		int lineNumberMarginWidth;
		bool lineNumberMarginVisible;
		int minimumDisplayLineHeight;
		System.Windows.Forms.Form ownerForm;
		ScrollBarType scrollBarMode;
		bool scrollPastEndOfDocument;
		int selectionMarginWidth;
		bool unicodeEnabled;
		bool useDisabledRenderingForReadOnlyMode;
		int userMarginWidth;
		StringAlignment userMarginTextAlignment;
		bool userMarginVisible;
		bool variableWidthFont;
		string verticalScrollBarHintDefaultText;
		bool verticalScrollBarHintEnabled;
		char whitespaceHardLineEndCharacter;
		bool whitespaceLineEndsVisible;
		char whitespaceSoftLineEndCharacter;
		bool whitespaceSpacesVisible;
		bool whitespaceTabsVisible;
		WordWrapType wordWrap;
		int wordWrapColumnIndex;
		bool wordWrapGlyphVisible;
		Border border;
		Color bracketHighlightBackColor;
		Color bracketHighlightBorderColor;
		Color bracketHighlightForeColor;
		Color contentDividerColor;
		DashStyle contentDividerDashStyle;
		Color currentLineHighlightBackColor;
		Color currentLineHighlightBorderColor;
		Color indentationGuideColor;
		BackgroundFill indicatorMarginBackgroundFill;
		Color indicatorMarginBorderColor;
		DashStyle indicatorMarginBorderDashStyle;
		BackgroundFill lineNumberMarginBackgroundFill;
		Color lineNumberMarginBorderColor;
		DashStyle lineNumberMarginBorderDashStyle;
		BackgroundFill lineNumberMarginDisabledBackgroundFill;
		Font lineNumberMarginFont;
		Color lineNumberMarginForeColor;
		Color selectedTextBackColor;
		Color selectedTextForeColor;
		BackgroundFill selectionMarginBackgroundFill;
		Color selectionMarginBorderColor;
		DashStyle selectionMarginBorderDashStyle;
		BackgroundFill selectionMarginDisabledBackgroundFill;
		BackgroundFill textAreaBackgroundFill;
		BackgroundFill textAreaDisabledBackgroundFill;
		BackgroundFill userMarginBackgroundFill;
		Color userMarginBorderColor;
		DashStyle userMarginBorderDashStyle;
		BackgroundFill userMarginDisabledBackgroundFill;
		Font userMarginFont;
		Color userMarginForeColor;
		Color whitespaceSpaceForeColor;
		Color whitespaceTabForeColor;
		Color wordWrapGlyphColor;
		BackgroundFill wordWrapMarginBackgroundFill;
		Color wordWrapMarginBorderColor;
		DashStyle wordWrapMarginBorderDashStyle;
		float horizontalSplitRatio;
		int horizontalSplitPosition;
		int minimumViewSize;
		Point splitterDragOrigin;
		int splitterDragOffset;
		Range splitterDragRange;
		System.Windows.Forms.Orientation splitOrientation;
		bool splitterResizing;
		SyntaxEditorSplitType splitType;
		int splitterSize;
		float verticalSplitRatio;
		int verticalSplitPosition;
		DisplayLineCollection leftDisplayLines;
		DisplayLineCollection rightDisplayLines;
		EditorView firstView;
		EditorView secondView;
		EditorView thirdView;
		EditorView fourthView;
		System.Windows.Forms.Timer hoverTimer;
		EditorView activeView;
		int dragSourceLength;
		int dragSourceOffset;
		EditorView dragSourceView;
		bool dropAllowed;
		int dropOffset;
		EditorView dropTargetView;
		System.Windows.Forms.Cursor incrementalSearchBackwardCursor;
		System.Windows.Forms.Cursor incrementalSearchForwardCursor;
		Bitmap panVerticalImage;
		System.Windows.Forms.Cursor reverseArrowCursor;
		AutoReplaceEntryCollection autoReplaceEntries;
		Caret caret;
		Document activeDocument;
		IntelliPrompt intelliPromptControl;
		MacroRecording macroRecorder;
		PrintSettings printOptions;
		PaintCache renderingCache;
		QuaneniaSoftware.WinUICore.ScrollBar firstHorizontalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar firstVerticalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar secondHorizontalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar secondVerticalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar thirdHorizontalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar thirdVerticalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar fourthHorizontalScrollBar;
		QuaneniaSoftware.WinUICore.ScrollBar fourthVerticalScrollBar;

		QuaneniaLicense license;

		AutoReplaceEventHandler autoReplacePerformedHandler;
		CodeSnippetEventHandler codeSnippetActivatingHandler;
		CodeSnippetEventHandler codeSnippetDeactivatedHandler;
		CodeSnippetFieldEventHandler codeSnippetFieldActivatedHandler;
		CodeSnippetFieldEventHandler codeSnippetFieldDeactivatingHandler;
		CommandEventHandler commandHandler;
		ContextMenuRequestEventHandler contextMenuRequestedHandler;
		CutCopyDragEventHandler cutCopyDragHandler;
		EventHandler documentChangedHandler;
		IndicatorEventHandler documentIndicatorAddedHandler;
		IndicatorEventHandler documentIndicatorRemovedHandler;
		IndicatorEventHandler documentIndicatorResizedHandler;
		EventHandler documentModifiedChangedHandler;
		OutliningNodeEventHandler documentOutliningNodeExpandedChangedHandler;
		SyntaxLanguageEventHandler documentSyntaxLanguageLoadedHandler;
		SyntaxLanguageEventHandler documentSyntaxLanguageLoadingHandler;
		DocumentModificationEventHandler documentTextChangedHandler;
		DocumentModificationEventHandler documentTextChangingHandler;
		UndoRedoStateChangedEventHandler undoRedoStateChangedHandler;
		IncrementalSearchEventHandler incrementalSearchHandler;
		IndicatorMarginClickEventHandler indicatorMarginClickHandler;
		CancelEventHandler memberListClosedHandler;
		CancelEventHandler memberListClosingHandler;
		EventHandler memberListDescriptionRequestedHandler;
		EventHandler memberListSelectedItemChangedHandler;
		KeyTypedEventHandler keyTypedHandler;
		KeyTypingEventHandler keyTypingHandler;
		EventHandler macroRecordingStateChangedHandler;
		EventHandler overwriteModeChangedHandler;
		PasteDragDropEventHandler pasteDragDropHandler;
		EventHandler selectedViewChangedHandler;
		SelectionEventHandler selectionChangedHandler;
		SmartIndentEventHandler smartIndentHandler;
		TokenMouseEventHandler tokenMouseDownHandler;
		TokenMouseEventHandler tokenMouseEnterHandler;
		TokenMouseEventHandler tokenMouseHoverHandler;
		TokenMouseEventHandler tokenMouseLeaveHandler;
		TriggerEventHandler triggerHandler;
		UserMarginMouseEventHandler userMarginMouseDownHandler;
		UserMarginMouseEventHandler userMarginMouseHoverHandler;
		UserMarginPaintEventHandler userMarginPaintHandler;
		EditorViewEventHandler viewHorizontalScrollHandler;
		SyntaxEditorSplitEventHandler viewSplitAddedHandler;
		SyntaxEditorSplitEventHandler viewSplitMovedHandler;
		SyntaxEditorSplitEventHandler viewSplitRemovedHandler;
		EditorViewEventHandler viewVerticalScrollHandler;
		EventHandler wordWrapChangedHandler;

	//*********************************************************
	// Events
	//*********************************************************

		/// <summary>
		/// Occurs after an auto-replace is performed.
		/// </summary>
		[Category("Action"), Description("Occurs after an auto-replace is performed.")]
		public event AutoReplaceEventHandler AutoReplacePerformed {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				autoReplacePerformedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				autoReplacePerformedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before a code snippet is activated.
		/// </summary>
		[Category("Action"), Description("Occurs before a code snippet is activated.")]
		public event CodeSnippetEventHandler CodeSnippetActivating {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				codeSnippetActivatingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				codeSnippetActivatingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after a code snippet is deactivated.
		/// </summary>
		[Category("Action"), Description("Occurs after a code snippet is deactivated.")]
		public event CodeSnippetEventHandler CodeSnippetDeactivated {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				codeSnippetDeactivatedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				codeSnippetDeactivatedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after a code snippet field is activated.
		/// </summary>
		[Category("Action"), Description("Occurs after a code snippet field is activated.")]
		public event CodeSnippetFieldEventHandler CodeSnippetFieldActivated {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				codeSnippetFieldActivatedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				codeSnippetFieldActivatedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before a code snippet field is deactivated.
		/// </summary>
		[Category("Action"), Description("Occurs before a code snippet field is deactivated.")]
		public event CodeSnippetFieldEventHandler CodeSnippetFieldDeactivating {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				codeSnippetFieldDeactivatingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				codeSnippetFieldDeactivatingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a Command is executed.
		/// </summary>
		[Category("Action"), Description("Occurs when a Command is executed.")]
		public event CommandEventHandler Command {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				commandHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				commandHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a context menu should be displayed.
		/// </summary>
		[Category("Action"), Description("Occurs when a context menu should be displayed.")]
		public event ContextMenuRequestEventHandler ContextMenuRequested {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				contextMenuRequestedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				contextMenuRequestedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before text is cut or copied to the clipboard, and also before a drag occurs.
		/// </summary>
		[Category("Action"), Description("Occurs before text is cut or copied to the clipboard, and also before a drag occurs.")]
		public event CutCopyDragEventHandler CutCopyDrag {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				cutCopyDragHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				cutCopyDragHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the value of the Document property is changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the value of the Document property is changed.")]
		public event EventHandler DocumentChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is added to the current document.
		/// </summary>
		[Category("Action"), Description("Occurs when an indicator is added to the current document.")]
		public event IndicatorEventHandler DocumentIndicatorAdded {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentIndicatorAddedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentIndicatorAddedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is removed from the current document.
		/// </summary>
		[Category("Action"), Description("Occurs when an indicator is removed from the current document.")]
		public event IndicatorEventHandler DocumentIndicatorRemoved {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentIndicatorRemovedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentIndicatorRemovedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an indicator is resized.
		/// </summary>
		[Category("Action"), Description("Occurs when an indicator is resized.")]
		public event IndicatorEventHandler DocumentIndicatorResized {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentIndicatorResizedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentIndicatorResizedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after the current document's Modified property value has changed.
		/// </summary>
		[Category("Action"), Description("Occurs after the current document's Modified property value has changed.")]
		public event EventHandler DocumentModifiedChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentModifiedChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentModifiedChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after an outlining node's expanded state is changed.
		/// </summary>
		[Category("Action"), Description("Occurs after an outlining node's expanded state is changed.")]
		public event OutliningNodeEventHandler DocumentOutliningNodeExpandedChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentOutliningNodeExpandedChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentOutliningNodeExpandedChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after a SyntaxLanguage is finished loading in the current document.
		/// </summary>
		[Category("Action"), Description("Occurs after a SyntaxLanguage is finished loading in the current document.")]
		public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoaded {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentSyntaxLanguageLoadedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentSyntaxLanguageLoadedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before a SyntaxLanguage is about to load in the current document.
		/// </summary>
		[Category("Action"), Description("Occurs before a SyntaxLanguage is about to load in the current document.")]
		public event SyntaxLanguageEventHandler DocumentSyntaxLanguageLoading {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentSyntaxLanguageLoadingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentSyntaxLanguageLoadingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after the current document's text is changed.
		/// </summary>
		[Category("Action"), Description("Occurs after the current document's text is changed.")]
		public event DocumentModificationEventHandler DocumentTextChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentTextChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentTextChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before the current document's text is changed.
		/// </summary>
		[Category("Action"), Description("Occurs before the current document's text is changed.")]
		public event DocumentModificationEventHandler DocumentTextChanging {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				documentTextChangingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				documentTextChangingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after the undo or redo stack of the current document is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
		/// </summary>
		[Category("Action"), Description("Occurs after the undo or redo stack of the current document is changed so that application user interface enabled states, such as toolbar buttons, can be updated.")]
		public event UndoRedoStateChangedEventHandler DocumentUndoRedoStateChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				undoRedoStateChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				undoRedoStateChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an incremental search event occurs.
		/// </summary>
		[Category("Action"), Description("Occurs when an incremental search event occurs.")]
		public event IncrementalSearchEventHandler IncrementalSearch {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				incrementalSearchHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				incrementalSearchHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the indicator margin is clicked.
		/// </summary>
		[Category("Action"), Description("Occurs when the indicator margin is clicked.")]
		public event IndicatorMarginClickEventHandler IndicatorMarginClick {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				indicatorMarginClickHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				indicatorMarginClickHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after the IntelliPrompt member list item is closed.
		/// </summary>
		[Category("Action"), Description("Occurs after the IntelliPrompt member list item is closed.")]
		public event CancelEventHandler IntelliPromptMemberListClosed {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				memberListClosedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				memberListClosedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the IntelliPrompt member list item is closing, allowing it to be cancelled.
		/// </summary>
		[Category("Action"), Description("Occurs when the IntelliPrompt member list item is closing, allowing it to be cancelled.")]
		public event CancelEventHandler IntelliPromptMemberListClosing {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				memberListClosingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				memberListClosingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a description tip is about to be displayed for the selected IntelliPrompt member list item, but the item has no description set.
		/// </summary>
		[Category("Action"), Description("Occurs when a description tip is about to be displayed for the selected IntelliPrompt member list item, but the item has no description set.")]
		public event EventHandler IntelliPromptMemberListItemDescriptionRequested {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				memberListDescriptionRequestedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				memberListDescriptionRequestedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after an IntelliPrompt member list item is selected.
		/// </summary>
		[Category("Action"), Description("Occurs after an IntelliPrompt member list item is selected.")]
		public event EventHandler IntelliPromptMemberListSelectedItemChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				memberListSelectedItemChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				memberListSelectedItemChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after a key is typed.
		/// </summary>
		[Category("Action"), Description("Occurs after a key is typed.")]
		public event KeyTypedEventHandler KeyTyped {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				keyTypedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				keyTypedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs before a key is typed.
		/// </summary>
		[Category("Action"), Description("Occurs before a key is typed.")]
		public event KeyTypingEventHandler KeyTyping {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				keyTypingHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				keyTypingHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the macro recording state changes.
		/// </summary>
		[Category("Action"), Description("Occurs when the macro recording state changes.")]
		public event EventHandler MacroRecordingStateChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				macroRecordingStateChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				macroRecordingStateChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the value of the OverwriteMode property is changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the value of the OverwriteMode property is changed.")]
		public event EventHandler OverwriteModeChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				overwriteModeChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				overwriteModeChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a paste or drag/drop operation occurs over the control, allowing for customization of the text to be inserted.
		/// </summary>
		[Category("Action"), Description("Occurs when a paste or drag/drop operation occurs over the control, allowing for customization of the text to be inserted.")]
		public event PasteDragDropEventHandler PasteDragDrop {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				pasteDragDropHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				pasteDragDropHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the selected view is changed.
		/// </summary>
		[Category("Action"), Description("Occurs when the selected view is changed.")]
		public event EventHandler SelectedViewChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				selectedViewChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				selectedViewChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs after the selection has changed.
		/// </summary>
		[Category("Action"), Description("Occurs after the selection has changed.")]
		public event SelectionEventHandler SelectionChanged {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				selectionChangedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				selectionChangedHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when smart indent should be performed.
		/// </summary>
		[Category("Action"), Description("Occurs when smart indent should be performed.")]
		public event SmartIndentEventHandler SmartIndent {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				smartIndentHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				smartIndentHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over a Token.
		/// </summary>
		[Category("Action"), Description("Occurs when a mouse button is pressed over a Token.")]
		public event TokenMouseEventHandler TokenMouseDown {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				tokenMouseDownHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				tokenMouseDownHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the mouse is moved over a Token.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is moved over a Token.")]
		public event TokenMouseEventHandler TokenMouseEnter {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				tokenMouseEnterHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				tokenMouseEnterHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the mouse is hovered over a Token.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is hovered over a Token.")]
		public event TokenMouseEventHandler TokenMouseHover {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				tokenMouseHoverHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				tokenMouseHoverHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the mouse is moved out of a Token.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is moved out of a Token.")]
		public event TokenMouseEventHandler TokenMouseLeave {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				tokenMouseLeaveHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				tokenMouseLeaveHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a trigger is fired.
		/// </summary>
		[Category("Action"), Description("Occurs when a trigger is fired.")]
		public event TriggerEventHandler Trigger {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				triggerHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				triggerHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a mouse button is pressed over a display line's user margin.
		/// </summary>
		[Category("Action"), Description("Occurs when a mouse button is pressed over a display line's user margin.")]
		public event UserMarginMouseEventHandler UserMarginMouseDown {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				userMarginMouseDownHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				userMarginMouseDownHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when the mouse is hovered over a display line's user margin.
		/// </summary>
		[Category("Action"), Description("Occurs when the mouse is hovered over a display line's user margin.")]
		public event UserMarginMouseEventHandler UserMarginMouseHover {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				userMarginMouseHoverHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				userMarginMouseHoverHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a user margin display line needs painting.
		/// </summary>
		[Category("Action"), Description("Occurs when a user margin display line needs painting.")]
		public event UserMarginPaintEventHandler UserMarginPaint {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				userMarginPaintHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				userMarginPaintHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when an EditorView is scrolled horizontally.
		/// </summary>
		[Category("Action"), Description("Occurs when an EditorView is scrolled horizontally.")]
		public event EditorViewEventHandler ViewHorizontalScroll {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				viewHorizontalScrollHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				viewHorizontalScrollHandler -= value;
			}
		}

		/// <summary>
		/// Occurs when a view split is added.
		/// </summary>
		[Category("Action"), Description("Occurs when a view split is added.")]
		public event SyntaxEditorSplitEventHandler ViewSplitAdded {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				viewSplitAddedHandler += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				viewSplitAddedHandler -= value;
			}
		}
	}
}
