namespace QuaneniaSoftware.SyntaxEditor
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using QuaneniaSoftware.ComponentModel;

    [TypeConverter(typeof(ExpandableNullableObjectConverter))]
	public class Caret : DisposableObject
	{
		private Rectangle caretRect;
		private SyntaxEditor syntaxEditor;
		private bool overwriteMode;
		private System.Windows.Forms.Timer blinkTimer;
		private bool visible;
		private int blinkInterval = 500;
		private byte insertWidth = 2;

		/// <summary>
		/// Initializes a new instance of the <see cref="Caret"/> class.
		/// </summary>
		/// <param name="syntaxEditor"></param>
		internal Caret(SyntaxEditor syntaxEditor)
		{
			// Cache local members
			this.syntaxEditor = syntaxEditor;

			// Initialize the caret
			this.InitializeTimer();
		}

		/// <summary>
		/// Handles the Tick event of the blinkTimer object.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void OnBlinkTimerTick(object sender, EventArgs e)
		{
			// Stop the timer from ticking
			try
			{
				this.blinkTimer.Enabled = false;
			}
			catch
			{
			}
			
			// Toggle visibility
			this.Visible = !this.Visible;

			// Restart the timer
			try
			{
				this.blinkTimer.Enabled = this.blinkInterval > 0;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Initializes the caret.
		/// </summary>
		private void InitializeTimer()
		{
			// Remove existing timer if needed
			if (this.blinkTimer != null)
			{
				// Remove the existing timer
				try
				{
					this.blinkTimer.Enabled = false;
					this.blinkTimer.Tick -= new System.EventHandler(this.OnBlinkTimerTick);
					this.blinkTimer.Dispose();
					this.blinkTimer = null;
				}
				catch
				{
				}
			}

			// Create a new blink timer
			this.blinkTimer = new System.Windows.Forms.Timer();
			this.blinkTimer.Enabled = false;
			this.blinkTimer.Interval = this.blinkInterval;
			this.blinkTimer.Tick += new System.EventHandler(this.OnBlinkTimerTick);

		}

		/// <summary>
		/// Called internally to raise the Paint event.
		/// </summary>
		/// <param name="e">An <see cref="EventArgs"/> that contains the event data.</param>
		private void OnPaint(EventArgs e)
		{
			if (this.Paint != null)
				this.Paint(this, e);
		}

		/// <summary>
		/// Starts and restarts the blink timer as necessary.
		/// </summary>
		private void RestartBlinkTimer()
		{
			// Stop the timer
			this.blinkTimer.Enabled = false;
			
			// Restart the timer if necessary
			this.blinkTimer.Enabled = (this.blinkInterval > 0) && this.syntaxEditor.Focused;
		}

		/// <summary>
		/// Gets or sets the caret bounding rectangle.
		/// </summary>
		/// <value>The caret bounding rectangle.</value>
		internal Rectangle Bounds
		{
			get 
			{
				return this.caretRect;
			}
			set 
			{
				bool blinkTimerEnabled = this.blinkTimer.Enabled;
				
				if (this.visible)
					this.Visible = false;
				
				if ((this.syntaxEditor.UnicodeEnabled) && (this.caretRect != value))
					CaretNativeMethods.SetCaretPos(this.syntaxEditor.Handle, value);
				
				this.caretRect = value;
				this.Visible = true;
				if (blinkTimerEnabled)
					this.RestartBlinkTimer();
			}
		}

		/// <summary>
		/// Returns the actual bounds of the caret by inspecting the state of the caret.
		/// </summary>
		/// <returns>A <see cref="Rectangle"/> that is the caret's actual bounds.</returns>
		internal Rectangle GetDisplayBounds()
		{
			if (this.visible)
			{
				if (this.overwriteMode)
					return new Rectangle(this.caretRect.Location, new Size(this.caretRect.Width, this.caretRect.Height));
				else
					return new Rectangle(this.caretRect.Location, new Size(this.insertWidth, this.caretRect.Height));
			}
			else
				return Rectangle.Empty;
		}

		/// <summary>
		/// Gets or sets whether the caret should be shown as an overwrite caret.
		/// </summary>
		/// <value><b>true</b> if the caret is a block that should be used to overwrite; <b>false</b> to show a traditional baseline caret.</value>
		internal bool OverwriteMode
		{
			get 
			{
				return this.overwriteMode;
			}
			set 
			{
				bool blinkTimerEnabled = this.blinkTimer.Enabled;
				
				if (this.visible)
					this.Visible = false;
				
				this.overwriteMode = value;
				this.Visible = true;
				if (blinkTimerEnabled)
					this.RestartBlinkTimer();
			}
		}

		/// <summary>
		/// Shows the caret and restarts the timer if necessary.
		/// </summary>
		internal void ResetBlink()
		{
			this.Visible = true;
			this.RestartBlinkTimer();
		}

		/// <summary>
		/// Shows or hides the caret manually.  This stops the timer from being able to toggle the caret.
		/// </summary>
		/// <param name="show"><b>true</b> to show the caret; <b>false</b> to hide it. </param>
		internal void SetVisibleState(bool show)
		{
			// Stop the timer so it won't be able to change the visible flag
			this.blinkTimer.Enabled = false;
			this.Visible = show;
		}

		/// <summary>
		/// Gets or sets whether or not the caret is visible.
		/// </summary>
		/// <value><b>true</b> if the caret is visible; otherwise, <b>false</b>.</value>
		internal bool Visible
		{
			get
			{
				return this.visible;
			}
			set
			{
				this.visible = value;
				this.OnPaint(new EventArgs());
			}
		}

		/// <summary>
		/// Occurs when the caret should be painted.
		/// </summary>
		internal event EventHandler Paint;

		/// <summary>
		/// Gets or sets the rate at which the caret blinks measured in milliseconds.
		/// </summary>
		/// <value>The rate at which the caret blinks measured in milliseconds.  The default is 500 milliseconds.</value>
		[
		Category("Behavior"),
		Description("The interval at which the caret blinks."),
		DefaultValue(500)
		]
		public int BlinkInterval
		{
			get 
			{
				return this.blinkInterval;
			}
			set 
			{
				this.blinkInterval = value;
				this.blinkTimer.Interval = System.Math.Max(this.blinkInterval, 100);
				ResetBlink();
			}
		}

		/// <summary>
		/// Gets the zero-based index of the character on the line that the caret is positioned before.
		/// </summary>
		/// <value>An <see cref="int"/> that specifies the zero-based column of the character on the line that the caret is positioned before.</value>
		/// <remarks>
		/// <p>Tabs are considered to be a single character.  The <b>Column</b> property can be used to get the
		/// true visual column of the caret.</p>
		/// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int CharacterColumn
		{
			get
			{
				return this.syntaxEditor.SelectedView.GetCharacterColumn(this.Offset);
			}
		}

		/// <summary>
		/// Gets the 1-based index of the character on the line that the caret is positioned before.
		/// </summary>
		/// <value>The 1-based index of the character on the line that the caret is positioned before.</value>
		/// <remarks>
		/// <p>Tabs are considered to be a single character.  The <b>Column</b> property can be used to get the
		/// true visual column of the caret.</p>
		/// </remarks>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int DisplayCharacterColumn
		{
			get
			{
				return this.CharacterColumn + 1;
			}
		}

		/// <summary>
		/// Gets the 1-based line and character indices of the location of the caret.
		/// </summary>
		/// <value>A <see cref="Position"/> that contains the 1-based line and character indices.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Position DisplayPosition
		{
			get
			{
				Position position = this.Position;
				return new Position(position.Line + 1, position.Character + 1);
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the <see cref="DisposableObject"/> and optionally releases the managed resources.
		/// </summary>
		/// <param name="disposing"><b>true</b> to release both managed and unmanaged resources; <b>false</b> to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.blinkTimer != null)
				{
					// Release the timer
					this.blinkTimer.Enabled = false;
					this.blinkTimer.Dispose();
					this.blinkTimer = null;
				}
			}
			
			base.Dispose (disposing);
		}

		/// <summary>
		/// Returns a value indicating if the specified <see cref="Object"/> equals the current <see cref="Caret"/>.
		/// </summary>
		/// <param name="obj">An <see cref="Object"/> to compare with the current <see cref="Caret"/>.</param>
		/// <returns>A value indicating whether the objects are equal.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null)
				return false;
			else if (obj is Caret)
			{
				Caret comp = (Caret)obj;
				if ((this.BlinkInterval == comp.BlinkInterval) &&
					(this.InsertWidth == comp.InsertWidth))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Returns a hash code for the current <see cref="Caret"/> object.
		/// </summary>
		/// <returns>A hash code for the current <see cref="Caret"/>.</returns>
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		/// <summary>
		/// Gets or sets the width measured in pixels of the caret when it isn't an overwrite caret.
		/// </summary>
		/// <value>A <b>byte</b> that specifies the width of the caret measured in pixels.</value>
		[
		Category("Appearance"),
		Description("The width of the caret when in insert mode."),
		DefaultValue((byte)2)
		]
		public byte InsertWidth
		{
			get 
			{
				return this.insertWidth;
			}
			set 
			{
				if ((value == 0) || (value > 8))
					throw new ApplicationException("Invalid insert width.");
				this.SetVisibleState(false);
				this.insertWidth = value;
				ResetBlink();
			}
		}

		/// <summary>
		/// Gets or sets the zero-based character position of the caret relative to the beginning of the text.
		/// </summary>
		/// <value>An <see cref="Int32"/> that specifies the character position.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public int Offset 
		{
			get 
			{
				return this.syntaxEditor.SelectedView.Selection.EndOffset;
			}
			set 
			{
				this.syntaxEditor.SelectedView.Selection.CollapseTo(value);
			}
		}

		/// <summary>
		/// Gets the zero-based line and character indices of the location of the caret.
		/// </summary>
		/// <value>A <see cref="Position"/> that contains the zero-based line and character indices.</value>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Position Position
		{
			get
			{
				return this.syntaxEditor.SelectedView.Selection.EndPosition;
			}
		}


	}
}
