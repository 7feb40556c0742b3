using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents an info tip panel in a <see cref="IntelliPrompt"/>.
	/// </summary>
	public class IntelliPromptInfoTip : DisposableObject, IMemberListListener
	{

		private bool					hideOnParentFormDeactivate;
		private StringCollection		info;
		private	IntelliPrompt			intelliPrompt;
		private	InfoTipPopup			infoTip;
		private	int						selectedIndex;
		private	object					tag;
		private	bool					arrowKeySelectionEnabled = true;

		internal IntelliPromptInfoTip(IntelliPrompt intelliPrompt)
		{
			this.intelliPrompt = intelliPrompt;
			this.infoTip = new InfoTipPopup(intelliPrompt);
			this.info = new StringCollection();
		}

		#region IMemberListListener Implementation

		void IMemberListListener.OnKeyTyping(KeyTypingEventArgs e)
		{
			if ((this.Visible) && 
				((e.KeyData == Keys.Escape) || 
				(((this.Info.Count > 1) && (this.ArrowKeySelectionEnabled)) && ((e.KeyData == Keys.Up) || (e.KeyData == Keys.Down)))))
			{
				switch (e.KeyData)
				{
					case Keys.Up:
						SelectPrevious();
						e.Cancel = true;
						break;
					case Keys.Down:
						SelectNext();
						e.Cancel = true;
						break;
					case Keys.Escape:
						Hide();
						break;
				}
			}
		}
		
		void IMemberListListener.OnLostFocus(EventArgs e)
		{
		}

		bool IMemberListListener.OnMouseDown(MouseEventArgs e)
		{
			if (this.Visible)
				this.Hide();
			return false;
		}

		bool IMemberListListener.OnMouseWheel(MouseEventArgs e)
		{
			return false;
		}

		void IMemberListListener.OnParentFormDeactivate()
		{
			if (this.Visible)
				this.Hide();
		}

		void IMemberListListener.OnSelectionChanged(SelectionEventArgs e)
		{
		}

		void IMemberListListener.OnBeforeDocumentModified(DocumentModificationEventArgs e)
		{
		}

		bool IMemberListListener.OnTokenMouseHover(TokenMouseEventArgs e)
		{
			return false;
		}
		
		void IMemberListListener.OnSelectedViewChanged(EventArgs e)
		{
			if (this.Visible)
				this.Hide();
		}
		
		bool IMemberListListener.HideOnParentFormDeactivate { get { return this.hideOnParentFormDeactivate; } }
		
		#endregion
		
		
		/// <summary>
		/// Gets or sets whether the info tip responds to the up and down arrow keys to change the selected item.
		/// </summary>
		public bool ArrowKeySelectionEnabled
		{
			get { return this.arrowKeySelectionEnabled; }
			set { this.arrowKeySelectionEnabled = value; }
		}
		
		/// <summary>
		/// Gets the control's bounds.
		/// </summary>
		public System.Drawing.Rectangle Bounds { get { return this.infoTip.Bounds; } }
		
		/// <summary>
		/// Gets the bounds of the form in desktop coordinates.
		/// </summary>
		public System.Drawing.Rectangle DesktopBounds { get { return this.infoTip.DesktopBounds; } }

		/// <summary>
		/// Releases the resources used by the <see cref="DisposableObject"/>.
		/// </summary>
		protected override void Dispose(bool disposing) 
		{
			if (disposing)
			{
				if (this.infoTip != null)
				{
					this.infoTip.Dispose();
					this.infoTip = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public System.Drawing.Font Font
		{
			get { return this.infoTip.Font; }
			set { this.infoTip.Font = value; }
		}
		
		/// <summary>
		/// Hides the info tip panel.
		/// </summary>
		public void Hide()
		{
			this.intelliPrompt.SyntaxEditor.DetachListener(this);
			if (this.infoTip == null)
				return;
			if (!this.infoTip.Visible)
				return;
			this.infoTip.HidePopup();

		}
		
		/// <summary>
		/// Gets or sets a value indicating whether the panel is hidden when the parent form is deactivated.
		/// </summary>
		/// <remarks>The default value is <c>false</c>.</remarks>
		public bool HideOnParentFormDeactivate
		{
			get { return this.hideOnParentFormDeactivate; }
			set { this.hideOnParentFormDeactivate = value; }
		}

		/// <summary>
		/// Gets a collection of strings that are indexed to display different information in the tip window.
		/// </summary>
		/// <remarks>The default is an empty collection.</remarks>
		public StringCollection Info { get { return this.info; } }
		
		/// <summary>
		/// Measures the contents of the prompt and resizes its bounds accordingly.
		/// </summary>
		/// <returns><c>true</c> if the prompt has something to show; otherwise, <c>false</c>.</returns>
		public bool MeasureAndResize(Point location)
		{
			// Make sure there's something to show
			if (this.info.Count == 0)
				return false;

			// Determine the actual displayed item
			this.selectedIndex = Math.Max(0, Math.Min(this.info.Count - 1, this.selectedIndex));
			string infoString = this.info[this.selectedIndex];

			// Modify the displayed item number
			if (this.info.Count > 1)
			{
				infoString = String.Format(QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetString("IntelliPromptInfoTip.ActiveString"), this.selectedIndex + 1, this.info.Count, infoString);
			}

			// Limit the width to the screen
			this.infoTip.SetMaxWidth(Screen.FromPoint(location).WorkingArea.Width);

			// Update the control text
			this.infoTip.SetTipText(infoString);

			// Resize the tip
			this.infoTip.FitToContent();
			
			// Invalidate the control
			this.infoTip.Invalidate();

			return true;
		}

		/// <summary>
		/// Gets or sets the index of the selected item.
		/// </summary>
		public int SelectedIndex
		{
			get { return this.selectedIndex; }
			set
			{
				if (this.selectedIndex == value)
					return;
				
				this.selectedIndex = value;
				this.MeasureAndResize(this.infoTip.Location);
				if (this.infoTip != null)
					this.infoTip.Invalidate();
			}
		}
		
		/// <summary>
		/// Selects the next item.
		/// </summary>
		public void SelectNext()
		{
			if (this.SelectedIndex >= this.info.Count - 1)
				this.SelectedIndex = 0;
			else
				this.SelectedIndex++;
		}
		
		/// <summary>
		/// Selects the previous item.
		/// </summary>
		public void SelectPrevious()
		{
			if (this.SelectedIndex <= 0)
				this.SelectedIndex = this.info.Count - 1;
			else
				this.SelectedIndex--;
		}

		/// <summary>
		/// Shows the info tip panel.
		/// </summary>
		/// <param name="offset">The character offset at which to show the prompt.</param>
		public void Show(int offset)
		{
			// Enforce a positive offset
			offset = Math.Max(0, Math.Min(this.intelliPrompt.SyntaxEditor.Document.Length - 1, offset));
			
			// Acquire the offset bounds
			Rectangle bounds = this.intelliPrompt.SyntaxEditor.SelectedView.GetCharacterBounds(offset);
			
			// Convert the bounds point to screen coordinates
			Point point = this.intelliPrompt.SyntaxEditor.PointToScreen(new Point(bounds.Left, bounds.Bottom));

			// Pass the request off
			this.Show(point);
		}

		/// <summary>
		/// Shows the info tip panel.
		/// </summary>
		/// <param name="location">The coordinates at which to show the prompt.</param>
		public void Show(Point location)
		{
			// Hide first
			this.Hide();
			
			// Store whether the SyntaxEditor had focus
			bool focused = this.intelliPrompt.SyntaxEditor.Focused;

			// Try to populate and size the prompt
			if (this.MeasureAndResize(location))
			{
				// Move the primary window to the desired coordinates
				this.infoTip.Location = location;

				// Show the window
				this.infoTip.ShowPopup(this.intelliPrompt.SyntaxEditor, false);
				
				// Set the edit control to have focus if it did before
				if (focused)
					this.intelliPrompt.SyntaxEditor.Focus();
			
				// Register for special event handling
				this.intelliPrompt.SyntaxEditor.RegisterTextChangeHandler(this);
			}
		}
		
		/// <summary>
		/// Gets or sets the object that contains data about the info tip panel.
		/// </summary>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}
		
		/// <summary>
		/// Gets a value indicating whether the window is currently visible.
		/// </summary>
		public bool Visible
		{
			get 
			{
				if (this.infoTip == null)
					return false;
				return this.infoTip.Visible; 
			} 
		}
		
	}

}
