using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.SyntaxEditor.Commands;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.WinUICore.Input;
using InputModifierKeys = QuaneniaSoftware.WinUICore.Input.ModifierKeys;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a source code editor.
	/// </summary>
	public partial class SyntaxEditor : QuaneniaSoftware.WinUICore.UIControl, ICommandTarget {

		/// <summary>
		/// Gets or sets whether to highlight brackets whenever the caret is anywhere next to a bracket.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to highlight brackets whenever the caret is anywhere next to a bracket.")]
		[DefaultValue(false)]
		public bool BracketHighlightingInclusive {
			get {
				return this.bracketHighlightingInclusive;
			}
			set {
				if (this.bracketHighlightingInclusive != value) {
					this.bracketHighlightingInclusive = value;
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether to highlight brackets.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to highlight brackets.")]
		[DefaultValue(false)]
		public bool BracketHighlightingVisible {
			get {
				return this.bracketHighlightingVisible;
			}
			set {
				if (this.bracketHighlightingVisible != value) {
					this.bracketHighlightingVisible = value;
					foreach (EditorView view in this.Views) {
						if (this.bracketHighlightingVisible) view.BracketHighlighting.UpdateHighlighting();
						else view.BracketHighlighting.ClearHighlighting();
					}
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing the background of a highlighted bracket.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing the background of a highlighted bracket.")]
		public System.Drawing.Color BracketHighlightBackColor {
			get {
				return this.bracketHighlightBackColor;
			}
			set {
				if (this.bracketHighlightBackColor != value) {
					this.bracketHighlightBackColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="BracketHighlightBackColor"/> property to its default value.
		/// </summary>
		public virtual void ResetBracketHighlightBackColor() {
			this.BracketHighlightBackColor = Color.Empty;
		}
		
		/// <summary>
		/// Returns whether the <see cref="BracketHighlightBackColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeBracketHighlightBackColor() {
			return (this.BracketHighlightBackColor != Color.Empty);
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing the border of a highlighted bracket.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing the border of a highlighted bracket.")]
		public System.Drawing.Color BracketHighlightBorderColor {
			get {
				return this.bracketHighlightBorderColor;
			}
			set {
				if (this.bracketHighlightBorderColor != value) {
					this.bracketHighlightBorderColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="BracketHighlightBorderColor"/> property to its default value.
		/// </summary>
		public virtual void ResetBracketHighlightBorderColor() {
			this.BracketHighlightBorderColor = Color.Silver;
		}
		
		/// <summary>
		/// Returns whether the <see cref="BracketHighlightBorderColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeBracketHighlightBorderColor() {
			return (this.BracketHighlightBorderColor != Color.Silver);
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing the foreground of a highlighted bracket.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing the foreground of a highlighted bracket.")]
		public System.Drawing.Color BracketHighlightForeColor {
			get {
				return this.bracketHighlightForeColor;
			}
			set {
				if (this.bracketHighlightForeColor != value) {
					this.bracketHighlightForeColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="BracketHighlightForeColor"/> property to its default value.
		/// </summary>
		public virtual void ResetBracketHighlightForeColor() {
			this.BracketHighlightForeColor = Color.Empty;
		}
		
		/// <summary>
		/// Returns whether the <see cref="BracketHighlightForeColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeBracketHighlightForeColor() {
			return (this.BracketHighlightForeColor != Color.Empty);
		}
		
		/// <summary>
		/// Gets a value that indicates whether to capture the mouse when a mouse key is pressed.
		/// </summary>
		/// <value>
		/// <see langword="true"/> if the mouse is to be captured when a mouse key is pressed; otherwise, <see langword="false"/>.
		/// </value>
		protected override bool CaptureMouseWhenPressed {
			get {
				return true;
			}
		}
		
		/// <summary>
		/// Gets the caret used in the editor.
		/// </summary>
		[Category("Behavior")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Description("The caret used in the editor.")]
		public Caret Caret {
			get {
				return this.caret;
			}
		}
		
		/// <summary>
		/// Returns whether the <see cref="Caret"/> property should be serialized.
		/// </summary>
		/// <returns>
		/// <see langword="true"/> if the <see cref="Caret"/> property should be serialized; otherwise, <see langword="false"/>.
		/// </returns>
		public virtual bool ShouldSerializeCaret() {
			return !(this.Caret.Equals(new Caret(this)));
		}
		
		/// <summary>
		/// Retrieves the width of a space character of the current style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	// Exclude from designer
		[Browsable(false)]
		public int CharacterWidth {
			get {
				return this.characterWidth;
			}
		}
		
		/// <summary>
		/// Gets a System.Windows.Forms.ImageList that can be used to display normalized code snippet images.
		/// </summary>
		/// <value>A fresh instance of a System.Windows.Forms.ImageList that contains 2 images.</value>
		/// <remarks>
		/// This member supports the WinForms infrastructure and is not intended to be used directly from your code.</remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	// Exclude from designer
		[Browsable(false)]
		public static System.Windows.Forms.ImageList CodeSnippetImageList {
			get {
				// Create new ImageList
				System.Windows.Forms.ImageList result = new System.Windows.Forms.ImageList();

				// Set the color depth
				result.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;

				// Add the images
				Icon icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Folder);
				result.Images.Add(icon);
				icon.Dispose();
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.CodeSnippet);
				result.Images.Add(icon);
				icon.Dispose();

				return result;
			}
		}
		
		/// <summary>
		/// Gets the collection of column guides.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ColumnGuideCollection ColumnGuides {
			get {
				return this.columnGuides;
			}
		}
		
		/// <summary>
		/// Gets the collection of command links.
		/// </summary>
		/// <value>The collection of command links.</value>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public CommandLinkCollection CommandLinks {
			get {
				return this.commandLinks;
			}
		}
		
		/// <summary>
		/// Resets the <see cref="CommandLinks"/> property to its default value.
		/// </summary>
		/// <remarks>
		/// This method is typically used only by designers that support the concept of resetting a property to its default value.</remarks>
		public virtual void ResetCommandLinks() {
			this.commandLinks.Clear();
			this.commandLinks.AddRange(new CommandLink[] {
				new CommandLink(new InsertLineBreakCommand(), new KeyBinding(InputModifierKeys.None | InputModifierKeys.Shift | InputModifierKeys.ControlShift, Keys.Return)),
				new CommandLink(new OpenLineCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Return)),
				new CommandLink(new DeleteCommand(), new KeyBinding(InputModifierKeys.None, Keys.Delete)),
				new CommandLink(new DeleteToNextWordCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Delete)),
				new CommandLink(new BackspaceCommand(), new KeyBinding(InputModifierKeys.None | InputModifierKeys.Shift, Keys.Back)),
				new CommandLink(new BackspaceToPreviousWordCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Back)),
				new CommandLink(new CopyToClipboardCommand(), new KeyBinding(InputModifierKeys.Control, Keys.C)),
				new CommandLink(new CopyToClipboardCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Insert)),
				new CommandLink(new CutToClipboardCommand(), new KeyBinding(InputModifierKeys.Control, Keys.X)),
				new CommandLink(new CutToClipboardCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Delete)),
				new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(InputModifierKeys.Control, Keys.V)),
				new CommandLink(new PasteFromClipboardCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Insert)),
				new CommandLink(new UndoCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Z)),
				new CommandLink(new RedoCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Y)),
				new CommandLink(new RedoCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.Z)),
				new CommandLink(new MoveDownCommand(), new KeyBinding(InputModifierKeys.None, Keys.Down)),
				new CommandLink(new MoveUpCommand(), new KeyBinding(InputModifierKeys.None, Keys.Up)),
				new CommandLink(new MoveLeftCommand(), new KeyBinding(InputModifierKeys.None, Keys.Left)),
				new CommandLink(new MoveRightCommand(), new KeyBinding(InputModifierKeys.None, Keys.Right)),
				new CommandLink(new MoveToPreviousWordCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Left)),
				new CommandLink(new MoveToNextWordCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Right)),
				new CommandLink(new MoveToLineStartCommand(), new KeyBinding(InputModifierKeys.None, Keys.Home)),
				new CommandLink(new MoveToLineEndCommand(), new KeyBinding(InputModifierKeys.None, Keys.End)),
				new CommandLink(new MoveToDocumentStartCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Home)),
				new CommandLink(new MoveToDocumentEndCommand(), new KeyBinding(InputModifierKeys.Control, Keys.End)),
				new CommandLink(new MovePageUpCommand(), new KeyBinding(InputModifierKeys.None, Keys.PageUp)),
				new CommandLink(new MovePageDownCommand(), new KeyBinding(InputModifierKeys.None, Keys.PageDown)),
				new CommandLink(new MoveToVisibleTopCommand(), new KeyBinding(InputModifierKeys.Control, Keys.PageUp)),
				new CommandLink(new MoveToVisibleBottomCommand(), new KeyBinding(InputModifierKeys.Control, Keys.PageDown)),
				new CommandLink(new MoveScrollDownCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Down)),
				new CommandLink(new MoveScrollUpCommand(), new KeyBinding(InputModifierKeys.Control, Keys.Up)),
				new CommandLink(new MoveToMatchingBracketCommand(), new KeyBinding(InputModifierKeys.Control, Keys.OemCloseBrackets)),
				new CommandLink(new IndentCommand(), new KeyBinding(InputModifierKeys.None, Keys.Tab)),
				new CommandLink(new OutdentCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Tab)),
				new CommandLink(new SelectDownCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Down)),
				new CommandLink(new SelectUpCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Up)),
				new CommandLink(new SelectLeftCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Left)),
				new CommandLink(new SelectRightCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Right)),
				new CommandLink(new SelectToPreviousWordCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.Left)),
				new CommandLink(new SelectToNextWordCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.Right)),
				new CommandLink(new SelectToLineStartCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.Home)),
				new CommandLink(new SelectToLineEndCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.End)),
				new CommandLink(new SelectToDocumentStartCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.Home)),
				new CommandLink(new SelectToDocumentEndCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.End)),
				new CommandLink(new SelectPageUpCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.PageUp)),
				new CommandLink(new SelectPageDownCommand(), new KeyBinding(InputModifierKeys.Shift, Keys.PageDown)),
				new CommandLink(new SelectToVisibleTopCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.PageUp)),
				new CommandLink(new SelectToVisibleBottomCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.PageDown)),
				new CommandLink(new SelectAllCommand(), new KeyBinding(InputModifierKeys.Control, Keys.A)),
				new CommandLink(new SelectToMatchingBracketCommand(), new KeyBinding(InputModifierKeys.ControlShift, Keys.OemCloseBrackets)),
				new CommandLink(new ToggleOverwriteModeCommand(), new KeyBinding(InputModifierKeys.None, Keys.Insert)),
				new CommandLink(new CollapseSelectionCommand(), new KeyBinding(InputModifierKeys.None, Keys.Escape)),
			});
		}
		
		/// <summary>
		/// Gets or sets whether to show content dividers.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to show content dividers.")]
		[DefaultValue(true)]
		public bool ContentDividersVisible {
			get {
				return this.contentDividersVisible;
			}
			set {
				if (this.contentDividersVisible != value) {
					this.contentDividersVisible = value;
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing content dividers.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing content dividers.")]
		public System.Drawing.Color ContentDividerColor {
			get {
				return this.contentDividerColor;
			}
			set {
				if (this.contentDividerColor != value) {
					this.contentDividerColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="ContentDividerColor"/> property to its default value.
		/// </summary>
		public virtual void ResetContentDividerColor() {
			this.ContentDividerColor = SystemColors.ControlDark;
		}
		
		/// <summary>
		/// Returns whether the <see cref="ContentDividerColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeContentDividerColor() {
			return (this.ContentDividerColor != SystemColors.ControlDark);
		}
		
		/// <summary>
		/// Gets or sets the <see cref="DashStyle"/> to use when drawing content dividers.
		/// </summary>
		[Category("Appearance")]
		[Description("The DashStyle to use when drawing content dividers.")]
		[DefaultValue(DashStyle.Solid)]
		public DashStyle ContentDividerDashStyle {
			get {
				return this.contentDividerDashStyle;
			}
			set {
				if (this.contentDividerDashStyle != value) {
					this.contentDividerDashStyle = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets whether to convert tabs to spaces when the TAB key is pressed.
		/// </summary>
		[Category("Behavior")]
		[Description("Whether to convert tabs to spaces when the Tab key is pressed.")]
		[DefaultValue(false)]
		public bool ConvertTabsToSpaces {
			get {
				return this.convertTabsToSpaces;
			}
			set {
				this.convertTabsToSpaces = value;
			}
		}
		
		/// <summary>
		/// Creates a new collections of child nodes.
		/// </summary>
		/// <returns>A new collections of child nodes.</returns>
		protected override IList CreateChildren() {
			return new EditorViewCollection(this);
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing the background of the current line.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing the background of the current line.")]
		public System.Drawing.Color CurrentLineHighlightBackColor {
			get {
				return this.currentLineHighlightBackColor;
			}
			set {
				if (this.currentLineHighlightBackColor != value) {
					this.currentLineHighlightBackColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="CurrentLineHighlightBackColor"/> property to its default value.
		/// </summary>
		public virtual void ResetCurrentLineHighlightBackColor() {
			this.CurrentLineHighlightBackColor = Color.WhiteSmoke;
		}
		
		/// <summary>
		/// Returns whether the <see cref="CurrentLineHighlightBackColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeCurrentLineHighlightBackColor() {
			return (this.CurrentLineHighlightBackColor != Color.WhiteSmoke);
		}
		
		/// <summary>
		/// Gets or sets the color to use when drawing the border of the current line highlight.
		/// </summary>
		[Category("Appearance")]
		[Description("The Color to use when drawing the border of the current line highlight.")]
		public System.Drawing.Color CurrentLineHighlightBorderColor {
			get {
				return this.currentLineHighlightBorderColor;
			}
			set {
				if (this.currentLineHighlightBorderColor != value) {
					this.currentLineHighlightBorderColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Resets the <see cref="CurrentLineHighlightBorderColor"/> property to its default value.
		/// </summary>
		public virtual void ResetCurrentLineHighlightBorderColor() {
			this.CurrentLineHighlightBorderColor = Color.Silver;
		}
		
		/// <summary>
		/// Returns whether the <see cref="CurrentLineHighlightBorderColor"/> property has been set.
		/// </summary>
		public virtual bool ShouldSerializeCurrentLineHighlightBorderColor() {
			return (this.CurrentLineHighlightBorderColor != Color.Silver);
		}
		
		/// <summary>
		/// Gets or sets whether to apply background highlighting to the line that the caret is on.
		/// </summary>
		[Category("Appearance")]
		[Description("Whether to apply background highlighting to the line that the caret is on.")]
		[DefaultValue(false)]
		public bool CurrentLineHighlightingVisible {
			get {
				return this.currentLineHighlightingVisible;
			}
			set {
				if (this.currentLineHighlightingVisible != value) {
					this.currentLineHighlightingVisible = value;
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the cursor that is displayed when the mouse pointer is over a control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]	// Exclude from designer
		[Browsable(false)]
		public override System.Windows.Forms.Cursor Cursor {
			get {
				return (this.cursor != null ? this.cursor : base.Cursor);
			}
			set {
				this.cursor = value;
				base.Cursor = value;
			}
		}
		
		/// <summary>
		/// Gets or sets whether the cutting and copying of text to the clipboard or dragging text also copies the text in RTF format.
		/// </summary>
		[Category("Behavior")]
		[Description("Whether the cutting and copying of text to the clipboard or dragging text also copies the text in RTF format, which retains syntax highlighting.")]
		[DefaultValue(true)]
		public bool CutCopyDragWithRtf {
			get {
				return this.cutCopyDragWithRtf;
			}
			set {
				this.cutCopyDragWithRtf = value;
			}
		}
		
		/// <summary>
		/// Gets or sets whether the cutting and copying of text to the clipboard will occur when there no selection.
		/// </summary>
		[Category("Behavior")]
		[Description("Whether the cutting and copying of text to the clipboard will occur when there no selection.")]
		[DefaultValue(true)]
		public bool CutCopyToBlankLineWhenNoSelection {
			get {
				return this.cutCopyToBlankLineWhenNoSelection;
			}
			set {
				this.cutCopyToBlankLineWhenNoSelection = value;
			}
		}
	}
}
