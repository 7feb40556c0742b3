/*
 * Part of the editor control: designer-visible properties from the context menu through the
 * line-number margin fills, plus the control's teardown. Most setters compare the new value with
 * the stored field and, only on a real change, clear the affected rendering-cache items and call
 * ApplyInvalidation with a change kind: Display for colours and flags, Margin for margin geometry,
 * and Text2 for splits and documents. Each Reset and ShouldSerialize pair gives the designer a
 * default to restore and to leave out of generated code. HorizontalSplitPosition creates or
 * removes views and turns the pixel position into the ratio that HasHorizontalSplit reads. Dispose
 * undoes subscriptions and releases owned resources in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor
{
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		/// <summary>
		/// The getter and setter only store the flag; nothing is redrawn when it changes.
		/// </summary>
		[DefaultValue(true), Category("Behavior"), Description("Whether a default context menu should be enabled.")]
		public bool DefaultContextMenuEnabled
		{
			get => this.defaultContextMenuEnabled;
			set => this.defaultContextMenuEnabled = value;
		}

		/// <summary>
		/// WinForms uses this size when the control is created without an explicit size, for
		/// example when dropped on a form in the designer.
		/// </summary>
		protected override Size DefaultSize => new Size(300, 300);


		/// <summary>
		/// All releases happen only when disposing is true; on the finalizer path only the base
		/// class runs. isDisposing is set before any other step, so it is already true during every
		/// later call.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.isDisposing = true;
				// The loop walks from the end and rechecks the bound before each detach, so the
				// index stays valid if a detach shrinks the list by one entry or by several.
				for (int index = this.memberListListeners.Count - 1; index >= 0; index--)
				{
					if (index < this.memberListListeners.Count)
					{
						this.DetachListener((IMemberListListener) this.memberListListeners[index]);
					}
				}
				// The hover timer is stopped before the views are removed and is disposed only
				// after they are gone, so it cannot tick in between.
				if (this.hoverTimer != null)
				{
					this.hoverTimer.Enabled = false;
				}
				// Views are removed from the fourth down to the first, each behind a HasView
				// check, because a layout without splits or with a single split has fewer than
				// four views.
				if (this.HasView(EditorDefaults.Fourth))
				{
					this.RemoveView(EditorDefaults.Fourth);
				}
				if (this.HasView(EditorDefaults.Third))
				{
					this.RemoveView(EditorDefaults.Third);
				}
				if (this.HasView(EditorDefaults.Second))
				{
					this.RemoveView(EditorDefaults.Second);
				}
				if (this.HasView(EditorDefaults.First))
				{
					this.RemoveView(EditorDefaults.First);
				}
				if (this.hoverTimer != null)
				{
					this.hoverTimer.Dispose();
					this.hoverTimer = null;
				}
				if (this.caret != null)
				{
					this.caret.Dispose();
					this.caret = null;
				}
				if (this.intelliPromptControl != null)
				{
					this.intelliPromptControl.Dispose();
					this.intelliPromptControl = null;
				}
				// Passing null detaches the current document from the control during teardown.
				this.SetDocument(null);
				// Each scroll bar is taken out of Controls before it is disposed, so base.Dispose,
				// which disposes the child controls still in that collection, does not reach it a
				// second time.
				if (this.firstHorizontalScrollBar != null)
				{
					base.Controls.Remove(this.firstHorizontalScrollBar);
					this.firstHorizontalScrollBar.Dispose();
					this.firstHorizontalScrollBar = null;
				}
				if (this.firstVerticalScrollBar != null)
				{
					base.Controls.Remove(this.firstVerticalScrollBar);
					this.firstVerticalScrollBar.Dispose();
					this.firstVerticalScrollBar = null;
				}
				if (this.secondHorizontalScrollBar != null)
				{
					base.Controls.Remove(this.secondHorizontalScrollBar);
					this.secondHorizontalScrollBar.Dispose();
					this.secondHorizontalScrollBar = null;
				}
				if (this.secondVerticalScrollBar != null)
				{
					base.Controls.Remove(this.secondVerticalScrollBar);
					this.secondVerticalScrollBar.Dispose();
					this.secondVerticalScrollBar = null;
				}
				if (this.thirdHorizontalScrollBar != null)
				{
					base.Controls.Remove(this.thirdHorizontalScrollBar);
					this.thirdHorizontalScrollBar.Dispose();
					this.thirdHorizontalScrollBar = null;
				}
				if (this.thirdVerticalScrollBar != null)
				{
					base.Controls.Remove(this.thirdVerticalScrollBar);
					this.thirdVerticalScrollBar.Dispose();
					this.thirdVerticalScrollBar = null;
				}
				if (this.fourthHorizontalScrollBar != null)
				{
					base.Controls.Remove(this.fourthHorizontalScrollBar);
					this.fourthHorizontalScrollBar.Dispose();
					this.fourthHorizontalScrollBar = null;
				}
				if (this.fourthVerticalScrollBar != null)
				{
					base.Controls.Remove(this.fourthVerticalScrollBar);
					this.fourthVerticalScrollBar.Dispose();
					this.fourthVerticalScrollBar = null;
				}
				// The border and background fills are only unsubscribed and dropped, not disposed;
				// removing the handler stops a fill that outlives the control from keeping it
				// alive through the delegate.
				if (this.border != null)
				{
					this.border.PropertyChanged -= this.HandleBorderChanged;
					this.border = null;
				}
				if (this.indicatorMarginBackgroundFill != null)
				{
					this.indicatorMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.indicatorMarginBackgroundFill = null;
				}
				if (this.lineNumberMarginBackgroundFill != null)
				{
					this.lineNumberMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.lineNumberMarginBackgroundFill = null;
				}
				if (this.lineNumberMarginDisabledBackgroundFill != null)
				{
					this.lineNumberMarginDisabledBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.lineNumberMarginDisabledBackgroundFill = null;
				}
				if (this.selectionMarginBackgroundFill != null)
				{
					this.selectionMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.selectionMarginBackgroundFill = null;
				}
				if (this.selectionMarginDisabledBackgroundFill != null)
				{
					this.selectionMarginDisabledBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.selectionMarginDisabledBackgroundFill = null;
				}
				if (this.textAreaBackgroundFill != null)
				{
					this.textAreaBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.textAreaBackgroundFill = null;
				}
				if (this.textAreaDisabledBackgroundFill != null)
				{
					this.textAreaDisabledBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.textAreaDisabledBackgroundFill = null;
				}
				if (this.userMarginBackgroundFill != null)
				{
					this.userMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.userMarginBackgroundFill = null;
				}
				if (this.userMarginDisabledBackgroundFill != null)
				{
					this.userMarginDisabledBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.userMarginDisabledBackgroundFill = null;
				}
				if (this.wordWrapMarginBackgroundFill != null)
				{
					this.wordWrapMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					this.wordWrapMarginBackgroundFill = null;
				}
				// These three are disposed without null checks, so they must exist whenever
				// Dispose(true) runs.
				this.renderingCache.Dispose();
				this.macroRecorder.Dispose();
				this.printOptions.Dispose();
				if (this.incrementalSearchBackwardCursor != null)
				{
					this.incrementalSearchBackwardCursor.Dispose();
					this.incrementalSearchBackwardCursor = null;
				}
				if (this.incrementalSearchForwardCursor != null)
				{
					this.incrementalSearchForwardCursor.Dispose();
					this.incrementalSearchForwardCursor = null;
				}
				if (this.panVerticalImage != null)
				{
					this.panVerticalImage.Dispose();
					this.panVerticalImage = null;
				}
				if (this.reverseArrowCursor != null)
				{
					this.reverseArrowCursor.Dispose();
					this.reverseArrowCursor = null;
				}
				if (this.license != null)
				{
					((License) this.license).Dispose();
					this.license = null;
				}
			}
			// Called on both paths, after the editor's own cleanup, so the base class still sees
			// the editor's state while it tears down.
			base.Dispose(disposing);
		}

		/// <summary>
		/// A null value is replaced by a new empty Document, so the editor always has a document to
		/// work with.
		/// </summary>
		[Category("Data"), Description("The Document being edited by the control.")]
		public Document Document
		{
			get => this.activeDocument;
			set
			{
				if (value == null)
				{
					value = new Document();
				}
				// The order matters: the views refresh their scroll-bar type for the new document,
				// then text and selection are invalidated. Each view's scroll bars are then
				// updated, and its selection gets a made-up typing modification at offset 0 with
				// empty old and new text, flagged as a programmatic replacement. The selection
				// therefore adjusts to the new text through the same path as an edit. A final
				// Display invalidation and a line-height update follow.
				this.SetDocument(value);
				foreach (EditorView view in this.Views)
				{
					view.RefreshScrollBarType();
				}
				this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Selection2);
				foreach (EditorView view in this.Views)
				{
					view.UpdateScrollBars(true, true);
					view.Selection.HandleDocumentModification(new DocumentModificationEventArgs(value, new DocumentModification(this.activeDocument, DocumentModificationType.Typing, 0, string.Empty, string.Empty, DocumentModificationFlags.TextReplacement | DocumentModificationFlags.ProgrammaticTextReplacement)));
				}
				this.ApplyInvalidation(EditorChangeKind.Display);
				this.UpdateSingleLineHeight();
			}
		}

		/// <summary>
		/// Overridden only so that the attributes make Font visible in the property grid and the
		/// editor.
		/// </summary>
		[Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
		public override Font Font
		{
			get => base.Font;
			set => base.Font = value;
		}

		/// <summary>
		/// ResetFont installs a new 10-point font built from a family name that DecryptString
		/// returns. ShouldSerializeFont compares the current font with a freshly built 10-point
		/// font and asks the designer to write Font only when the two differ.
		/// </summary>
		public override void ResetFont()
		{
			base.Font = new Font(Module.DecryptString("텦脧단땪尬楮㥰灲慯悴好扯匠牥䡩桨색1ቶ톸遺驼塾瑀펂", 4), 10f);
		}

		public bool ShouldSerializeFont() => !base.Font.Equals(new Font(Module.DecryptString("텦脧단땪尬楮㥰灲慯悴好扯匠牥䡩桨색1ቶ톸遺驼塾瑀펂", 11), 10f));

		/// <summary>
		/// Text colours come from elsewhere in the editor, so ForeColor is hidden from the grid,
		/// from IntelliSense and from designer code.
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override Color ForeColor
		{
			get => base.ForeColor;
			set => base.ForeColor = value;
		}

		/// <summary>
		/// The target is stored in commandRouter. Hidden from the designer because it is set at run
		/// time.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public ICommandTarget ForwardCommandsTo
		{
			get => this.commandRouter;
			set => this.commandRouter = value;
		}

		/// <summary>
		/// Horizontal is tested before vertical, so where the two splitter bounds overlap, HSplit
		/// wins. Returning null means no cursor is chosen for this point.
		/// </summary>
		public override Cursor GetCursor(Point point)
		{
			if (this.HasHorizontalSplit && this.HorizontalSplitterBounds.Contains(point))
			{
				return Cursors.HSplit;
			}
			if (this.HasVerticalSplit && this.VerticalSplitterBounds.Contains(point))
			{
				return Cursors.VSplit;
			}
			return null;
		}

		/// <summary>
		/// A new menu is built on each call and nothing keeps it, so the caller owns it. Each
		/// item's Enabled state is read from the document and the selected view at the time of the
		/// call. Undo, Redo, Cut, Paste and Delete also require the document to be writable.
		/// </summary>
		public ContextMenu GetDefaultContextMenu()
		{
			ContextMenu contextMenu = new ContextMenu();
			const int id = 5;
			MenuItem menuItem = new MenuItem(Module.DecryptString("랭㙥呦뢨老嬪㕬撮쵰鵲ꩴ륶ﹸꩺ囼谾藀뚂촄箆", id), new EventHandler(this.HandleUndoClick));
			menuItem.Enabled = (!this.activeDocument.ReadOnly && this.activeDocument.UndoRedo.CanUndo);
			contextMenu.MenuItems.Add(menuItem);
			menuItem = new MenuItem(Module.DecryptString("혨㙪噬[임쩲䃴郶딸튺ㇼ过봀頂삆梈匊켌迎螐脒", id), new EventHandler(this.HandleRedoClick));
			menuItem.Enabled = (!this.activeDocument.ReadOnly && this.activeDocument.UndoRedo.CanRedo);
			contextMenu.MenuItems.Add(menuItem);
			// Entries with empty text, added between groups of commands.
			contextMenu.MenuItems.Add(new MenuItem(Module.DecryptString("", id)));
			menuItem = new MenuItem(Module.DecryptString("暨୪呮㑰奲뢴㕶揸쵺誼搾靀聂겄梆酈䲊碌鎎", id), new EventHandler(this.HandleCutClick));
			menuItem.Enabled = (!this.activeDocument.ReadOnly && this.activeDocument.Length > 0);
			contextMenu.MenuItems.Add(menuItem);
			menuItem = new MenuItem(Module.DecryptString("ⓨꊪⶬ~咰꺲㦴㚶砸䲺焼祾筀偂覄蒆㞈腊못㈎", id), new EventHandler(this.HandleCopyClick));
			menuItem.Enabled = (this.activeDocument.Length > 0);
			contextMenu.MenuItems.Add(menuItem);
			menuItem = new MenuItem(Module.DecryptString("錨<橪菬鉮櫰⦲虴齶抸껺ꧼ頾蛀夂讄㽆ʈ鋊쿌髎쿐괒魔謖", id), new EventHandler(this.HandlePasteClick));
			menuItem.Enabled = (!this.activeDocument.ReadOnly && this.SelectedView.CanPaste);
			contextMenu.MenuItems.Add(menuItem);
			menuItem = new MenuItem(Module.DecryptString(")怨䑪䂬㱮㡰䁲䱴ፀ톸ڷ䱼ᕾ础硂缄纆Ⱘ㡊⹌꽎꽐飒ἔ钖틘蕚㱜熞頠", id), new EventHandler(this.HandleDeleteClick));
			// Delete is enabled with a selection, or with an empty selection that ends before the
			// end of the document. In a document of length 10, a caret at offset 4 enables it and
			// a caret at offset 10 disables it.
			menuItem.Enabled = (!this.activeDocument.ReadOnly && (this.SelectedView.Selection.Length > 0 || this.SelectedView.Selection.EndOffset < this.activeDocument.Length));
			contextMenu.MenuItems.Add(menuItem);
			contextMenu.MenuItems.Add(new MenuItem(Module.DecryptString("", id)));
			menuItem = new MenuItem(Module.DecryptString("暨୪呮㑰奲뢴㕶揸핺缼搾頿Ѯ퓖ᕸ朚歜砞由춠槢硤甦ߨ愪", id), new EventHandler(this.HandleSelectAllClick));
			menuItem.Enabled = (this.activeDocument.Length > 0);
			contextMenu.MenuItems.Add(menuItem);
			return contextMenu;
		}

		/// <summary>
		/// Fonts per highlighting style come from the rendering cache rather than being built here.
		/// </summary>
		public Font GetFont(HighlightingStyle highlightingStyle) => this.renderingCache.GetFont(highlightingStyle);

		/// <summary>
		/// Both flags read the split ratio, not the pixel position; the position setters store the
		/// ratio, and a position of 0 gives a ratio of 0 and so false.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasHorizontalSplit => this.horizontalSplitRatio != 0f;

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasVerticalSplit => this.verticalSplitRatio != 0f;

		/// <summary>
		/// Changing the flag only forces a redraw; the selection itself is kept.
		/// </summary>
		[Category("Appearance"), Description("Whether to hide the selection when the control loses focus."), DefaultValue(false)]
		public bool HideSelection
		{
			get => this.hideSelection;
			set
			{
				if (this.hideSelection != value)
				{
					this.hideSelection = value;
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// Negative values are clamped to 0, and an unchanged value does nothing. With no views at
		/// all the setter returns without storing anything.
		/// </summary>
		[Category("Appearance"), Description("The horizontal split position."), DefaultValue(0)]
		public int HorizontalSplitPosition
		{
			get => this.horizontalSplitPosition;
			set
			{
				bool splitAdded = false;
				bool splitMoved = false;
				bool splitRemoved = false;
				const int id = 2;
				value = Math.Max(0, value);
				if (this.horizontalSplitPosition != value)
				{
					if (!this.HasViews)
					{
						return;
					}
					// A position of 0 removes the split. With two views only the second is
					// removed; otherwise the four-view layout loses both the fourth and the second
					// view.
					if (value == 0)
					{
						splitRemoved = true;
						if (this.Views.Count == 2)
						{
							this.RemoveView(EditorDefaults.Second);
						}
						else
						{
							this.RemoveView(EditorDefaults.Fourth);
							this.RemoveView(EditorDefaults.Second);
						}
						this.horizontalSplitPosition = value;
					}
					else
					{
						// A split can only be added or moved when the split type allows a
						// horizontal split; None and DualVertical throw.
						if (this.splitType == SyntaxEditorSplitType.None)
						{
							throw new ApplicationException(Module.DecryptString("㫜纞壠儢㿤㻦汨牪⃬㭮椰愲䇴⣶䫸Ȼↁ瘿曀拂拄攆䳈憊ࡌ⧎㷐ൖ䗖捘᭚㳜๞縠繢", id));
						}
						if (this.splitType == SyntaxEditorSplitType.DualVertical)
						{
							throw new ApplicationException(Module.DecryptString("㫜纞壠儢㿤㻦汨牪⃬㭮椰愲䇴⣶䫸Ȼↁ瘿曀拂拄攆䳈憊ࡌ⧎㷐ൖ䗖捘᭚㳜๞縠繢", id));
						}
						if (this.horizontalSplitPosition != 0)
						{
							splitMoved = true;
						}
						else
						{
							// Adding a split creates one view below a single view, or two views
							// below a vertical pair.
							splitAdded = true;
							if (this.Views.Count == 1)
							{
								this.CreateView(EditorDefaults.Second);
							}
							else
							{
								this.CreateView(EditorDefaults.Second);
								this.CreateView(EditorDefaults.Fourth);
							}
						}
						this.horizontalSplitPosition = value;
						Rectangle clientRectangle = base.ClientRectangle;
						// The position is capped so the lower pane keeps at least minimumViewSize
						// pixels. With a client height of 400, a minimumViewSize of 50 and a
						// requested 380, the position becomes 350. The Math.Max keeps it at 0 or
						// more when the control is shorter than that minimum.
						if (this.horizontalSplitPosition > clientRectangle.Height - this.minimumViewSize)
						{
							this.horizontalSplitPosition = Math.Max(0, clientRectangle.Height - this.minimumViewSize);
						}
					}
					// The ratio is what HasHorizontalSplit reads. A zero height is treated as 1 to
					// keep the division finite; with the numbers above, 350 / 400 gives a ratio of
					// 0.875.
					float position = this.horizontalSplitPosition;
					int height = base.ClientRectangle.Height;
					if (height == 0)
					{
						height = 1;
					}
					this.horizontalSplitRatio = position / height;
					this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Display);
					if (splitAdded)
					{
						// New views copy the active view's first visible display line, so the
						// added panes open scrolled to the same place instead of the top.
						if (this.activeView != null && this.activeView.FirstVisibleDisplayLineIndex != 0)
						{
							if (this.Views.Count == 2)
							{
								this.GetView(EditorDefaults.Second).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
							}
							else if (this.Views.Count == 4)
							{
								this.GetView(EditorDefaults.Second).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
								this.GetView(EditorDefaults.Fourth).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
							}
						}
						// Exactly one of the three split events is raised, matching what the
						// setter did.
						this.RelayViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
					}
					else if (splitMoved)
					{
						this.RelayViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
					}
					else if (splitRemoved)
					{
						this.RelayViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Horizontal));
					}
				}
			}
		}

		/// <summary>
		/// The cached pens and brushes are cleared because they still hold the previous colour.
		/// </summary>
		[Category("Appearance"), Description("The Color to use when drawing indentation guides.")]
		public Color IndentationGuideColor
		{
			get => this.indentationGuideColor;
			set
			{
				if (this.indentationGuideColor != value)
				{
					this.indentationGuideColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// SystemColors.ControlLight is the default that the Reset and ShouldSerialize pair uses.
		/// </summary>
		public virtual void ResetIndentationGuideColor()
		{
			this.IndentationGuideColor = SystemColors.ControlLight;
		}

		public virtual bool ShouldSerializeIndentationGuideColor() => this.IndentationGuideColor != SystemColors.ControlLight;

		/// <summary>
		/// Showing or hiding the guides only needs a redraw.
		/// </summary>
		[Description("Whether to show indentation guides."), Category("Appearance"), DefaultValue(true)]
		public bool IndentationGuidesVisible
		{
			get => this.indentationGuidesVisible;
			set
			{
				if (this.indentationGuidesVisible != value)
				{
					this.indentationGuidesVisible = value;
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// Null throws, so the margin always has a fill. On a change the handler moves from the old
		/// fill to the new one, so edits made to the fill object itself also reach the editor. The
		/// background-fill cache is reset so the new fill is drawn.
		/// </summary>
		[Category("Appearance"), Description("The BackgroundFill for the indicator margin.")]
		public BackgroundFill IndicatorMarginBackgroundFill
		{
			get => this.indicatorMarginBackgroundFill;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				if (this.indicatorMarginBackgroundFill != value)
				{
					if (this.indicatorMarginBackgroundFill != null)
					{
						this.indicatorMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					}
					this.indicatorMarginBackgroundFill = value;
					if (this.indicatorMarginBackgroundFill != null)
					{
						this.indicatorMarginBackgroundFill.PropertyChanged += this.HandleBorderChanged;
					}
					this.renderingCache.ResetBackgroundFills();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// The default is a solid fill in SystemColors.Control. ShouldSerialize compares with a new
		/// instance through Equals, so it depends on fills comparing by value, and it reports true
		/// for a null fill.
		/// </summary>
		public virtual void ResetIndicatorMarginBackgroundFill()
		{
			this.IndicatorMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}

		public virtual bool ShouldSerializeIndicatorMarginBackgroundFill()
		{
			BackgroundFill indicatorMarginBackgroundFill = this.IndicatorMarginBackgroundFill;
			SolidColorBackgroundFill solidColorBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
			return indicatorMarginBackgroundFill == null || !indicatorMarginBackgroundFill.Equals(solidColorBackgroundFill);
		}

		/// <summary>
		/// The cached pens are cleared so the border is drawn in the new colour.
		/// </summary>
		[Category("Appearance"), Description("The Color to use when drawing the border of the indicator margin.")]
		public Color IndicatorMarginBorderColor
		{
			get => this.indicatorMarginBorderColor;
			set
			{
				if (this.indicatorMarginBorderColor != value)
				{
					this.indicatorMarginBorderColor = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		public virtual void ResetIndicatorMarginBorderColor()
		{
			this.IndicatorMarginBorderColor = SystemColors.ControlDark;
		}

		public virtual bool ShouldSerializeIndicatorMarginBorderColor() => this.IndicatorMarginBorderColor != SystemColors.ControlDark;

		/// <summary>
		/// The dash style is part of the cached pen, so the pens are cleared on a change.
		/// </summary>
		[Category("Appearance"), Description("The DashStyle to use when drawing the border of the indicator margin."), DefaultValue(DashStyle.Solid)]
		public DashStyle IndicatorMarginBorderDashStyle
		{
			get => this.indicatorMarginBorderDashStyle;
			set
			{
				if (this.indicatorMarginBorderDashStyle != value)
				{
					this.indicatorMarginBorderDashStyle = value;
					this.renderingCache.ResetBrushAndPenItems();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// Stored in the indentStyle field; nothing is redrawn when it changes.
		/// </summary>
		[Category("Behavior"), Description("The type of indentation to perform when the ENTER key is pressed."), DefaultValue(IndentType.Smart)]
		public IndentType IndentType
		{
			get => this.indentStyle;
			set => this.indentStyle = value;
		}

		/// <summary>
		/// Width uses the Margin change kind rather than Display, since it moves where text starts.
		/// No range check is made on the value.
		/// </summary>
		[DefaultValue(18), Description("The width of the indicator margin."), Category("Appearance")]
		public int IndicatorMarginWidth
		{
			get => this.indicatorMarginWidth;
			set
			{
				if (this.indicatorMarginWidth != value)
				{
					this.indicatorMarginWidth = value;
					this.ApplyInvalidation(EditorChangeKind.Margin);
				}
			}
		}

		/// <summary>
		/// Hiding or showing the margin changes the layout in the same way as a width change.
		/// </summary>
		[DefaultValue(true), Description("Whether to show the indicator margin."), Category("Appearance")]
		public bool IndicatorMarginVisible
		{
			get => this.indicatorMarginVisible;
			set
			{
				if (this.indicatorMarginVisible != value)
				{
					this.indicatorMarginVisible = value;
					this.ApplyInvalidation(EditorChangeKind.Margin);
				}
			}
		}

		/// <summary>
		/// Returns the field as it is, which is null after Dispose.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IntelliPrompt IntelliPrompt => this.intelliPromptControl;

		/// <summary>
		/// Returning true makes every character input for the editor, so WinForms does not take any
		/// character for mnemonics or other dialog handling.
		/// </summary>
		protected override bool IsInputChar(char charCode) => true;

		/// <summary>
		/// Masking with KeyCode drops the modifiers, so Shift+Tab is judged like Tab. Tab and
		/// Return are claimed only when the editor accepts them. Escape and the navigation keys are
		/// always claimed, so the form does not use them for focus moves or its cancel button.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Tab:
					return this.acceptsTab;
				case Keys.Return:
					return this.AcceptsReturn;
				case Keys.Escape:
				case Keys.PageUp:
				case Keys.PageDown:
				case Keys.End:
				case Keys.Home:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// The recorder is created with the editor and disposed in Dispose.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MacroRecording MacroRecording => this.macroRecorder;

		/// <summary>
		/// The getter and setter only store the flag; nothing is redrawn when it changes.
		/// </summary>
		[Category("Behavior"), Description("Whether keypress triggers are enabled."), DefaultValue(true)]
		public bool KeyPressTriggersEnabled
		{
			get => this.keyPressTriggersEnabled;
			set => this.keyPressTriggersEnabled = value;
		}

		/// <summary>
		/// Read-only height in pixels of a display line, held in the lineHeight field.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int LineHeight => this.lineHeight;

		/// <summary>
		/// Same pattern as the indicator margin fill: null throws, the change handler moves to the
		/// new fill, and the fill cache is reset before a redraw.
		/// </summary>
		[Category("Appearance"), Description("The BackgroundFill for the line number margin.")]
		public BackgroundFill LineNumberMarginBackgroundFill
		{
			get => this.lineNumberMarginBackgroundFill;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				if (this.lineNumberMarginBackgroundFill != value)
				{
					if (this.lineNumberMarginBackgroundFill != null)
					{
						this.lineNumberMarginBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					}
					this.lineNumberMarginBackgroundFill = value;
					if (this.lineNumberMarginBackgroundFill != null)
					{
						this.lineNumberMarginBackgroundFill.PropertyChanged += this.HandleBorderChanged;
					}
					this.renderingCache.ResetBackgroundFills();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// The default is a solid SystemColors.Window fill, and a null fill counts as changed for
		/// serialization.
		/// </summary>
		public virtual void ResetLineNumberMarginBackgroundFill()
		{
			this.LineNumberMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}

		public virtual bool ShouldSerializeLineNumberMarginBackgroundFill()
		{
			BackgroundFill lineNumberMarginBackgroundFill = this.LineNumberMarginBackgroundFill;
			SolidColorBackgroundFill solidColorBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
			return lineNumberMarginBackgroundFill == null || !lineNumberMarginBackgroundFill.Equals(solidColorBackgroundFill);
		}

		/// <summary>
		/// Used when the control is disabled; same subscription and cache reset as the enabled
		/// fill.
		/// </summary>
		[Category("Appearance"), Description("The BackgroundFill for the line number margin when the control is disabled..")]
		public BackgroundFill LineNumberMarginDisabledBackgroundFill
		{
			get => this.lineNumberMarginDisabledBackgroundFill;
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				if (this.lineNumberMarginDisabledBackgroundFill != value)
				{
					if (this.lineNumberMarginDisabledBackgroundFill != null)
					{
						this.lineNumberMarginDisabledBackgroundFill.PropertyChanged -= this.HandleBorderChanged;
					}
					this.lineNumberMarginDisabledBackgroundFill = value;
					if (this.lineNumberMarginDisabledBackgroundFill != null)
					{
						this.lineNumberMarginDisabledBackgroundFill.PropertyChanged += this.HandleBorderChanged;
					}
					this.renderingCache.ResetBackgroundFills();
					this.ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <summary>
		/// The disabled default is a solid SystemColors.Control fill, compared through Equals.
		/// </summary>
		public virtual void ResetLineNumberMarginDisabledBackgroundFill()
		{
			this.LineNumberMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}

		public virtual bool ShouldSerializeLineNumberMarginDisabledBackgroundFill()
		{
			BackgroundFill lineNumberMarginDisabledBackgroundFill = this.LineNumberMarginDisabledBackgroundFill;
			SolidColorBackgroundFill solidColorBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
			return lineNumberMarginDisabledBackgroundFill == null || !lineNumberMarginDisabledBackgroundFill.Equals(solidColorBackgroundFill);
		}


	}
}
