#region Using Directives

using QuaneniaSoftware.SyntaxEditor;

using System;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

#region MemberListAdapter Class

/// <summary>
/// Connects a member list to its owner editor.
/// </summary>
internal class MemberListAdapter : IMemberListSink {
	private IntelliPromptMemberList memberList;

	/// <summary>
	/// Initializes a new instance of the <see cref="MemberListAdapter"/> class.
	/// </summary>
	/// <param name="memberList">The member list.</param>
	internal MemberListAdapter(IntelliPromptMemberList memberList) {
		this.memberList = memberList;
	}

	/// <summary>
	/// Aborts the member list.
	/// </summary>
	public void Abort() {
		this.memberList.Abort();
	}

	/// <summary>
	/// Completes the member list.
	/// </summary>
	public void Complete() {
		this.memberList.Complete();
	}

	/// <summary>
	/// Gives focus to the owner editor.
	/// </summary>
	public void FocusEditor() {
		this.memberList.IntelliPrompt.SyntaxEditor.Focus();
	}

	/// <summary>
	/// Inserts the text of the selected item.
	/// </summary>
	public void Commit() {
		this.memberList.InsertSelectedItemText();
	}

	/// <summary>
	/// Notifies the owner editor that the member list is closing.
	/// </summary>
	/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
	public void RaiseClosing(CancelEventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.OnMemberListClosing(e);
	}

	/// <summary>
	/// Notifies the owner editor that the member list is about to be shown.
	/// </summary>
	/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
	public void RaiseShowing(CancelEventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.OnMemberListShowing(e);
	}

	/// <summary>
	/// Notifies the owner editor that the member list was shown.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public void RaiseShown(EventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.OnMemberListShown(e);
	}

	/// <summary>
	/// Notifies the owner editor that the member list was hidden.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public void RaiseHidden(EventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.OnMemberListHidden(e);
	}

}

#endregion
