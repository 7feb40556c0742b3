using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using QuaneniaSoftware;

using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{

	/// <summary>
	/// Represents a document of text.
	/// </summary>
	[TypeConverter(typeof(GenericExpandableNullableObjectConverter))]
	public partial class Document: DisposableObject
	{
	
		// Fields
		private DocumentLineCollection		_lines;							// A DocumentLineCollection instance that represents the document's lines.
		private			Guid							_dragDropGuid;			// The GUID of the current drag/drop operation.
		private string							_filename;					// The document's associated filename.
		private DocumentFindReplace			_findReplace;						// The object that manages find and replace operations for this document.
		private DocumentIndicatorCollection	_indicators;					// The document's indicators.
		private bool							_reparseOnLanguageChange;
		private SyntaxLanguage				_language;						// The language associated with the document.
		private LexicalParser				_lexicalParser;
		private Color							_lineModificationMarkingColor;
		private bool							_modifiedState;					// The document modification state.
		private Outlining						_outlining;						// The object that manages outlining for the document.
		private object							_tag;							// A tag.
		private StringBuilder				_text;							// The document's text.
		private TokenCollection				_tokens;							// The document's tokens.
		
		private UndoRedo					_undoRedo;

		private ModificationRange			_lastModificationTextRange = ModificationRange.Empty;
		
		#region Public Events

		/// <summary>
		/// Occurs after the value of the <see cref="Filename"/> property has changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the value of the Filename property has changed.")]
		public event EventHandler FilenameChanged;

		/// <summary>
		/// Occurs when an indicator is added to the current document.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an indicator is added to the current document.")]
		public event IndicatorEventHandler IndicatorAdded;

		/// <summary>
		/// Occurs when an indicator is removed from the current document.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an indicator is removed from the current document.")]
		public event IndicatorEventHandler IndicatorRemoved;

		/// <summary>
		/// Occurs when an indicator is resized.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when an indicator is resized.")]
		public event IndicatorEventHandler IndicatorResized;
		
		/// <summary>
		/// Occurs after the value of the <see cref="Modified"/> property has changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the value of the Modified property has changed.")]
		public event EventHandler ModifiedChanged;

		/// <summary>
		/// Occurs after the value of the <see cref="Multiline"/> property has changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the value of the Multiline property has changed.")]
		public event EventHandler MultilineChanged;
		
		/// <summary>
		/// Occurs after an outlining node's expanded state is changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after an outlining node's expanded state is changed.")]
		public event OutliningNodeEventHandler OutliningNodeExpandedChanged;

		/// <summary>
		/// Occurs after settings on the current <see cref="SyntaxLanguage"/> are changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after settings on the current SyntaxLanguage are changed.")]
		internal event SyntaxLanguageEventHandler SyntaxLanguageChanged;
		
		/// <summary>
		/// Occurs after a <see cref="SyntaxLanguage"/> is finished loading.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after a SyntaxLanguage is finished loading.")]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoaded;

		/// <summary>
		/// Occurs before a <see cref="SyntaxLanguage"/> is about to load.
		/// </summary>
		[Category("Action")]
		[Description("Occurs before a SyntaxLanguage is about to load.")]
		public event SyntaxLanguageEventHandler SyntaxLanguageLoading;

		/// <summary>
		/// Occurs after the document's text is changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the document's text is changed.")]
		public event DocumentModificationEventHandler TextChanged;

		/// <summary>
		/// Occurs after the document's text is changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the document's text is changed.")]
		internal event DocumentModificationEventHandler TextChangedForUserInterface;

		/// <summary>
		/// Occurs before the document's text is changed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs before the document's text is changed.")]
		public event DocumentModificationEventHandler TextChanging;
		
		/// <summary>
		/// Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.
		/// </summary>
		[Category("Action")]
		[Description("Occurs after the undo or redo stack is changed so that application user interface enabled states, such as toolbar buttons, can be updated.")]
		public event UndoRedoStateChangedEventHandler UndoRedoStateChanged;

		#endregion
		
		#region Private Events

		/// <summary>
		/// Occurs when a user interface command should be executed.
		/// </summary>
		[Category("Action")]
		[Description("Occurs when a user interface command should be executed.")]
		internal event UserInterfaceCommandEventHandler UserInterfaceCommand;

		#endregion
		
		#region Constructor

		/// <summary>
		/// Creates a <see cref="Document"/> instance.
		/// </summary>
		public Document()
{
			ResetLanguage();
			
			_findReplace = new DocumentFindReplace(this);
			_indicators = new DocumentIndicatorCollection(this);
			_undoRedo = new UndoRedo(this);
			_outlining = new Outlining(this);
			
			_text = new StringBuilder();
			_lines = new DocumentLineCollection(this);
			_tokens = new TokenCollection(this);
			_lexicalParser = new LexicalParser();
			Text = string.Empty;
			
			// Setup default settings
			ResetLineModificationMarkingColor();
			_reparseOnLanguageChange = true;
		}

		#endregion
		
		#region LanguageChanged
		
		private void LanguageChanged(object sender, SyntaxLanguageEventArgs e)
{
			// Notify the parent
			this.OnSyntaxLanguageChanged(e);
			
			// Reparse the document
			this.Reparse();
		}
		
		#endregion

		#region RedoModification

		/// <summary>
		/// Reapplies a modification that was reverted.
		/// </summary>
		/// <param name="modification">A <see cref="IUndoableModification"/> that represents the modification to reapply.</param>
		internal void RedoModification(IUndoableModification modification)
{
			try
{
				OnUserInterfaceCommand(new EditNotification(EditorChangeKind.SuspendParse));

				if (modification is DocumentModification)
				{
					DocumentModification documentModification = (DocumentModification)modification;
					DocumentModificationFlags flags = DocumentModificationFlags.Redo;

					if (documentModification.HasFlag(DocumentModificationFlags.RetainSelection))
						flags |= DocumentModificationFlags.RetainSelection;

					this.ApplyModification(new DocumentModification(this, documentModification.Type, documentModification.StartOffset, documentModification.DeletedText, documentModification.InsertedText, flags));
				}
				else if (modification is UndoableModificationGroup)
				{
					UndoableModificationGroup group = (UndoableModificationGroup)modification;

					foreach(IUndoableModification childModification in group.GetModifications())
						this.RedoModification(childModification);
				}
			
			}
			finally
{
				OnUserInterfaceCommand(new EditNotification(EditorChangeKind.ResumeParse));
			}

		}

		#endregion
		
		#region UndoModification

		/// <summary>
		/// Reverts a modification.
		/// </summary>
		/// <param name="modification">A <see cref="IUndoableModification"/> that represents the modification to revert.</param>
		internal void UndoModification(IUndoableModification modification)
		{
			try
{
				OnUserInterfaceCommand(new EditNotification(EditorChangeKind.SuspendParse));

				if (modification is DocumentModification)
				
				{
					DocumentModification documentModification = (DocumentModification)modification;
					DocumentModificationFlags flags = DocumentModificationFlags.Undo;
					if (documentModification.HasFlag(DocumentModificationFlags.RetainSelection))
						flags |= DocumentModificationFlags.RetainSelection;

					this.ApplyModification(new DocumentModification(this, documentModification.Type, documentModification.StartOffset, documentModification.InsertedText, documentModification.DeletedText, flags));
				}
				else if (modification is UndoableModificationGroup)
				{
					UndoableModificationGroup group = (UndoableModificationGroup)modification;

					IUndoableModification[] items = new IUndoableModification[group.GetModifications().Count];
					group.GetModifications().CopyTo(items, 0);
					for (int i = items.Length - 1; i >= 0; i--)
					{
						IUndoableModification childModification = items[i];
						this.UndoModification(childModification);
					}
				}
			}
			finally
{
				OnUserInterfaceCommand(new EditNotification(EditorChangeKind.ResumeParse));
			}
		}

		#endregion
		
		#region Drag/Drop
		
		/// <summary>
		/// Drags and drops a block of text from one location to another.
		/// </summary>
		/// <param name="type">The type of modification.</param>
		/// <param name="startOffset">The start offset.</param>
		/// <param name="length">The length.</param>
		/// <param name="dropOffset">The destination offset into the document.</param>
		internal void MoveText(DocumentModificationType type, int startOffset, int length, int dropOffset)
		{
			// Check inputs
			if (length == 0) return;

			try
			{
				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.SuspendParse));

				// Adjust drop
				if (dropOffset >= startOffset + length - 1)
					dropOffset -= length;
				else if (dropOffset >= startOffset)
					dropOffset -= (dropOffset - startOffset);

				string substring = this.GetSubstring(startOffset, length);

				this.UndoRedo.StartGroup(type);
				this.UndoableDelete(DocumentModificationType.DragAndDrop, startOffset, length, false);
				this.UndoableInsert(DocumentModificationType.DragAndDrop, dropOffset, 0, substring, false);
				this.UndoRedo.EndGroup();
			}
			finally
			{
				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.ResumeParse));
			}
		}
		
		/// <summary>
		/// Applies a modification to the text, lines and tokens of the document, relexes the text it affects and notifies the listeners.
		/// </summary>
		/// <param name="modification">The <see cref="DocumentModification"/> to apply.</param>
		/// <returns><b>true</b> if the document was modified; otherwise, <b>false</b>.</returns>
		internal bool ApplyModification(DocumentModification modification)
		{
			// Check for an empty modification
			if ((modification.DeletedText.Length == 0) && (modification.InsertedText.Length == 0) && (!modification.HasFlag(DocumentModificationFlags.TextReplacement)))
				return false;

			DocumentModificationEventArgs e = new DocumentModificationEventArgs(this, modification);
			this.OnDocumentTextModifying(e);

			// Modify the text
			int startOffset = modification.StartOffset;
			string insertedText = modification.InsertedText;
			_text.Remove(startOffset, modification.DeletedText.Length);
			_text.Insert(startOffset, insertedText);
			_lastModificationTextRange = new ModificationRange(startOffset, insertedText.Length);

			// Modify the lines
			int lineIndex = modification.StartLineIndex;
			for (int i = 0; i < modification.LinesDeleted; i++)
				_lines.RemoveLineAt(lineIndex + 1);
			int lastLineIndex = lineIndex;
			for (int i = insertedText.IndexOf('\n'); i != -1; i = insertedText.IndexOf('\n', i + 1))
				_lines.InsertLine(++lastLineIndex, startOffset + i + 1);
			_lines.ShiftFrom(lastLineIndex + 1, modification.LinesDelta, modification.LengthDelta);
			if ((_lineModificationMarkingEnabled) && (!modification.HasFlag(DocumentModificationFlags.ProgrammaticTextReplacement)))
			{
				for (int i = lineIndex; i <= lastLineIndex; i++)
					_lines[i].SetModificationMarkColor(_lineModificationMarkingColor);
			}

			// Modify the tokens and relex from the look-behind lines on
			_tokens.ApplyModification(modification);
			int tokenIndex = _tokens.IndexOf(_lines[Math.Max(0, lineIndex - _lexicalParserLineLookBehind)].StartOffset);
			int position = _tokens[tokenIndex].StartOffset;
			int limit = _lines[Math.Min(_lines.Count - 1, lastLineIndex + _lexicalParserLineLookAhead)].EndOffset;
			QuaneniaSoftware.Drawing.Range parseRange = _lexicalParser.Parse(_language, _text, ref position, _text.Length, _tokens, (tokenIndex > 0) ? _tokens[tokenIndex - 1] : null, limit);
			modification.SetLexicalParseOffsetRange(parseRange);

			// Repaint the relexed text too
			if (!parseRange.IsEmpty)
			{
				e.DirtyRange.Min = Math.Min(e.DirtyRange.Min, parseRange.Min);
				e.DirtyRange.Max = Math.Max(e.DirtyRange.Max, parseRange.Max);
			}

			this.OnDocumentTextModified(e);
			return true;
		}

		private bool ApplyModification(DocumentModificationType type, int startOffset, int length, string text, bool retainSelection)
{
			// Build the change data
			DocumentModification modification = new DocumentModification(this, type, startOffset, this.GetSubstring(startOffset, length), text, (retainSelection) ? DocumentModificationFlags.RetainSelection : DocumentModificationFlags.None);
			
			// Modify the document
			return this.ApplyModification(modification);
		}

		/// <summary>
		/// Gets or sets the GUID of the current drag/drop operation.
		/// </summary>
		/// <value>The GUID of the current drag/drop operation.</value>
		internal Guid DragDropGuid
		{
			get { return _dragDropGuid; }
			set { _dragDropGuid = value; }
		}
		
		#endregion

		#region SearchLineIndicatorForward
		
		/// <summary>
		/// Returns the index of the next document line indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startLineIndex">The index of the document line at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <param name="ignoreCanNavigateTo">Whether indicators are matched regardless of whether they can be navigated to.</param>
		/// <returns>The document line index of the next indicator meeting the specified criteria.</returns>
		internal int SearchLineIndicatorForward(int startLineIndex, string name, bool ignoreCanNavigateTo)
{

			// Get the number of lines in the document
			int lineCount = this.Lines.Count;

			// Loop through all lines following the specified start line
			for (int currLineIndex = startLineIndex + 1; currLineIndex < lineCount; currLineIndex++)
			{
				// Get a reference to the indicators on the current line
				IndicatorCollection indicators = this.Lines[currLineIndex].Indicators;

				// Loop through all of the line's indicators
				foreach (Indicator currIndicator in indicators)
				{

					// Check criteria for success
					if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
						if (currIndicator.Name == name)
							return currLineIndex;
				}
			}
	
			// Loop through all lines up to and including the specified start line
			for (int currLineIndex = 0; currLineIndex <= startLineIndex; currLineIndex++)
			{
				// Get a reference to the indicators on the current line
				IndicatorCollection indicators = this.Lines[currLineIndex].Indicators;
				
				// Loop through all of the line's indicators
				foreach(Indicator currIndicator in indicators)
				{
					// Check criteria for success
					if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
						if (currIndicator.Name == name)
							return currLineIndex;
				}
			}
		
			// Not found, return error code
			return -1;
			
		}

		#endregion
		
		#region SearchSpanIndicatorForward
		
		/// <summary>
		/// Returns the next document span indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startOffset">The index of the document character at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <param name="ignoreCanNavigateTo">Whether indicators are matched regardless of whether they can be navigated to.</param>
		/// <returns>A document span indicator representing the next indicator meeting the specified criteria.</returns>
		internal SpanIndicator SearchSpanIndicatorForward(int startOffset, string name, bool ignoreCanNavigateTo)
{
	
			// Initialize results
			SpanIndicator nearestIndicator = null;
			SpanIndicator topmostIndicator = null;
		
			// Iterate the indicators
			foreach(Indicator currIndicator in this.Indicators)
			{
		
				// Check criteria for success
				if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
				{
					if (currIndicator is SpanIndicator)
					{
						SpanIndicator currSpanIndicator = (SpanIndicator)currIndicator;
						if (currSpanIndicator.Name == name)
						{
			
							// Check the offset	
							if (currSpanIndicator.Offset > startOffset)
							{

								// Fall through to find only nearest indicator
								if ((nearestIndicator == null) || 
									((nearestIndicator != null) && (currSpanIndicator.Offset < nearestIndicator.Offset)))
									nearestIndicator = currSpanIndicator;
								
							}
							else
							{
			
								// Fall through to find the topmost indicator
				
								if ((topmostIndicator == null) ||
									((topmostIndicator != null) && (currSpanIndicator.Offset < topmostIndicator.Offset)))
									topmostIndicator = currSpanIndicator;
							
							}
						}
					}
				}
				
			}
			
			// Return results
			if (nearestIndicator != null)
				return nearestIndicator;
			else
				return topmostIndicator;

		}

		#endregion
		
		#region SearchLineIndicatorBackward
		
		/// <summary>
		/// Returns the index of the previous document line indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startLineIndex">The index of the document line at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <param name="ignoreCanNavigateTo">Whether indicators are matched regardless of whether they can be navigated to.</param>
		/// <returns>The document line index of the previous indicator meeting the specified criteria.</returns>
		internal int SearchLineIndicatorBackward(int startLineIndex, string name, bool ignoreCanNavigateTo)
{
			// Get the number of lines in the document
			int lineCount = this.Lines.Count;
			
			// Loop through all lines preceeding the specified start line
			for (int currLineIndex = startLineIndex - 1; currLineIndex >= 0; currLineIndex--)
			{
				// Get a reference to the indicators on the current line
				IndicatorCollection indicators = this.Lines[currLineIndex].Indicators;
				
				// Loop through all of the line's indicators
				foreach(Indicator currIndicator in indicators)
				{
					// Check criteria for success
					if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
						if (currIndicator.Name == name)
							return currLineIndex;
				}
			}
	
			// Loop through all lines from the end down to the specified start line
			for (int currLineIndex = lineCount - 1; currLineIndex >= startLineIndex; currLineIndex--)
			{
				// Get a reference to the indicators on the current line
				IndicatorCollection indicators = this.Lines[currLineIndex].Indicators;
				
				// Loop through all of the line's indicators
				foreach(Indicator currIndicator in indicators)
				{
					// Check criteria for success
					if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
						if (currIndicator.Name == name)
							return currLineIndex;
				}
			}
			
			// Not found, return error code
			return -1;
			
		}

		#endregion
		
		#region SearchSpanIndicatorBackward
		
		/// <summary>
		/// Returns the previous document span indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startOffset">The index of the document character at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <param name="ignoreCanNavigateTo">Whether indicators are matched regardless of whether they can be navigated to.</param>
		/// <returns>A document span indicator representing the previous indicator meeting the specified criteria.</returns>
		internal SpanIndicator SearchSpanIndicatorBackward(int startOffset, string name, bool ignoreCanNavigateTo)
{
	
			// Initialize results
			SpanIndicator farthestIndicator = null;
			SpanIndicator bottommostIndicator = null;
		
			// Iterate the indicators
			foreach(Indicator currIndicator in this.Indicators)
			{
		
				// Check criteria for success
				if ((ignoreCanNavigateTo) || (currIndicator.CanNavigateTo))
				{
					if (currIndicator is SpanIndicator)
					{
						SpanIndicator currSpanIndicator = (SpanIndicator)currIndicator;
						if (currSpanIndicator.Name == name)
						{
			
							// Check the offset	
							if (currSpanIndicator.Offset + currSpanIndicator.Length < startOffset)
							{

								// Fall through to find only farthest indicator
								if ((farthestIndicator == null) || 
									((farthestIndicator != null) && (currSpanIndicator.Offset + currSpanIndicator.Length > farthestIndicator.Offset + farthestIndicator.Length)))
									farthestIndicator = currSpanIndicator;
								
							}
							else
							{
			
								// Fall through to find the bottommost indicator
				
								if ((bottommostIndicator == null) ||
									((bottommostIndicator != null) && (currSpanIndicator.Offset + currSpanIndicator.Length > bottommostIndicator.Offset + bottommostIndicator.Length)))
									bottommostIndicator = currSpanIndicator;
							
							}
						}
					}
				}
				
			}
			
			// Return results
			if (farthestIndicator != null)
				return farthestIndicator;
			else
				return bottommostIndicator;

		}

		#endregion
		
		#region GetLineEndStyle

		/// <summary>
		/// Returns the QuaneniaSoftware.SyntaxEditor.LineEndStyle based on the line end characters in the string
		/// </summary>
		/// <param name="s">The string to analyze for line end characters.</param>
		/// <returns>The QuaneniaSoftware.SyntaxEditor.LineEndStyle based on the line end characters in the string.</returns>
		private static LineEndStyle GetLineEndStyle(string s)
{
			int index = s.IndexOfAny(new char[]{'\r', '\n'});	
		
			if (index != -1)
			{
				if (s[index] == '\r')
					return LineEndStyle.CarriageReturnNewline;
			}
		
			return LineEndStyle.Newline;
		
		}
		
		#endregion


		#region MeasureVisualWidth

		/// <summary>
		/// Gets the number of characters from the beginning of the display line that a range covers; tab characters are extended based on the view's SpacesInTab.
		/// </summary>
		/// <param name="range">An <see cref="QuaneniaSoftware.Drawing.Range"/> that represents the display area.</param>
		/// <returns>The number of characters from the beginning of the display line that a range covers.</returns>
		internal int MeasureVisualWidth(QuaneniaSoftware.Drawing.Range range)
{
			int tabAwareColumnsPassed = 0;

			int i = range.Min;
			while (i < this.Length)
			{
				if (i >= range.Max)
					break;

				char ch = this[i++];
				
				if (ch == '\t')
					tabAwareColumnsPassed += this.spacesInTab;
				else if (ch != ' ')
					break;
				else
					tabAwareColumnsPassed++;
			}
			
			return tabAwareColumnsPassed / this.spacesInTab;
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// Gets a <see cref="ModificationRange"/> associated with the last modification.
		/// </summary>
		/// <value>A <see cref="ModificationRange"/> associated with the last modification.</value>
		internal ModificationRange LastModificationTextRange
{
			get { return _lastModificationTextRange; }
		}
		
		#endregion
		
		#region Protected Methods

		/// <summary>
		/// Called after the value of the Filename property has changed.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnFilenameChanged(EventArgs e)
{
			if (this.FilenameChanged != null)
				this.FilenameChanged(this, e);
		}

		/// <summary>
		/// Called when an indicator is added to the document.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		protected virtual void OnIndicatorAdded(IndicatorEventArgs e)
{
			if (this.IndicatorAdded != null)
				this.IndicatorAdded(this, e);
		}

		/// <summary>
		/// Called when an indicator is removed from the document.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		protected virtual void OnIndicatorRemoved(IndicatorEventArgs e)
{
			if (this.IndicatorRemoved != null)
				this.IndicatorRemoved(this, e);
		}

		/// <summary>
		/// Called when an indicator is resized.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		protected virtual void OnIndicatorResized(IndicatorEventArgs e)
{
			if (this.IndicatorResized != null)
				this.IndicatorResized(this, e);
		}

		/// <summary>
		/// Called after the value of the Modified property has changed.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnModifiedChanged(EventArgs e)
{
			if (this.ModifiedChanged != null)
				this.ModifiedChanged(this, e);
		}

		/// <summary>
		/// Called after the value of the Multiline property has changed.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		protected virtual void OnMultilineChanged(EventArgs e)
{

			if (this.MultilineChanged != null)
				this.MultilineChanged(this, e);
		
		}

		/// <summary>
		/// Called after an outlining node's expanded state is changed.
		/// </summary>
		/// <param name="e">A <see cref="OutliningNodeEventArgs"/> that contains the event data.</param>
		protected virtual void OnOutliningNodeExpandedChanged(OutliningNodeEventArgs e)
{

			if (this.OutliningNodeExpandedChanged != null)
				this.OutliningNodeExpandedChanged(this, e);
		
		}

		/// <summary>
		/// Called after a language is finished loading.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoaded(SyntaxLanguageEventArgs e)
{
			if (this.SyntaxLanguageLoaded != null)
				this.SyntaxLanguageLoaded(this, e);
		}

		/// <summary>
		/// Called before a language is about to load.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains the event data.</param>
		protected virtual void OnSyntaxLanguageLoading(SyntaxLanguageEventArgs e)
{
			if (this.SyntaxLanguageLoading != null)
				this.SyntaxLanguageLoading(this, e);
		}
		
		#endregion

		#region OnSyntaxLanguageChanged

		/// <summary>
		/// Called after the settings of the current language are changed.
		/// </summary>
		/// <param name="e">A <see cref="SyntaxLanguageEventArgs"/> that contains the event data.</param>
		private void OnSyntaxLanguageChanged(SyntaxLanguageEventArgs e)
{
			if (this.SyntaxLanguageChanged != null)
				this.SyntaxLanguageChanged(this, e);
		}
		
		#endregion

		#region OnUserInterfaceCommand


		/// <summary>
		/// Called when an element requests a user interface-related action.
		/// </summary>
		/// <param name="e">A <see cref="EditNotification"/> that contains the event data.</param>
		private void OnUserInterfaceCommand(EditNotification e)
{

			if (this.UserInterfaceCommand != null)
				this.UserInterfaceCommand(this, e);
			
		}

		#endregion
		
		#region OnTextChanged

		/// <summary>
		/// Called after the document's text is changed.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		protected virtual void OnTextChanged(DocumentModificationEventArgs e)
{

			if (this.TextChanged != null)
				this.TextChanged(this, e);
		
		}

		/// <summary>
		/// Called after the document's text is changed, for the user interface.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		private void OnTextChangedForUserInterface(DocumentModificationEventArgs e)
{
			if (this.TextChangedForUserInterface != null)
				this.TextChangedForUserInterface(this, e);
		}

		#endregion
		
		#region OnTextChanging

		/// <summary>
		/// Called before the document's text is changed.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		protected virtual void OnTextChanging(DocumentModificationEventArgs e)
{

			if (this.TextChanging != null)
				this.TextChanging(this, e);
		
		}

		#endregion

		#region OnUndoRedoStateChanged

		/// <summary>
		/// Called when the undo or redo stack is modified.
		/// </summary>
		/// <param name="e">A <see cref="UndoRedoStateChangedEventArgs"/> that contains the event data.</param>
		protected virtual void OnUndoRedoStateChanged(UndoRedoStateChangedEventArgs e)
{
			if (this.UndoRedoStateChanged != null)
				this.UndoRedoStateChanged(this, e);
		}

		#endregion
	
		#region Internal Methods

		/// <summary>
		/// Notifies the document of a modification to the indicators.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		internal void RaiseIndicatorAdded(IndicatorEventArgs e) {	OnIndicatorAdded(e); }
		/// <summary>
		/// Notifies the document of a modification to the indicators.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		internal void RaiseIndicatorRemoved(IndicatorEventArgs e) {	OnIndicatorRemoved(e); }
		/// <summary>
		/// Notifies the document of a modification to the indicators.
		/// </summary>
		/// <param name="e">A <see cref="IndicatorEventArgs"/> that contains the event data.</param>
		internal void RaiseIndicatorResized(IndicatorEventArgs e) {	OnIndicatorResized(e); }
		/// <summary>
		/// Notifies the document of a modification to the outlining sections.
		/// </summary>
		/// <param name="e">A <see cref="OutliningNodeEventArgs"/> that contains the event data.</param>
		internal void RaiseOutliningNodeExpandedChanged(OutliningNodeEventArgs e) {	OnOutliningNodeExpandedChanged(e); }

		#endregion
		
		#region Private Methods

		#region OnDocumentTextModifying
		
		/// <summary>
		/// Called when a document modification occurs.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		private void OnDocumentTextModified(DocumentModificationEventArgs e)
{

			// Notify children
			_indicators.AdjustForDocumentModification(e);
			
			// Update the modified state
			_undoRedo.UpdateModifiedState(e);
			
			// Update the outlining parse range
			e.Modification.SetOutliningParseOffsetRange(_language.SemanticParser.GetAutomaticOutliningRange(this, e.Modification));
			
			this.OnTextChangedForUserInterface(e);

			// Notify the parser
			_language.SemanticParser.PostParseInternal(this, e.Modification);

			// Notify the parent
			this.OnTextChanged(e);
		}

		/// <summary>
		/// Called when a document modification is about to occur.
		/// </summary>
		/// <param name="e">A <see cref="DocumentModificationEventArgs"/> that contains the event data.</param>
		private void OnDocumentTextModifying(DocumentModificationEventArgs e)
{

			// Notify the parent
			this.OnTextChanging(e);

			// Notify the parser
			_language.SemanticParser.PreParseWithOutlining(this, e.Modification);
			
			// Notify the undo stack
			_undoRedo.HandleProgrammaticReplacement(e);

			// Modify children
			_indicators.HandleTextReplacement(e);
		}

		#endregion

		#region RaiseUndoRedoStateChanged

		/// <summary>
		/// Called by the UndoRedo stack to notify the document that the undo or redo stack is modified.
		/// </summary>
		/// <param name="e">A <see cref="UndoRedoStateChangedEventArgs"/> that contains the event data.</param>
		internal void RaiseUndoRedoStateChanged(UndoRedoStateChangedEventArgs e)
{
			
			// Notify the parent
			this.OnUndoRedoStateChanged(e);

		}

		#endregion

		#region ExecuteUserInterfaceCommand

		/// <summary>
		/// Requests a user interface-related action.
		/// </summary>
		/// <param name="e">A <see cref="EditNotification"/> that contains the event data.</param>
		internal void ExecuteUserInterfaceCommand(EditNotification e)
{
			this.OnUserInterfaceCommand(e);
		}

		#endregion
		#endregion
		
		#region SetTokenText

		/// <summary>
		/// <B>Internal Use: </B>Allows the base text to be placed in a token.
		/// </summary>
		/// <param name="startIndex">The start index of the token in the document text.</param>
		/// <param name="baseText">The replacement text string.</param>
		private void SetTokenText(int startIndex, string baseText)
{
			_text.Remove(startIndex, baseText.Length);
			_text.Insert(startIndex, baseText);
		}

		#endregion

		#region Public Methods

		#region Find Methods
		
		/// <summary>
		/// <B>Internal Use: </B>Searches forward for a match.
		/// </summary>
		internal bool FindForward(PatternMatcher matcher, int startIndex, int endIndex, bool skipOutliningCheck, out int resultStartIndex, out int resultLength, out FindReplaceGroupCollection groups){

			int currPosition, length;
			int[] result;
			
			// Initialize
			currPosition = startIndex;
			length = _text.Length;
			
			resultStartIndex = -1;
			resultLength = -1;
		
			groups = new FindReplaceGroupCollection();
			result = null;
			
			while (currPosition < length)
{
				// Move our startIndex
				startIndex = currPosition;
				
				if (startIndex > endIndex)
					break;
			
				if (matcher.MatchWithCaptures(_text, ref currPosition, length, out result) == MatchResult.NoMatch)
				{
					// Increment position
					currPosition++;
				}
				else if ((!skipOutliningCheck) && (!_outlining.IsRangeCollapsed(startIndex, currPosition - startIndex)))
				{
					// Retry from the next position
					currPosition = startIndex + 1;
				}
				else
				{
					resultStartIndex = startIndex;
					resultLength = currPosition - startIndex;

					break;
				}
			
			}
			
			if (result != null)
{
				int i = 0;
				
				while (i < result.Length)
{
					
					if (result[i] != -1)
{
						int groupLength = Math.Abs(result[i + 1] - result[i]);
						FindReplaceGroup newGroup = new FindReplaceGroup((i / 2).ToString(), result[i], groupLength, this.GetSubstring(result[i], groupLength));
						groups.AddGroup(newGroup);
					}
					
					i += 2;
				}

			}
		
			return (resultStartIndex != -1);
		}
		
		/// <summary>
		/// <B>Internal Use: </B>Searches backward for a match.
		/// </summary>
		internal bool FindBackward(PatternMatcher matcher, int startIndex, int endIndex, bool skipOutliningCheck, out int resultStartIndex, out int resultLength, out FindReplaceGroupCollection groups){

			int currPosition, length;
			int[] result;
			
			// Initialize
			currPosition = startIndex;
			length = _text.Length;
			
			int limitIndex = currPosition;

			resultStartIndex = -1;
			resultLength = -1;
		
			groups = new FindReplaceGroupCollection();
			result = null;
			
			while (currPosition >= 0)
{
			
				// Set testing position
				startIndex = currPosition;

				if (startIndex < endIndex)
					break;
			
				if (matcher.MatchWithCaptures(_text, ref currPosition, length, out result) == MatchResult.NoMatch)
				{
					// Decrement testing position
					currPosition--;
				}
				else if ((currPosition > limitIndex) || ((!skipOutliningCheck) && (!_outlining.IsRangeCollapsed(startIndex, currPosition - startIndex))))
				{
					// Retry from the previous position
					currPosition = startIndex - 1;
				}
				else
				{
					resultStartIndex = startIndex;
					resultLength = currPosition - startIndex;

					break;
				}
			
			}
			
			if (result != null)
{
				int i = 0;
				while (i < result.Length)
{
					
					if (result[i] != -1)
{
						int groupLength = Math.Abs(result[i + 1] - result[i]);
						FindReplaceGroup newGroup = new FindReplaceGroup((i / 2).ToString(), result[i], groupLength, this.GetSubstring(result[i], groupLength));
						groups.AddGroup(newGroup);
					}
					
					i += 2;
				}

			}
		
			return (resultStartIndex != -1);
		}

		#endregion
		#region ValidatePosition

		/// <summary>
		/// Throws an exception if the specified position is invalid.
		/// </summary>
		/// <param name="position">The position to check.</param>
		internal void ValidatePosition(Position position)
{

			// Validate the setting
			if ((position.Line < 0) || (position.Character < 0))
				throw new System.ArgumentException("Invalid position specified: " + position);
			if (position.Line >= _lines.Count) 
				throw new System.ArgumentException("Invalid position specified: " + position);
			if (position.Character > _lines[position.Line].Length)
				throw new System.ArgumentException("Invalid position specified: " + position);

		}

		#endregion

		#region ValidateOffsetRange

		/// <summary>
		/// Throws an exception if the specified character range is beyond the end of the text.
		/// </summary>
		/// <param name="offset">The start offset of the range.</param>
		/// <param name="length">The length of the range.</param>
		internal void ValidateOffsetRange(int offset, int length)
{
			if (offset < 0) 
				throw new System.ArgumentException("The specified range causes the ending offset to be beyond the end of the text: " + offset.ToString() + '.');
			if (offset + length > this.Length) 
				throw new System.ArgumentException("The specified range causes the ending offset to be beyond the end of the text: " + offset.ToString() + ", " + length.ToString() + '.');
		}
		
		#endregion
		#region Text

		#region AppendText

		/// <summary>
		/// Appends text to the end of the document adding it as an undoable modification.
		/// </summary>
		/// <param name="text">The text to insert.</param>
		public void AppendText(string text)
{
			AppendText(text, false);
		}
		
		/// <summary>
		/// Appends text to the end of the document adding it as an undoable modification.
		/// </summary>
		/// <param name="text">The text to insert.</param>
		/// <param name="retainSelection">Whether to retain the selection after the document modification.</param>
		public void AppendText(string text, bool retainSelection)
{
			this.UndoableInsert(DocumentModificationType.Typing, this.Length, 0, text, retainSelection);
		}

		#endregion
		#region AutoCaseCorrectEnabled

		private bool _autoCaseCorrectEnabled = false;

		/// <summary>
		/// Gets or sets whether auto case correction is enabled.
		/// </summary>
		/// <value><b>true</b> if auto-case-correction is enabled; otherwise, <b>false</b>.</value>
		[Category("Behavior")]
		[DefaultValue(false)]
		[Description("Specifies whether auto case correction is enabled.")]
		public bool AutoCaseCorrectEnabled
{
			get { return _autoCaseCorrectEnabled; }
			set
{

				// Check Setting
				if (_autoCaseCorrectEnabled != value)
				{
					
					_autoCaseCorrectEnabled = value;
					
					// Notify children
					if (_autoCaseCorrectEnabled)
					{
					
						if (!_onlyAutoCaseCorrectOnModification)
						{
							Range modifiedRange = this.CaseCorrectText(0, _lines.Count - 1);

							if (modifiedRange != QuaneniaSoftware.Drawing.Range.Empty)
								ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
						}
						
					}
			
				}
				
			}
		}
		
		#endregion
		
		#region AutoCaseCorrectOnlyOnModification
		
		private bool _onlyAutoCaseCorrectOnModification = false;

		/// <summary>
		/// Gets or sets whether auto case correction occurs only after a document modification.
		/// </summary>
		/// <value>
		/// <list type="table">
		///		<item><term><B>true</B></term><description>Auto case correction occures only after a document modification.</description></item>
		///		<item><term><B>false</B></term><description>Auto case correction occures when  the document is opened.</description></item>
		/// </list>		
		/// </value>
		[DefaultValue(false)]
		[Category("Behavior")]
		[Description("Specifies whether auto case correction occurs only after a document modification.")]
		public bool AutoCaseCorrectOnlyOnModification
{
			get { return _onlyAutoCaseCorrectOnModification; }
			set { _onlyAutoCaseCorrectOnModification = value; }
		}
		
		#endregion
		#region AutoCharacterCasing

		private CharacterCasing _autoCharacterCasing = CharacterCasing.Normal;

		/// <summary>
		/// Gets or sets how to modify the case of text that is inserted into the editor.
		/// </summary>
		/// <value>A <see cref="CharacterCasing"/> that specifies how to modify the case of text that is inserted into the editor.</value>
		[DefaultValue(CharacterCasing.Normal)]
		[Category("Behavior")]
		[Description("Specifies how to modify the case of text that is inserted into the editor.")]
		public CharacterCasing AutoCharacterCasing
{
			get { return _autoCharacterCasing; }
			set { _autoCharacterCasing = value; }
		}
		
		#endregion
		#region AutoLineNumberingBase

		private int _autoLineNumberingBase = 1;

		/// <summary>
		/// Gets or sets the base number to use when performing automatic line numbering for document lines.
		/// </summary>
		/// <value>The base number to use when performing automatic line numbering for document lines.</value>
		[DefaultValue(1)]
		[Category("Appearance")]
		[Description("The base number to use when performing automatic line numbering for document lines.")]
		public int AutoLineNumberingBase
{
			get { return _autoLineNumberingBase; }
			set
{

				if (_autoLineNumberingBase == value) return;

				_autoLineNumberingBase = value;

				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Margin));

			}
		}

		#endregion
		#region CaseCorrectText

		/// <summary>
		/// Case corrects the text in the range of lines specified.
		/// </summary>
		/// <param name="startLineIndex">The index of the first document line to search.</param>
		/// <param name="endLineIndex">The index of the last document line to search.</param>
		/// <returns>An <see cref="QuaneniaSoftware.Drawing.Range"/> indicating the offsets that were affected.</returns>
		public QuaneniaSoftware.Drawing.Range CaseCorrectText(int startLineIndex, int endLineIndex)
{
			QuaneniaSoftware.Drawing.Range result = QuaneniaSoftware.Drawing.Range.Empty;
			
			// Initialize
			int startOffset = _lines[startLineIndex].StartOffset;
			int endOffset = _lines[endLineIndex].EndOffset;

			int currTokenIndex = _tokens.IndexOf(startOffset);
			if (currTokenIndex != -1)
{
				while (currTokenIndex < _tokens.Count)
{
			
					// Check for stop criteria
					if (_tokens[currTokenIndex].StartOffset >= endOffset)
						break;
				
					if (_tokens[currTokenIndex].HasFlag(LexicalParseFlags.LooseMatch))
{
				
						// Extend the affected range
						if (result.IsEmpty)
							result = new Range(_tokens[currTokenIndex].StartOffset, _tokens[currTokenIndex].EndOffset);
						else
							result.Max = _tokens[currTokenIndex].EndOffset;
				
						_tokens[currTokenIndex].SetParseFlag(LexicalParseFlags.LooseMatch, false);
						this.SetTokenText(_tokens[currTokenIndex].StartOffset, _tokens[currTokenIndex].LexicalPattern.Pattern);

					}
					
					currTokenIndex++;
				}
			}
			
			return result;

		}
		
		#endregion
		
		#region ChangeLineModificationMarkColor

		public void ChangeLineModificationMarkColor(Color from, Color to)
{
			foreach(DocumentLine line in _lines)
{
				if (line.ModificationMarkColor == from)
					line.SetModificationMarkColor(to);
			}

			this.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
		}

		#endregion
		
		#region Dispose

		/// <summary>
		/// Releases the resources used by the component.
		/// </summary>
		/// <param name="disposing">
		/// <list>
		///		<item><term><B>true</B></term><description>Release both managed and unmanaged resources.</description></item>
		///		<item><term><B>false</B></term><description>Release only unmanaged resources.</description></item>
		/// </list>
		/// </param>
		protected override void Dispose(bool disposing)
{
			if (disposing)
{

				// Destroy resources
				if (_undoRedo != null)
				{
					_undoRedo.Dispose();
					_undoRedo = null;
				}
				if (_text != null)
				{
					_text = null;
				}
				if (_lines != null)
				{
					_lines = null;
				}
				if (_tokens != null)
				{
					_tokens = null;
				}
				if (_lexicalParser != null)
				{
					_lexicalParser = null;
				}
				if (_language != null)
				{
					_language.Changed -= new SyntaxLanguageEventHandler(LanguageChanged);
					_language = null;
				}

			}

			base.Dispose(disposing);
		}

		#endregion

		#region Filename
		
		/// <summary>
		/// Gets or sets the name of the file currently loaded in the document.
		/// </summary>
		/// <value>The name of the file currently loaded in the document.</value>
		[Category("Data")]
		[DefaultValue((string)null)]
		[Description("The name of the file currently loaded in the document.")]
		public string Filename
{
			get { return _filename; }
			set
{
				if (_filename == value) return;
				
				_filename = value;
				OnFilenameChanged(EventArgs.Empty);
			}
		}

		#endregion
		#region FindNextLineIndicator

		/// <summary>
		/// Returns the index of the next document line indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startLineIndex">The index of the document line at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <returns>The document line index of the next indicator meeting the specified criteria.</returns>
		public int FindNextLineIndicator(int startLineIndex, string name)
{
			return this.SearchLineIndicatorForward(startLineIndex, name, true);
		}

		#endregion
		
		#region FindNextSpanIndicator

		/// <summary>
		/// Returns the next document span indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startOffset">The index of the document character at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <returns>A document span indicator representing the next indicator meeting the specified criteria.</returns>
		public SpanIndicator FindNextSpanIndicator(int startOffset, string name)
{
			return this.SearchSpanIndicatorForward(startOffset, name, true);
		}

		#endregion
		
		#region FindPreviousLineIndicator

		/// <summary>
		/// Returns the index of the previous document line indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startLineIndex">The index of the document line at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <returns>The document line index of the previous indicator meeting the specified criteria.</returns>
		public int FindPreviousLineIndicator(int startLineIndex, string name)
{
			return this.SearchLineIndicatorBackward(startLineIndex, name, true);
		}

		#endregion

		#region FindPreviousSpanIndicator

		/// <summary>
		/// Returns the previous document span indicator meeting the specified criteria.
		/// </summary>
		/// <param name="startOffset">The index of the document character at which the search is to begin.</param>
		/// <param name="name">The name of the indicator to find.</param>
		/// <returns>A document span indicator representing the previous indicator meeting the specified criteria.</returns>
		public SpanIndicator FindPreviousSpanIndicator(int startOffset, string name)
{
			return this.SearchSpanIndicatorBackward(startOffset, name, true);
		}

		#endregion

		#region FindReplace

		/// <summary>
		/// Gets the <see cref="DocumentFindReplace"/> that manages find and replace operations for this document.
		/// </summary>
		/// <value>The <see cref="DocumentFindReplace"/> that manages find and replace operations for this document.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentFindReplace FindReplace
{
			get { return _findReplace; }
			
		}

		#endregion

		#region GetSubstring

		/// <summary>
		/// Returns a substring of the current document using <b>QuaneniaSoftware.SyntaxEditor.LineEndStyle.Newline</b> as the line end style.
		/// </summary>
		/// <param name="offset">The retrieval starting point.</param>
		/// <param name="length">The length of the substring.</param>
		/// <returns>The substring</returns>
		public string GetSubstring(int offset, int length)
{
			this.ValidateOffsetRange(offset, length);
		
			return _text.ToString(offset, length);
		}
		
		/// <summary>
		/// Returns a substring of the current document.
		/// </summary>
		/// <param name="offset">The retrieval starting point.</param>
		/// <param name="length">The length of the substring.</param>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		/// <returns>A substring of the current document.</returns>
		public string GetSubstring(int offset, int length, LineEndStyle lineEndStyle)
{

			this.ValidateOffsetRange(offset, length);
		
			switch (lineEndStyle)
{
				case LineEndStyle.CarriageReturnNewline:
					return _text.ToString(offset, length).Replace("\n", "\r\n"); 
				default:
					return _text.ToString(offset, length);
			}
		}

		#endregion
		
		#region GetSubstringAsRtf
		
		/// <summary>
		/// Returns a substring of the current document formatted as rich text.
		/// </summary>
		/// <param name="font">The Font to use while generating rich text.</param>
		/// <param name="offset">The retrieval starting point.</param>
		/// <param name="length">The length of the substring.</param>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		/// <returns>A substring of the current document formatted as rich text.</returns>
		public string GetSubstringAsRtf(Font font, int offset, int length, LineEndStyle lineEndStyle)
{
			StringBuilder text = new StringBuilder();
			ArrayList colorTable = new ArrayList();
			int currentColorIndex = 0;	// Used to indicate a new color
			
			// Convert all data
			HighlightingStyle style = null;
			TextStream stream = this.GetTextStream(offset);
			while (stream.Position < offset + length)
{
			
				// Check for end of stream
				if (stream.IsPastEnd)
{
					if (style != null)
					{
						// Check for formatting
						if (style.Underline)
							text.Append(@"\ulnone ");
						
						if (style.Italic)
							text.Append(@"\i0 ");

						if (style.Bold)
							text.Append(@"\b0 ");
					}

					break;
				}
				
				// Get the next character
				Token token = stream.CurrentToken;
				char ch = stream.Read();

				// Check for a new token highlighting style
				if ((style == null) || (token.StartOffset == stream.Position - 1))
{
					HighlightingStyle newStyle = token.HighlightingStyle;
					if (!newStyle.Equals(style))
					{
						
						// Check for formatting
						if (style != null)
						{
							if (style.Bold)
								text.Append(@"\b0 ");
							if (style.Italic)
								text.Append(@"\i0 ");
							if (style.Underline)
								text.Append(@"\ulnone ");
						}
						
						if (newStyle.Bold)
							text.Append(@"\b ");
						if (newStyle.Italic)
							text.Append(@"\i ");
						if (newStyle.Underline)
							text.Append(@"\ul ");

						style = newStyle;
				
						currentColorIndex = colorTable.IndexOf(style.ForeColor) + 1;
						if (currentColorIndex == 0)
{
							colorTable.Add(style.ForeColor);
							currentColorIndex = colorTable.Count;
						}
						
						text.Append(@"\cf" + currentColorIndex + " ");

					}
				}
				
				// Output the character
				switch(ch)
{
					case '\n':
						if (lineEndStyle == LineEndStyle.CarriageReturnNewline)
							text.Append("\\par\r");
						else
							text.Append("\\par");
						break;
					case '{':
						text.Append(@"\{");
						break;
					case '}':
						text.Append(@"\}");
						break;
					case '\\':
						text.Append(@"\\");
						break;
					default:
						text.Append(ch);
						break;
				}

			}
			
			// Setup a nice header/footer
			StringBuilder rtfColorTable = new StringBuilder();
			foreach(Color c in colorTable)
				rtfColorTable.AppendFormat(@"\red{0}\green{1}\blue{2};", c.R, c.G, c.B);
			
			String rtfData = @"{\rtf1\ansi\ansicpg1252\deff0\deflang1033{\fonttbl{\f0\fmodern\fcharset0 " + font.FontFamily.Name + @";}}" +
				@"{\colortbl ;" + rtfColorTable + @"}\viewkind4\pard\f0\fs" + (int)(Math.Round(font.SizeInPoints) * 2) + @" " + text + @"}";
				
			// Convert line end style
			switch (lineEndStyle)
{
				case LineEndStyle.CarriageReturnNewline:
					return rtfData.Replace("\r", Environment.NewLine); 
				default:
					return rtfData;
			}

		}

		#endregion
		
		#region GetText
		
		/// <summary>
		/// Returns the entire text of the document using the specified <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/>.
		/// </summary>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		/// <returns>The entire text of the document using the specified <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/>.</returns>
		public string GetText(LineEndStyle lineEndStyle)
{
			switch (lineEndStyle)
{
				case LineEndStyle.CarriageReturnNewline:
					return _text.ToString().Replace("\n", "\r\n"); 
				default:
					return _text.ToString();
			}
		}

		#endregion
		
		#region GetTextAsHtml

		/// <summary>
		/// Returns the entire text of the document formatted as HTML using the specified <see cref="QuaneniaSoftware.SyntaxEditor.HtmlExportType"/> and <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/>.
		/// </summary>
		/// <param name="exportType">An <see cref="QuaneniaSoftware.SyntaxEditor.HtmlExportType"/> to use when exporting the document's text.</param>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		/// <returns>The entire text of the document formatted as HTML using the specified <see cref="QuaneniaSoftware.SyntaxEditor.HtmlExportType"/> and <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/>.</returns>
		public string GetTextAsHtml(HtmlExportType exportType, LineEndStyle lineEndStyle)
{
			Hashtable assembledNames = new Hashtable();
			string lineEnd = @"<br />";
			if (lineEndStyle == LineEndStyle.CarriageReturnNewline)
				lineEnd = @"<br />" + "\r\n";
			
			MemoryStream memoryStream = new MemoryStream();
			XmlTextWriter writer = new XmlTextWriter(memoryStream, null);
			writer.Formatting = Formatting.Indented;
			writer.WriteStartDocument();
			writer.WriteStartElement("root");
			
			// Output styles
			writer.WriteStartElement("span");
			writer.WriteElementString(@"xml:space", @"preserve"" style=""color:black; background-color:white");
			if (exportType == HtmlExportType.ClassBased)
{
				writer.WriteStartElement("style");
				
				SyntaxLanguageCollection languages = SyntaxLanguage.GetLanguageCollection(_language);
				
				foreach(SyntaxLanguage currLanguage in languages)
{
					foreach(HighlightingStyle currStyle in currLanguage.HighlightingStyles)
{
						string assembledName = String.Format("{0}-{1}", currLanguage.Key, currStyle.Key);
						if (!assembledNames.ContainsKey(assembledName))
{
							StringBuilder javaScriptName = new StringBuilder();
							StringBuilder javaScriptCode = new StringBuilder();

							for (int i = 0; i < assembledName.Length; i++)
							{
								char addChar = assembledName[i];

								if ((addChar >= 'A') && (addChar <= 'Z'))
{
									javaScriptName.Append(addChar);
									javaScriptCode.Append(addChar);
								}
								else if ((addChar >= 'a') && (addChar <= 'z'))
{
									javaScriptName.Append(addChar);
									javaScriptCode.Append(addChar);
								}
								else if ((addChar >= '0') && (addChar <= '9'))
{
									javaScriptName.Append(addChar);
									javaScriptCode.Append(addChar);
								}
								else if ((addChar == '-'))
{
									javaScriptName.Append(addChar);
									javaScriptCode.Append(addChar);
								}
								else
{
									javaScriptName.Append('_' + ((int)addChar).ToString("x"));
									javaScriptCode.Append('_' + ((int)addChar).ToString("x") + '_');
								}
							}

							assembledNames[assembledName] = javaScriptCode.ToString();
							writer.WriteString("." + javaScriptCode + " { " + currStyle.ToStyleString(currLanguage.BackColor) + " }" + lineEnd);
						}
					}
						
				}

				writer.WriteEndElement();				// style
				
			}

			writer.WriteEndElement();				// span
		
			writer.WriteStartElement("span");
			writer.WriteStartElement("span");
			writer.WriteRaw(lineEnd);


			HighlightingStyle spanStyle = null;

			TextStream stream = this.GetTextStream(0);
			while (!stream.IsPastEnd)
{

				// Get the next character
				Token token = stream.CurrentToken;
				char ch = stream.Read();

				// Check for a new token highlighting style
				if (token.StartOffset == stream.Position - 1)
{
					HighlightingStyle newStyle = token.HighlightingStyle;
					if (!newStyle.Equals(spanStyle))
{
						
						// Close the previous style
						if (spanStyle != null)
							writer.WriteRaw("</span>");
					
						spanStyle = newStyle;
						if (exportType == HtmlExportType.ClassBased)
{
							string className = assembledNames[String.Format("{0}-{1}", token.Language.Key, token.HighlightingStyle.Key)].ToString();
							writer.WriteRaw(String.Format("<span class=\"{0}\">", className));
						}
						else
							writer.WriteRaw(String.Format(@"<span style=""{0}"">", spanStyle.ToStyleString(token.Language.BackColor)));
					}
				}

				// Output the character
				switch (ch)
{
					case '\t':
						
						// Manually render tabs
						writer.WriteString(new String(' ', this.spacesInTab));
						break;
					case '\n':
						writer.WriteRaw(lineEnd);
						break;
					default:
						writer.WriteString(ch.ToString());
						break;

				}

			}

			// Close the last style
			if (spanStyle != null)
				writer.WriteRaw("</span>");
			
			// Output the style
			writer.WriteEndElement();				// span
			
			writer.WriteEndElement();				// span
			
			writer.WriteEndElement();				// root
			writer.WriteEndDocument();
			writer.Flush();

			// Build the HTML
			memoryStream.Position = 0;
			StreamReader sr = new StreamReader(memoryStream);
			string text = sr.ReadToEnd();

			memoryStream.Close();

			return text;
		}
		
		#endregion

		#region GetTextAsRtf
		
		/// <summary>
		/// Returns the entire text of the document formatted as rich text.
		/// </summary>
		/// <param name="font">The Font to use while generating rich text.</param>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		/// <returns>The entire text of the document formatted as rich text.</returns>
		public string GetTextAsRtf(Font font, LineEndStyle lineEndStyle)
{
			return this.GetSubstringAsRtf(font, 0, this.Length, lineEndStyle);
		}

		#endregion

		#region GetTextStream

		/// <summary>
		/// Retrieves a <see cref="TextStream"/> for the document starting at the specified document offset.
		/// </summary>
		/// <param name="offset">The document index at which to place the stream cursor.</param>
		/// <returns>Returns a <see cref="TextStream"/> for the document.</returns>
		public TextStream GetTextStream(int offset)
{
			return new TextStream(this, offset);
		}

		#endregion
		
		#region GetTokenStream

		/// <summary>
		/// Retrieves a <see cref="TokenStream"/> for this document.
		/// </summary>
		/// <param name="tokenIndex">The index of the token to assign as the current token.</param>
		/// <returns>Returns a <see cref="TokenStream"/> for this document.</returns>
		public TokenStream GetTokenStream(int tokenIndex)
{
			return new TokenStream(_tokens, tokenIndex);
		}

		#endregion
		
		#region GetTokenStream

		/// <summary>
		/// Retrieves a <see cref="TokenStream"/> for this document with the current token set to the specified token.
		/// </summary>
		/// <param name="token">The <see cref="Token"/> that should be used as the current token.</param>
		/// <returns>Returns a <see cref="TokenStream"/> for this document with the current token set to the specified token.</returns>
		public TokenStream GetTokenStream(Token token)
{
			int index = _tokens.IndexOf(token.StartOffset);
			if (index != -1)
				return this.GetTokenStream(index);
		
			return null;
		}

		#endregion

		#region GetTokenText

		/// <summary>
		/// Gets the text that a token covers.
		/// </summary>
		/// <param name="token">The <see cref="Token"/> for which to retrieve text.</param>
		/// <returns>The text that the token covers.</returns>
		public string GetTokenText(Token token)
{
			if (token.StartOffset != this.Length)
				return this.GetSubstring(token.StartOffset, token.Length);
				
			return "\0";
		}

		#endregion
		
		#region GetWordRange

		/// <summary>
		/// Retrieves a <see cref="QuaneniaSoftware.Drawing.Range"/> representing the word at a given offset.
		/// </summary>
		/// <param name="offset">The offset into the document to start looking.</param>
		/// <returns>A <see cref="QuaneniaSoftware.Drawing.Range"/> representing the word at the given offset.</returns>
		public QuaneniaSoftware.Drawing.Range GetWordRange(int offset)
{
			QuaneniaSoftware.Drawing.Range result = new QuaneniaSoftware.Drawing.Range();
			TextStream stream = this.GetTextStream(offset);

			result.Min = 0;
			stream.GoToCurrentWordEnd();
			result.Max = stream.Position;

			if (result.Max > 0)
{
				stream.GoToCurrentWordStart();
				result.Min = stream.Position;
			}

			return result;
		}

		#endregion
		
		#region GetWordText

		/// <summary>
		/// Retrieves the word at a given offset.
		/// </summary>
		/// <returns>The word at the given offset.</returns>
		public string GetWordText(int offset)
{
			QuaneniaSoftware.Drawing.Range range = this.GetWordRange(offset);
			return this.GetSubstring(range.Min, range.Length);
		}

		#endregion
		
		#region HasContent
		
		/// <summary>
		/// Gets whether there is any content in the document.
		/// </summary>
		/// <value><b>true</b> if there is any content in the document; otherwise, <b>false</b>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasContent
{
			get { return (_text.Length > 0); }
		}
		
		#endregion
		
		#region Indicators

		/// <summary>
		/// Gets the <see cref="DocumentIndicatorCollection"/> containing the indicators lines in the document.
		/// </summary>
		/// <value>The <see cref="DocumentIndicatorCollection"/> containing the indicators lines in the document.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentIndicatorCollection Indicators
{
			get { return _indicators; }
		}

		#endregion
		
		#region Language
		
		/// <summary>
		/// Gets or sets the <see cref="SyntaxLanguage"/> that is currently loaded.
		/// </summary>
		/// <value>The <see cref="SyntaxLanguage"/> that is currently loaded.</value>
		[Category("Data")]
		[Description("The SyntaxLanguage that is currently loaded.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public SyntaxLanguage Language
{
			get { return _language; }
			set
{
			
				// Notify startup
				this.OnSyntaxLanguageLoading(new SyntaxLanguageEventArgs(value));
							
				// Unhook
				if (_language != null)
					_language.Changed -= new SyntaxLanguageEventHandler(LanguageChanged);
				
				// Set the property
				_language = value;
				
				// Hook
				if (_language != null)
					_language.Changed += new SyntaxLanguageEventHandler(LanguageChanged);
				
				// Notify finish
				this.OnSyntaxLanguageLoaded(new SyntaxLanguageEventArgs(value));

				// Parse
				if (_reparseOnLanguageChange)
					this.Reparse();

			}
		}

		#endregion
		
		#region ResetLanguage

		/// <summary>
		/// Resets the value of the <see cref="Language"/> property to its default value.
		/// </summary>
		public void ResetLanguage()
{
			this.Language = SyntaxLanguage.PlainText;
		}

		#endregion
		
		#region Length

		/// <summary>
		/// Gets the count of characters in the document.
		/// </summary>
		/// <value>The count of characters in the document.</value>
		[Category("Data")]
		[Description("The count of characters in the document.")]
		public int Length
{
			get { return _text.Length; }
		}
		
		#endregion
		
		#region LexicalParserLineLookAhead
		
		private byte _lexicalParserLineLookAhead = 0;
		/// <summary>
		/// Gets or sets the number of lines to lexical parse through when a modification is made.
		/// </summary>
		/// <value>The number of lines to include in the next lexical parse operation.</value>
		[DefaultValue((byte)0)]
		[Description("The number of lines to lexical parse through when a modification is made.")]
		[Category("Behavior")]
		public byte LexicalParserLineLookAhead
{
			get { return _lexicalParserLineLookAhead; }
			set { _lexicalParserLineLookAhead = Math.Max((byte)0, value); }
		}

		#endregion
		
		#region LexicalParserLineLookBehind

		private byte _lexicalParserLineLookBehind = 1;
		/// <summary>
		/// Gets or sets the number of lines back to start lexical parsing from when a modification is made.
		/// </summary>
		/// <value>The number of lines to back up and then begin lexical parsing operations.</value>
		[DefaultValue((byte)1)]
		[Category("Behavior")]
		[Description("The number of lines back to start lexical parsing from when a modification is made.")]
		public byte LexicalParserLineLookBehind
{
			get { return _lexicalParserLineLookBehind; }
			set { _lexicalParserLineLookBehind = Math.Max((byte)1, value); }
		}

		#endregion
		
		#region LineModificationMarkingColor

		/// <summary>
		/// Gets or sets the <see cref="Color"/> to use when drawing new line modification marks.
		/// </summary>
		/// <value>The <see cref="Color"/> to use when drawing new line modification marks.</value>
		[Category("Appearance")]
		[Description("The Color to use when drawing new line modification marks.")]
		public Color LineModificationMarkingColor
{
			get { return _lineModificationMarkingColor; }
			set { _lineModificationMarkingColor = value; }
		}
		
		/// <summary>
		/// Resets the value of the <see cref="LineModificationMarkingColor"/> property to its default value.
		/// </summary>
		public virtual void ResetLineModificationMarkingColor()
{
			this.LineModificationMarkingColor = Color.FromArgb(255, 238, 98);
		}

		/// <summary>
		/// Returns whether the <see cref="LineModificationMarkingColor"/> property should be serialized.
		/// </summary>
		/// <returns><b>true</b> if the <see cref="LineModificationMarkingColor"/> property should be serialized; otherwise, <b>false</b>.</returns>
		public virtual bool ShouldSerializeLineModificationMarkingColor()
{
			return this.LineModificationMarkingColor != Color.FromArgb(255, 238, 98);
		}

		#endregion

		#region LineModificationMarkingEnabled

		private bool _lineModificationMarkingEnabled = false;
		/// <summary>
		/// Gets or sets whether line modification marking is enabled.
		/// </summary>
		/// <value>
		/// <list type="table">
		///		<item><term><b>true</b></term><description>Line modification marking is enabled.</description></item>
		///		<item><term><b>false</b></term><description>Line modification marking is disabled.</description></item>
		/// </list>
		/// </value>
		[DefaultValue(false)]
		[Category("Appearance")]
		[Description("Whether line modification marking is enabled.")]
		public bool LineModificationMarkingEnabled
{
			get { return _lineModificationMarkingEnabled; }
			set
{

				if (_lineModificationMarkingEnabled == value) return;

				_lineModificationMarkingEnabled = value;

				if (!_lineModificationMarkingEnabled)
				{
					foreach(DocumentLine line in _lines)
						line.SetModificationMarkColor(Color.Empty);
				}

				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));

			}
		}

		#endregion
		
		#region Lines

		/// <summary>
		/// Gets the <see cref="DocumentLineCollection"/> that contains the document's lines.
		/// </summary>
		/// <value>The <see cref="DocumentLineCollection"/> that contains the document's lines.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public DocumentLineCollection Lines
{
			get { return _lines; }
		}
		
		#endregion
		
		#region LoadFile

		/// <summary>
		/// Imports the specified file and removes the initial Unicode or UTF-8 characters from the output text.
		/// </summary>
		/// <param name="path">The path of the file to import.</param>
		/// <returns>A <see cref="LineEndStyle"/> used in the file contents.</returns>
		public LineEndStyle LoadFile(string path)
{
			// Read the file
			StreamReader sr = File.OpenText(path);
			string s = sr.ReadToEnd();
			this.Text = s;
			sr.Close();
			
			_filename = path;
			
			return GetLineEndStyle(s);
		}

		/// <summary>
		/// Imports the specified file using the specified encoding and removes the initial Unicode or UTF-8 characters from the output text.
		/// </summary>
		/// <param name="path">The path of the file to import.</param>
		/// <param name="encoding">The <see cref="System.Text.Encoding"/> to be used when reading the file.</param>
		/// <returns>A <see cref="LineEndStyle"/> used in the file contents.</returns>
		public LineEndStyle LoadFile(string path, Encoding encoding)
{
			// Read the file
			FileStream fileStream = File.OpenRead(path);
			LineEndStyle lineEndStyle = this.LoadFile(fileStream, encoding);
			fileStream.Close();
			
			_filename = path;
			
			return lineEndStyle;
		}
		
		/// <summary>
		/// Imports the specified file using the specified encoding and removes the initial Unicode or UTF-8 characters from the output text.
		/// </summary>
		/// <param name="stream">The stream to import.</param>
		/// <param name="encoding">The <see cref="System.Text.Encoding"/> to be used when reading the file.</param>
		/// <returns>A <see cref="LineEndStyle"/> used in the file contents.</returns>
		public LineEndStyle LoadFile(Stream stream, Encoding encoding)
{
			// Read the file
			StreamReader sr = new StreamReader(stream, encoding);
			string s = sr.ReadToEnd();
			this.Text = s;
			
			return GetLineEndStyle(s);
		}

		#endregion
		#region LoadLanguageFromXml

		/// <summary>
		/// Loads the styling definition and rules from an XML file.
		/// </summary>
		/// <param name="filename">The path to an XML file specifying the styling definition and rules.</param>
		/// <param name="encryptionKey">The key to use to decrypt the file.</param>
		public void LoadLanguageFromXml(string filename, int encryptionKey)
{
			this.Language = SyntaxLanguage.LoadFromXml(filename, encryptionKey);
		}
		
		/// <summary>
		/// Loads the styling definition and rules from an XML file.
		/// </summary>
		/// <param name="stream">A <see cref="Stream"/> with the XML containing the styling definition and rules.</param>
		/// <param name="encryptionKey">The key to use to decrypt the file.</param>
		public void LoadLanguageFromXml(Stream stream, int encryptionKey)
{
			this.Language = SyntaxLanguage.LoadFromXml(stream, encryptionKey);
		}

		#endregion
		
		#region Modified

		/// <summary>
		/// Gets or sets a value indicating whether the document has been modified.
		/// </summary>
		/// <value><b>true</b> if document has been modified; otherwise, <b>false</b>.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Modified
{
			get { return _modifiedState; }
			set
{

				// Check Setting
				if (_modifiedState == value)
				{
					return;
				}

				_modifiedState = value;
				// Forget change if set to false
				if (_modifiedState == false)
				{
					this._lastModificationTextRange = ModificationRange.Empty;
					_undoRedo.MarkSavePoint();
				}
				
				// Notify the parent
				OnModifiedChanged(EventArgs.Empty);
			}
		}
		
		#endregion
		
		#region Multiline

		private bool _multiline = true;

		/// <summary>
		/// Gets or sets whether the control is a multiline text box control.
		/// </summary>
		/// <value><b>true</b> if the control is a multiline text box control; otherwise, <b>false</b>.</value>
		[Category("Behavior")]
		[Description("Whether the control is a multiline text box control.")]
		[DefaultValue(true)]
		public bool Multiline
{
			get { return _multiline; }
			set
{

				// Check setting
				if (_multiline == value) return;

				// Save new value
				_multiline = value;
					
				// Notify the parent
				OnMultilineChanged(EventArgs.Empty);

			}
		}
		
		#endregion
		
		#region OffsetToPosition

		/// <summary>
		/// Returns a <see cref="Position"/> that represents a document character offset.
		/// </summary>
		/// <param name="offset">The offset to translate.</param>
		/// <returns>A <see cref="Position"/> that represents the document character offset.</returns>
		public Position OffsetToPosition(int offset)
{
			if (offset == -1)
				return Position.Empty;
			
			int lineIndex = _lines.IndexOf(offset);
			
			return new Position(lineIndex, offset - _lines[lineIndex].StartOffset);
		}

		#endregion

		#region Outlining

		/// <summary>
		/// Gets the <see cref="Outlining"/> object that manages the outlining of the document.
		/// </summary>
		/// <value>The <see cref="Outlining"/> object that manages the outlining of the document.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Data")]
		[Description("An object that manages the outlining of the document.")]
		public Outlining Outlining
{
			get { return _outlining; }
		}

		#endregion
		
		#region PositionToOffset

		/// <summary>
		/// Returns a document character offset from a <see cref="Position"/>.
		/// </summary>
		/// <param name="position">The <see cref="Position"/> to translate.</param>
		/// <returns>A document character offset.</returns>
		public int PositionToOffset(Position position)
{
			if (position.IsEmpty) return -1;
			return _lines[position.Line].StartOffset + position.Character;
		}

		#endregion

		#region ReadOnly
		
		private bool _readOnly = false;
		
		/// <summary>
		/// Gets or sets a value indicating whether text in the edit control can be changed.
		/// </summary>
		/// <value><b>true</b> if the text in the edit control cannot be changed; otherwise, <b>false</b>.</value>
		[Category("Behavior")]
		[Description("Controls whether text in the edit control can be changed.")]
		[DefaultValue(false)]
		public bool ReadOnly
{
			get { return _readOnly; }
			set
{

				// Check Setting
				if (_readOnly == value) return;
				// Save new value
				_readOnly = value;

				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
			}
		}
		
		#endregion

		#region Reparse

		/// <summary>
		/// Reparses the entire document.
		/// </summary>
		public void Reparse()
{

			// Setup a modification object
			DocumentModification modification = new DocumentModification(this, DocumentModificationType.Typing, 0, this.Text, this.Text, DocumentModificationFlags.ProgrammaticTextParse);
			_language.SemanticParser.PreParseWithOutlining(this, modification);
			
			// Clear out current tokens
			_tokens.ResetTokens();

			// Begin lexical parsing
			int lastPosition = 0;
			modification.SetLexicalParseOffsetRange(_lexicalParser.Parse(_language, _text, ref lastPosition, _text.Length, _tokens, null, int.MaxValue));
			
			// Parse the Outlining tree
			_language.SemanticParser.GetAutomaticOutliningRange(this, modification);
			
			// Notify changes
			this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Margin));
			
			// Notify changes
			_language.SemanticParser.PostParseInternal(this, modification);
			
			this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Parse));
		}
				
		#endregion

		#region SaveFile

		/// <summary>
		/// Saves the contents of the document to the specified file path and creates the file if needed.
		/// </summary>
		/// <param name="path">The path of the file to which the contents of the document should be saved.</param>
		/// <param name="lineEndStyle">The <see cref="LineEndStyle"/> to use when converting line end characters.</param>
		public void SaveFile(string path, LineEndStyle lineEndStyle)
{
			// Write the file
			StreamWriter sw = File.CreateText(path);
			sw.Write(this.GetText(lineEndStyle));
			sw.Flush();
			sw.Close();
		}

		/// <summary>
		/// Saves the contents of the document to the specified file path and creates the file if needed.
		/// </summary>
		/// <param name="path">The path of the file to which the contents of the document should be saved.</param>
		/// <param name="encoding">The <see cref="System.Text.Encoding"/> to be used when writing the file.</param>
		/// <param name="lineEndStyle">The <see cref="LineEndStyle"/> to use when converting line end characters.</param>
		public void SaveFile(string path, Encoding encoding, LineEndStyle lineEndStyle)
{
			// Write the file
			FileStream fileStream = File.Create(path);
			this.SaveFile(fileStream, encoding, lineEndStyle);
			fileStream.Close();
		}
		
		/// <summary>
		/// Saves the contents of the document to the specified stream.
		/// </summary>
		/// <param name="stream">The stream to which the contents of the document should be saved.</param>
		/// <param name="encoding">The <see cref="System.Text.Encoding"/> to be used when writing the file.</param>
		/// <param name="lineEndStyle">The <see cref="LineEndStyle"/> to use when converting line end characters.</param>
		public void SaveFile(Stream stream, Encoding encoding, LineEndStyle lineEndStyle)
{
			// Write the file
			StreamWriter sw = new StreamWriter(stream, encoding);
			sw.Write(this.GetText(lineEndStyle));
			sw.Flush();
		}

		#endregion

		#region SaveFileAsHtml

		/// <summary>
		/// Saves the contents of the document formatted as HTML to the specified file path and creates the file if needed.
		/// </summary>
		/// <param name="path">The path of the file to which the contents of the document should be saved.</param>
		/// <param name="exportType">An <see cref="QuaneniaSoftware.SyntaxEditor.HtmlExportType"/> to use when exporting the document's text.</param>
		/// <param name="lineEndStyle">The <see cref="QuaneniaSoftware.SyntaxEditor.LineEndStyle"/> to use when converting line end characters.</param>
		public void SaveFileAsHtml(string path, HtmlExportType exportType, LineEndStyle lineEndStyle)
{
			// Write the file
			StreamWriter sw = File.CreateText(path);
			sw.Write(this.GetTextAsHtml(exportType, lineEndStyle));
			sw.Flush();
			sw.Close();
		}

		#endregion

		#region SaveFileAsRtf

		/// <summary>
		/// Saves the contents of the document formatted as RTF to the specified file path and creates the file if needed.
		/// </summary>
		/// <param name="path">The path of the file to which the contents of the document should be saved.</param>
		/// <param name="font">The Font to use while generating rich text.</param>
		/// <param name="lineEndStyle">The <see cref="LineEndStyle"/> to use when converting line end characters.</param>
		public void SaveFileAsRtf(string path, Font font, LineEndStyle lineEndStyle)
{
			// Write the file
			StreamWriter sw = File.CreateText(path);
			sw.Write(this.GetTextAsRtf(font, lineEndStyle));
			sw.Flush();
			sw.Close();
		}

		#endregion
		
		#region SaveLanguageToXml

		/// <summary>
		/// Saves the styling definition and rules to an XML file.
		/// </summary>
		/// <param name="path">The path to which to save the file.</param>
		/// <param name="encryptionKey">The key to use to encrypt the file.</param>
		public void SaveLanguageToXml(string path, int encryptionKey)
{
			this.Language.SaveToXml(path, encryptionKey);
		}
		
		/// <summary>
		/// Saves the styling definition and rules to an XML file.
		/// </summary>
		/// <param name="stream">The <see cref="Stream"/> to save.</param>
		/// <param name="encryptionKey">The key to use to encrypt the file.</param>
		public void SaveLanguageToXml(Stream stream, int encryptionKey)
{
			this.Language.SaveToXml(stream, encryptionKey);
		}

		#endregion
		
		#region SpacesInTab

		private int spacesInTab = 4;

		/// <summary>
		/// Gets or sets the number of space characters that make the size of a tab stop.
		/// </summary>
		/// <value>The number of space characters that make the size of a tab stop.</value>
		[Category("Appearance")]
		[DefaultValue(4)]
		[Description("The number of space characters that make the size of a tab stop.")]
		public int SpacesInTab
{
			get { return spacesInTab; }
			set
{

				if (spacesInTab == value) return;

				spacesInTab = value;

				this.OnUserInterfaceCommand(new EditNotification(EditorChangeKind.Margin));

			}
		}

		#endregion
		
		#region Tag

		/// <summary>
		/// Gets or sets an object that contains data to associate with the document.
		/// </summary>
		/// <value>An object that contains data to associate with the document.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object Tag
{
			get { return _tag; }
			set { _tag = value; }
		}
		
		#endregion

		#region Text

		/// <summary>
		/// Gets or sets the text of the document.
		/// </summary>
		/// <value>The text of the document.</value>
		[Category("Data")]
		[DefaultValue("")]
		[Description("The entire text of the document.")]
		public string Text
{
			get { return _text.ToString(); }
			set
{
				if (value == null) value = string.Empty;
			
				// Set the document text
				DocumentModification modification = new DocumentModification(this, DocumentModificationType.Typing, 0, this.Text, value, DocumentModificationFlags.ProgrammaticTextReplacement | DocumentModificationFlags.ProgrammaticTextParse);
				
				this.ApplyModification(modification);
			}

		}
		
		/// <summary>
		/// Gets the character at the specified position.
		/// </summary>
		/// <value>The character at the specified position.</value>
		[System.Runtime.CompilerServices.IndexerName("Characters")]
		public char this[int index]{
			get
{
				if (index >= _text.Length) return '\0';
				return _text[index];
			}
		}
		
		#endregion
		
		#region Tokens

		/// <summary>
		/// Gets the <see cref="TokenCollection"/> containing the tokens associated with the text of the document.
		/// </summary>
		/// <value>A <see cref="TokenCollection"/> containing the tokens associated with the text of the document.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public TokenCollection Tokens
{
			get { return _tokens; }
		}

		#endregion

		#region UndoableDelete

		/// <summary>
		/// <B>Internal Use: </B>Deletes text and adds it to the undo buffer.
		/// </summary>
		/// <param name="type">The type of modification.</param>
		/// <param name="offset">The offset to start the modification.</param>
		/// <param name="length">The length of the deletion.</param>
		public void UndoableDelete(DocumentModificationType type, int offset, int length)
{
			this.UndoableDelete(type, offset, length, false);
		}
		
		/// <summary>
		/// <B>Internal Use: </B>Deletes text and adds it to the undo buffer.
		/// </summary>
		/// <param name="type">The type of modification.</param>
		/// <param name="offset">The offset to start the modification.</param>
		/// <param name="length">The length of the deletion.</param>
		/// <param name="retainSelection">Whether to retain the selection after the document modification.</param>
		public void UndoableDelete(DocumentModificationType type, int offset, int length, bool retainSelection)
{
			this.ApplyModification(type, offset, length, string.Empty, retainSelection);
		}

		#endregion

		#region UndoableInsert

		/// <summary>
		/// <B>Internal Use: </B>Inserts text and adds it to the undo buffer.
		/// </summary>
		/// <param name="type">The type of modification.</param>
		/// <param name="offset">The offset to start the insertion.</param>
		/// <param name="length">The length of the text being removed before the insertion.</param>
		/// <param name="text">The text to insert.</param>		
		public void UndoableInsert(DocumentModificationType type, int offset, int length, string text)
{
			this.UndoableInsert(type, offset, length, text, false);
		}
		
		/// <summary>
		/// <B>Internal Use: </B>Inserts text and adds it to the undo buffer.
		/// </summary>
		/// <param name="type">The type of modification.</param>
		/// <param name="offset">The offset to start the insertion.</param>
		/// <param name="length">The length of the text being removed before the insertion.</param>
		/// <param name="text">The text to insert.</param>
		/// <param name="retainSelection">Whether to retain the selection after the document modification.</param>
		public void UndoableInsert(DocumentModificationType type, int offset, int length, string text, bool retainSelection)
{
			this.ApplyModification(type, offset, length, text, retainSelection);
		}

		#endregion

		#region UndoRedo

		/// <summary>
		/// Gets the <see cref="UndoRedo"/> object that manages the undoable modification stack for the current document.
		/// </summary>
		/// <value>The <see cref="UndoRedo"/> that manages the undoable modification stack for the current document.</value>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UndoRedo UndoRedo
{
			get { return _undoRedo; }
		}
		
		#endregion
		#endregion
		#endregion

	}
}
