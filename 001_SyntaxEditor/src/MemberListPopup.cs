using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class MemberListPopup : PopupControl
{
    // Fields
    private CancelEventArgs _handlerCancelEventArgs;
    private InfoTipPopup _memberDescriptionForm;
    private Timer _recheckTimer;
    private MemberListBox memberListBox;
    private IMemberListSink sink;

    // Methods
    public MemberListPopup(IntelliPrompt intelliPrompt, IMemberListSink sink)
    {
        this.InitializeComponent();
        this.sink = sink;
        base.AutoClose = false;
        base.DropShadowEnabled = false;
        this._memberDescriptionForm = new InfoTipPopup(intelliPrompt);
        this.SetupTimer();
    }

    private void InitializeComponent()
    {
        int num1 = 0x10;
        this.memberListBox = new MemberListBox();
        base.SuspendLayout();
        this.memberListBox.BorderStyle = BorderStyle.None;
        this.memberListBox.DrawMode = DrawMode.OwnerDrawFixed;
        this.memberListBox.Location = new Point(4, 4);
        this.memberListBox.Name = Module.DecryptString("$$method0x6000934-2", num1);
        this.memberListBox.Size = new Size(0x11c, 0x35);
        this.memberListBox.Sorted = true;
        this.memberListBox.TabIndex = 0;
        this.memberListBox.SelectIndexFromCode(-1);
        this.memberListBox.KeyDown += new KeyEventHandler(this.DoMemberListBoxKeyDown);
        this.memberListBox.DoubleClick += new EventHandler(this.DoMemberListBoxDoubleClick);
        this.memberListBox.MouseUp += new MouseEventHandler(this.DoMemberListBoxMouseUp);
        this.memberListBox.AddScrolled(new EventHandler(this.DoMemberListBoxScrolled));
        this.memberListBox.SelectedIndexChanged += new EventHandler(this.DoMemberListBoxSelectedIndexChanged);
        base.AutoScaleBaseSize = new Size(5, 13);
        base.ClientSize = new Size(0x124, 0x3d);
        base.ControlBox = false;
        base.Controls.AddRange(new Control[] { this.memberListBox });
        base.FormBorderStyle = FormBorderStyle.None;
        base.MaximizeBox = false;
        base.MinimizeBox = false;
        base.Name = Module.DecryptString("$$method0x6000934-2", num1);
        base.ShowInTaskbar = false;
        base.StartPosition = FormStartPosition.Manual;
        base.ResumeLayout(false);
    }

    private void LocateDescriptionForm()
    {
        if (!base.Visible || this.memberListBox.IsSelectingFromCode())
        {
            this.HideDescriptionForm();
            return;
        }
        if ((this.memberListBox.SelectedIndex < this.memberListBox.TopIndex) || (this.memberListBox.SelectedIndex >= (this.memberListBox.TopIndex + this.memberListBox.VisibleItemCount())))
        {
            this.HideDescriptionForm();
            return;
        }
        string description = ((IntelliPromptMemberListItem)this.memberListBox.SelectedItem).Description;
        if ((description == null) || (description.Trim().Length == 0))
        {
            this.sink.RaiseDescriptionRequested(EventArgs.Empty);
            description = ((IntelliPromptMemberListItem)this.memberListBox.SelectedItem).Description;
            if ((description == null) || (description.Trim().Length == 0))
            {
                this.HideDescriptionForm();
                return;
            }
        }
        if (this._memberDescriptionForm.GetTipText() != description)
        {
            this._memberDescriptionForm.SetMaxWidth(int.MaxValue);
            this._memberDescriptionForm.SetTipText(description);
            this._memberDescriptionForm.FitToContent();
        }
        Rectangle itemBounds = this.memberListBox.GetItemRectangle(this.memberListBox.SelectedIndex);
        Point location = this.memberListBox.PointToScreen(new Point(this.memberListBox.Right + 2, itemBounds.Top + ((itemBounds.Height - this._memberDescriptionForm.Height) / 2) + 1));
        int neededWidth = this._memberDescriptionForm.Width + 7;
        Rectangle workingArea = Screen.FromPoint(location).WorkingArea;
        if ((location.X + neededWidth) > workingArea.Right)
        {
            Point leftOfList = this.memberListBox.PointToScreen(new Point(this.memberListBox.Left - 3, itemBounds.Top));
            if ((leftOfList.X - neededWidth) > workingArea.Left)
            {
                location = new Point(leftOfList.X - neededWidth, location.Y);
            }
            else if ((workingArea.Right - location.X) > (leftOfList.X - workingArea.Left))
            {
                this._memberDescriptionForm.SetMaxWidth(Math.Max(50, workingArea.Right - location.X));
                this._memberDescriptionForm.FitToContent();
            }
            else
            {
                this._memberDescriptionForm.SetMaxWidth(Math.Max(50, leftOfList.X - workingArea.Left));
                this._memberDescriptionForm.FitToContent();
                location = new Point((leftOfList.X - this._memberDescriptionForm.Width) - 7, location.Y);
            }
        }
        this._memberDescriptionForm.Location = location;
        this._memberDescriptionForm.ShowPopup(this, false);
    }

    private void SetupTimer()
    {
        if (this._recheckTimer != null)
        {
            try
            {
                this._recheckTimer.Enabled = false;
                this._recheckTimer.Tick -= new EventHandler(this.DoRecheckTimerTick);
                this._recheckTimer.Dispose();
                this._recheckTimer = null;
            }
            catch
            {
            }
        }
        this._recheckTimer = new Timer();
        this._recheckTimer.Enabled = false;
        this._recheckTimer.Interval = 500;
        this._recheckTimer.Tick += new EventHandler(this.DoRecheckTimerTick);
    }

    internal Font GetDescriptionFont()
    {
        return this._memberDescriptionForm.Font;
    }

    internal void SetDescriptionFont(Font font)
    {
        this._memberDescriptionForm.Font = font;
    }

    internal MemberListBox GetMemberList()
    {
        return this.memberListBox;
    }

    private void HideDescriptionForm()
    {
        if ((this._memberDescriptionForm != null) && this._memberDescriptionForm.Visible)
        {
            this._memberDescriptionForm.HidePopup();
            this._memberDescriptionForm.SetTipText(null);
        }
    }

    internal void RestartDelay()
    {
        this._recheckTimer.Enabled = false;
        this.HideDescriptionForm();
        this._recheckTimer.Enabled = true;
    }

    private void DoMemberListBoxDoubleClick(object sender, EventArgs e)
    {
        if (this.memberListBox.SelectedIndex != -1)
        {
            this.sink.Complete();
        }
    }

    private void DoMemberListBoxKeyDown(object sender, KeyEventArgs e)
    {
        Keys keyCode = e.KeyCode;
        if (keyCode == Keys.Return)
        {
            if (this.memberListBox.SelectedIndex != -1)
            {
                this.sink.Complete();
            }
        }
        else if (keyCode == Keys.Escape)
        {
            this.sink.CloseMemberListForm();
        }
    }

    private void DoMemberListBoxMouseUp(object sender, MouseEventArgs e)
    {
        this.sink.RestoreFocus();
    }

    private void DoMemberListBoxScrolled(object sender, EventArgs e)
    {
        this.RestartDelay();
        this.sink.RestoreFocus();
    }

    private void DoMemberListBoxSelectedIndexChanged(object sender, EventArgs e)
    {
        this.sink.RaiseSelectedItemChanged(EventArgs.Empty);
        this.RestartDelay();
    }

    private void DoRecheckTimerTick(object sender, EventArgs e)
    {
        this._recheckTimer.Enabled = false;
        this.LocateDescriptionForm();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this._recheckTimer != null)
            {
                this._recheckTimer.Enabled = false;
                this._recheckTimer.Dispose();
                this._recheckTimer = null;
            }
            if (this._memberDescriptionForm != null)
            {
                this._memberDescriptionForm.Dispose();
                this._memberDescriptionForm = null;
            }
            if (this.memberListBox != null)
            {
                this.memberListBox.Dispose();
                this.memberListBox = null;
            }
        }
        base.Dispose(disposing);
    }

    protected override void OnGotFocus(EventArgs e)
    {
        base.OnGotFocus(e);
        if (base.Controls.Count > 0)
        {
            base.SelectNextControl(base.Controls[0], true, true, true, true);
        }
    }

    protected override void OnHidden(EventArgs e)
    {
        base.OnHidden(e);
        this.HideDescriptionForm();
        this.sink.RaiseClosed(this._handlerCancelEventArgs);
    }

    protected override void OnHiding(EventArgs e)
    {
        this.HideDescriptionForm();
        base.OnHiding(e);
        this._handlerCancelEventArgs = new CancelEventArgs(true);
        if (base.DialogResult == DialogResult.OK)
        {
            this._handlerCancelEventArgs.Cancel = false;
        }
        this.sink.RaiseClosing(this._handlerCancelEventArgs);
        if (!this._handlerCancelEventArgs.Cancel)
        {
            this.sink.InsertSelectedItem();
        }
        this.sink.RestoreFocus();
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        this.memberListBox.Bounds = new Rectangle((base.ClientRectangle.Left + 4), (base.ClientRectangle.Top + 4), (base.ClientRectangle.Width - 8), (base.ClientRectangle.Height - 8));
        base.OnLayout(e);
    }

    protected override void OnPaintBackground(PaintEventArgs e)
    {
        e.Graphics.FillRectangle(SystemBrushes.Control, base.ClientRectangle);
        ControlPaint.DrawBorder3D(e.Graphics, base.ClientRectangle, Border3DStyle.Raised);
    }
}
