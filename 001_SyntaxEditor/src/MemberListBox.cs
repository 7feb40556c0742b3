using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.SyntaxEditor;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

internal class MemberListBox : ListBox
{
    // Fields
    private ImageList _imageList;
    private bool _selectedFromCode;
    private bool _caseSensitive = true;
    private EventHandler scrolled;

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddScrolled(EventHandler handler)
    {
        this.scrolled = (EventHandler)Delegate.Combine(this.scrolled, handler);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveScrolled(EventHandler handler)
    {
        this.scrolled = (EventHandler)Delegate.Remove(this.scrolled, handler);
    }

    // Methods
    public MemberListBox()
    {
        base.DrawMode = DrawMode.OwnerDrawFixed;
        this.Font = SystemInformation.MenuFont;
        this.ItemHeight = this.FontHeight + 2;
    }

    internal void SelectByPrefix(bool incremental, int visibleCount, string text)
    {
        int oldIndex = this.SelectedIndex;
        bool wasFromCode = this.IsSelectingFromCode();
        ListBox.ObjectCollection items = base.Items;
        if (incremental)
        {
            int length = text.Length;
            if (length > 0)
            {
                int matchIndex = -1;
                for (int index = 0; index < items.Count; index++)
                {
                    IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)items[index];
                    string itemText = item.AutoCompletePreText ?? item.Text;
                    if (string.Compare(text, 0, itemText, 0, length, true) == 0)
                    {
                        if (matchIndex == -1)
                        {
                            matchIndex = index;
                        }
                        if (!this._caseSensitive)
                        {
                            break;
                        }
                        if (string.Compare(text, 0, itemText, 0, length, false) == 0)
                        {
                            matchIndex = index;
                            break;
                        }
                    }
                    else if (matchIndex != -1)
                    {
                        break;
                    }
                }
                if (matchIndex != -1)
                {
                    int shownCount = Math.Min(base.Items.Count, visibleCount);
                    base.TopIndex = Math.Max(0, matchIndex - (shownCount / 2));
                    this.SelectedIndex = matchIndex;
                    if ((matchIndex != oldIndex) || wasFromCode)
                    {
                        this.Invalidate();
                    }
                    return;
                }
            }
            while (text.Length > 0)
            {
                text = text.Substring(0, text.Length - 1);
                length = text.Length;
                for (int index = 0; index < items.Count; index++)
                {
                    IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)items[index];
                    string itemText = item.AutoCompletePreText ?? item.Text;
                    if (string.Compare(text, 0, itemText, 0, length, true) == 0)
                    {
                        this.SelectIndexFromCode(index);
                        if ((index != oldIndex) || !wasFromCode)
                        {
                            this.Invalidate();
                        }
                        return;
                    }
                }
            }
        }
        else
        {
            int length = text.Length;
            if (length > 0)
            {
                int matchIndex = base.FindString(text);
                if (matchIndex != -1)
                {
                    if (this._caseSensitive)
                    {
                        for (int index = matchIndex; index < items.Count; index++)
                        {
                            string itemText = ((IntelliPromptMemberListItem)items[index]).Text;
                            if (string.Compare(text, 0, itemText, 0, length, true) != 0)
                            {
                                break;
                            }
                            if (string.Compare(text, 0, itemText, 0, length, false) == 0)
                            {
                                matchIndex = index;
                                break;
                            }
                        }
                    }
                    int shownCount = Math.Min(base.Items.Count, visibleCount);
                    base.TopIndex = Math.Max(0, matchIndex - (shownCount / 2));
                    this.SelectedIndex = matchIndex;
                    if ((matchIndex != oldIndex) || wasFromCode)
                    {
                        this.Invalidate();
                    }
                    return;
                }
                while (text.Length > 0)
                {
                    text = text.Substring(0, text.Length - 1);
                    int partialIndex = base.FindString(text);
                    if (partialIndex != -1)
                    {
                        this.SelectIndexFromCode(partialIndex);
                        if ((partialIndex != oldIndex) || !wasFromCode)
                        {
                            this.Invalidate();
                        }
                        return;
                    }
                }
            }
        }
        this.SelectIndexFromCode(0);
        if ((oldIndex != 0) || !wasFromCode)
        {
            this.Invalidate();
        }
    }

    public bool IsCaseSensitive()
    {
        return this._caseSensitive;
    }

    public void SetCaseSensitive(bool caseSensitive)
    {
        this._caseSensitive = caseSensitive;
    }

    public int MeasureMaxItemWidth()
    {
        int width = 0;
        Graphics graphics = base.CreateGraphics();
        foreach (IntelliPromptMemberListItem item in base.Items)
        {
            width = Math.Max(width, (int)graphics.MeasureString(item.Text, this.Font).Width);
        }
        graphics.Dispose();
        width += this.ItemHeight + 8;
        return width;
    }

    public ImageList GetImages()
    {
        return this._imageList;
    }

    public void SetImages(ImageList images)
    {
        this._imageList = images;
        if (this._imageList != null)
        {
            this.ItemHeight = Math.Max(this._imageList.ImageSize.Height, this.FontHeight + 2);
        }
    }

    public int VisibleItemCount()
    {
        return (base.ClientSize.Height / this.ItemHeight);
    }

    protected override void OnClick(EventArgs e)
    {
        if (this._selectedFromCode)
        {
            this.SelectedIndex = this.SelectedIndex;
            this.Invalidate();
        }
    }

    protected override void OnDrawItem(DrawItemEventArgs e)
    {
        Graphics graphics = e.Graphics;
        if (e.Index == -1)
        {
            graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            return;
        }
        IntelliPromptMemberListItem item = (IntelliPromptMemberListItem)base.Items[e.Index];
        bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
        if (selected)
        {
            if (this._selectedFromCode)
            {
                graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
            }
            else if (this._imageList == null)
            {
                graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2));
                graphics.DrawRectangle(new Pen(SystemColors.Window), new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }
            else
            {
                graphics.FillRectangle(SystemBrushes.Window, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Height + 3, e.Bounds.Height));
                graphics.FillRectangle(SystemBrushes.Highlight, new Rectangle((e.Bounds.Left + e.Bounds.Height) + 4, e.Bounds.Top + 1, (e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height)) - 5, e.Bounds.Height - 2));
                graphics.DrawRectangle(new Pen(SystemColors.Window), new Rectangle((e.Bounds.Left + e.Bounds.Height) + 3, e.Bounds.Top, (e.Bounds.Width - e.Bounds.Height) - 4, e.Bounds.Height - 1));
            }
            Pen focusPen = new Pen(SystemColors.WindowText);
            focusPen.DashStyle = DashStyle.Dot;
            if (this._imageList != null)
            {
                graphics.DrawRectangle(focusPen, new Rectangle((e.Bounds.Left + e.Bounds.Height) + 3, e.Bounds.Top, (e.Bounds.Width - (e.Bounds.Left + e.Bounds.Height)) - 4, e.Bounds.Height - 1));
            }
            else
            {
                graphics.DrawRectangle(focusPen, new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width - 1, e.Bounds.Height - 1));
            }
            focusPen.Dispose();
        }
        else
        {
            graphics.FillRectangle(SystemBrushes.Window, e.Bounds);
        }
        if ((this._imageList != null) && (item.ImageIndex != -1))
        {
            this._imageList.Draw(graphics, e.Bounds.Left + 1, e.Bounds.Top, item.ImageIndex);
        }
        StringFormat format = DrawingHelper.GetStringFormat(StringAlignment.Near, StringAlignment.Center, StringTrimming.None, false, false);
        Color textColor = (selected && !this._selectedFromCode) ? SystemColors.HighlightText : SystemColors.WindowText;
        int textIndent = ((this._imageList != null) ? (e.Bounds.Height + 5) : 1);
        DrawingHelper.DrawString(graphics, item.Text, this.Font, textColor, new Rectangle(e.Bounds.Left + textIndent, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height), format);
        format.Dispose();
    }

    public override int SelectedIndex
    {
        get
        {
            return base.SelectedIndex;
        }
        set
        {
            this._selectedFromCode = false;
            base.SelectedIndex = value;
        }
    }

    public void ScrollDown()
    {
        base.TopIndex = Math.Min(base.Items.Count - 1, base.TopIndex + 3);
    }

    public void ScrollUp()
    {
        base.TopIndex = Math.Max(0, base.TopIndex - 3);
    }

    public int ReadSelectedIndex()
    {
        return this.SelectedIndex;
    }

    internal void SelectIndexFromCode(int index)
    {
        this._selectedFromCode = true;
        base.SelectedIndex = index;
    }

    public bool IsSelectingFromCode()
    {
        return this._selectedFromCode;
    }

    protected override void WndProc(ref Message m)
    {
        if (m.Msg == 0x317)
        {
            m.Result = (IntPtr)1;
            this.Invalidate();
        }
        else
        {
            base.WndProc(ref m);
            int msg = m.Msg;
            if ((msg != 0x115) && (msg != 0x197))
            {
                return;
            }
            if (this.scrolled != null)
            {
                this.scrolled(this, EventArgs.Empty);
            }
        }
    }
}
