/*
 * Declares the delegate types for the editor's events, each taking the sender and one event-args
 * class, and two small event-args classes: one for undo and redo state changes that carries no
 * data, and an internal notification that carries an EditorChangeKind to tell a document's editors
 * what to update.
 */
using System;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Each delegate is typed to a single args class, so handlers read the event data without
	/// casting.
	/// </summary>
	public delegate void AutoReplaceEventHandler(object sender, AutoReplaceEventArgs e);
	public delegate void CodeSnippetEventHandler(object sender, CodeSnippetEventArgs e);
	public delegate void CodeSnippetFieldEventHandler(object sender, CodeSnippetFieldEventArgs e);
	public delegate void ContextMenuRequestEventHandler(object sender, ContextMenuRequestEventArgs e);
	public delegate void CutCopyDragEventHandler(object sender, CutCopyDragEventArgs e);
	public delegate void DocumentModificationEventHandler(object sender, DocumentModificationEventArgs e);
	public delegate void EditorViewEventHandler(object sender, EditorViewEventArgs e);
	public delegate void IncrementalSearchEventHandler(object sender, IncrementalSearchEventArgs e);
	public delegate void IndicatorEventHandler(object sender, IndicatorEventArgs e);
	public delegate void IndicatorMarginClickEventHandler(object sender, IndicatorMarginClickEventArgs e);
	public delegate void KeyTypedEventHandler(object sender, KeyTypedEventArgs e);
	public delegate void KeyTypingEventHandler(object sender, KeyTypingEventArgs e);
	public delegate void OutliningNodeEventHandler(object sender, OutliningNodeEventArgs e);
	public delegate void PasteDragDropEventHandler(object sender, PasteDragDropEventArgs e);
	public delegate void SmartIndentEventHandler(object sender, SmartIndentEventArgs e);
	public delegate void SyntaxEditorSplitEventHandler(object sender, SyntaxEditorSplitEventArgs e);
	public delegate void SyntaxLanguageEventHandler(object sender, SyntaxLanguageEventArgs e);
	public delegate void TokenMouseEventHandler(object sender, TokenMouseEventArgs e);
	public delegate void TriggerEventHandler(object sender, TriggerEventArgs e);
	public delegate void UndoRedoStateChangedEventHandler(object sender, UndoRedoStateChangedEventArgs e);
	public delegate void UserMarginMouseEventHandler(object sender, UserMarginMouseEventArgs e);
	public delegate void UserMarginPaintEventHandler(object sender, UserMarginPaintEventArgs e);
	/// <summary>
	/// The delegate is internal, so it can be used only within this assembly, and it passes the
	/// EditNotification declared below.
	/// </summary>
	internal delegate void UserInterfaceCommandEventHandler(object sender, EditNotification e);

	/// <summary>
	/// Represents the arguments of the event raised when the undo or redo state of a document changes.
	/// </summary>
	public class UndoRedoStateChangedEventArgs : EventArgs {
	}

	/// <summary>
	/// Tells the editors of a document what to update.
	/// </summary>
	internal class EditNotification : EventArgs {
		/// <summary>
		/// Set only in the constructor and never changed afterwards, so a notification's kind stays
		/// fixed once created.
		/// </summary>
		private EditorChangeKind kind;

		/// <summary>
		/// The kind is stored as given, with no check; it may combine flags, for example Text2 |
		/// Display, which is 0x5.
		/// </summary>
		internal EditNotification(EditorChangeKind kind) {
			this.kind = kind;
		}

		/// <summary>
		/// Because several EditorChangeKind names share values, a kind built from Parse reads back
		/// as equal to Display.
		/// </summary>
		internal EditorChangeKind Kind {
			get { return kind; }
		}
	}
}
