/*
 * Declares the enumerations that the editor and its documents share: display and layout options,
 * mouse drag modes, outlining states, kinds of document change, and flag sets that describe
 * modifications and IntelliPrompt member filters. Several enums give one value two names, so code
 * that compares or switches on them cannot tell the aliases apart.
 */
using System;

namespace QuaneniaSoftware.SyntaxEditor {

	public enum WordWrapType { None, Word, Token, Character }

	public enum ScrollBarType { None, Horizontal, Vertical, Both, ForcedHorizontal, ForcedVertical, ForcedBoth }

	public enum SyntaxEditorSplitType { None, DualHorizontal, DualVertical, FourWay }

	/// <summary>
	/// Specifies the pane of an editor view.
	/// </summary>
	public enum EditorDefaults { First, Second, Third, Fourth }

	public enum IndentType { None, Smart }

	public enum LocationToOffsetAlgorithm { BestFit, Block, Absolute }

	internal enum MouseDragMode { Normal, PossibleDragDrop, Selection, WordSelection, LineSelection, DragMove, DragCopy, Panning }

	/// <summary>
	/// Disabled has the same value as None, so both names compare equal, and ToString on that value
	/// may return either name.
	/// </summary>
	public enum OutliningMode {
		None,
		Disabled = None,
		Automatic,
		Manual
	}

	public enum OutliningState { None, Expanded, Collapsed, ExpandedChild, CollapsedChild, Continue, End, ChildEnd }

	public enum LineEndStyle { Newline, CarriageReturnNewline }

	public enum HtmlExportType { ClassBased, Inline }

	public enum DocumentModificationType {
		Typing, Delete, Backspace, Enter, AutoIndent, AutoReplace, AutoComplete, Cut, Paste, DragAndDrop, Indent, Outdent, CommentLines, UncommentLines, ChangeCase
	}

	/// <summary>
	/// Each member is a distinct bit, so values combine with |; for example Insert | Undo is 0x41,
	/// and a test such as (flags &amp; Delete) != 0 picks out one bit.
	/// </summary>
	[Flags]
	public enum DocumentModificationFlags {
		None = 0,
		Insert = 0x1,
		Delete = 0x2,
		TextReplacement = 0x4,
		ProgrammaticTextReplacement = 0x8,
		ProgrammaticTextParse = 0x10,
		RetainSelection = 0x20,
		Undo = 0x40,
		Redo = 0x80
	}

	[Flags]
	public enum IndicatorMarks { None = 0, Adornments = 0x1, StyleAssignment = 0x2 }

	public enum ColumnGuideValueType { Column, Pixel }

	public enum CutCopyDragSource { Cut, Copy, Drag }

	public enum PasteDragDropSource { Paste, CanPaste, DragEnter, DragDrop }

	/// <summary>
	/// Stopped shares the value of None, so a state reported as Stopped equals None.
	/// </summary>
	public enum MacroRecordingState {
		None,
		Stopped = None,
		Recording,
		Paused
	}

	public enum IncrementalSearchEventType { Activated, Deactivated, Search, CharacterIgnored }

	/// <summary>
	/// No member is zero, so a variable left at its default value 0 matches none of the named
	/// types.
	/// </summary>
	[Flags]
	public enum CodeSnippetTypes { Expansion = 0x1, SurroundsWith = 0x2, Refactoring = 0x4 }

	[Flags]
	public enum IntelliPromptTypeMemberFlags {
		Public = 0x1, Family = 0x2, Assembly = 0x4, Private = 0x8, Instance = 0x10, Static = 0x20,
		Constants = 0x40, Events = 0x80, Fields = 0x100, Methods = 0x200, NestedTypes = 0x400, Properties = 0x800
	}

	[Flags]
	public enum IntelliPromptNamespaceAndTypeFlags { Public = 0x1, NonPublic = 0x2, Namespaces = 0x4, Types = 0x8, CleanAttributeNames = 0x10 }

	public enum FindReplaceOperation { Find }

	/// <summary>
	/// Specifies what changed in a document or editor: the first three values are flags that can be combined.
	/// </summary>
	[Flags]
	internal enum EditorChangeKind {
		Text2 = 0x1,
		Selection2 = 0x2,
		Display = 0x4,
		/// <summary>
		/// Margin is Text2 | Selection2 | Display, that is 0x7, so a kind that holds any one of
		/// those three bits overlaps it.
		/// </summary>
		Margin = Text2 | Selection2 | Display,
		PaintSuspended = 0x8,
		PaintResumed = 0x10,
		CaretReset = 0x20,
		CaretRefresh = 0x40,
		CaretVisible = 0x80,
		/// <summary>
		/// The names from here on are aliases: SuspendParse and BeginSignificantChange equal
		/// PaintSuspended (0x8), ResumeParse and EndSignificantChange equal PaintResumed (0x10),
		/// and Parse equals Display (0x4), so a switch over this enum cannot have separate cases
		/// for them.
		/// </summary>
		SuspendParse = PaintSuspended,
		ResumeParse = PaintResumed,
		BeginSignificantChange = PaintSuspended,
		EndSignificantChange = PaintResumed,
		Parse = Display
	}
}
