namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	/// <summary>
	/// Represents a quick information display within the editor.
	/// </summary>
	public class IntelliPromptQuickInfo : QuaneniaSoftware.ComponentModel.DisposableObject, IMemberListListener {
		internal const int MaxScanLength = 300;

		private IntelliPrompt intelliPrompt;
		private InfoTipPopup popup;
		
		private bool hideOnParentFormDeactivate = false;
		private int lastDisplayLineIndex = -2;
		private Point lastMousePosition = new Point(0, 0);
		private Token lastToken;

		private bool collapsedOutliningNodeSyntaxHighlightingEnabled = true;

		private object tag;				// the data object associated with the IntelliPromptQuickInfo

		#region Constructors and Destructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptQuickInfo"/> class.
		/// </summary>
		/// <param name="intelliPrompt">The parent <see cref="IntelliPrompt"/>.</param>
		internal IntelliPromptQuickInfo(IntelliPrompt intelliPrompt) {
			this.intelliPrompt = intelliPrompt;

			popup = new InfoTipPopup(intelliPrompt);
		}
		#endregion

		#region Event Handlers and Notification Methods
		
		#region IMemberListListener Implementation

		void IMemberListListener.OnKeyTyping(KeyTypingEventArgs e) {
			if (Visible) {
				if (((int)e.KeyData & 0x0000FFFF) == (int)Keys.Escape)
					Hide();
			}
		}

		void IMemberListListener.OnSelectedViewChanged(EventArgs e) {
			if (Visible) Hide();
		}

		bool IMemberListListener.OnMouseDown(MouseEventArgs e) {
			return false;
		}

		bool IMemberListListener.OnMouseWheel(MouseEventArgs e) {
			return false;
		}

		void IMemberListListener.OnLostFocus(EventArgs e) {
			if (Visible) Hide();
		}
		void IMemberListListener.OnSelectionChanged(SelectionEventArgs e) {
			if (Visible) Hide();
		}

		void IMemberListListener.OnBeforeDocumentModified(DocumentModificationEventArgs e) {}

		bool IMemberListListener.OnTokenMouseHover(TokenMouseEventArgs e) {
			return false;
		}

		void IMemberListListener.OnParentFormDeactivate() {
			if (Visible) Hide();
		}

		bool IMemberListListener.HideOnParentFormDeactivate {
			get {
				return hideOnParentFormDeactivate;
			}
		}

		#endregion
		#endregion
		
		#region Methods

		internal string GetFormattedText(int startOffset, int length) {
			string spaceTagOpen	= @"<b style=""color: #FFFFFF"">";
			string spaceTagClose = @"</b>";
			string lineBreakTag = "LINE_BREAK_MARKUP";
			string truncatedText = "TRUNCATED_MARKUP";
			
			HighlightingStyle lastTokenStyle = null;
			
			string tabString = string.Empty;
			for (int tabIndex = 0; tabIndex < intelliPrompt.SyntaxEditor.Document.SpacesInTab; tabIndex++)
				tabString += spaceTagOpen + " " + spaceTagClose;

			TextStream tStream = intelliPrompt.SyntaxEditor.Document.GetTextStream(startOffset);
			StringBuilder tString = new StringBuilder();
			
			int lineTabStop = intelliPrompt.SyntaxEditor.Document.Lines[intelliPrompt.SyntaxEditor.Document.Lines.IndexOf(startOffset)].GetTabStopLevel();
			int leadingTabCount = -1;	// number of leading tabs skipped on the current line, -1 when no longer at the start of a line
			bool trunc = false;
			while ((!tStream.IsPastEnd) && (length > 0)) {
				if ((collapsedOutliningNodeSyntaxHighlightingEnabled) && (!tStream.CurrentToken.HighlightingStyle.Equals(lastTokenStyle))) {
					tString.Append(lastTokenStyle != null ? "</span>" : String.Empty);
					tString.Append(string.Format(@"<span style=""color: {0}"">", tStream.CurrentToken.HighlightingStyle.ToStyleString(Color.Empty)));
					lastTokenStyle = tStream.CurrentToken.HighlightingStyle;
				}
				
				// Append the text of the token
				string s = tStream.Document.GetTokenText(tStream.CurrentToken);
				length -= s.Length;
				for (int i = 0; i < s.Length; i++) {
					switch (s[i]) {
						case (char)10:	// line feed
							tString.Append(lineBreakTag);
							leadingTabCount = 0;
							break;
						case (char)9:	// tab
							// Skip leading tabs up to the indentation level of the first line
							if ((leadingTabCount != -1) && (leadingTabCount < lineTabStop))
								leadingTabCount++;
							else {
								tString.Append(tabString);
								leadingTabCount = -1;
							}
							break;
						case '>':	// HTML close
							tString.Append("&gt;");
							leadingTabCount = -1;
							break;
						case '<':	// HTML open
							tString.Append("&lt;");
							leadingTabCount = -1;
							break;
						case '&':	// HTML ampersand
							tString.Append("&amp;");
							leadingTabCount = -1;
							break;
						default:
							tString.Append(s[i]);
							leadingTabCount = -1;
							break;
					}
					// Don't try to parse too far
					if ((tStream.Position - startOffset) >= MaxScanLength) {
						if ((s.Length - i) > 15) {
							trunc = true;
							break;
						}
						if (i == s.Length - 1) {
							trunc = (length > 0);
							break;
						}
					}
				}

				// Go to the next token
				if (trunc) break;
				tStream.GoToNextToken();			
			}

			// Append a close of the style tag if needed
			if (lastTokenStyle != null)
				tString.Append(lastTokenStyle != null ? "</span>" : String.Empty);

			if (trunc)
				tString.Append(truncatedText);
			
			return tString.ToString();
		}

		internal void HideIfMouseOutside() {
			if (!popup.Bounds.Contains(Control.MousePosition))
				Hide();
		}

		/// <summary>
		/// Hides the popup.
		/// </summary>
		public void Hide() {
			lastToken = null;
			lastDisplayLineIndex = -2;

			intelliPrompt.SyntaxEditor.DetachListener(this);

			if (popup == null) return;
			if (!popup.Visible) return;
			popup.HidePopup();
		}
		
		/// <summary>
		/// Displays the popup at the specified location.
		/// </summary>
		/// <param name="location">The location in client coordinates where the popup should be displayed.</param>
		/// <param name="markupText">The text that must be displayed.</param>
		public void Show(Point location, string markupText) {
			Hide();
			
			bool focusState = intelliPrompt.SyntaxEditor.Focused;

			lastMousePosition = Control.MousePosition;

			// Determine location
			location = intelliPrompt.SyntaxEditor.PointToScreen(location);
			
			// Setup the popup
			popup.SetMaxWidth(Screen.FromPoint(location).WorkingArea.Width);
			popup.SetTipText(markupText);
			
			popup.FitToContent();
			popup.Location = location;
			popup.ShowPopup(intelliPrompt.SyntaxEditor, false);
			
			if (focusState)
				intelliPrompt.SyntaxEditor.Focus();

			intelliPrompt.SyntaxEditor.RegisterTextChangeHandler(this);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating if the collapsed outlining node should be syntax highlighted.
		/// </summary>
		/// <value><see langword="true"/> if the collapsed outlining node should be syntax highlighted; otherwise, <see langword="false"/>.</value>
		public bool CollapsedOutliningNodeSyntaxHighlightingEnabled {
			get {
				return collapsedOutliningNodeSyntaxHighlightingEnabled;
			}
			set {
				collapsedOutliningNodeSyntaxHighlightingEnabled = value;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the object and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing">
		/// <see langword="true"/> to release both managed and unmanaged resources; 
		/// <see langword="false"/> to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (popup != null) {
					popup.Dispose();
					popup = null;
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Gets or sets the <see cref="Font"/> used within the display.
		/// </summary>
		/// <value>A <see cref="Font"/> that represents the font used within the display.</value>
		public Font Font {
			get {
				return popup.Font;
			}
			set {
				popup.Font = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the popup displayed by the <see cref="IntelliPromptQuickInfo"/> should hide whenever the parent form is deactivated.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the popup displayed by the <see cref="IntelliPromptQuickInfo"/> should hide whenever the parent form is deactivated; otherwise, <see langword="false"/> (the default).
		/// </value>
		public bool HideOnParentFormDeactivate {
			get {
				return hideOnParentFormDeactivate;
			}
			set {
				hideOnParentFormDeactivate = value;						// set the property
			}
		}

		internal int LastDisplayLineIndex {
			get {
				return lastDisplayLineIndex;
			}
		}

		internal Point LastMousePosition {
			get {
				return lastMousePosition;
			}
		}

		internal Token LastToken {
			get {
				return lastToken;
			}
		}

		internal void ShowAtDisplayLine(int displayLineIndex, Point mousePosition, string markupText) {
			Show(mousePosition, markupText);
			
			lastDisplayLineIndex = displayLineIndex;
		}
		
		internal void ShowAtToken(Token token, Point mousePosition, string markupText) {
			Show(mousePosition, markupText);
			
			lastToken = token;
		}

		/// <summary>
		/// Gets or sets an object that contains data about the <see cref="IntelliPromptQuickInfo"/>.
		/// </summary>
		/// <value>An <see cref="object"/> that contains data about the <see cref="IntelliPromptQuickInfo"/>.</value>
		public object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}
		
		/// <summary>
		/// Gets a value indicating if the <see cref="IntelliPromptQuickInfo"/> instance is currently displayed.
		/// </summary>
		/// <value><see langword="true"/> if the <see cref="IntelliPromptQuickInfo"/> instance is currently displayed; otherwise, <see langword="false"/>.</value>
		public bool Visible {
			get {
				if (popup == null) return false;
				return popup.Visible;
			}
		}
		#endregion
	}
}
