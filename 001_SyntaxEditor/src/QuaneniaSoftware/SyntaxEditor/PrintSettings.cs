using System;
using System.Drawing.Printing;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.ComponentModel;


namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Provides the printing settings for a <see cref="SyntaxEditor"/>.
	/// </summary>
	[TypeConverter(typeof(QuaneniaSoftware.ComponentModel.ExpandableNullableObjectConverter))]
	public class PrintSettings : DisposableObject {
		
		private string						documentTitle = "Printed by Quanenia Software SyntaxEditor";
		private bool						expandOutliningNodes = true;
		private bool						lineNumberMarginVisible;
		private string						pageTextFormat = "Page {0} of {1}";
		private System.Drawing.Printing.PrintDocument printDocument;
		private int							pageNumber = 1;
		private Range						range;
		private EditorView					previewView;
		private SyntaxEditor				syntaxEditor;
		private bool						whitespaceLineEndsVisible;
		private bool						whitespaceSpacesVisible;
		private bool						whitespaceTabsVisible;
		private WordWrapType				wordWrap = WordWrapType.Word;
		private bool						wordWrapGlyphVisible = true;

		/// <summary>
		/// Initializes a new instance of the <see cref="PrintSettings"/> class.
		/// </summary>
		/// <param name="syntaxEditor">The <see cref="SyntaxEditor"/> instance that owns the instance.</param>
		internal PrintSettings(SyntaxEditor syntaxEditor) {
			this.syntaxEditor = syntaxEditor;
			
			printDocument = new PrintDocument();
			printDocument.PrinterSettings.FromPage = 1;
			printDocument.PrinterSettings.ToPage = 999;
			printDocument.BeginPrint += new PrintEventHandler(OnBeginPrint);
			printDocument.EndPrint += new PrintEventHandler(OnEndPrint);
			printDocument.PrintPage += new PrintPageEventHandler(OnPrintPage);
		}

		/// <summary>
		/// Raised when printing has begun.
		/// </summary>
		/// <param name="sender">The object that raised the message.</param>
		/// <param name="e">A <see cref="PrintEventArgs"/> that describes the event arguments.</param>
		private void OnBeginPrint(object sender, PrintEventArgs e) {
			range = new Range(0, int.MaxValue);
			if (printDocument.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection) {
				if (syntaxEditor.SelectedView.Selection.Length > 0)
					range = new Range(syntaxEditor.SelectedView.Selection.FirstOffset, syntaxEditor.SelectedView.Selection.LastOffset - 1);
			}
			previewView = new EditorView(syntaxEditor, EditorDefaults.First, true, range);
			previewView.SetDisplayLines(new DisplayLineCollection(syntaxEditor, true));
			pageNumber = -1;
		}

		/// <summary>
		/// Raised when printing has ended.
		/// </summary>
		/// <param name="sender">The object that raised the message.</param>
		/// <param name="e">A <see cref="PrintEventArgs"/> that describes the event arguments.</param>
		private void OnEndPrint(object sender, PrintEventArgs e) {
			previewView.Dispose();
			previewView = null;
		}
		
		/// <summary>
		/// Raised when a page has been created and is ready for printing.
		/// </summary>
		/// <param name="sender">The object that raised the message.</param>
		/// <param name="e">A <see cref="PrintPageEventArgs"/> that describes the event arguments.</param>
		private void OnPrintPage(object sender, PrintPageEventArgs e) {
			int firstDisplayLineIndex;
			if (previewView.Bounds != e.MarginBounds) {
				previewView.Arrange(e.MarginBounds);
				DisplayLineCollection displayLines = previewView.DisplayLines;
				int newWidth = (wordWrap == WordWrapType.None ? int.MaxValue : previewView.TextAreaBounds.Width);
				displayLines.SetWrapWidth(newWidth);
				previewView.DisplayLines.Rebuild();
			}

			if (pageNumber == -1) {
				pageNumber = 1;
				switch (printDocument.PrinterSettings.PrintRange) {
					case System.Drawing.Printing.PrintRange.Selection:
						previewView.FirstVisibleDisplayLineIndex = previewView.DisplayLines.IndexOf(range.Min);
						break;
					
					case System.Drawing.Printing.PrintRange.SomePages:
						firstDisplayLineIndex = previewView.VisibleDisplayLineCount * (printDocument.PrinterSettings.FromPage - 1);
						if (firstDisplayLineIndex >= 0) {
							if ((firstDisplayLineIndex >= previewView.DisplayLines.Count) || (pageNumber > printDocument.PrinterSettings.ToPage)) {
								e.Cancel = true;
								return;
							} else
								previewView.FirstVisibleDisplayLineIndex = firstDisplayLineIndex;
						} else {
							e.Cancel = true;
							return;
						}
						break;
				}
			}

			e.HasMorePages = previewView.RenderPage(e.Graphics);
			e.Graphics.SetClip(e.PageBounds);

			switch (printDocument.PrinterSettings.PrintRange) {
				case System.Drawing.Printing.PrintRange.Selection:
					if (previewView.FirstVisibleDisplayLineIndex > previewView.DisplayLines.IndexOf(range.Max))
						e.HasMorePages = false;
					break;
			
				case System.Drawing.Printing.PrintRange.SomePages:
					if (printDocument.PrinterSettings.FromPage + pageNumber > printDocument.PrinterSettings.ToPage)
						e.HasMorePages = false;
					break;
			
			}

			using (StringFormat format = DrawingHelper.GetStringFormat(StringAlignment.Center, StringAlignment.Near, StringTrimming.None, false, false)) {
				
				using (Font font = new Font("FONT_NAME", 10)) {

					if (documentTitle != null) {
						Rectangle headerRectangle = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top - font.Height - 5, e.MarginBounds.Width, font.Height);
						e.Graphics.DrawString(documentTitle, font, SystemBrushes.WindowText, headerRectangle, format);
					}

					//Calculate display counts
					int displayPageCount;
					if (printDocument.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.SomePages)
						displayPageCount = printDocument.PrinterSettings.ToPage - printDocument.PrinterSettings.FromPage + 1;
					else {
						int count = previewView.DisplayLines.Count;
						if (printDocument.PrinterSettings.PrintRange == System.Drawing.Printing.PrintRange.Selection)
							count = previewView.DisplayLines.IndexOf(range.Max) - previewView.DisplayLines.IndexOf(range.Min) + 1;
						int displayDivisor = previewView.VisibleDisplayLineCount;
						if (displayDivisor == 0)
							displayDivisor = 1;
						displayPageCount = (count / displayDivisor) + 1;
					}
				
					Rectangle footerRectangle = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Bottom + 4, e.MarginBounds.Width, font.Height);
					e.Graphics.DrawString(string.Format(pageTextFormat, pageNumber++, displayPageCount), font, SystemBrushes.WindowText, footerRectangle, format);
				}
			}
		}

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				syntaxEditor = null;
			}
			
			base.Dispose(disposing);
		}

		/// <summary>
		/// Gets or sets the document title that should appear at the top of every page.
		/// </summary>
		/// <value>The document title that should appear at the top of every page.</value>
		[DefaultValue("Printed by Quanenia Software SyntaxEditor")]
		[Category("Appearance")]
		[Description("Designates the document title that should appear at the top of every page.")]
		public string DocumentTitle {
			get {
				return documentTitle;
			}
			set {
				documentTitle = value;
			}
		}
		
		/// <summary>
		/// Determines whether the specified <see cref="object"/>  is equal to the current instance.
		/// </summary>
		/// <param name="obj">The <see cref="object"/> to compare with the current instance.</param>
		/// <returns>True if the specified <see cref="object"/> is equal to the current instance; otherwise false.</returns>
		public override bool Equals(object obj) {
			if (obj != null) {
				if (obj is PrintSettings) {
					PrintSettings compareTo = (PrintSettings)obj;
					return ((documentTitle == compareTo.DocumentTitle) &&
								(pageTextFormat == compareTo.PageTextFormat));
				}
			}
			return false;
		}

		/// <summary>
		/// Gets or sets whether to expand collapsed outlining nodes for printing.
		/// </summary>
		/// <value>
		/// Whether to expand collapsed outlining nodes for printing.
		/// </value>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Whether to expand collapsed outlining nodes for printing.")]
		public bool ExpandOutliningNodes {
			get {
				return expandOutliningNodes;
			}
			set {
				expandOutliningNodes = value;
			}
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>A hash code for the current <see cref="object"/>.</returns>
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Gets or sets whether to show the line number margin on a page.
		/// </summary>
		/// <value>
		/// Whether to show the line number margin on a page.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to show the line number margin on a page.")]
		[DefaultValue(false)]
		public bool LineNumberMarginVisible {
			get {
				return lineNumberMarginVisible;
			}
			set {
				lineNumberMarginVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the format to use when displaying the page number on a page.
		/// </summary>
		/// <value>The format to use when displaying the page number on the page.</value>
		[DefaultValue("Page {0} of {1}")]
		[Category("Appearance")]
		[Description("Designates the format to use when displaying the page number on a page.")]
		public string PageTextFormat {
			get {
				return pageTextFormat;
			}
			set {
				pageTextFormat = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="PrintDocument"/> that is managing the print page generation process.
		/// </summary>
		/// <value>The <see cref="PrintDocument"/> that is managing the print page generation process.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public System.Drawing.Printing.PrintDocument PrintDocument {
			get {
				return printDocument;
			}
		}
		
		/// <summary>
		/// Gets or sets whether to show an end-of-line character in place of line feeds on a page.
		/// </summary>
		/// <value>Whether to show an end-of-line character in place of line feeds on a page.</value>
		[DefaultValue(false)]
		[Category("Appearance")]
		[Description("Whether to show an end-of-line character in place of line feeds on a page.")]
		public bool WhitespaceLineEndsVisible {
			get {
				return whitespaceLineEndsVisible;
			}
			set {
				whitespaceLineEndsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to display a space glyph in place of spaces on a page.
		/// </summary>
		/// <value>Whether to display a space glyph in place of spaces on a page.</value>
		[Category("Appearance")]
		[Description("Whether to display a space glyph in place of spaces on a page.")]
		[DefaultValue(false)]
		public bool WhitespaceSpacesVisible {
			get {
				return whitespaceSpacesVisible;
			}
			set {
				whitespaceSpacesVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to display a tab glyph in place of tabs on a page.
		/// </summary>
		/// <value>Whether to display a tab glyph in place of tabs on a page.</value>
		[Category("Appearance")]
		[Description("Whether to display a tab glyph in place of tabs on a page.")]
		[DefaultValue(false)]
		public bool WhitespaceTabsVisible {
			get {
				return whitespaceTabsVisible;
			}
			set {
				whitespaceTabsVisible = value;
			}
		}

		/// <summary>
		/// Gets or sets the type of word wrapping to perform.
		/// </summary>
		/// <value>The type of word wrapping to perform.</value>
		[Category("Appearance")]
		[Description("The type of word wrapping to perform.")]
		[DefaultValue(WordWrapType.Word)]
		public WordWrapType WordWrap {
			get {
				return wordWrap;
			}
			set {
				wordWrap = value;
			}
		}

		/// <summary>
		/// Gets or sets whether to draw a word wrap glyph along the right side of lines with soft line breaks.
		/// </summary>
		/// <value>
		/// Whether to draw a word wrap glyph along the right side of lines with soft line breaks.
		/// </value>
		[Category("Appearance")]
		[Description("Whether to draw a word wrap glyph along the right side of lines with soft line breaks.")]
		[DefaultValue(true)]
		public bool WordWrapGlyphVisible {
			get {
				return wordWrapGlyphVisible;
			}
			set {
				wordWrapGlyphVisible = value;
			}
		}

	}
}
