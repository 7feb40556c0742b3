using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Holds the brushes, pens, fonts, string formats and text painters that a <see cref="SyntaxEditor"/> renders with,
	/// creating each on first use and dropping it when the settings it was made from change.
	/// </summary>
	internal class PaintCache : DisposableObject {

		private SyntaxEditor editor;
		private Font font;
		private Hashtable fonts = new Hashtable();
		private Hashtable painters = new Hashtable();
		private Hashtable brushes = new Hashtable();
		private Hashtable items = new Hashtable();
		private StringFormat textStringFormat;
		private StringFormat lineNumberMarginStringFormat;
		private StringFormat userMarginStringFormat;
		private HighlightingStyle collapsedTextHighlightingStyle;
		private HighlightingStyle fieldHighlightingStyle;
		private HighlightingStyle dependentFieldHighlightingStyle;

		/// <summary>
		/// The style of collapsed outlining text when the language defines none.
		/// </summary>
		private static readonly HighlightingStyle DefaultCollapsedTextHighlightingStyle = new HighlightingStyle("CollapsedText", "Collapsed Text", SystemColors.GrayText, Color.Empty, false, false, false);

		/// <summary>
		/// The style of a code snippet field when the language defines none.
		/// </summary>
		private static readonly HighlightingStyle DefaultFieldHighlightingStyle = new HighlightingStyle("CodeSnippetField", "Code Snippet Field", Color.Empty, Color.FromArgb(0xff, 0xe4, 0xb5), false, false, false);

		/// <summary>
		/// The style of a code snippet field that repeats another field, when the language defines none.
		/// </summary>
		private static readonly HighlightingStyle DefaultDependentFieldHighlightingStyle = new HighlightingStyle("CodeSnippetDependentField", "Code Snippet Dependent Field", Color.Empty, Color.FromArgb(0xff, 0xf5, 0xe1), false, false, false);

		/// <summary>
		/// Initializes a new instance of the <see cref="PaintCache"/> class.
		/// </summary>
		/// <param name="editor">The <see cref="SyntaxEditor"/> that renders with the cache.</param>
		internal PaintCache(SyntaxEditor editor) {
			this.editor = editor;
		}

		/// <summary>
		/// Releases the resources used by the cache.
		/// </summary>
		/// <param name="disposing">Whether managed resources should be released.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				ResetFontMetrics();
				ResetFonts();
				ResetBrushAndPenItems();
				ResetStringFormat();
				editor = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets whether the disabled background fills apply.
		/// </summary>
		private bool UseDisabledFills {
			get { return !editor.Enabled || (editor.UseDisabledRenderingForReadOnlyMode && editor.Document.ReadOnly); }
		}

		/// <summary>
		/// Drops the brushes and pens so that they are made again from the current colors.
		/// </summary>
		internal void ResetBrushAndPenItems() {
			foreach (IDisposable item in items.Values)
				item.Dispose();
			items.Clear();
			foreach (IDisposable brush in brushes.Values)
				brush.Dispose();
			brushes.Clear();
		}

		/// <summary>
		/// Called when a background fill changes.  The fills draw themselves, so nothing made from them is kept.
		/// </summary>
		internal void ResetBackgroundFills() {
		}

		/// <summary>
		/// Drops the text painters, whose character widths depend on the font.
		/// </summary>
		internal void ResetFontMetrics() {
			foreach (TextPainter painter in painters.Values)
				painter.Dispose();
			painters.Clear();
		}

		/// <summary>
		/// Drops the fonts made for the highlighting styles.
		/// </summary>
		internal void ResetFonts() {
			foreach (Font styleFont in fonts.Values)
				styleFont.Dispose();
			fonts.Clear();
		}

		/// <summary>
		/// Drops the string formats so that they are made again from the current alignments.
		/// </summary>
		internal void ResetStringFormat() {
			if (textStringFormat != null)
				textStringFormat.Dispose();
			if (lineNumberMarginStringFormat != null)
				lineNumberMarginStringFormat.Dispose();
			if (userMarginStringFormat != null)
				userMarginStringFormat.Dispose();
			textStringFormat = null;
			lineNumberMarginStringFormat = null;
			userMarginStringFormat = null;
		}

		/// <summary>
		/// Sets the font of the text area.
		/// </summary>
		/// <param name="font">The new <see cref="Font"/>.</param>
		internal void SetFont(Font font) {
			this.font = font;
			ResetFonts();
		}

		/// <summary>
		/// Sets the highlighting style of collapsed outlining text.
		/// </summary>
		/// <param name="style">The language's <see cref="HighlightingStyle"/>, or <c>null</c> for the default.</param>
		internal void SetCollapsedTextHighlightingStyle(HighlightingStyle style) {
			collapsedTextHighlightingStyle = style;
		}

		/// <summary>
		/// Sets the highlighting style of code snippet fields.
		/// </summary>
		/// <param name="style">The language's <see cref="HighlightingStyle"/>, or <c>null</c> for the default.</param>
		internal void SetFieldHighlightingStyle(HighlightingStyle style) {
			fieldHighlightingStyle = style;
		}

		/// <summary>
		/// Sets the highlighting style of dependent code snippet fields.
		/// </summary>
		/// <param name="style">The language's <see cref="HighlightingStyle"/>, or <c>null</c> for the default.</param>
		internal void SetDependentFieldHighlightingStyle(HighlightingStyle style) {
			dependentFieldHighlightingStyle = style;
		}

		/// <summary>
		/// Gets the highlighting style of collapsed outlining text.
		/// </summary>
		internal HighlightingStyle GetCollapsedTextHighlightingStyle() {
			return (collapsedTextHighlightingStyle != null ? collapsedTextHighlightingStyle : DefaultCollapsedTextHighlightingStyle);
		}

		/// <summary>
		/// Gets the highlighting style of code snippet fields.
		/// </summary>
		internal HighlightingStyle GetFieldHighlightingStyle() {
			return (fieldHighlightingStyle != null ? fieldHighlightingStyle : DefaultFieldHighlightingStyle);
		}

		/// <summary>
		/// Gets the highlighting style of dependent code snippet fields.
		/// </summary>
		internal HighlightingStyle GetDependentFieldHighlightingStyle() {
			return (dependentFieldHighlightingStyle != null ? dependentFieldHighlightingStyle : DefaultDependentFieldHighlightingStyle);
		}

		/// <summary>
		/// Gets the font that renders text in the specified style.
		/// </summary>
		/// <param name="style">The <see cref="HighlightingStyle"/>.</param>
		internal Font GetFont(HighlightingStyle style) {
			Font baseFont = (font != null ? font : editor.Font);
			if ((style == null) || (!style.Bold && !style.Italic && !style.Underline))
				return baseFont;

			FontStyle fontStyle = (style.Bold ? FontStyle.Bold : FontStyle.Regular) | (style.Italic ? FontStyle.Italic : FontStyle.Regular) | (style.Underline ? FontStyle.Underline : FontStyle.Regular);
			Font styleFont = (Font)fonts[fontStyle];
			if (styleFont == null) {
				styleFont = new Font(baseFont, fontStyle);
				fonts[fontStyle] = styleFont;
			}
			return styleFont;
		}

		/// <summary>
		/// Gets the font of the line end glyphs.
		/// </summary>
		internal Font GetEndOfLineFont() {
			return GetFont(null);
		}

		/// <summary>
		/// Gets the text painter, with its brushes and character widths, of the specified style.
		/// </summary>
		/// <param name="graphics">The device context that measures the characters.</param>
		/// <param name="style">The <see cref="HighlightingStyle"/>.</param>
		internal TextPainter GetTextPainter(Graphics graphics, HighlightingStyle style) {
			TextPainter painter = (TextPainter)painters[style];
			if (painter == null) {
				painter = new TextPainter(graphics, style, GetFont(style), GetTextStringFormat());
				painters[style] = painter;
			}
			return painter;
		}

		/// <summary>
		/// Gets the width of a character rendered in the specified style.
		/// </summary>
		/// <param name="graphics">The device context that measures the character.</param>
		/// <param name="c">The character.</param>
		/// <param name="style">The <see cref="HighlightingStyle"/>.</param>
		internal float GetCharacterWidth(Graphics graphics, char c, HighlightingStyle style) {
			if (c < TextPainter.CacheSize)
				return GetTextPainter(graphics, style).GetCharWidth(c);
			return graphics.MeasureString(c.ToString(), GetFont(style), 1024, GetTextStringFormat()).Width;
		}

		/// <summary>
		/// Gets the width of a string rendered in the specified style.
		/// </summary>
		/// <param name="graphics">The device context that measures the string.</param>
		/// <param name="text">The string.</param>
		/// <param name="style">The <see cref="HighlightingStyle"/>.</param>
		internal float GetStringWidth(Graphics graphics, string text, HighlightingStyle style) {
			return graphics.MeasureString(text, GetFont(style), int.MaxValue, GetTextStringFormat()).Width;
		}

		/// <summary>
		/// Gets the string format that text is rendered and measured with.
		/// </summary>
		internal StringFormat GetTextStringFormat() {
			if (textStringFormat == null) {
				textStringFormat = new StringFormat(StringFormat.GenericTypographic);
				textStringFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces | StringFormatFlags.NoWrap;
			}
			return textStringFormat;
		}

		/// <summary>
		/// Gets the string format of the line numbers.
		/// </summary>
		internal StringFormat GetLineNumberMarginStringFormat() {
			if (lineNumberMarginStringFormat == null)
				lineNumberMarginStringFormat = DrawingHelper.GetStringFormat(editor.LineNumberMarginTextAlignment, StringAlignment.Center, StringTrimming.None, false, false);
			return lineNumberMarginStringFormat;
		}

		/// <summary>
		/// Gets the string format of the user margin text.
		/// </summary>
		internal StringFormat GetUserMarginStringFormat() {
			if (userMarginStringFormat == null)
				userMarginStringFormat = DrawingHelper.GetStringFormat(editor.UserMarginTextAlignment, StringAlignment.Center, StringTrimming.None, false, false);
			return userMarginStringFormat;
		}

		/// <summary>
		/// Gets a solid brush of the specified color.
		/// </summary>
		/// <param name="color">The <see cref="Color"/>.</param>
		internal Brush GetBrush(Color color) {
			Brush brush = (Brush)brushes[color];
			if (brush == null) {
				brush = new SolidBrush(color);
				brushes[color] = brush;
			}
			return brush;
		}

		/// <summary>
		/// Gets the brush kept under the specified name, making it with the specified color.
		/// </summary>
		private Brush GetNamedBrush(string name, Color color) {
			Brush brush = (Brush)items[name];
			if (brush == null) {
				brush = new SolidBrush(color);
				items[name] = brush;
			}
			return brush;
		}

		/// <summary>
		/// Gets the pen kept under the specified name, making it with the specified color and dash style.
		/// </summary>
		private Pen GetNamedPen(string name, Color color, DashStyle dashStyle) {
			Pen pen = (Pen)items[name];
			if (pen == null) {
				pen = new Pen(color);
				if (dashStyle != DashStyle.Custom)
					pen.DashStyle = dashStyle;
				items[name] = pen;
			}
			return pen;
		}

		internal Brush GetLineNumberMarginForeBrush() {
			return GetNamedBrush("LineNumberMarginFore", editor.LineNumberMarginForeColor);
		}

		internal Brush GetCurrentLineBrush() {
			return GetNamedBrush("CurrentLine", editor.CurrentLineHighlightBackColor);
		}

		internal Brush GetSelectionBrush() {
			return GetNamedBrush("Selection", editor.SelectedTextBackColor);
		}

		/// <summary>
		/// Gets the brush of the selection when the editor does not have the focus: the selection color faded toward the window color.
		/// </summary>
		internal Brush GetInactiveSelectionBrush() {
			return GetNamedBrush("InactiveSelection", UIColor.FromMix(editor.SelectedTextBackColor, SystemColors.Window, 0.5f).ToColor());
		}

		internal Brush GetSelectedTextBrush() {
			return GetNamedBrush("SelectedText", editor.SelectedTextForeColor);
		}

		internal Brush GetBracketBackBrush() {
			return GetNamedBrush("BracketBack", editor.BracketHighlightBackColor);
		}

		internal Brush GetBracketForeBrush() {
			return GetNamedBrush("BracketFore", editor.BracketHighlightForeColor);
		}

		internal Brush GetWhitespaceBrush() {
			return GetNamedBrush("WhitespaceSpace", editor.WhitespaceSpaceForeColor);
		}

		internal Pen GetWhitespacePen() {
			return GetNamedPen("WhitespaceTab", editor.WhitespaceTabForeColor, DashStyle.Solid);
		}

		internal Pen GetSelectedTextPen() {
			return GetNamedPen("SelectedText", editor.SelectedTextForeColor, DashStyle.Solid);
		}

		internal Pen GetBracketBorderPen() {
			return GetNamedPen("BracketBorder", editor.BracketHighlightBorderColor, DashStyle.Solid);
		}

		internal Pen GetCurrentLineBorderPen() {
			return GetNamedPen("CurrentLineBorder", editor.CurrentLineHighlightBorderColor, DashStyle.Solid);
		}

		internal Pen GetIndentationGuidePen() {
			return GetNamedPen("IndentationGuide", editor.IndentationGuideColor, DashStyle.Dot);
		}

		internal Pen GetWordWrapGlyphPen() {
			return GetNamedPen("WordWrapGlyph", editor.WordWrapGlyphColor, DashStyle.Solid);
		}

		internal Pen GetContentDividerPen() {
			return GetNamedPen("ContentDivider", editor.ContentDividerColor, editor.ContentDividerDashStyle);
		}

		internal Pen GetIndicatorMarginBorderPen() {
			return GetNamedPen("IndicatorMarginBorder", editor.IndicatorMarginBorderColor, editor.IndicatorMarginBorderDashStyle);
		}

		internal Pen GetLineNumberMarginBorderPen() {
			return GetNamedPen("LineNumberMarginBorder", editor.LineNumberMarginBorderColor, editor.LineNumberMarginBorderDashStyle);
		}

		internal Pen GetUserMarginBorderPen() {
			return GetNamedPen("UserMarginBorder", editor.UserMarginBorderColor, editor.UserMarginBorderDashStyle);
		}

		internal Pen GetSelectionMarginBorderPen() {
			return GetNamedPen("SelectionMarginBorder", editor.SelectionMarginBorderColor, editor.SelectionMarginBorderDashStyle);
		}

		internal Pen GetWordWrapMarginBorderPen() {
			return GetNamedPen("WordWrapMarginBorder", editor.WordWrapMarginBorderColor, editor.WordWrapMarginBorderDashStyle);
		}

		internal void RenderIndicatorMarginBackground(Graphics graphics, Rectangle bounds) {
			editor.IndicatorMarginBackgroundFill.Draw(graphics, bounds);
		}

		internal void RenderLineNumberMarginBackground(Graphics graphics, Rectangle bounds) {
			(UseDisabledFills ? editor.LineNumberMarginDisabledBackgroundFill : editor.LineNumberMarginBackgroundFill).Draw(graphics, bounds);
		}

		internal void RenderUserMarginBackground(Graphics graphics, Rectangle bounds) {
			(UseDisabledFills ? editor.UserMarginDisabledBackgroundFill : editor.UserMarginBackgroundFill).Draw(graphics, bounds);
		}

		internal void RenderSelectionMarginBackground(Graphics graphics, Rectangle bounds) {
			(UseDisabledFills ? editor.SelectionMarginDisabledBackgroundFill : editor.SelectionMarginBackgroundFill).Draw(graphics, bounds);
		}

		internal void RenderTextAreaBackground(Graphics graphics, Rectangle bounds) {
			(UseDisabledFills ? editor.TextAreaDisabledBackgroundFill : editor.TextAreaBackgroundFill).Draw(graphics, bounds);
		}

		internal void RenderWordWrapMarginBackground(Graphics graphics, Rectangle bounds) {
			editor.WordWrapMarginBackgroundFill.Draw(graphics, bounds);
		}

	}
}
