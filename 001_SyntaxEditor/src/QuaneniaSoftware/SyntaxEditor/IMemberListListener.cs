namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Receives the editor events that a pop-up or a mode of the editor registered for
	/// (<see cref="SyntaxEditor.RegisterTextChangeHandler"/>, <see cref="SyntaxEditor.DetachListener"/>).
	/// </summary>
	internal interface IMemberListListener {

		/// <summary>
		/// Gets whether the listener wants <see cref="OnParentFormDeactivate"/> when the form of the editor is deactivated.
		/// </summary>
		bool HideOnParentFormDeactivate { get; }

		/// <summary>
		/// Called before the document of the editor is modified.
		/// </summary>
		void OnBeforeDocumentModified(DocumentModificationEventArgs e);

		/// <summary>
		/// Called when a key is typed; setting <c>e.Cancel</c> keeps the editor from processing it.
		/// </summary>
		void OnKeyTyping(KeyTypingEventArgs e);

		/// <summary>
		/// Called when the editor loses the focus.
		/// </summary>
		void OnLostFocus(EventArgs e);

		/// <summary>
		/// Called when a mouse button is pressed in the editor; returns whether the event was handled.
		/// </summary>
		bool OnMouseDown(MouseEventArgs e);

		/// <summary>
		/// Called when the mouse wheel is turned in the editor; returns whether the event was handled.
		/// </summary>
		bool OnMouseWheel(MouseEventArgs e);

		/// <summary>
		/// Called when the form of the editor is deactivated.
		/// </summary>
		void OnParentFormDeactivate();

		/// <summary>
		/// Called when the selected view of the editor changes.
		/// </summary>
		void OnSelectedViewChanged(EventArgs e);

		/// <summary>
		/// Called when the selection of the editor changes.
		/// </summary>
		void OnSelectionChanged(SelectionEventArgs e);

		/// <summary>
		/// Called when the mouse hovers over a token; returns whether the event was handled.
		/// </summary>
		bool OnTokenMouseHover(TokenMouseEventArgs e);
	}
}
