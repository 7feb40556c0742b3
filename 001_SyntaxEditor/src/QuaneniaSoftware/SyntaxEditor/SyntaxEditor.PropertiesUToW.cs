using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using QuaneniaSoftware.WinUICore;
using QuaneniaSoftware.WinUICore.Commands;

namespace QuaneniaSoftware.SyntaxEditor {
    #region  SyntaxEditor

    public partial class SyntaxEditor : UIControl, ICommandTarget {
        
        // Properties
        /// <summary>
        /// Gets or sets the <see cref="BackgroundFill"/> for the user margin when the control is disabled.
        /// </summary>
        /// <value>The <see cref="BackgroundFill"/> for the user margin when the control is disabled.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The BackgroundFill for the user margin when the control is disabled.")]
        public BackgroundFill  UserMarginDisabledBackgroundFill {
            get { return  userMarginDisabledBackgroundFill;  }
            
            set {
                if (value == null) {
                    throw new ArgumentNullException();
                }
    
                if (userMarginDisabledBackgroundFill != value) {
                    if (userMarginDisabledBackgroundFill != null) {
                        userMarginDisabledBackgroundFill.PropertyChanged -= new EventHandler(this.HandleBorderChanged);
                    }
                    
                    userMarginDisabledBackgroundFill = value;
                    userMarginDisabledBackgroundFill.PropertyChanged += new EventHandler(this.HandleBorderChanged);
                    
                    renderingCache.ResetBackgroundFills();
                    this.ApplyInvalidation(EditorChangeKind.Display);
                }
            }
        }
            
