using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides find operations in an <see cref="EditorView"/>: each match found is selected, and a series of finds wraps around the document.
	/// </summary>
	public class EditorViewFindReplace
	{
		private EditorView editorView;
		private IncrementalSearch incrementalSearch;
		private string lastFindText;
		private int searchStartOffset = -1;

		/// <summary>
		/// Creates a new <see cref="EditorViewFindReplace"/> instance.
		/// </summary>
		/// <param name="editorView">The <see cref="EditorView"/> to search.</param>
		internal EditorViewFindReplace(EditorView editorView)
		{
			this.editorView = editorView;
			this.incrementalSearch = new IncrementalSearch(this);
		}

		/// <summary>
		/// Gets the <see cref="EditorView"/> that is searched.
		/// </summary>
		public EditorView EditorView
		{
			get { return editorView; }
		}

		/// <summary>
		/// Gets the incremental search of the view.
		/// </summary>
		public IncrementalSearch IncrementalSearch
		{
			get { return incrementalSearch; }
		}

		/// <summary>
		/// Gets the text of the last find.
		/// </summary>
		internal string LastFindText
		{
			get { return lastFindText; }
		}

		/// <summary>
		/// Ends the current series of finds, unless the selection was changed by a find.
		/// </summary>
		internal void ClearMatch()
		{
			if (!editorView.Selection.IsFindReplaceSelection)
				searchStartOffset = -1;
		}

		/// <summary>
		/// Finds the next match from the selection and selects it.
		/// </summary>
		/// <param name="options">The <see cref="FindReplaceOptions"/> that describe the search.</param>
		/// <param name="operation">The operation to perform.</param>
		/// <param name="repeatFind">Whether a match at the selection itself is accepted again (as when the find text grows).</param>
		/// <returns>A <see cref="FindReplaceResultSet"/> holding the match, if any.</returns>
		internal FindReplaceResultSet PerformFindReplace(FindReplaceOptions options, FindReplaceOperation operation, bool repeatFind)
		{
			Document document = editorView.SyntaxEditor.Document;
			Selection selection = editorView.Selection;
			DocumentFindReplace findReplace = document.FindReplace;
			PatternMatcher matcher = options.CreateMatcher();
			lastFindText = options.FindText;

			// Start after the selection, or at it when repeating
			int startOffset;
			if (options.SearchUp)
				startOffset = (repeatFind) ? Math.Min(document.Length, selection.FirstOffset + options.FindText.Length) : selection.FirstOffset;
			else
				startOffset = (repeatFind) ? selection.FirstOffset : selection.LastOffset;
			if (searchStartOffset == -1)
				searchStartOffset = startOffset;

			FindReplaceResultSet resultSet = new FindReplaceResultSet();
			FindReplaceResult result = findReplace.Find(options, matcher, startOffset, true);
			if (result == null)
			{
				// Wrap around the document
				resultSet.SetEndReached(true);
				result = findReplace.Find(options, matcher, (options.SearchUp) ? document.Length : 0, true);
			}
			if (result == null)
				return resultSet;

			// Tell whether the series of finds went past the offset where it began
			if (options.SearchUp)
				resultSet.SetStartOffsetPassed((resultSet.PastEndOfDocument || startOffset > searchStartOffset) && (result.Offset < searchStartOffset));
			else
				resultSet.SetStartOffsetPassed((resultSet.PastEndOfDocument || startOffset < searchStartOffset) && (result.Offset >= searchStartOffset));
			resultSet.AddResult(result);

			// Select the match
			editorView.EnsureVisible(result.Offset, true);
			selection.IsFindReplaceSelection = true;
			try
			{
				selection.SelectRange(result.Offset, result.Length);
			}
			finally
			{
				selection.IsFindReplaceSelection = false;
			}
			return resultSet;
		}
	}
}
