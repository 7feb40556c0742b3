using System;
using System.ComponentModel;

/// <summary>
/// Receives what happens in a <see cref="MemberListPopup"/>: the owner of the list that the pop-up shows.
/// </summary>
internal interface IMemberListSink {

	/// <summary>
	/// Closes the pop-up without completing.
	/// </summary>
	void CloseMemberListForm();

	/// <summary>
	/// Completes with the selected item.
	/// </summary>
	void Complete();

	/// <summary>
	/// Inserts the selected item; called while the pop-up hides when closing was not cancelled.
	/// </summary>
	void InsertSelectedItem();

	/// <summary>
	/// Called after the pop-up has closed.
	/// </summary>
	void RaiseClosed(CancelEventArgs e);

	/// <summary>
	/// Called while the pop-up closes; <c>e.Cancel</c> is false when an item is to be inserted.
	/// </summary>
	void RaiseClosing(CancelEventArgs e);

	/// <summary>
	/// Called when the selected item has no description to show.
	/// </summary>
	void RaiseDescriptionRequested(EventArgs e);

	/// <summary>
	/// Called when the selected item changes.
	/// </summary>
	void RaiseSelectedItemChanged(EventArgs e);

	/// <summary>
	/// Gives the focus back to where the typing goes.
	/// </summary>
	void RestoreFocus();
}
