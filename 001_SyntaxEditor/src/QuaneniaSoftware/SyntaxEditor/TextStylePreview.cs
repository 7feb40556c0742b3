using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
	
	/// <summary>
	/// Represents a control that previews a <see cref="TextStyle"/>.
	/// </summary>
	[ToolboxBitmap(typeof(TextStylePreview))]
	[ToolboxItem(true)]
	public class TextStylePreview : QuaneniaSoftware.WinUICore.UIControl
	{
										
		private bool		textBorderVisible = false;
		private bool		textSquiggleLineVisible = false;
		private Color		textSquiggleLineColor = Color.Green;
		
	/// <summary>
	/// Initializes a new instance of the <b>TextStylePreview</b> class.
	/// </summary>
	public TextStylePreview()
	{
		SetStyle(ControlStyles.SupportsTransparentBackColor, true);
		Text = "AaBbCcXxYyZz";
		ResetBackColor();
		ResetFont();
		ResetForeColor();
		ResetTextSquiggleLineColor();
	}
	
	/// <summary>
	/// Gets or sets the background color for the control.
	/// </summary>
	/// <value>
	/// The background <see cref="Color"/> for the control.
	/// </value>
	[EditorBrowsable(EditorBrowsableState.Always)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[Browsable(true)]
	public override Color BackColor { set { base.BackColor = value; } get { return base.BackColor; } }

	/// <summary>
	/// Resets the value of the <see cref="BackColor"/> property back to the default value.
	/// </summary>
	public override void ResetBackColor()
	{
		BackColor = SystemColors.Window;
	}
	
	/// <summary>
	/// Determines whether the <see cref="BackColor"/> property should be serialized at design time.
	/// </summary>
	/// <returns>
	/// <see langword="true"/> if the property should be serialized; otherwise, <see langword="false"/>.
	/// </returns>
	protected virtual bool ShouldSerializeBackColor()
	{
		return BackColor!=SystemColors.Window;
	}
	
	/// <summary>
	/// Gets the default size of the control.
	/// </summary>
	/// <value>
	/// A <see cref="Size"/> which represents the following size for the default control:
	///		<b>200 x 300</b>
	/// </value>
	protected override Size DefaultSize { get { return new Size(200,300); } }

	/// <summary>
	/// Gets or sets the font for the control.
	/// </summary>
	/// <value>
	/// The <see cref="Font"/> for the control.
	/// </value>
	[EditorBrowsable(EditorBrowsableState.Always)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[Browsable(true)]
	public override Font Font { set { base.Font = value; } get { return base.Font; } }

	/// <summary>
	/// Resets the value of the <see cref="Font"/> property back to the default value.
	/// </summary>
	public override void ResetFont()
	{
		Font = new Font("Verdana", 10);
	}
	
	/// <summary>
	/// Determines whether the <see cref="Font"/> property should be serialized at design time.
	/// </summary>
	/// <returns>
	/// <see langword="true"/> if the property should be serialized; otherwise, <see langword="false"/>.
	/// </returns>
	protected virtual bool ShouldSerializeFont()
	{
		return Font==null || !Font.Equals(new Font("Tahoma", 10));
	}

	/// <summary>
	/// Gets or sets the foreground color for the control.
	/// </summary>
	/// <value>
	/// The foreground <see cref="Color"/> for the control.
	/// </value>
	[EditorBrowsable(EditorBrowsableState.Always)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
	[Browsable(true)]
	public override Color ForeColor { set { base.ForeColor = value; } get { return base.ForeColor; } }

	/// <summary>
	/// Resets the value of the <see cref="ForeColor"/> property back to the default value.
	/// </summary>
	public override void ResetForeColor()
	{
		ForeColor = SystemColors.WindowText;
	}
	
	/// <summary>
	/// Determines whether the <see cref="ForeColor"/> property should be serialized at design time.
	/// </summary>
	/// <returns>
	/// <see langword="true"/> if the property should be serialized; otherwise, <see langword="false"/>.
	/// </returns>
	protected virtual bool ShouldSerializeForeColor()
	{
		return ForeColor!=SystemColors.WindowText;
	}

	/// <summary>
	/// Renders the visual appearance of the control.
	/// </summary>
	/// <param name="e">A <see cref="PaintEventArgs"/> that contains the information for painting.</param>
	protected override void OnRender(PaintEventArgs e)
	{
		// Check background color
		if (BackColor!=Color.Empty)
		{
			// Create the background brush if necessary
			using (SolidBrush backgroundBrush = new SolidBrush(BackColor))
				e.Graphics.FillRectangle(backgroundBrush, ClientRectangle);
		}
		
		// Create the default StringFormat object
		int								x;
		Point[]							points;
		StringFormat					format = DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Center, StringTrimming.None, false, false);

		// Create brush
		SolidBrush						brush = new SolidBrush(ForeColor);
			
		// Measure string
		SizeF							stringSize = e.Graphics.MeasureString(Text, Font, int.MaxValue, format);

		// Calculate text string bounds
		Rectangle						textBounds = Rectangle.Ceiling(new RectangleF(ClientRectangle.Left + (float)((ClientRectangle.Width-Math.Round(stringSize.Width))/2), ClientRectangle.Top + (float)((ClientRectangle.Height-Math.Round(stringSize.Height))/2), stringSize.Width, stringSize.Height));

		// Draw string
		e.Graphics.DrawString(Text, Font, brush, textBounds, format);
		
		// Dispose of brush
		brush.Dispose();
		
		// Dispose of StringFormat
		format.Dispose();

		// Check border visible
		if (textBorderVisible)
		{
			// Create pen
			Pen penText = new Pen(ForeColor);
			
			// Draw rectangle
			e.Graphics.DrawRectangle(penText, textBounds);
			
			// Dispose of pen
			penText.Dispose();
		}

		// Check squiggle visible
		if (textSquiggleLineVisible)
		{
			int					width = textBounds.Width / 4;
			Pen					penSquiggle = new Pen(textSquiggleLineColor);

			// Draw squiggle segments
			for (int i = 0; i < width; i++)
			{
				x = textBounds.Left + (i * 4);

				points = new Point[3];
				points[0] = new Point(x, textBounds.Bottom - 1);
				points[1] = new Point(x + 1, textBounds.Bottom - 2);
				points[2] = new Point(x + 3, textBounds.Bottom);

				e.Graphics.DrawLines(penSquiggle, points);
			}
		
			// Dispose of pen
			penSquiggle.Dispose();
		}
		
		// Draw Rectangle around the control.
		e.Graphics.DrawRectangle(SystemPens.ControlDark, base.ClientRectangle.Left, base.ClientRectangle.Top, base.ClientRectangle.Width - 1, base.ClientRectangle.Height - 1);
	}
	
	/// <summary>
	/// Gets or sets the control's text.
	/// </summary>
	/// <value>The <see cref="String"/> value containing the text for the control.</value>
	[DefaultValue("AaBbCcXxYyZz")]
	public override string Text { 
		get { return base.Text; }
		set
		{
			if (base.Text != value)
			{
				base.Text = value;
				Invalidate();
			}
		}
	}
	
	/// <summary>
	/// Gets or sets whether the text border should be visible.
	/// </summary>
	/// <value>
	/// <b>true</b> if the text border should be visible; otherwise, <b>false</b>.
	/// The default value is <b>false</b>.
	/// </value>
	[
	Category("Appearance"),
	DefaultValue(false),
	Description("Whether the text border should be visible.")]
	public bool TextBorderVisible {
		get { return textBorderVisible; }
		set
		{
			if (textBorderVisible != value)
			{
				textBorderVisible = value;
				Invalidate();
			}
		}
	}

	/// <summary>
	/// Gets or sets the text squiggle line color.
	/// </summary>
	/// <value>A <see cref="Color"/> for the text squiggle line.</value>
	[
	Category("Appearance"),
	Description("The text squiggle line color.")]
	public Color TextSquiggleLineColor {
		get { return textSquiggleLineColor; }
		set
		{
			if (textSquiggleLineColor != value)
			{
				textSquiggleLineColor = value;
				Invalidate();
			}
		}
	}

	/// <summary>
	/// Resets the value of the <see cref="TextSquiggleLineColor"/> property back to the default value.
	/// </summary>
	public virtual void ResetTextSquiggleLineColor()
	{
		TextSquiggleLineColor = Color.Green;
	}

	/// <summary>
	/// Determines whether the <see cref="TextSquiggleLineColor"/> property should be serialized at design time.
	/// </summary>
	/// <returns>
	/// <see langword="true"/> if the property should be serialized; otherwise, <see langword="false"/>.
	/// </returns>
	protected virtual bool ShouldSerializeTextSquiggleLineColor()
	{
		return TextSquiggleLineColor != Color.Green;
	}

	/// <summary>
	/// Gets or sets whether the text squiggle line should be visible.
	/// </summary>
	/// <value>
	/// <b>true</b> if the text squiggle line should be visible; otherwise, <b>false</b>.
	/// The default value is <b>false</b>.
	/// </value>
	[
	Category("Appearance"),
	DefaultValue(false),
	Description("Whether the text squiggle line should be visible.")]
	public bool TextSquiggleLineVisible {
		get { return textSquiggleLineVisible; }
		set
		{
			if (textSquiggleLineVisible != value)
			{
				textSquiggleLineVisible = value;
				Invalidate();
			}
		}
	}

	}
}
