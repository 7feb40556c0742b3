/*
 * Holds the data that find/replace operations return and runs incremental (type-to-search) search
 * in an editor view. A search yields a FindReplaceResultSet of FindReplaceResult entries, each
 * carrying a FindReplaceGroupCollection of named groups with offset, length and text. While
 * Active, IncrementalSearch receives editor keystrokes and events as a listener: typed characters
 * extend the find text, Backspace shortens it, and each change calls RunSearch. RunSearch builds
 * FindReplaceOptions, asks EditorViewFindReplace.PerformFindReplace for a Find, and relays the
 * outcome through IncrementalSearchEventArgs. Losing focus, switching view, moving the selection
 * or editing the document turns the search off.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	public class FindReplaceGroup
	{
		// Fields
		private int length;
		private string name;
		private int offset;
		private string text;

		// Constructors
		internal FindReplaceGroup(string name, int offset, int length, string text)
		{
			this.name = name;
			this.offset = offset;
			this.length = length;
			this.text = text;
		}

		// Properties
		public int Length => this.length;

		public string Name => this.name;

		public int Offset => this.offset;

		public string Text => this.text;
	}

	/// <summary>
	/// Read-only to callers; only code in this assembly fills or changes it, through the internal
	/// methods below.
	/// </summary>
	public class FindReplaceGroupCollection : ReadOnlyCollectionBase
	{
		// Indexers
		public FindReplaceGroup this[int index] => (FindReplaceGroup)base.InnerList[index];

		/// <summary>
		/// Linear scan with exact, case-sensitive string equality that returns the first group with
		/// that name, or null if none matches, so a later group with a duplicate name cannot be
		/// reached by name.
		/// </summary>
		public FindReplaceGroup this[string name]
		{
			get
			{
				foreach (FindReplaceGroup result in base.InnerList)
				{
					if (result.Name == name)
						return result;
				}
				return null;
			}
		}

		// Methods
		internal int AddGroup(FindReplaceGroup group) => base.InnerList.Add(group);

		internal void CopyGroupsTo(int arrayIndex, Array array, int startIndex, int count) => base.InnerList.CopyTo(arrayIndex, array, startIndex, count);

		internal void RemoveGroupRange(int index, int count) => base.InnerList.RemoveRange(index, count);

		internal void SetGroupAt(int index, FindReplaceGroup group) => base.InnerList[index] = group;
	}

	public class FindReplaceResult
	{
		// Fields
		private FindReplaceGroupCollection groups;
		private int length;
		private int offset;

		// Constructors
		public FindReplaceResult(int offset, int length, FindReplaceGroupCollection groups)
		{
			this.offset = offset;
			this.length = length;
			this.groups = groups;
		}

		// Methods
		public string GetPreviewReplaceText(FindReplaceOptions options) => DocumentFindReplace.GetPreviewReplaceText(options, this.groups);

		// Properties
		public FindReplaceGroupCollection Groups => this.groups;

		public int Offset => this.offset;

		public int Length => this.length;

		public string Text
		{
			get
			{
				// The matched text is read from the group with this fixed name; Text is null when
				// the result holds no such group.
				FindReplaceGroup group = this.groups[@"z\u05F7\*e\u05fc\u06be"];
				if (group != null)
					return group.Text;
				return null;
			}
		}
	}

	/// <summary>
	/// Besides the results, the set reports whether the search wrapped past the document end,
	/// passed its start offset, or made a replacement; only internal code sets these flags.
	/// </summary>
	public class FindReplaceResultSet : ReadOnlyCollectionBase
	{
		// Fields
		private bool pastEndOfDocument = false;
		private bool pastSearchStartOffset = false;
		private bool replaceOccurred = false;

		// Constructors
		public FindReplaceResultSet()
		{
		}
		/// <summary>
		/// RunSearch uses this with true to report an empty find text without running a search.
		/// </summary>
		public FindReplaceResultSet(bool pastSearchStartOffset)
		{
			this.pastSearchStartOffset = pastSearchStartOffset;
		}

		// Methods
		internal int AddResult(FindReplaceResult result) => base.InnerList.Add(result);

		internal void SetEndReached(bool value) => this.pastEndOfDocument = value;

		internal void SetStartOffsetPassed(bool value) => this.pastSearchStartOffset = value;

		internal void SetReplaceDone(bool value) => this.replaceOccurred = value;

		// Properties
		public bool PastEndOfDocument => this.pastEndOfDocument;

		public bool PastSearchStartOffset => this.pastSearchStartOffset;

		public bool ReplaceOccurred => this.replaceOccurred;

		public FindReplaceResult this[int index] => (FindReplaceResult)base.InnerList[index];
	}

	public class IncrementalSearch : IMemberListListener
	{
		// Fields
		private bool matchCase;
		private bool searchUp;
		private bool searching = false;
		private bool active;
		private string findText = string.Empty;
		private EditorViewFindReplace findReplace;
		private bool noMatch = false;

		// Constructors
		internal IncrementalSearch(EditorViewFindReplace findReplace)
		{
			this.findReplace = findReplace;
		}

		// Methods
		void IMemberListListener.OnKeyTyping(KeyTypingEventArgs e)
		{
			if (this.active)
			{
				// Keys are intercepted only while active; keys with no character (KeyChar '\0')
				// other than Backspace and Escape are not cancelled and reach the editor.
				Keys keyData = e.KeyData;
				if (keyData == Keys.Back)
				{
					// Remove last character from the text
					this.RemoveLastChar();
					// Searching again on the shortened text makes the match follow the edit; it
					// also recomputes noMatch, so typing is accepted again if the shorter text
					// matches.
					this.RunSearch(true, false);

					// Cancel the keystroke from being processed by the editor
					e.Cancel = true;
				}
				else if (keyData == Keys.Escape)
				{
					// Exit incremental search if escape is pressed
					this.Active = false;
					// Cancelled so the editor does not also act on Escape.
					e.Cancel = true;
				}
				else if (e.KeyChar != '\0')
				{
					// Add the typed character
					this.findReplace.IncrementalSearch.AppendChar(e.KeyChar);
					this.findReplace.IncrementalSearch.RunSearch(true, false);

					// Cancel the keystroke from being processed by the editor
					e.Cancel = true;
				}
			}
		}

		void IMemberListListener.OnLostFocus(EventArgs e)
		{
			if (this.active)
				this.Active = false;
		}

		bool IMemberListListener.OnMouseWheel(MouseEventArgs e) => false;

		bool IMemberListListener.OnMouseDown(MouseEventArgs e) => false;

		void IMemberListListener.OnSelectedViewChanged(EventArgs e)
		{
			if (this.active)
				this.Active = false;
		}

		void IMemberListListener.OnSelectionChanged(SelectionEventArgs e)
		{
			if (this.active)
				this.Active = false;
		}

		void IMemberListListener.OnBeforeDocumentModified(DocumentModificationEventArgs e)
		{
			if (this.active)
				this.Active = false;
		}

		bool IMemberListListener.OnTokenMouseHover(TokenMouseEventArgs e) => false;

		void IMemberListListener.OnParentFormDeactivate()
		{ // No actions available

		}

		bool IMemberListListener.HideOnParentFormDeactivate => false;

		internal void AppendChar(char value)
		{
			// After a failed search further characters are refused and reported as
			// CharacterIgnored. For example, if "abc" matches but "abcd" does not, typing "e"
			// leaves the text at "abcd" until Backspace runs a search that finds a match.
			if (this.noMatch)
			{
				this.findReplace.EditorView.SyntaxEditor.RelayIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.CharacterIgnored, null));
			}
			else
				this.findText = this.findText + value;
		}

		/// <summary>
		/// With an empty find text no search runs: noMatch is cleared and an empty set flagged as
		/// past the start offset is relayed.
		/// </summary>
		internal void RunSearch(bool repeatFind, bool reverseSearchDirection)
		{
			if (this.findText.Length != 0)
			{
				FindReplaceOptions options = new FindReplaceOptions();
				options.MatchCase = this.matchCase;
				options.FindText = this.findText;
				options.SearchUp = this.searchUp;
				if (reverseSearchDirection)
					options.SearchUp = !options.SearchUp;

				// Execute the search
				this.searching = true;
				FindReplaceResultSet resultSet = this.findReplace.PerformFindReplace(options, FindReplaceOperation.Find, repeatFind);
				this.searching = false;

				// Set whether no results were found
				this.noMatch = (resultSet.Count == 0);

				// Send result
				this.findReplace.EditorView.SyntaxEditor.RelayIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Search, resultSet));
			}
			else
			{
				this.noMatch = false;
				this.findReplace.EditorView.SyntaxEditor.RelayIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Search, new FindReplaceResultSet(true)));
				return;
			}
		}

		internal void RemoveLastChar()
		{
			if (this.findText.Length != 0)
			{
				// Drops one trailing character; an empty text is left unchanged.
				if (this.findText.Length == 1)
				{
					this.findText = string.Empty;
				}
				else
				{
					this.findText = this.findText.Substring(0, this.findText.Length - 1);
				}
			}
		}

		internal void SetMatchCase(bool value) => this.matchCase = value;

		private void StartIncrementalSearch()
		{
			this.findText = string.Empty;
			this.findReplace.EditorView.SyntaxEditor.RelayIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Activated, null));
			this.findReplace.EditorView.SyntaxEditor.Invalidate();
			// Registers this object with the editor so the listener callbacks above begin
			// arriving.
			this.findReplace.EditorView.SyntaxEditor.RegisterTextChangeHandler(this);
		}

		private void StopIncrementalSearch()
		{
			// The listener is detached first, so no callback arrives while the state is being
			// reset.
			this.findReplace.EditorView.SyntaxEditor.DetachListener(this);
			this.findText = string.Empty;
			this.noMatch = false;
			this.findReplace.EditorView.SyntaxEditor.RelayIncrementalSearch(new IncrementalSearchEventArgs(IncrementalSearchEventType.Deactivated, null));
			this.findReplace.EditorView.SyntaxEditor.Invalidate();
		}

		internal void LoadLastFindText()
		{
			// A null last find text becomes empty, so the Length checks elsewhere never see null.
			this.findText = this.findReplace.LastFindText;
			if (this.findText == null)
			{
				this.findText = string.Empty;
			}
		}

		// Properties
		public bool Active
		{
			get => this.active;
			set
			{
				// Ignored while a search runs; see RunSearch.
				if (this.searching) return;

				// Case: No change
				if (this.active == value)
					return;

				// Set internal value
				this.active = value;

				// Activate incremental search
				if (this.active)
					this.StartIncrementalSearch();

				// Deactivate incremental search
				else
					StopIncrementalSearch();
			}
		}

		public string FindText => this.findText;

		public bool MatchCase => this.matchCase;

		public void PerformSearch()
		{
			// With nothing typed, the previous find text is reused before searching.
			if (this.findText.Length == 0)
				this.LoadLastFindText();

			this.RunSearch(false, false);
		}

		public bool SearchUp
		{
			get => this.searchUp;
			set
			{
				if (this.searchUp == value) return;

				// Set internal value
				this.searchUp = value;
				// Repaints the editor after a direction change.
				this.findReplace.EditorView.SyntaxEditor.Invalidate();
			}
		}
	}

	/// <summary>
	/// ResultSet is null for the Activated, Deactivated and CharacterIgnored events and set for
	/// Search.
	/// </summary>
	public class IncrementalSearchEventArgs : EventArgs
	{
		// Fields
		private IncrementalSearchEventType eventType;
		private FindReplaceResultSet resultSet;

		// Constructors
		public IncrementalSearchEventArgs(IncrementalSearchEventType eventType, FindReplaceResultSet resultSet)
		{
			this.eventType = eventType;
			this.resultSet = resultSet;
		}

		// Properties
		public IncrementalSearchEventType EventType => this.eventType;

		public FindReplaceResultSet ResultSet => this.resultSet;
	}
}
