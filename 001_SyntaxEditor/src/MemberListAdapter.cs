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
	public void CloseMemberListForm() {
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
	public void RestoreFocus() {
		this.memberList.IntelliPrompt.SyntaxEditor.Focus();
	}

	/// <summary>
	/// Inserts the text of the selected item.
	/// </summary>
	public void InsertSelectedItem() {
		this.memberList.InsertSelectedItemText();
	}

	/// <summary>
	/// Notifies the owner editor that the member list is closing.
	/// </summary>
	/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
	public void RaiseClosing(CancelEventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.RelayIntelliPromptMemberListClosing(e);
	}

	/// <summary>
	/// Notifies the owner editor that the member list was closed.
	/// </summary>
	/// <param name="e">A <see cref="CancelEventArgs"/> that contains the event data.</param>
	public void RaiseClosed(CancelEventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.RelayIntelliPromptMemberListClosed(e);
	}

	/// <summary>
	/// Notifies the owner editor that the selected item changed.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public void RaiseSelectedItemChanged(EventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.RelayIntelliPromptMemberListSelectedItemChanged(e);
	}

	/// <summary>
	/// Asks the owner editor for the description of the selected item.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	public void RaiseDescriptionRequested(EventArgs e) {
		this.memberList.IntelliPrompt.SyntaxEditor.RelayIntelliPromptMemberListItemDescriptionRequested(e);
	}

}

#endregion
