/*
 * Draws an input strip for browsing code snippet folders: an optional bold title, a trail of
 * opened folders, the filter text typed so far and a blinking caret. It drives a member-list popup
 * shown below that strip. folderHistory and folderBreadcrumbs are kept in step, with index 0
 * holding the current folder and the filter text, while breadcrumbsWidths mirrors the breadcrumbs
 * and is filled in MeasureCore. Keys reach HandleKeyDown and HandleKeyPress, which move the popup
 * selection or edit the filter. Committing a folder pushes a level and calls PopulateItems to
 * refill and place the popup, and committing a snippet activates it and hides the parent
 * SnippetPopup.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

internal class SnippetList : UIControl
{
	private const int TitlePadding = 6;
	/// <summary>
	/// Horizontal space reserved between two breadcrumbs for the separator character, used alike by
	/// layout, hit-testing and drawing.
	/// </summary>
	private const int SeparatorWidth = 15;
	private const int DefaultWidth = 450;

	/// <summary>
	/// X of the caret in client coordinates, recomputed whenever the breadcrumb layout is worked
	/// out.
	/// </summary>
	private int caretPosition;
	private Timer timer;
	private CodeSnippetTypes type;
	private IntelliPrompt intelliPrompt;
	private string title;
	private MemberListPopup folderPopup;
	private CodeSnippetFolder currentFolder;
	private Rectangle breadcrumbsRect;
	private bool cursorBlink = true;
	/// <summary>
	/// Folder stack with the current folder at index 0; it starts with the folder passed in, so it
	/// has one entry per breadcrumb.
	/// </summary>
	private CodeSnippetFolderCollection folderHistory = new CodeSnippetFolderCollection();
	private int pageSize = 10;
	/// <summary>
	/// Index 0 is the filter text being typed, and higher indexes are the names of opened folders,
	/// with the most recent at index 1.
	/// </summary>
	private StringCollection folderBreadcrumbs = new StringCollection();
	/// <summary>
	/// Cached pixel widths parallel to folderBreadcrumbs; an entry of 0 or less is measured again
	/// in MeasureCore.
	/// </summary>
	private int[] breadcrumbsWidths = new int[1];

	public SnippetList(IntelliPrompt intelliPrompt, string title, CodeSnippetFolder currentFolder, CodeSnippetTypes type)
	{
		this.intelliPrompt = intelliPrompt;
		this.title = title;
		this.currentFolder = currentFolder;
		this.type = type;
		base.SetStyle(ControlStyles.Selectable, true);
		base.SetStyle(ControlStyles.Opaque, true);
		this.BackColor = UIColor.FromMix(SystemColors.Highlight, SystemColors.Window, 0.75f).ToColor();
		this.folderBreadcrumbs.Add(string.Empty);
		this.folderHistory.Add(currentFolder);
		// The control is one menu-font line tall plus a two-pixel border.
		base.Size = new Size(DefaultWidth, SystemInformation.MenuFont.Height + 2);
		Size size = new Size(0, 0);
		// The title width decides where the breadcrumb area starts; with no title the size stays
		// zero and the breadcrumbs begin at the border.
		if (title != null)
		{
			StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
			Font font = new Font(SystemInformation.MenuFont, FontStyle.Bold);
			Graphics graphics = base.CreateGraphics();
			size = DrawingHelper.MeasureString(graphics, title, font, stringFormat);
			graphics.Dispose();
			font.Dispose();
			stringFormat.Dispose();
		}
		// Example: for a client width of 450 and a title 80 wide, inflating gives X 1 and width
		// 448, then X becomes 87 and width becomes 448 - 88 = 360.
		this.breadcrumbsRect = base.ClientRectangle;
		this.breadcrumbsRect.Inflate(-1, -1);
		this.breadcrumbsRect.X += size.Width + TitlePadding;
		this.breadcrumbsRect.Width -= size.Width + TitlePadding + 2;
		this.caretPosition = this.breadcrumbsRect.Left;
		this.folderPopup = new MemberListPopup(null, new SnippetListAdapter(this));
		this.folderPopup.GetMemberList().SetImages(intelliPrompt.CodeSnippets.ImageList);
		// Hidden is the popup's only route back here, so committing or cancelling is acted on in
		// Popup_OnClosed.
		this.folderPopup.Hidden += new EventHandler(this.Popup_Hidden);
		this.timer = new Timer();
		this.timer.Tick += new EventHandler(this.Timer_Tick);
	}

	private void Timer_Tick(object sender, EventArgs e)
	{
		this.timer.Enabled = false;
		// Toggles the caret and repaints only around it; the timer is stopped during the repaint
		// and restarted only while a positive interval is set.
		this.cursorBlink = !this.cursorBlink;
		base.Invalidate(new Rectangle(this.caretPosition, this.breadcrumbsRect.Top, this.caretPosition, this.breadcrumbsRect.Bottom));
		this.timer.Enabled = (this.timer.Interval > 0);
	}

	private void Popup_Hidden(object sender, EventArgs e)
	{
		this.Popup_OnClosed();
	}

	internal void CancelPopup()
	{
		if (this.folderPopup == null)
		{
			return;
		}
		if (!this.folderPopup.Visible)
		{
			return;
		}
		// Setting Cancel before hiding makes Popup_OnClosed ignore this close.
		this.folderPopup.DialogResult = DialogResult.Cancel;
		this.folderPopup.HidePopup();
	}

	internal int GetBlinkInterval()
	{
		return this.timer.Interval;
	}

	internal void SetBlinkInterval(int value)
	{
		if (this.timer != null)
		{
			// A value of 0 or less stops blinking but keeps the previous interval.
			if (value > 0)
			{
				this.timer.Interval = value;
			}
			this.timer.Enabled = (value > 0);
		}
	}

	internal void CommitOrCancelPopup()
	{
		if (this.folderPopup == null || !this.folderPopup.Visible)
		{
			return;
		}
		// With nothing selected there is nothing to commit, so the close is treated as a cancel.
		if (this.folderPopup.GetMemberList().SelectedIndex == -1)
		{
			this.CancelPopup();
			return;
		}
		this.folderPopup.DialogResult = DialogResult.OK;
		this.folderPopup.HidePopup();
	}

	/// <summary>
	/// Returns the X where the filter text starts, which PopulateItems uses to line the popup up
	/// with it. Example: with a breadcrumb area 200 wide and breadcrumbs 250 wide, left moves back
	/// 51 pixels, so the trail scrolls off the left and the caret sits at 199 pixels into the area.
	/// </summary>
	private int GetCaretOffset()
	{
		int breadcrumbsWidth = this.GetBreadcrumbsWidth();
		int left = this.breadcrumbsRect.Left;
		if (breadcrumbsWidth + 1 > this.breadcrumbsRect.Width)
		{
			left -= breadcrumbsWidth + 1 - this.breadcrumbsRect.Width;
		}
		this.caretPosition = left + breadcrumbsWidth;
		return left + breadcrumbsWidth - this.breadcrumbsWidths[0];
	}

	/// <summary>
	/// Sums the cached widths and adds one separator between each pair. Example: widths 20, 60 and
	/// 40 give 120 + 2 * 15 = 150.
	/// </summary>
	private int GetBreadcrumbsWidth()
	{
		int width = 0;
		for (int i = this.breadcrumbsWidths.Length - 1; i >= 0; i--)
		{
			width += this.breadcrumbsWidths[i];
			if (i > 0)
			{
				width += SeparatorWidth;
			}
		}
		return width;
	}

	private void Popup_OnClosed()
	{
		if (this.folderPopup == null)
		{
			return;
		}
		// Only a close marked OK commits; Cancel and the None set in PopulateItems are ignored.
		if (this.folderPopup.DialogResult != DialogResult.OK)
		{
			return;
		}
		IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)this.folderPopup.GetMemberList().SelectedItem;
		// An item's Tag holds either a snippet or a folder, as set in PopulateItems.
		if (item.Tag is CodeSnippet)
		{
			CodeSnippet snippet = (CodeSnippet)item.Tag;
			this.intelliPrompt.CodeSnippets.Activate(snippet);
			if (base.Parent != null)
			{
				((SnippetPopup)base.Parent).HidePopup();
			}
			return;
		}
		CodeSnippetFolder folder = (CodeSnippetFolder)item.Tag;
		// Opening a folder turns the filter slot into that folder's name and starts a new empty
		// filter in front of it. Example: breadcrumbs ["A"-filter] with history [root] become ["",
		// "B"] and [B, root] after choosing folder B.
		this.folderBreadcrumbs[0] = folder.Name;
		this.folderBreadcrumbs.Insert(0, string.Empty);
		// A fresh zero-filled width array forces every breadcrumb to be measured again.
		this.breadcrumbsWidths = new int[this.folderBreadcrumbs.Count];
		this.folderHistory.Insert(0, folder);
		base.Invalidate(InvalidationLevels.All, InvalidationTypes.All);
		this.PopulateItems();
	}

	internal void HandleKeyDown(Keys keyData)
	{
		if (this.folderPopup == null)
		{
			return;
		}
		MemberListBox memberList = this.folderPopup.GetMemberList();
		switch (keyData)
		{
		case Keys.Tab:
			this.CommitOrCancelPopup();
			return;
		case Keys.Enter:
			// Enter commits only when the selection was not made from code, while Tab always
			// commits or cancels.
			if (!memberList.IsSelectingFromCode())
			{
				this.CommitOrCancelPopup();
			}
			return;
		case Keys.PageUp:
			// PageUp jumps by pageSize, or to the first item when fewer than pageSize remain
			// above. Example: with pageSize 10, index 15 goes to 5 and index 7 goes to 0.
			if (memberList.SelectedIndex < this.pageSize)
			{
				if (memberList.SelectedIndex > 0)
				{
					memberList.SelectedIndex = 0;
				}
			}
			else
			{
				memberList.SelectedIndex = memberList.SelectedIndex - this.pageSize;
			}
			return;
		case Keys.PageDown:
			// Example: with 30 items and pageSize 10 the threshold is 19, so index 19 goes to the
			// last item (29) and index 18 goes to 28.
			if (memberList.SelectedIndex >= memberList.Items.Count - this.pageSize - 1)
			{
				if (memberList.SelectedIndex < memberList.Items.Count - 1)
				{
					memberList.SelectedIndex = memberList.Items.Count - 1;
				}
			}
			else
			{
				memberList.SelectedIndex = memberList.SelectedIndex + this.pageSize;
			}
			return;
		case Keys.Up:
			// While the selection comes from code, the current index is set again and the popup
			// delay restarts instead of moving the selection.
			if (memberList.IsSelectingFromCode())
			{
				memberList.SelectedIndex = memberList.SelectedIndex;
				memberList.Invalidate();
				this.folderPopup.RestartDelay();
			}
			else if (memberList.SelectedIndex > 0)
			{
				memberList.SelectedIndex = memberList.SelectedIndex - 1;
			}
			return;
		case Keys.Down:
			if (memberList.IsSelectingFromCode())
			{
				memberList.SelectedIndex = memberList.SelectedIndex;
				memberList.Invalidate();
				this.folderPopup.RestartDelay();
			}
			else if (memberList.SelectedIndex < memberList.Items.Count - 1)
			{
				memberList.SelectedIndex = memberList.SelectedIndex + 1;
			}
			return;
		}
	}

	internal void HandleKeyPress(char keyChar)
	{
		if (this.folderPopup == null)
		{
			return;
		}
		switch (keyChar)
		{
		// Backspace first trims the filter. On an empty filter it leaves the current folder,
		// unless the current folder is the root.
		case '\b':
		{
			bool showFolder = false;
			string text = this.folderBreadcrumbs[0];
			if (text.Length > 0)
			{
				text = text.Substring(0, text.Length - 1);
				this.folderBreadcrumbs[0] = text;
				this.folderPopup.GetMemberList().SelectByPrefix(false, this.pageSize, text);
			}
			else if (this.folderBreadcrumbs.Count > 1)
			{
				this.folderBreadcrumbs.RemoveAt(0);
				this.breadcrumbsWidths = new int[this.folderBreadcrumbs.Count];
				this.folderHistory.RemoveAt(0);
				showFolder = true;
			}
			else
			{
				this.folderBreadcrumbs[0] = string.Empty;
				this.folderPopup.GetMemberList().SelectByPrefix(false, this.pageSize, text);
			}
			// Marks the filter width as stale so MeasureCore measures it again before the next
			// layout.
			this.breadcrumbsWidths[0] = -1;
			// Stopping and restarting the timer with the caret shown keeps the caret visible for a
			// full interval after each keystroke.
			this.timer.Enabled = false;
			this.cursorBlink = true;
			base.Invalidate(InvalidationLevels.All, InvalidationTypes.All);
			this.timer.Enabled = true;
			if (showFolder)
			{
				this.PopulateItems();
			}
			return;
		}
		// Tab and newline are handled or ignored elsewhere, and any other control character is
		// dropped below, so only printable characters extend the filter.
		case '\t':
		case '\n':
			return;
		default:
		{
			if (char.IsControl(keyChar))
			{
				return;
			}
			string filterText = this.folderBreadcrumbs[0] + keyChar;
			this.folderBreadcrumbs[0] = filterText;
			this.breadcrumbsWidths[0] = -1;
			this.timer.Enabled = false;
			this.cursorBlink = true;
			base.Invalidate(InvalidationLevels.All, InvalidationTypes.All);
			this.timer.Enabled = true;
			this.folderPopup.GetMemberList().SelectByPrefix(false, this.pageSize, filterText);
			return;
		}
		}
	}

	internal void PopulateItems()
	{
		if (this.folderPopup == null)
		{
			return;
		}
		MemberListBox memberList = this.folderPopup.GetMemberList();
		memberList.Items.Clear();
		// Lists the current folder's child folders first, then its snippets. Only entries that
		// match the snippet type are kept, along with folders holding such snippets further down.
		CodeSnippetFolder folder = this.folderHistory[0];
		ArrayList list = new ArrayList();
		foreach (CodeSnippetFolder childFolder in folder.ChildFolders)
		{
			if (!childFolder.HasCodeSnippetsOfType(this.type, true))
			{
				continue;
			}
			string description;
			if (childFolder.Description == null)
			{
				description = null;
			}
			else if (this.intelliPrompt.CodeSnippets.AutoEscapeInsertSnippetDescriptions)
			{
				description = IntelliPrompt.EscapeMarkup(childFolder.Description);
			}
			else
			{
				description = childFolder.Description;
			}
			list.Add(new IntelliPromptMemberListItem(childFolder.Name, childFolder.ImageIndex, description, null, null, childFolder));
		}
		foreach (CodeSnippet snippet in folder.CodeSnippets)
		{
			if ((snippet.SnippetTypes & this.type) == 0)
			{
				continue;
			}
			// Snippets with a missing or blank title are skipped and never shown in the list.
			if (snippet.Title == null || snippet.Title.Trim().Length <= 0)
			{
				continue;
			}
			string description;
			if (snippet.Description == null)
			{
				description = null;
			}
			else if (this.intelliPrompt.CodeSnippets.AutoEscapeInsertSnippetDescriptions)
			{
				description = IntelliPrompt.EscapeMarkup(snippet.Description);
			}
			else
			{
				description = snippet.Description;
			}
			// A shortcut is added to the description after a resource string. The shortcut is
			// always escaped, even when descriptions themselves are not.
			if (snippet.Shortcut != null)
			{
				if (description != null)
				{
					description = string.Concat(new string[]
					{
						description,
						" ",
						QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetString("CodeSnippet.InsertSnippetSourceFile"),
						" ",
						IntelliPrompt.EscapeMarkup(snippet.Shortcut)
					});
				}
				else
				{
					description = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetString("CodeSnippet.InsertSnippetSourceFile") + " " + IntelliPrompt.EscapeMarkup(snippet.Shortcut);
				}
			}
			list.Add(new IntelliPromptMemberListItem(snippet.Title, snippet.ImageIndex, description, null, null, snippet));
		}
		IntelliPromptMemberListItem[] items = new IntelliPromptMemberListItem[list.Count];
		list.CopyTo(items, 0);
		memberList.Items.AddRange(items);
		// The popup is as wide as the widest item plus 8 pixels and room for a vertical scrollbar.
		// It is high enough for at most pageSize items plus 8 pixels.
		int width = memberList.MeasureMaxItemWidth() + 8 + SystemInformation.VerticalScrollBarWidth;
		int listHeight;
		if (memberList.Items.Count > this.pageSize)
		{
			listHeight = memberList.ItemHeight * this.pageSize;
		}
		else
		{
			listHeight = memberList.ItemHeight * memberList.Items.Count;
		}
		Size size = new Size(width, listHeight + 8);
		// Requires the parent to be a SnippetPopup; the list opens 24 pixels left of where the
		// filter text starts and 2 pixels below the parent.
		SnippetPopup popup = (SnippetPopup)base.Parent;
		int x = popup.Bounds.Left + this.GetCaretOffset() - 24;
		Point point = new Point(x, popup.Bounds.Bottom + 2);
		Rectangle workingArea = Screen.FromPoint(point).WorkingArea;
		// The popup is kept inside the screen's working area. When it would cross the bottom it
		// flips above the parent instead. Example: parent bottom 900, working-area bottom 1000,
		// height 168, so 902 + 168 crosses and Y becomes 902 - parent height - 171.
		if (point.X + size.Width >= workingArea.Right)
		{
			point.X = workingArea.Right - size.Width - 1;
		}
		if (point.X < workingArea.Left)
		{
			point.X = workingArea.Left;
		}
		if (point.Y + size.Height >= workingArea.Bottom)
		{
			point.Y = point.Y - popup.Bounds.Height - size.Height - 3;
		}
		if (point.Y < workingArea.Top)
		{
			point.Y = workingArea.Top;
		}
		this.folderPopup.Bounds = new Rectangle(point, size);
		// The filter text left over from an earlier level preselects the matching item in the new
		// list.
		memberList.SelectByPrefix(false, this.pageSize, this.folderBreadcrumbs[0]);
		// Resetting to None keeps a stale OK from a previous close from being taken as a new
		// commit.
		this.folderPopup.DialogResult = DialogResult.None;
		this.folderPopup.ShowPopup(this, false);
		if (this.folderPopup.Size != size)
		{
			this.folderPopup.Size = size;
		}
		this.folderPopup.Invalidate();
		// Focus is taken back from the popup so keystrokes keep arriving at this control.
		base.Focus();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.timer != null)
			{
				this.timer.Dispose();
				this.timer = null;
			}
			if (this.folderPopup != null)
			{
				// Unhooking Hidden stops a late popup close from calling back into this disposed
				// control.
				this.folderPopup.Hidden -= new EventHandler(this.Popup_Hidden);
				this.folderPopup = null;
			}
			this.currentFolder = null;
			this.folderHistory.Clear();
			this.intelliPrompt = null;
		}
		base.Dispose(disposing);
	}

	protected override bool IsInputChar(char charCode)
	{
		// Claiming every character and key as input keeps Tab, Enter and the arrow keys from being
		// taken for dialog navigation, so they reach the handlers below.
		return true;
	}

	protected override bool IsInputKey(Keys keyData)
	{
		return true;
	}

	protected override Size MeasureCore(Graphics graphics, Size proposedSize)
	{
		// Measures only breadcrumbs whose cached width is 0 or less, which covers both newly sized
		// arrays and entries set to -1 after the filter changed.
		for (int i = this.breadcrumbsWidths.Length - 1; i >= 0; i--)
		{
			if (this.breadcrumbsWidths[i] <= 0)
			{
				StringFormat stringFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
				this.breadcrumbsWidths[i] = DrawingHelper.MeasureString(graphics, this.folderBreadcrumbs[i], SystemInformation.MenuFont, stringFormat).Width;
				stringFormat.Dispose();
			}
		}
		return base.MeasureCore(graphics, proposedSize);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		base.OnKeyDown(e);
		// Keys not handled by subscribers are routed here and always marked handled.
		if (!e.Handled)
		{
			this.HandleKeyDown(e.KeyCode);
			e.Handled = true;
		}
	}

	protected override void OnKeyPress(KeyPressEventArgs e)
	{
		base.OnKeyPress(e);
		if (!e.Handled)
		{
			this.HandleKeyPress(e.KeyChar);
			e.Handled = true;
		}
	}

	protected override void OnMouseDown(MouseEventArgs e)
	{
		base.OnMouseDown(e);
		// Repeats the scroll offset used in OnRender so hit-testing lines up with the drawn
		// breadcrumbs.
		int breadcrumbsWidth = this.GetBreadcrumbsWidth();
		int left = this.breadcrumbsRect.Left;
		if (breadcrumbsWidth + 1 > this.breadcrumbsRect.Width)
		{
			left -= breadcrumbsWidth + 1 - this.breadcrumbsRect.Width;
		}
		this.caretPosition = left + breadcrumbsWidth;
		// Only folder breadcrumbs (index 1 and up) are clickable, scanned left to right from the
		// oldest. Clicking index i removes i levels. Example: breadcrumbs ["", "B", "A"] with
		// history [B, A, root], and a click on "A" leaves ["A"] and [root], with A preselected by
		// the filter.
		for (int i = this.breadcrumbsWidths.Length - 1; i > 0; i--)
		{
			if (e.X >= left && e.X < left + this.breadcrumbsWidths[i])
			{
				while (i > 0)
				{
					i--;
					this.folderBreadcrumbs.RemoveAt(0);
					this.folderHistory.RemoveAt(0);
				}
				this.breadcrumbsWidths = new int[this.folderBreadcrumbs.Count];
				this.timer.Enabled = false;
				this.cursorBlink = true;
				base.Invalidate(InvalidationLevels.All, InvalidationTypes.All);
				this.timer.Enabled = true;
				// The open popup is cancelled before PopulateItems rebuilds it for the new folder.
				this.CancelPopup();
				this.PopulateItems();
				return;
			}
			left += this.breadcrumbsWidths[i] + SeparatorWidth;
		}
	}

	protected override void OnMouseWheel(MouseEventArgs e)
	{
		base.OnMouseWheel(e);
		if (this.folderPopup != null)
		{
			// A positive wheel delta scrolls the list up and any other delta scrolls it down.
			if (e.Delta > 0)
			{
				this.folderPopup.GetMemberList().ScrollUp();
				return;
			}
			this.folderPopup.GetMemberList().ScrollDown();
		}
	}

	protected override void OnRender(PaintEventArgs e)
	{
		SolidBrush brush = new SolidBrush(this.BackColor);
		e.Graphics.FillRectangle(brush, base.ClientRectangle);
		brush.Dispose();
		StringFormat nearFormat = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
		StringFormat centerFormat = DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Center, StringTrimming.None, false, false);
		if (this.title != null)
		{
			Font titleFont = new Font(SystemInformation.MenuFont, FontStyle.Bold);
			DrawingHelper.DrawString(e.Graphics, this.title, titleFont, SystemColors.ControlText, new Rectangle(base.ClientRectangle.Left + 3, base.ClientRectangle.Top, base.ClientRectangle.Width, base.ClientRectangle.Height), nearFormat);
			titleFont.Dispose();
		}
		int breadcrumbsWidth = this.GetBreadcrumbsWidth();
		int left = this.breadcrumbsRect.Left;
		if (breadcrumbsWidth + 1 > this.breadcrumbsRect.Width)
		{
			left -= breadcrumbsWidth + 1 - this.breadcrumbsRect.Width;
		}
		this.caretPosition = left + breadcrumbsWidth;
		RectangleF clipBounds = e.Graphics.ClipBounds;
		// Clipping to the breadcrumb area hides the part of the trail that scrolled off the left
		// when it is wider than the area.
		e.Graphics.SetClip(this.breadcrumbsRect);
		Font font = new Font(SystemInformation.MenuFont, FontStyle.Underline);
		for (int i = this.breadcrumbsWidths.Length - 1; i >= 0; i--)
		{
			// Folder breadcrumbs are drawn underlined in the hot-track color, while the filter
			// text at index 0 is drawn plainly.
			if (i > 0)
			{
				DrawingHelper.DrawString(e.Graphics, this.folderBreadcrumbs[i], font, SystemColors.HotTrack, new Rectangle(left, this.breadcrumbsRect.Top, this.breadcrumbsRect.Right - left, this.breadcrumbsRect.Height), nearFormat);
			}
			else
			{
				DrawingHelper.DrawString(e.Graphics, this.folderBreadcrumbs[i], SystemInformation.MenuFont, SystemColors.ControlText, new Rectangle(left, this.breadcrumbsRect.Top, this.breadcrumbsRect.Right - left, this.breadcrumbsRect.Height), nearFormat);
			}
			left += this.breadcrumbsWidths[i];
			if (i > 0)
			{
				// The configured separator character is centered in the fixed SeparatorWidth gap,
				// matching the width counted in GetBreadcrumbsWidth.
				DrawingHelper.DrawString(e.Graphics, this.intelliPrompt.CodeSnippets.InsertSnippetPopupSeparator.ToString(), SystemInformation.MenuFont, SystemColors.ControlText, new Rectangle(left, this.breadcrumbsRect.Top, SeparatorWidth, this.breadcrumbsRect.Height), centerFormat);
				left += SeparatorWidth;
			}
		}
		font.Dispose();
		if (this.cursorBlink)
		{
			e.Graphics.DrawLine(SystemPens.ControlText, this.caretPosition, this.breadcrumbsRect.Top, this.caretPosition, this.breadcrumbsRect.Bottom);
		}
		// Restores the caller's clip so later painting is not limited to the breadcrumb area.
		e.Graphics.SetClip(clipBounds);
		nearFormat.Dispose();
		centerFormat.Dispose();
	}
}
