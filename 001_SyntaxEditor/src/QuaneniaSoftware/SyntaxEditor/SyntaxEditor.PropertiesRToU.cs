/*
 * Holds part of the SyntaxEditor control: a static property that builds an image list of member
 * and document icons, an outlining refresh that reaches every view, and a series of appearance and
 * behavior properties. Most setters share one shape: they do nothing when the value is unchanged,
 * store the new value, clear the matching part of renderingCache, and then call ApplyInvalidation
 * with a change kind for the affected area. Background fill setters also move the
 * HandleBorderChanged subscription from the old fill to the new one, so changes made inside a fill
 * object still cause a redraw. Reset and ShouldSerialize method pairs give the Windows Forms
 * designer system-color defaults, which cannot be written as constant DefaultValue attributes.
 */
#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Xml;
using System.Xml.XPath;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.Products;
using QuaneniaSoftware.Products.SyntaxEditor;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;
using AssemblyInfo = QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo;

#endregion

namespace QuaneniaSoftware.SyntaxEditor
{
	#region SyntaxEditor

	/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor"]/*' />
	public partial class SyntaxEditor : UIControl, ICommandTarget
	{
		#region Public Static Properties

		/// <include file='Doc/Main.xml' path='docs/doc[@for="IntellisenseContent.ReflectionImageList"]/*' />
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
		public static ImageList ReflectionImageList
		{
			// Builds a new ImageList on every read, so each caller gets its own list and owns it.
			// The position of each image comes only from the order of the Add calls below. Within
			// each four-icon group the order is private, internal, protected, public, and the
			// finished list holds 52 images. Inserting, removing or reordering a block shifts the
			// index of every later image, so any code that picks these images by index must change
			// with it.
			get
			{
				// Build ImageList containing member images
				ImageList imageList	= new ImageList();

				// Constants
				Icon icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateConstant);
				// Constants take indices 0 to 3. Each icon is disposed right after Add, and the
				// same local is then reused for the next resource.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalConstant);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedConstant);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicConstant);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Events
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateEvent);
				// Events take indices 4 to 7.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalEvent);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedEvent);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicEvent);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Fields
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateField);
				// Fields take indices 8 to 11.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalField);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedField);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicField);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Methods
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateMethod);
				// Methods take indices 12 to 15.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalMethod);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedMethod);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicMethod);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Properties
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateProperty);
				// Properties take indices 16 to 19.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalProperty);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedProperty);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicProperty);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Miscellaneous
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Operator);
				// The operator icon is the single image at index 20.
				imageList.Images.Add(icon);
				icon.Dispose();

				// Namespaces
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Assembly);
				// Assembly is index 21 and namespace is index 22, two single images that have no
				// access variants.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Namespace);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Classes
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateClass);
				// Classes take indices 23 to 26, in the same private, internal, protected, public
				// order.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalClass);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedClass);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicClass);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Structures
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateStructure);
				// Structures take indices 27 to 30.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalStructure);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedStructure);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicStructure);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Interfaces
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateInterface);
				// Interfaces take indices 31 to 34.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalInterface);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedInterface);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicInterface);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Enumerations
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateEnumeration);
				// Enumerations take indices 35 to 38.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalEnumeration);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedEnumeration);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicEnumeration);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Delegates
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PrivateDelegate);
				// Delegates take indices 39 to 42.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.InternalDelegate);
				imageList.Images.Add(icon);
				icon.Dispose();
				
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.ProtectedDelegate);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.PublicDelegate);
				imageList.Images.Add(icon);
				icon.Dispose();

				// XML
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlTag);
				// XML images run from 43 to 47 in this order: tag, attribute, comment, processing
				// instruction, CDATA section.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlAttribute);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlComment);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlProcessingInstruction);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.XmlCDataSection);
				imageList.Images.Add(icon);
				icon.Dispose();

				// Miscellaneous
				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Warning);
				// Warning is 48, enumeration item is 49, keyword is 50 and code snippet is 51, the
				// last image in the list.
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.EnumerationItem);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.Keyword);
				imageList.Images.Add(icon);
				icon.Dispose();

				icon = AssemblyInfo.Instance.Resources.GetIcon(IconResource.CodeSnippet);
				imageList.Images.Add(icon);
				icon.Dispose();

				// The list is not cached, so reading the property twice creates two separate lists
				// and loads every icon again.
				return imageList;
			}
		}

		#endregion

		#region Public Methods

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.RefreshOutlining"]/*' />
		public void RefreshOutlining()
		{
			// Covers the whole active document, from offset 0 up to its current Length.
			RefreshOutlining(0, activeDocument.Length);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.RefreshOutlining1"]/*' />
		public void RefreshOutlining(int startOffset, int endOffset)
		{
			// Painting is held off while every view recomputes outlining for the range, so the
			// control does not redraw between one view and the next. This call pairs with the
			// ResumePainting call after the loop.
			SuspendPainting();
			foreach (EditorView view in Views)
				view.OnOutliningChanged(startOffset, endOffset);

			ResumePainting();

			// Runs only after painting resumes and brings the caret of the selected view back into
			// sight once the outlined range has been recalculated.
			SelectedView.ScrollToCaret();
		}
		#endregion		

		#region Public Properties

		#region ScrollBarType

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ScrollBarType"]/*' />
		[DefaultValue(ScrollBarType.ForcedBoth), Category("Appearance"), Description("The type of scrollbars to display.")]
		public ScrollBarType ScrollBarType
		{
			// The value is kept in the scrollBarMode field.
			get { return scrollBarMode; }
			set
			{
				// Setting the same value does nothing, so no view is refreshed.
				if (scrollBarMode != value)
				{
					scrollBarMode = value;

					// Every view switches to the new scrollbar type first. The Text2 and
					// Selection2 invalidation then runs before the scrollbars are updated. The
					// Display invalidation comes last, so the repaint uses the final scrollbar
					// layout.
					foreach (EditorView view in Views)
						view.RefreshScrollBarType();

					ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Selection2);

					// Both flags are true here. ScrollPastEndOfDocument passes false for the first
					// one.
					foreach (EditorView view in Views)
						view.UpdateScrollBars(true, true);

					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		#endregion
		#region ScrollPastEndOfDocument

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ScrollPastEndOfDocument"]/*' />
		[DefaultValue(false), Category("Behavior"), Description("Whether scrolling past the end of the document is enabled.")]
		public bool ScrollPastEndOfDocument
		{
			get { return scrollPastEndOfDocument; }
			set
			{
				if (scrollPastEndOfDocument != value)
				{
					scrollPastEndOfDocument = value;

					// Only the scrollbars are recalculated. This setter applies no invalidation of
					// its own.
					foreach (EditorView view in Views)
						view.UpdateScrollBars(false, true);
				}
			}
		}
		#endregion
		
		#region SelectedTextBackColor

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectedTextBackColor"]/*' />
		[Category("Appearance"), Description("The Color to use when drawing the background of selected text.")]
		public Color SelectedTextBackColor
		{
			get { return selectedTextBackColor; }
			set
			{
				if (selectedTextBackColor != value)
				{
					// The cached brushes and pens were built from the old color, so they are
					// cleared before the Display invalidation causes a repaint.
					selectedTextBackColor = value;
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetSelectedTextBackColor"]/*' />
		public virtual void ResetSelectedTextBackColor()
		{
			// Assigns through the property setter, so the cache reset and invalidation run the
			// same way as for any other assignment.
			SelectedTextBackColor = SystemColors.Highlight;
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeSelectedTextBackColor"]/*' />
		public virtual bool ShouldSerializeSelectedTextBackColor()
		{
			// The designer calls this to decide whether to persist the value, and any color other
			// than the Highlight system color is written out. This method pair exists because a
			// system-color default cannot be expressed as a DefaultValue attribute.
			return (SelectedTextBackColor != SystemColors.Highlight);
		}
		#endregion
		#region SelectedTextForeColor

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectedTextForeColor"]/*' />
		[Category("Appearance"), Description("The Color to use when drawing the foreground of selected text.")]
		public Color SelectedTextForeColor
		{
			get { return selectedTextForeColor; }
			set
			{
				if (selectedTextForeColor != value)
				{
					selectedTextForeColor = value;
					// Same cache reset and repaint as SelectedTextBackColor.
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetSelectedTextForeColor"]/*' />
		public virtual void ResetSelectedTextForeColor()
		{
			// Restores the HighlightText system color through the setter.
			SelectedTextForeColor = SystemColors.HighlightText;
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeSelectedTextForeColor"]/*' />
		public virtual bool ShouldSerializeSelectedTextForeColor()
		{
			// True for any color other than HighlightText.
			return (SelectedTextForeColor != SystemColors.HighlightText);
		}
		#endregion
		#region SelectedView

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectedView"]/*' />
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public EditorView SelectedView
		{
			// When activeView is unset, falls back to the first view and stores it in activeView,
			// so later reads return that same view. With no views and no active view it returns
			// null.
			get
			{
				// Return the first view as default
				if (activeView == null)
					if (Views.Count > 0)
						activeView = Views[0];

				return activeView;
			}
		}

		#endregion
		#region SelectionMarginBackgroundFill

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectionMarginBackgroundFill"]/*' />
		[Category("Appearance"), Description("The BackgroundFill for the selection margin.")]
		public BackgroundFill SelectionMarginBackgroundFill
		{
			get { return selectionMarginBackgroundFill; }
			set
			{
				// Null is rejected, so this setter never stores null. The check on the old value
				// below still covers a field that has not been assigned yet.
				if (value == null)
					throw new ArgumentNullException();

				if (selectionMarginBackgroundFill != value)
				{
					// Unhooking the old fill stops edits to a fill that is no longer in use from
					// causing redraws. It also stops the editor from being subscribed twice if
					// that same fill is assigned again later.
					if (selectionMarginBackgroundFill != null)
						selectionMarginBackgroundFill.PropertyChanged -= new EventHandler(HandleBorderChanged);

					selectionMarginBackgroundFill = value;

					if (selectionMarginBackgroundFill != null)
						selectionMarginBackgroundFill.PropertyChanged += new EventHandler(HandleBorderChanged);

					// The cached fill resources belong to the previous fill, so they are dropped
					// before the repaint.
					renderingCache.ResetBackgroundFills();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetSelectionMarginBackgroundFill"]/*' />
		public virtual void ResetSelectionMarginBackgroundFill()
		{
			// Creates a new fill instance on each reset and assigns it through the setter.
			SelectionMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeSelectionMarginBackgroundFill"]/*' />
		public virtual bool ShouldSerializeSelectionMarginBackgroundFill()
		{
			// Compares with Equals against a new solid fill in the Window color. For example, a
			// solid Window fill set in code is not persisted, while any other fill is. A null fill
			// returns true.
			if (SelectionMarginBackgroundFill != null)
				return (!SelectionMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window)));

			return true;
		}
		#endregion
		#region SelectionMarginDisabledBackgroundFill

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectionMarginDisabledBackgroundFill"]/*' />
		[Category("Appearance"), Description("The BackgroundFill for the selection margin.")]
		public BackgroundFill SelectionMarginDisabledBackgroundFill
		{
			get { return selectionMarginDisabledBackgroundFill; }
			set
			{
				// Same contract as SelectionMarginBackgroundFill: null throws
				// ArgumentNullException, and an unchanged value is ignored.
				if (value == null)
					throw new ArgumentNullException();

				if (selectionMarginDisabledBackgroundFill != value)
				{
					// Moves the HandleBorderChanged subscription from the old fill to the new one.
					if (selectionMarginDisabledBackgroundFill != null)
						selectionMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(HandleBorderChanged);

					selectionMarginDisabledBackgroundFill = value;

					if (selectionMarginDisabledBackgroundFill != null)
						selectionMarginDisabledBackgroundFill.PropertyChanged += new EventHandler(HandleBorderChanged);

					// Drops cached fills so the next paint uses the new disabled fill.
					renderingCache.ResetBackgroundFills();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetSelectionMarginDisabledBackgroundFill"]/*' />
		public virtual void ResetSelectionMarginDisabledBackgroundFill()
		{
			// The disabled default uses the Control system color rather than Window.
			SelectionMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeSelectionMarginDisabledBackgroundFill"]/*' />
		public virtual bool ShouldSerializeSelectionMarginDisabledBackgroundFill()
		{
			// Persisted unless the fill equals a solid Control-colored fill. A null fill returns
			// true.
			if (SelectionMarginDisabledBackgroundFill != null)
				return (!SelectionMarginDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control)));

			return true;
		}
		#endregion
		#region SelectionMarginBorderColor

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectionMarginBorderColor"]/*' />
		[Category("Appearance"), Description("The Color to use when drawing the border of the selection margin.")]
		public Color SelectionMarginBorderColor
		{
			get { return selectionMarginBorderColor; }
			set
			{
				if (selectionMarginBorderColor != value)
				{
					selectionMarginBorderColor = value;
					// Resets the same brush and pen cache as the other color properties before the
					// repaint.
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetSelectionMarginBorderColor"]/*' />
		public virtual void ResetSelectionMarginBorderColor()
		{
			// The default matches the Window color used by the default selection margin fill, so
			// the default border is the same color as the default fill.
			SelectionMarginBorderColor = SystemColors.Window;
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeSelectionMarginBorderColor"]/*' />
		public virtual bool ShouldSerializeSelectionMarginBorderColor()
		{
			// True for any color other than Window.
			return (SelectionMarginBorderColor != SystemColors.Window);
		}
		#endregion
		#region SelectionMarginBorderDashStyle

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectionMarginBorderDashStyle"]/*' />
		[Category("Appearance"), DefaultValue(DashStyle.Custom), Description("The DashStyle to use when drawing the border of the selection margin.")]
		public DashStyle SelectionMarginBorderDashStyle
		{
			get { return selectionMarginBorderDashStyle; }
			set
			{
				if (selectionMarginBorderDashStyle != value)
				{
					// The cache is cleared for dash style changes too, before the Display
					// invalidation.
					selectionMarginBorderDashStyle = value;
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		#endregion
		#region SelectionMarginWidth

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SelectionMarginWidth"]/*' />
		[Category("Appearance"), Description("The width of the selection margin."),
		DefaultValue(14)]
		public int SelectionMarginWidth
		{
			get { return selectionMarginWidth; }
			set
			{
				if (selectionMarginWidth != value)
				{
					// Any int is stored without a range check. The setter uses the Margin change
					// kind rather than Display and clears no rendering cache.
					selectionMarginWidth = value;
					ApplyInvalidation(EditorChangeKind.Margin);
				}
			}
		}

		#endregion
		#region ShowAboutForm

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShowAboutForm"]/*' />
		public void ShowAboutForm()
		{
			// Passes the control's license field to the shared assembly info to show the license
			// form.
			AssemblyInfo.Instance.ShowLicenseForm(license);
		}

		#endregion
		#region SplitType

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.SplitType"]/*' />
		[DefaultValue(SyntaxEditorSplitType.FourWay), Category("Behavior"), Description("The type of splitting that is permitted (none, dual, or four-way).")]
		public SyntaxEditorSplitType SplitType
		{
			get { return splitType; }
			set
			{
				if (splitType != value)
				{
					// Split positions that the new type no longer allows are cleared before
					// splitType changes. For example, going from FourWay to DualVertical with both
					// splits open sets HorizontalSplitPosition to 0 and keeps the vertical split.
					// FourWay, or any value not listed, clears nothing.
					switch (value)
					{
						case SyntaxEditorSplitType.None:
							if (HasHorizontalSplit) HorizontalSplitPosition = 0;
							if (HasVerticalSplit) VerticalSplitPosition = 0;
							break;
						case SyntaxEditorSplitType.DualVertical:
							if (HasHorizontalSplit) HorizontalSplitPosition = 0;
							break;
						case SyntaxEditorSplitType.DualHorizontal:
							if (HasVerticalSplit) VerticalSplitPosition = 0;
							break;
					}

					// Stored only after the positions have been reset, then followed by a Margin
					// invalidation.
					splitType = value;
					ApplyInvalidation(EditorChangeKind.Margin);
				}
			}
		}

		#endregion
		#region Text

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.Text"]/*' />
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			// The control stores no text. Both accessors forward to activeDocument, and the
			// attributes keep the designer from serializing the text.
			get 
			{
				return activeDocument.Text;
			}
			set
			{
				// Replaces the whole document text through the document's own setter.
				activeDocument.Text = value;
			}
		}

		#endregion
		#region TextAreaBackgroundFill

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.TextAreaBackgroundFill"]/*' />
		[Category("Appearance"), Description("The BackgroundFill for the text area.")]
		public BackgroundFill TextAreaBackgroundFill
		{
			get { return textAreaBackgroundFill; }
			set
			{
				// Same null rule and subscription handling as the margin fills.
				if (value == null)
					throw new ArgumentNullException();

				if (textAreaBackgroundFill != value)
				{
					if (textAreaBackgroundFill != null)
						textAreaBackgroundFill.PropertyChanged -= new EventHandler(HandleBorderChanged);

					textAreaBackgroundFill = value;

					if (textAreaBackgroundFill != null)
						textAreaBackgroundFill.PropertyChanged += new EventHandler(HandleBorderChanged);

					// Cached fills are dropped so the text area is redrawn with the new fill.
					renderingCache.ResetBackgroundFills();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetTextAreaBackgroundFill"]/*' />
		public virtual void ResetTextAreaBackgroundFill()
		{
			// The default is a solid fill in the Window system color.
			TextAreaBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeTextAreaBackgroundFill"]/*' />
		public virtual bool ShouldSerializeTextAreaBackgroundFill()
		{
			// Not persisted when equal to a solid Window fill. A null fill returns true.
			if (TextAreaBackgroundFill != null)
				return (!TextAreaBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window)));

			return true;
		}
		#endregion
		#region TextAreaDisabledBackgroundFill

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.TextAreaDisabledBackgroundFill"]/*' />
		[Category("Appearance"), Description("The BackgroundFill for the text area when the control is disabled.")]
		public BackgroundFill TextAreaDisabledBackgroundFill
		{
			get { return textAreaDisabledBackgroundFill; }
			set
			{
				// Null throws, just as for the other fill properties.
				if (value == null)
					throw new ArgumentNullException();

				if (textAreaDisabledBackgroundFill != value)
				{
					// Rehooks HandleBorderChanged from the old disabled fill to the new one.
					if (textAreaDisabledBackgroundFill != null)
						textAreaDisabledBackgroundFill.PropertyChanged -= new EventHandler(HandleBorderChanged);

					textAreaDisabledBackgroundFill = value;

					if (textAreaDisabledBackgroundFill != null)
						textAreaDisabledBackgroundFill.PropertyChanged += new EventHandler(HandleBorderChanged);

					// Clears cached fills before the Display invalidation.
					renderingCache.ResetBackgroundFills();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetTextAreaDisabledBackgroundFill"]/*' />
		public virtual void ResetTextAreaDisabledBackgroundFill()
		{
			// The default is the Control system color, the same as
			// SelectionMarginDisabledBackgroundFill.
			TextAreaDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeTextAreaDisabledBackgroundFill"]/*' />
		public virtual bool ShouldSerializeTextAreaDisabledBackgroundFill()
		{
			// Persisted unless equal to a solid Control fill.
			if (TextAreaDisabledBackgroundFill != null)
				return (!TextAreaDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control)));

			return true;
		}
		#endregion
		#region UnicodeEnabled

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.UnicodeEnabled"]/*' />
		[Category("Behavior"), DefaultValue(false), Description("Whether extended functionality will be enacted to allow Unicode characters to be used.")]
		public bool UnicodeEnabled
		{
			get { return unicodeEnabled; }
			set
			{
				if (unicodeEnabled != value)
				{
					// Causes a Margin invalidation and nothing else. No cache is reset.
					unicodeEnabled = value;
					ApplyInvalidation(EditorChangeKind.Margin);
				}
			}
		}

		#endregion
		#region UseDisabledRenderingForReadOnlyMode

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.UseDisabledRenderingForReadOnlyMode"]/*' />
		[Category("Appearance"), DefaultValue(false), Description("Whether to render the control using the disabled background fills when the document is in read-only mode.")]
		public bool UseDisabledRenderingForReadOnlyMode
		{
			get { return useDisabledRenderingForReadOnlyMode; }
			set
			{
				if (useDisabledRenderingForReadOnlyMode != value)
				{
					// Applies only a Display invalidation. The fills themselves are unchanged, so
					// renderingCache is left as it is.
					useDisabledRenderingForReadOnlyMode = value;
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}
		#endregion
		#region UserMarginBackgroundFill

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.UserMarginBackgroundFill"]/*' />
		[Category("Appearance"), Description("The BackgroundFill for the user margin.")]
		public BackgroundFill UserMarginBackgroundFill
		{
			get { return userMarginBackgroundFill; }
			set
			{
				// Same null rule and HandleBorderChanged rehooking as the other fill properties.
				if (value == null)
					throw new ArgumentNullException();

				if (userMarginBackgroundFill != value)
				{
					if (userMarginBackgroundFill != null)
						userMarginBackgroundFill.PropertyChanged -= new EventHandler(HandleBorderChanged);

					userMarginBackgroundFill = value;

					if (userMarginBackgroundFill != null)
						userMarginBackgroundFill.PropertyChanged += new EventHandler(HandleBorderChanged);

					// Drops cached fills so the user margin repaints with the new fill.
					renderingCache.ResetBackgroundFills();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetUserMarginBackgroundFill"]/*' />
		public virtual void ResetUserMarginBackgroundFill()
		{
			// The default is a solid Window fill.
			UserMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.Window);
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeUserMarginBackgroundFill"]/*' />
		public virtual bool ShouldSerializeUserMarginBackgroundFill()
		{
			// Persisted unless equal to a solid Window fill. A null fill returns true.
			if (UserMarginBackgroundFill != null)
				return (!UserMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Window)));

			return true;
		}
		#endregion
		#region UserMarginBorderColor

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.UserMarginBorderColor"]/*' />
		[Category("Appearance"), Description("The Color to use when drawing the border of the user margin.")]
		public Color UserMarginBorderColor
		{
			get { return userMarginBorderColor; }
			set
			{
				if (userMarginBorderColor != value)
				{
					userMarginBorderColor = value;
					// Clears cached brushes and pens before the repaint.
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ResetUserMarginBorderColor"]/*' />
		public virtual void ResetUserMarginBorderColor()
		{
			// The user margin border defaults to Control, whereas the selection margin border
			// defaults to Window.
			UserMarginBorderColor = SystemColors.Control;
		}

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.ShouldSerializeUserMarginBorderColor"]/*' />
		public virtual bool ShouldSerializeUserMarginBorderColor()
		{
			// True for any color other than Control.
			return (UserMarginBorderColor != SystemColors.Control);
		}
		#endregion
		#region UserMarginBorderDashStyle

		/// <include file='Doc/Main.xml' path='docs/doc[@for="SyntaxEditor.UserMarginBorderDashStyle"]/*' />
		[Category("Appearance"), Description("The DashStyle to use when drawing the border of the user margin."),
		DefaultValue(DashStyle.Solid)]
		public DashStyle UserMarginBorderDashStyle
		{
			get { return userMarginBorderDashStyle; }
			set
			{
				if (userMarginBorderDashStyle != value)
				{
					userMarginBorderDashStyle = value;
					// Cleared the same way as the user margin color. The default dash style here
					// is Solid, while the selection margin's default is Custom.
					renderingCache.ResetBrushAndPenItems();
					ApplyInvalidation(EditorChangeKind.Display);
				}
			}
		}

		#endregion

		#endregion
	}

	#endregion
}
