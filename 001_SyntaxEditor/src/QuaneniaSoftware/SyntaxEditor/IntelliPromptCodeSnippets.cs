namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Collections;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Represents the code snippets of an <see cref="IntelliPrompt"/>: activating a snippet inserts its code with a field for
	/// each editable declaration it uses. Tab and Shift+Tab move between the fields, Enter ends the snippet at its
	/// <c>$end$</c> marker and Escape ends it where the caret is.
	/// </summary>
	public class IntelliPromptCodeSnippets : IMemberListListener {
		private IntelliPrompt intelliPrompt;
		private ImageList imageList;
		private bool autoEscapeInsertSnippetDescriptions = true;
		private char insertSnippetPopupSeparator = '>';

		private CodeSnippet activeSnippet;
		private ArrayList fields = new ArrayList();		// the CodeSnippetIndicators of the active snippet, in the order of its code
		private CodeSnippetIndicator activeField;
		private int endOffset;							// where the caret goes when the snippet ends with Enter
		private SnippetPopup popup;

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptCodeSnippets"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The parent <see cref="IntelliPrompt"/>.</param>
		internal IntelliPromptCodeSnippets(IntelliPrompt intelliPrompt) {
			this.intelliPrompt = intelliPrompt;
		}

		#endregion

		#region IMemberListListener Implementation

		bool IMemberListListener.HideOnParentFormDeactivate {
			get {
				return false;
			}
		}

		void IMemberListListener.OnBeforeDocumentModified(DocumentModificationEventArgs e) {
			// Keep the end marker where it is in the text
			DocumentModification modification = e.Modification;
			if (modification.StartOffset + modification.DeletedText.Length <= this.endOffset)
				this.endOffset += modification.LengthDelta;
			else if (modification.StartOffset < this.endOffset)
				this.endOffset = modification.StartOffset;
		}

		void IMemberListListener.OnKeyTyping(KeyTypingEventArgs e) {
			switch (e.KeyData) {
				case Keys.Tab:
					this.MoveToField(1);
					e.Cancel = true;
					break;
				case Keys.Shift | Keys.Tab:
					this.MoveToField(-1);
					e.Cancel = true;
					break;
				case Keys.Return:
					this.Deactivate(true);
					e.Cancel = true;
					break;
				case Keys.Escape:
					this.Deactivate(false);
					e.Cancel = true;
					break;
			}
		}

		void IMemberListListener.OnLostFocus(EventArgs e) {}

		bool IMemberListListener.OnMouseDown(MouseEventArgs e) {
			return false;
		}

		bool IMemberListListener.OnMouseWheel(MouseEventArgs e) {
			return false;
		}

		void IMemberListListener.OnParentFormDeactivate() {}

		void IMemberListListener.OnSelectedViewChanged(EventArgs e) {
			this.Deactivate(false);
		}

		void IMemberListListener.OnSelectionChanged(SelectionEventArgs e) {}

		bool IMemberListListener.OnTokenMouseHover(TokenMouseEventArgs e) {
			return false;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Activates a code snippet: replaces the selected text with the code of the snippet and selects its first field.
		/// </summary>
		/// <param name="codeSnippet">The <see cref="CodeSnippet"/> to activate.</param>
		public void Activate(CodeSnippet codeSnippet) {
			SyntaxEditor editor = this.intelliPrompt.SyntaxEditor;
			CodeSnippetEventArgs e = new CodeSnippetEventArgs(codeSnippet);
			editor.RelayCodeSnippetActivating(e);
			if (e.Cancel)
				return;

			// End the snippet that is active
			this.Deactivate(false);
			if (this.activeSnippet != null)
				return;

			// Indent the lines of the code as the line of the caret
			EditorView view = editor.SelectedView;
			Document document = editor.Document;
			int offset = view.Selection.FirstOffset;
			string lineText = document.Lines[document.Lines.IndexOf(offset)].Text;
			string indent = lineText.Substring(0, lineText.Length - lineText.TrimStart(' ', '\t').Length);
			string code = codeSnippet.CodeText.Replace("\r\n", "\n").Replace("\n", "\n" + indent);

			// Replace the $id$ references: $end$ marks the end, $selected$ the selected text and $$ a dollar sign
			StringBuilder text = new StringBuilder();
			ArrayList fieldBounds = new ArrayList();
			int end = -1;
			int index = 0;
			while (index < code.Length) {
				int start = code.IndexOf('$', index);
				int close = (start == -1 ? -1 : code.IndexOf('$', start + 1));
				if (close == -1) {
					text.Append(code, index, code.Length - index);
					break;
				}
				text.Append(code, index, start - index);
				string id = code.Substring(start + 1, close - start - 1);
				CodeSnippetDeclaration declaration = codeSnippet.Declarations[id];
				index = close + 1;
				if (id.Length == 0)
					text.Append('$');
				else if (id == "end")
					end = text.Length;
				else if (id == "selected")
					text.Append(view.SelectedText);
				else if (declaration == null)
					text.Append(code, start, close + 1 - start);
				else {
					string value = (declaration.Default != null ? declaration.Default : string.Empty);
					if (declaration.Editable)
						fieldBounds.Add(new object[] { id, text.Length, value.Length });
					text.Append(value);
				}
			}

			document.UndoableInsert(DocumentModificationType.AutoComplete, offset, view.Selection.Length, text.ToString());
			this.activeSnippet = codeSnippet;
			this.endOffset = offset + (end != -1 ? end : text.Length);

			// Add a field for each use of a declaration; the uses after the first depend on it
			Hashtable declared = new Hashtable();
			foreach (object[] bounds in fieldBounds) {
				CodeSnippetIndicator field = new CodeSnippetIndicator((string)bounds[0]);
				field.IsDependent = declared.Contains(bounds[0]);
				declared[bounds[0]] = field;
				document.Indicators.Add(field, offset + (int)bounds[1], (int)bounds[2]);
				this.fields.Add(field);
			}

			if (this.fields.Count == 0) {
				this.Deactivate(true);
				return;
			}
			editor.RegisterTextChangeHandler(this);
			this.ActivateField((CodeSnippetIndicator)this.fields[0]);
		}

		/// <summary>
		/// Makes a field the active one and selects its text.
		/// </summary>
		/// <returns><c>true</c> if the field was activated; <c>false</c> if the active field stays.</returns>
		private bool ActivateField(CodeSnippetIndicator field) {
			SyntaxEditor editor = this.intelliPrompt.SyntaxEditor;
			if (!this.DeactivateField())
				return false;

			this.activeField = field;
			field.IsActive = true;
			editor.SelectedView.Selection.SelectRange(field.Offset, field.Length);
			editor.RelayCodeSnippetFieldActivated(new CodeSnippetFieldEventArgs(this.activeSnippet, field.DeclarationID, field));
			editor.Invalidate();
			return true;
		}

		/// <summary>
		/// Ends the active snippet and removes its fields.
		/// </summary>
		/// <param name="moveToEnd">Whether to move the caret to the end of the snippet.</param>
		private void Deactivate(bool moveToEnd) {
			if (this.activeSnippet == null)
				return;
			if (!this.DeactivateField())
				return;

			SyntaxEditor editor = this.intelliPrompt.SyntaxEditor;
			foreach (CodeSnippetIndicator field in this.fields)
				editor.Document.Indicators.Remove(field);
			this.fields.Clear();
			editor.DetachListener(this);
			if (moveToEnd)
				editor.SelectedView.Selection.StartOffset = Math.Min(this.endOffset, editor.Document.Length);

			CodeSnippet codeSnippet = this.activeSnippet;
			this.activeSnippet = null;
			editor.Invalidate();
			editor.RelayCodeSnippetDeactivated(new CodeSnippetEventArgs(codeSnippet));
		}

		/// <summary>
		/// Leaves the active field: its text is copied to the fields that depend on it.
		/// </summary>
		/// <returns><c>true</c> if there is no active field any more; <c>false</c> if leaving was cancelled.</returns>
		private bool DeactivateField() {
			if (this.activeField == null)
				return true;

			CodeSnippetFieldEventArgs e = new CodeSnippetFieldEventArgs(this.activeSnippet, this.activeField.DeclarationID, this.activeField);
			this.intelliPrompt.SyntaxEditor.RelayCodeSnippetFieldDeactivating(e);
			if (e.Cancel)
				return false;

			Document document = this.intelliPrompt.SyntaxEditor.Document;
			string text = document.GetSubstring(this.activeField.Offset, this.activeField.Length);
			foreach (CodeSnippetIndicator field in this.fields) {
				if ((field.IsDependent) && (field.DeclarationID == this.activeField.DeclarationID) && (document.GetSubstring(field.Offset, field.Length) != text)) {
					// The field keeps the replaced text: it expands over the insertion instead of going with the deletion
					field.ForceExpandOnBoundaries = true;
					document.UndoableInsert(DocumentModificationType.AutoComplete, field.Offset, field.Length, text, true);
					field.ForceExpandOnBoundaries = false;
				}
			}
			this.activeField.IsActive = false;
			this.activeField = null;
			return true;
		}

		/// <summary>
		/// Shows the insert snippet pop-up below the caret: the snippets of a folder and its sub-folders to choose from;
		/// the chosen snippet is activated.
		/// </summary>
		/// <param name="title">The title of the pop-up.</param>
		/// <param name="folder">The <see cref="CodeSnippetFolder"/> to choose from.</param>
		/// <param name="types">The types of the snippets to list.</param>
		public void ShowInsertSnippetPopup(string title, CodeSnippetFolder folder, CodeSnippetTypes types) {
			SyntaxEditor editor = this.intelliPrompt.SyntaxEditor;
			if (this.popup != null)
				this.popup.Dispose();
			this.popup = new SnippetPopup(this.intelliPrompt, title, folder, types);

			Rectangle bounds = editor.SelectedView.GetCharacterBounds(editor.SelectedView.Selection.EndOffset);
			this.popup.Location = editor.PointToScreen(new Point(bounds.Left, bounds.Bottom));
			this.popup.ShowPopup(editor, true);
		}

		/// <summary>
		/// Activates the next or the previous field that does not depend on another, going round.
		/// </summary>
		/// <param name="step">1 for the next field, -1 for the previous one.</param>
		private void MoveToField(int step) {
			ArrayList editable = new ArrayList();
			foreach (CodeSnippetIndicator field in this.fields) {
				if (!field.IsDependent)
					editable.Add(field);
			}
			int index = editable.IndexOf(this.activeField);
			this.ActivateField((CodeSnippetIndicator)editable[(index + step + editable.Count) % editable.Count]);
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets whether the descriptions of the snippets and folders in the insert snippet pop-up are escaped as markup.
		/// </summary>
		/// <value>The default is <c>true</c>.</value>
		public bool AutoEscapeInsertSnippetDescriptions {
			get {
				return this.autoEscapeInsertSnippetDescriptions;
			}
			set {
				this.autoEscapeInsertSnippetDescriptions = value;
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="ImageList"/> of the snippets and folders in the insert snippet pop-up.
		/// </summary>
		/// <value>The default is <see cref="SyntaxEditor.CodeSnippetImageList"/>.</value>
		public ImageList ImageList {
			get {
				if (this.imageList == null)
					this.imageList = SyntaxEditor.CodeSnippetImageList;
				return this.imageList;
			}
			set {
				this.imageList = value;
			}
		}

		/// <summary>
		/// Gets or sets the character that separates the folders in the insert snippet pop-up.
		/// </summary>
		public char InsertSnippetPopupSeparator {
			get {
				return this.insertSnippetPopupSeparator;
			}
			set {
				this.insertSnippetPopupSeparator = value;
			}
		}

		#endregion
	}
}
