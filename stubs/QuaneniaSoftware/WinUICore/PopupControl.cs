// Stand-in for the maker's framework type QuaneniaSoftware.WinUICore.PopupControl, not in the tree; written from its callers in 001.
using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.WinUICore
{
	/// <summary>
	/// A borderless top-level window that pops up over its owner without taking the focus; raises
	/// <see cref="Hiding"/> and <see cref="Hidden"/> around <see cref="HidePopup"/>.
	/// </summary>
	public class PopupControl : Form
	{
		private const int CS_DROPSHADOW = 0x00020000;
		private bool autoClose = true;
		private bool dropShadowEnabled = true;

		public event EventHandler Hiding;

		public event EventHandler Hidden;

		public PopupControl()
		{
			this.FormBorderStyle = FormBorderStyle.None;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.Manual;
			this.ControlBox = false;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
		}

		/// <summary>
		/// Gets or sets whether the popup hides itself when it or its owner loses the activation.
		/// </summary>
		public bool AutoClose
		{
			get { return this.autoClose; }
			set { this.autoClose = value; }
		}

		/// <summary>
		/// Gets or sets whether the window casts a shadow (where the system draws one).
		/// </summary>
		public bool DropShadowEnabled
		{
			get { return this.dropShadowEnabled; }
			set
			{
				if (this.dropShadowEnabled != value)
				{
					this.dropShadowEnabled = value;
					if (this.IsHandleCreated)
						this.RecreateHandle();
				}
			}
		}

		protected override bool ShowWithoutActivation
		{
			get { return true; }
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				if (this.dropShadowEnabled)
					createParams.ClassStyle |= CS_DROPSHADOW;
				return createParams;
			}
		}

		/// <summary>
		/// Shows the popup at its bounds over the form of the owner; it takes the activation only when asked.
		/// </summary>
		public void ShowPopup(Control owner, bool activate)
		{
			Form ownerForm = (owner != null) ? owner.FindForm() : null;
			if (ownerForm != null && ownerForm != this.Owner)
			{
				if (this.Owner != null)
					this.Owner.Deactivate -= new EventHandler(this.OnOwnerDeactivate);
				this.Owner = ownerForm;
				ownerForm.Deactivate += new EventHandler(this.OnOwnerDeactivate);
			}
			this.TopMost = true;
			if (!this.Visible)
			{
				this.Show();
				this.OnDisplayed(EventArgs.Empty);
			}
			if (activate)
				this.Activate();
		}

		/// <summary>
		/// Hides the popup.
		/// </summary>
		public void HidePopup()
		{
			if (!this.Visible)
				return;
			this.OnHiding(EventArgs.Empty);
			this.Hide();
			this.OnHidden(EventArgs.Empty);
		}

		/// <summary>
		/// Called after the popup is shown.
		/// </summary>
		protected virtual void OnDisplayed(EventArgs e)
		{
		}

		protected virtual void OnHiding(EventArgs e)
		{
			if (this.Hiding != null)
				this.Hiding(this, e);
		}

		protected virtual void OnHidden(EventArgs e)
		{
			if (this.Hidden != null)
				this.Hidden(this, e);
		}

		protected override void OnDeactivate(EventArgs e)
		{
			base.OnDeactivate(e);
			if (this.autoClose)
				this.HidePopup();
		}

		private void OnOwnerDeactivate(object sender, EventArgs e)
		{
			if (this.autoClose && !this.ContainsFocus)
				this.HidePopup();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.Owner != null)
				this.Owner.Deactivate -= new EventHandler(this.OnOwnerDeactivate);
			base.Dispose(disposing);
		}
	}
}