        /// <summary>
        /// Gets or sets the default <see cref="Font"/> to display in the user margin.
        /// </summary>
        /// <value>The default <see cref="Font"/> to display in the user margin.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The default font used to draw text in the user margin.")]
        public Font  UserMarginFont {
            get { return  this.userMarginFont;  }
            
            set {
                if (this.userMarginFont == value) {
                    return;
                }
                
                this.userMarginFont = value;
                                                
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
        
        /// <summary>
        /// Gets or sets the default <see cref="Color"/> to use when drawing text in the user margin.
        /// </summary>
        /// <value>The default <see cref="Color"/> to use when drawing text in the user margin.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The default Color to use when drawing text in the user margin.")]
        public Color  UserMarginForeColor {
            get { return  this.userMarginForeColor;  }
            
            set {
                if (this.userMarginForeColor == value) {
                    return;
                }
                
                this.userMarginForeColor = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets the default alignment of text in the user margin.
        /// </summary>
        /// <value>The default <see cref="StringAlignment"/> of text in the user margin.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(StringAlignment.Near)]
        [DescriptionAttribute("The default alignment of text in the user margin.")]
        public StringAlignment  UserMarginTextAlignment {
            get { return  userMarginTextAlignment;  }
            
            set {
                if (userMarginTextAlignment == value) {
                    return;
                }
                
                userMarginTextAlignment = value;

                renderingCache.ResetStringFormat();
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }

        /// <summary>
        /// Gets or sets whether to show the user margin.
        /// </summary>
        /// <value><b>true</b> to show the user margin; otherwise <b>false</b>.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to show the user margin.")]
        public bool  UserMarginVisible {
            get { return  userMarginVisible;  }
            
            set {
                if (userMarginVisible == value) {
                    return;
                }
                
                userMarginVisible = value;
                
                this.ApplyInvalidation(EditorChangeKind.Margin);                
            }
        }
        
        /// <summary>
        /// Gets or sets the width of the user margin.
        /// </summary>
        /// <value>The width of the user margin.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(75)]
        [DescriptionAttribute("The width of the user margin.")]
        public int  UserMarginWidth {
            get { return  userMarginWidth;  }
            
            set {
                if (userMarginWidth == value) {
                    return;
                }
                
                userMarginWidth = value;
                this.ApplyInvalidation(EditorChangeKind.Margin);
            }
        }
               
        /// <summary>
        /// Gets whether the current font is variable width.
        /// </summary>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public bool  VariableWidthFont {
            get { return  this.variableWidthFont;  }
        }
                        
        /// <summary>
        /// Gets or sets the default text to display as a vertical scrollbar hint.
        /// </summary>
        /// <value>The default text to display as a vertical scrollbar hint.</value>
        [CategoryAttribute("Behavior")]
        [DefaultValueAttribute("Line <b>{0}</b> of <b>{1}</b>")]
        [DescriptionAttribute("The default text to display as a vertical scrollbar hint.")]
        public string  VerticalScrollBarHintDefaultText {
            get { return  this.verticalScrollBarHintDefaultText;  }
            
            set {
                this.verticalScrollBarHintDefaultText = value;
            }
        }

        /// <summary>
        /// Gets or sets whether to display a popup scrollbar hint when scrolling the vertical scrollbar.
        /// </summary>
        /// <value><b>true</b> to display a popup scrollbar hint when scrolling the vertical scrollbar; otherwise, <b>false</b>.</value>
        [CategoryAttribute("Behavior")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to display a popup scrollbar hint when scrolling the vertical scrollbar.")]
        public bool  VerticalScrollBarHintEnabled {
            get { return  verticalScrollBarHintEnabled;  }
            
            set {
                verticalScrollBarHintEnabled = value;
            }
        }
                        
        /// <summary>
        /// Gets or sets the vertical split position.
        /// </summary>
        /// <value>The vertical split position.</value>
        /// <remarks>A value of zero indicates there is no vertical split.</remarks>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(0)]
        [DescriptionAttribute("The vertical split position.")]
        public int  VerticalSplitPosition {
            get { return  this.verticalSplitPosition;  }
            
            set {
                bool  isAdded = false;
                bool  isMoved = false;
                bool  isRemoved = false;
                int  newPosition = Math.Max(0, value);
                
                if (this.verticalSplitPosition == newPosition) {
                    return;
                }
                
                if (!this.HasViews) {
                    return;
                }
                
                if ((newPosition > 0) && (wordWrap != WordWrapType.None)) {
                    throw new ApplicationException();
                }
                
                if (newPosition == 0) {
                    isRemoved = true;
                    
                    if (this.Views.Count == 2) {
                        this.RemoveView(EditorDefaults.Third);
                    }
                    else {
                        this.RemoveView(EditorDefaults.Fourth);
                        this.RemoveView(EditorDefaults.Third);
                    }
                    
                    this.verticalSplitPosition = newPosition;
                }
                else {
                    if (splitType == SyntaxEditorSplitType.None) {
                        throw new ApplicationException();
                    }
                    
                    if (splitType == SyntaxEditorSplitType.DualHorizontal) {
                        throw new ApplicationException();
                    }
                    
                    if (this.verticalSplitPosition != 0) {
                        isMoved = true;
                    }
                    else {
                        isAdded = true;
                        
                        if (this.Views.Count != 1) {
                            this.CreateView(EditorDefaults.Third);
                            this.CreateView(EditorDefaults.Fourth);
                        }
                        else {
                            this.CreateView(EditorDefaults.Third);
                        }
                    }
                    
                    this.verticalSplitPosition = newPosition;
                    
                    if (this.verticalSplitPosition > this.ClientRectangle.Width - this.minimumViewSize) {
                        this.verticalSplitPosition = Math.Max(0, this.ClientRectangle.Width - this.minimumViewSize);
                    }
                }
                
                this.verticalSplitRatio = ((float) this.verticalSplitPosition) / ((float) ((this.ClientRectangle.Width == 0) ? 1 : this.ClientRectangle.Width));
                
                if (wordWrap == WordWrapType.None) {
                    this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Display);
                }
                else {
                    this.ApplyInvalidation(EditorChangeKind.Margin);
                }
                
                if (isAdded) {
                    if ((this.activeView != null) && (this.activeView.FirstVisibleDisplayLineIndex != 0)) {
                        switch (this.Views.Count) {
                            case 2:
                                this.GetView(EditorDefaults.Third).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
                                break;
                            
                            case 4:
                                this.GetView(EditorDefaults.Third).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
                                this.GetView(EditorDefaults.Fourth).FirstVisibleDisplayLineIndex = this.activeView.FirstVisibleDisplayLineIndex;
                                break;
                        }
                    }
                    
                    this.RelayViewSplitAdded(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
                }
                else if (isMoved) {
                    this.RelayViewSplitMoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
                }
                else if (isRemoved) {
                    this.RelayViewSplitRemoved(new SyntaxEditorSplitEventArgs(Orientation.Vertical));
                }
            }
        }
        
        /// <summary>
        /// Gets the collection of <see cref="EditorView"/> objects.
        /// </summary>
        /// <value>The collection of <see cref="EditorView"/> objects.</value>
        [BrowsableAttribute(false)]
        [DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden)]
        public EditorViewCollection  Views {
            get { return  (EditorViewCollection) ((ILogicalTreeNode) this).Children;  }
        }
                
        /// <summary>
        /// Gets or sets the character to use when drawing a hard end-of-line character in place of line feeds.
        /// </summary>
        /// <value>The character to use when drawing a hard end-of-line character in place of line feeds.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute('¶')]
        [DescriptionAttribute("The character to use when drawing a hard end-of-line character in place of line feeds.")]
        public char  WhitespaceHardLineEndCharacter {
            get { return  this.whitespaceHardLineEndCharacter;  }
            
            set {
                if (this.whitespaceHardLineEndCharacter == value) {
                    return;
                }
                
                this.whitespaceHardLineEndCharacter = value;
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }

        /// <summary>
        /// Gets or sets whether to show an end-of-line character in place of line feeds.
        /// </summary>
        /// <value><b>true</b> to show end-of-line chracters; otherwise <b>false</b>.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to show an end-of-line character in place of line feeds.")]
        public bool  WhitespaceLineEndsVisible {
            get { return  whitespaceLineEndsVisible;  }
            
            set {
                if (whitespaceLineEndsVisible == value) {
                    return;
                }

                whitespaceLineEndsVisible = value;                
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets the character to use when drawing a soft end-of-line character in place of line feeds.
        /// </summary>
        /// <value>The character to use when drawing a soft end-of-line character in place of line feeds.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute('¶')]
        [DescriptionAttribute("The character to use when drawing a soft end-of-line character in place of line feeds.")]
        public char  WhitespaceSoftLineEndCharacter {
            get { return  this.whitespaceSoftLineEndCharacter;  }
            
            set {
                if (this.whitespaceSoftLineEndCharacter == value) {
                    return;
                }
                
                this.whitespaceSoftLineEndCharacter = value;
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Color"/> to use when drawing spaces in the text area.
        /// </summary>
        /// <value>The <see cref="Color"/> to use when drawing spaces in the text area.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The Color to use when drawing spaces in the text area.")]
        public Color  WhitespaceSpaceForeColor {
            get { return  this.whitespaceSpaceForeColor;  }
            
            set {
                if (this.whitespaceSpaceForeColor == value) {
                    return;
                }
                
                this.whitespaceSpaceForeColor = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets whether to display a space glyph in place of spaces.
        /// </summary>
        /// <value><b>true</b> to display space glyphs; otherwise <b>false</b>.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to display a space glyph in place of spaces.")]
        public bool  WhitespaceSpacesVisible {
            get { return  this.whitespaceSpacesVisible;  }
            
            set {
                if (this.whitespaceSpacesVisible == value) {
                    return;
                }
                
                this.whitespaceSpacesVisible = value;
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }

        /// <summary>
        /// Gets or sets the <see cref="Color"/> to use when drawing tabs in the text area.
        /// </summary>
        /// <value>The <see cref="Color"/> to use when drawing tabs in the text area.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The Color to use when drawing tabs in the text area.")]
        public Color  WhitespaceTabForeColor {
            get { return  this.whitespaceTabForeColor;  }
            
            set {
                if (this.whitespaceTabForeColor == value) {
                    return;
                }
                
                this.whitespaceTabForeColor = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets whether to display a tab glyph in place of tabs.
        /// </summary>
        /// <value><b>true</b> to display tab glyphs; otherwise <b>false</b>.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to display a tab glyph in place of tabs.")]
        public bool  WhitespaceTabsVisible {
            get { return  this.whitespaceTabsVisible;  }
            
            set {
                if (this.whitespaceTabsVisible == value) {
                    return;
                }
                
                this.whitespaceTabsVisible = value;
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
                
        /// <summary>
        /// Gets or sets the type of word wrapping to perform.
        /// </summary>
        /// <value>The <see cref="WordWrapType"/> of word wrapping to perform.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(WordWrapType.None)]
        [DescriptionAttribute("The type of word wrapping to perform.")]
        public WordWrapType  WordWrap {
            get { return  this.wordWrap;  }
            
            set {
                if (this.wordWrap == value) {
                    return;
                }
                
                if (value != WordWrapType.None) {
                    if (this.VerticalSplitPosition != 0) {
                        this.VerticalSplitPosition = 0;
                    }
                }
                
                this.wordWrap = value;

                foreach (EditorView view in this.Views) {
                    view.RefreshScrollBarType();
                }
                
                this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Selection2);
                foreach (EditorView view in this.Views) {
                    view.UpdateScrollBars(true, true);
                }
				
				this.ApplyInvalidation(EditorChangeKind.Display);
				this.OnWordWrapChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the index of the column at which word wrapping should be performed.
        /// </summary>
        /// <value>The index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control.  The default is -1.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(-1)]
        [DescriptionAttribute("The index of the column at which word wrapping should be performed.  A value of -1 indicates to wrap at the right side of the control.")]
        public int  WordWrapColumnIndex {
            get { return  this.wordWrapColumnIndex;  }
            
            set {
                if (this.wordWrapColumnIndex == value) {
                    return;
                }
                
                this.wordWrapColumnIndex = value;

                foreach (EditorView view in this.Views) {
                    view.RefreshScrollBarType();
                }
                
                this.ApplyInvalidation(EditorChangeKind.Text2 | EditorChangeKind.Selection2);
                foreach (EditorView view in this.Views) {
                    view.UpdateScrollBars(true, true);
                }
				
				this.ApplyInvalidation(EditorChangeKind.Display);
            }            
        }
        
        /// <summary>
        /// Gets or sets the <see cref="Color"/> to use when drawing word wrap glyphs.
        /// </summary>
        /// <value>The <see cref="Color"/> to use when drawing word wrap glyphs.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The Color to use when drawing word wrap glyphs.")]
        public Color  WordWrapGlyphColor {
            get { return  this.wordWrapGlyphColor;  }
            
            set {
                if (this.wordWrapGlyphColor == value) {
                    return;
                }
                
                this.wordWrapGlyphColor = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets whether to draw a word wrap glyph along the right side of lines with soft line breaks.
        /// </summary>
        /// <value><b>true</b> to draw a word wrap glyph along the right side of lines with soft line breaks; otherwise <b>false</b>.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(false)]
        [DescriptionAttribute("Whether to draw a word wrap glyph along the right side of lines with soft line breaks.")]
        public bool  WordWrapGlyphVisible {
            get { return  this.wordWrapGlyphVisible;  }
            
            set {
                if (this.wordWrapGlyphVisible == value) {
                    return;
                }
                
                this.wordWrapGlyphVisible = value;
                this.ApplyInvalidation(EditorChangeKind.Display);
            }            
        }

        /// <summary>
        /// Gets or sets the <see cref="BackgroundFill"/> for the word wrap margin.
        /// </summary>
        /// <value>The <see cref="BackgroundFill"/> for the word wrap margin.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The BackgroundFill for the word wrap margin.")]
        public BackgroundFill  WordWrapMarginBackgroundFill {
            get { return  wordWrapMarginBackgroundFill;  }
            
            set {
                if (value == null) {
                    throw new ArgumentNullException();
                }
                
                if (wordWrapMarginBackgroundFill != value) {
                    if (wordWrapMarginBackgroundFill != null) {
                        wordWrapMarginBackgroundFill.PropertyChanged -= new EventHandler(this.HandleBorderChanged);
                    }
                    
                    wordWrapMarginBackgroundFill = value;
                    wordWrapMarginBackgroundFill.PropertyChanged += new EventHandler(this.HandleBorderChanged);
                    
                    renderingCache.ResetBackgroundFills();
                    this.ApplyInvalidation(EditorChangeKind.Display);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="Color"/> to use when drawing the border of the word wrap margin.
        /// </summary>
        /// <value>The <see cref="Color"/> to use when drawing the border of the word wrap margin.</value>
        [CategoryAttribute("Appearance")]
        [DescriptionAttribute("The Color to use when drawing the border of the word wrap margin.")]
        public Color  WordWrapMarginBorderColor {
            get { return  this.wordWrapMarginBorderColor;  }
            
            set {
                if (this.wordWrapMarginBorderColor == value) {
                    return;
                }
                
                this.wordWrapMarginBorderColor = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        /// <summary>
        /// Gets or sets the <see cref="DashStyle"/> to use when drawing the border of the word wrap margin.
        /// </summary>
        /// <value>The <see cref="DashStyle"/> to use when drawing the border of the word wrap margin.</value>
        [CategoryAttribute("Appearance")]
        [DefaultValueAttribute(DashStyle.Solid)]
        [DescriptionAttribute("The DashStyle to use when drawing the border of the word wrap margin.")]
        public DashStyle  WordWrapMarginBorderDashStyle {
            get { return  wordWrapMarginBorderDashStyle;  }
            
            set {
                if (wordWrapMarginBorderDashStyle == value) {
                    return;
                }
                
                wordWrapMarginBorderDashStyle = value;
                
                renderingCache.ResetBrushAndPenItems();
                this.ApplyInvalidation(EditorChangeKind.Display);
            }
        }
        
        // Methods
        /// <summary>
        /// Resets the <see cref="UserMarginDisabledBackgroundFill"/> to its default value.
        /// </summary>
        public virtual void ResetUserMarginDisabledBackgroundFill() {
            this.UserMarginDisabledBackgroundFill = new SolidColorBackgroundFill(SystemColors.Control);
        }
        
        /// <summary>
        /// Resets the <see cref="UserMarginFont"/> to its default value.
        /// </summary>
        public void  ResetUserMarginFont() {
            this.UserMarginFont = new Font("", 10);
        }

        /// <summary>
        /// Resets the <see cref="UserMarginForeColor"/> to its default value.
        /// </summary>
        public virtual void ResetUserMarginForeColor() {
            this.UserMarginForeColor = Color.DimGray;
        }
        
        /// <summary>
        /// Resets the collection of <see cref="EditorView"/> objects to a single view in the parent <see cref="SyntaxEditor"/>.
        /// </summary>
        public void  ResetViews() {
            if (!this.HasViews) {
                this.CreateView(EditorDefaults.First);
            }
            else {
                if (this.HasView(EditorDefaults.Second)) {
                    this.RemoveView(EditorDefaults.Second);
                }
                
                if (this.HasView(EditorDefaults.Third)) {
                    this.RemoveView(EditorDefaults.Third);
                }
                
                if (this.HasView(EditorDefaults.Fourth)) {
                    this.RemoveView(EditorDefaults.Fourth);
                }
            }

            this.ApplyInvalidation(EditorChangeKind.Margin);
        }

        /// <summary>
        /// Resets the <see cref="WhitespaceSpaceForeColor"/> to its default value.
        /// </summary>
        public virtual void ResetWhitespaceSpaceForeColor() {
            this.WhitespaceSpaceForeColor = Color.Teal;
        }

        /// <summary>
        /// Resets the <see cref="WhitespaceTabForeColor"/> to its default value.
        /// </summary>
        public virtual void ResetWhitespaceTabForeColor() {
            this.WhitespaceTabForeColor = Color.Teal;
        }

        /// <summary>
        /// Resets the <see cref="WordWrapGlyphColor"/> to its default value.
        /// </summary>
        public virtual void ResetWordWrapGlyphColor() {
            this.WordWrapGlyphColor = Color.Teal;
        }
        
        /// <summary>
        /// Resets the <see cref="WordWrapMarginBackgroundFill"/> to its default value.
        /// </summary>
        public virtual void ResetWordWrapMarginBackgroundFill() {
            this.WordWrapMarginBackgroundFill = new SolidColorBackgroundFill(SystemColors.ControlLight);
        }

        /// <summary>
        /// Resets the <see cref="WordWrapMarginBorderColor"/> to its default value.
        /// </summary>
        public virtual void ResetWordWrapMarginBorderColor() {
            this.WordWrapMarginBorderColor = SystemColors.ControlDark;
        }
        
        /// <summary>
        /// Returns whether the <see cref="UserMarginDisabledBackgroundFill"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeUserMarginDisabledBackgroundFill() {
            return (this.UserMarginDisabledBackgroundFill == null) || (!this.UserMarginDisabledBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.Control)));
        }
        
        /// <summary>
        /// Returns whether the UserMarginFont should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the UserMarginFont should be persisted; otherwise <b>false</b>.</returns>
        public bool  ShouldSerializeUserMarginFont() {
            return !this.UserMarginFont.Equals(new Font("", 10));
        }

        /// <summary>
        /// Returns whether the <see cref="UserMarginForeColor"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeUserMarginForeColor() {
            return (this.UserMarginForeColor != Color.DimGray);
        }
        
        /// <summary>
        /// Returns whether the <see cref="WhitespaceSpaceForeColor"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeWhitespaceSpaceForeColor() {
            return (this.WhitespaceSpaceForeColor != Color.Teal);
        }
        
        /// <summary>
        /// Returns whether the <see cref="WhitespaceTabForeColor"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeWhitespaceTabForeColor() {
            return (this.WhitespaceTabForeColor != Color.Teal);
        }

        /// <summary>
        /// Returns whether the <see cref="WordWrapGlyphColor"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeWordWrapGlyphColor() {
            return (this.WordWrapGlyphColor != Color.Teal);
        }

        /// <summary>
        /// Returns whether the <see cref="WordWrapMarginBackgroundFill"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeWordWrapMarginBackgroundFill() {
            return (this.WordWrapMarginBackgroundFill == null) || (!this.WordWrapMarginBackgroundFill.Equals(new SolidColorBackgroundFill(SystemColors.ControlLight)));
        }

        /// <summary>
        /// Returns whether the <see cref="WordWrapMarginBorderColor"/> should be persisted.
        /// </summary>
        /// <returns><b>true</b> if the property value should be persisted; otherwise <b>false</b>.</returns>
        public virtual bool ShouldSerializeWordWrapMarginBorderColor() {
            return (this.WordWrapMarginBorderColor != SystemColors.ControlDark);
        }
        
        /// <summary>
        /// Processes a Windows message.
        /// </summary>
        /// <param name="m">The Windows Message to process.</param>
        protected override void WndProc(ref Message m) {
            base.WndProc(ref m);

            switch (m.Msg) {
                case 0x7B:
                    Point mousePoint = this.PointToClient(Control.MousePosition);
                    foreach (Control childControl in this.Controls) {
                        if (childControl.Bounds.Contains(mousePoint) && childControl.Visible) {
                            return;
                        }
                    }
                    
                    this.ShowContextMenu(((int) m.LParam) != -1);
                    break;
            }
        }
    }
    #endregion // SyntaxEditor
}
