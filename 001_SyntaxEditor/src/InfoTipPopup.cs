#region Using Directives

using QuaneniaSoftware.MarkupLabel;
using QuaneniaSoftware.SyntaxEditor;
using QuaneniaSoftware.WinUICore;

using System;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

#endregion

#region InfoTipPopup Class

internal class InfoTipPopup : PopupControl {
	private IntelliPrompt intelliPrompt;
	private MarkupLabel label;
	private Image upArrowImage;
	private Image downArrowImage;

	/// <summary>
	/// Initializes a new instance of the <see cref="InfoTipPopup"/> class.
	/// </summary>
	internal InfoTipPopup(IntelliPrompt intelliPrompt) {
		this.intelliPrompt = intelliPrompt;

		// Setup defaults for preview window
		base.AutoClose = false;
		base.DropShadowEnabled = false;
		this.Font = System.Windows.Forms.SystemInformation.MenuFont;

		// Setup label
		this.label = new MarkupLabel();
		this.label.ForeColor = SystemColors.InfoText;
		this.label.BackColor = SystemColors.Info;
		this.label.Dock = DockStyle.Fill;
		this.label.DownloadImage += new MarkupLabelDownloadImageEventHandler(this.OnLabelDownloadImage);
		this.label.LinkClick += new MarkupLabelLinkClickEventHandler(this.OnLabelLinkClick);
		base.Controls.Add(this.label);
	}

	/// <summary>
	/// Handles the <see cref="MarkupLabel.DownloadImage"/> event for the label.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e">An <see cref="MarkupLabelDownloadImageEventArgs"/> that contains the event data.</param>
	private void OnLabelDownloadImage(object sender, MarkupLabelDownloadImageEventArgs e) {
		string src = e.Element.Src;
		if (src == null)
			return;

		src = String.IsInterned(src);

		if (src == "uparrow") {
			if (this.upArrowImage == null) {
				// Create the bitmap
				this.upArrowImage = new Bitmap(9, 11);
				Graphics g = Graphics.FromImage(this.upArrowImage);
				g.FillRectangle(SystemBrushes.Control, 0, 0, this.upArrowImage.Width, this.upArrowImage.Height);

				int left = 1, top = 4;
				g.DrawLine(SystemPens.ControlText, new Point(left, top), new Point(left + 6, top));
				g.DrawLine(SystemPens.ControlText, new Point(left + 1, top + 1), new Point(left + 5, top + 1));
				g.DrawLine(SystemPens.ControlText, new Point(left + 2, top + 2), new Point(left + 4, top + 2));
				g.DrawLine(SystemPens.ControlText, new Point(left + 3, top + 2), new Point(left + 3, top + 3));

				g.Dispose();
			}
			e.Image = this.upArrowImage;
		}
		else if (src == "downarrow") {
			if (this.downArrowImage == null) {
				// Create the bitmap
				this.downArrowImage = new Bitmap(9, 11);
				Graphics g = Graphics.FromImage(this.downArrowImage);
				g.FillRectangle(SystemBrushes.Control, 0, 0, this.downArrowImage.Width, this.downArrowImage.Height);

				int left = 1, top = 4;
				g.DrawLine(SystemPens.ControlText, new Point(left + 3, top), new Point(left + 3, top + 1));
				g.DrawLine(SystemPens.ControlText, new Point(left + 2, top + 1), new Point(left + 4, top + 1));
				g.DrawLine(SystemPens.ControlText, new Point(left + 1, top + 2), new Point(left + 5, top + 2));
				g.DrawLine(SystemPens.ControlText, new Point(left, top + 3), new Point(left + 6, top + 3));

				g.Dispose();
			}
			e.Image = this.downArrowImage;
		}
	}

	/// <summary>
	/// Handles the <see cref="MarkupLabel.LinkClick"/> event for the label.
	/// </summary>
	/// <param name="sender">The object that sent the event.</param>
	/// <param name="e">A <see cref="MarkupLabelLinkClickEventArgs"/> that contains the event data.</param>
	private void OnLabelLinkClick(object sender, MarkupLabelLinkClickEventArgs e) {
		string href = e.Element.HRef;
		if (href == null)
			return;

		href = String.IsInterned(href);
		if (href == "next")
			this.intelliPrompt.InfoTip.SelectNext();
		else if (href == "prev")
			this.intelliPrompt.InfoTip.SelectPrevious();
	}

	/// <summary>
	/// Returns the text displayed by the label.
	/// </summary>
	/// <returns>The text displayed by the label.</returns>
	internal string GetTipText() {
		return this.label.Text;
	}

	/// <summary>
	/// Sets the text displayed by the label.
	/// </summary>
	/// <param name="value">The text to display.</param>
	internal void SetTipText(string value) {
		try {
			this.label.Text = value;
		}
		catch {
			this.label.Text = String.Empty;
		}
	}

	/// <summary>
	/// Gets the display rectangle.
	/// </summary>
	/// <value>The display rectangle.</value>
	public override Rectangle DisplayRectangle {
		get {
			Rectangle rectangle = this.ClientRectangle;
			rectangle.Inflate(-1, -1);
			return rectangle;
		}
	}

	/// <summary>
	/// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources. 
	/// </summary>
	protected override void Dispose(bool disposing) {
		base.Dispose(disposing);

		if (disposing) {
			if (this.upArrowImage != null) {
				this.upArrowImage.Dispose();
				this.upArrowImage = null;
			}
			if (this.downArrowImage != null) {
				this.downArrowImage.Dispose();
				this.downArrowImage = null;
			}
		}
	}

	/// <summary>
	/// Returns the desired maximum width of the label.
	/// </summary>
	internal int GetMaxWidth() {
		return this.label.MaxWidth;
	}

	/// <summary>
	/// Sets the desired maximum width of the label.
	/// </summary>
	internal void SetMaxWidth(int value) {
		this.label.MaxWidth = value;
	}

	/// <summary>
	/// Resizes the control to fit the preferred size of its label.
	/// </summary>
	internal void FitToContent() {
		this.label.Font = this.Font;
		Size preferredSize = this.label.GetPreferredSize();
		preferredSize.Width += 2;
		preferredSize.Height += 2;
		this.Size = preferredSize;
	}

	/// <summary>
	/// Raises the <see cref="System.Windows.Forms.Control.GotFocus"/> event.
	/// </summary>
	/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
	protected override void OnGotFocus(EventArgs e) {
		base.OnGotFocus (e);

		// Give focus to owner edit view if this control has focus
		if (this.intelliPrompt != null)
			this.intelliPrompt.SyntaxEditor.Focus();
	}

	/// <summary>
	/// Paints the background of the control.
	/// </summary>
	/// <param name="e">A <see cref="PaintEventArgs"/> that contains the event data.</param>
	protected override void OnPaintBackground(PaintEventArgs e) {
		// Frame window
		e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, this.ClientRectangle.Left, this.ClientRectangle.Top, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
	}

}

#endregion
