namespace QuaneniaSoftware.SyntaxEditor {
	using System;
	using System.ComponentModel;
	
	/// <summary>
	/// Represents an item the member list.
	/// </summary>
	[Serializable]
	public class IntelliPromptMemberListItem {
		private string autoCompletePostText;	// the text that is inserted into the document after the caret when auto-complete is executed
		private string autoCompletePreText;		// the text that is inserted into the document before the caret when auto-complete is executed
		private string description;				// a verbose description of the item
		private int imageIndex = -1;			// the index of an image within the ImageList to be displayed in the member list
		private object tag;						// the object that contains data about the item
		private string text;					// the text displayed in the member list
		
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		public IntelliPromptMemberListItem() : this(null, -1, null, null, null, null) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">A <see cref="String"/> that represents the text displayed in the member list.</param>
		/// <param name="imageIndex">An <see cref="int"/> index that represents the image to display in the member list.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex) : this(text, imageIndex, null, text, null, null) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">A <see cref="String"/> that represents the text displayed in the member list.</param>
		/// <param name="imageIndex">An <see cref="int"/> index that represents the image to display in the member list.</param>
		/// <param name="tag">An <see cref="object"/> that contains data about the item.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, object tag) : this(text, imageIndex, null, text, null, tag) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">A <see cref="String"/> that represents the text displayed in the member list.</param>
		/// <param name="imageIndex">An <see cref="int"/> index that represents the image to display in the member list.</param>
		/// <param name="description">A <see cref="String"/> that describes the item.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description) : this(text, imageIndex, description, text, null, null) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">A <see cref="String"/> that represents the text displayed in the member list.</param>
		/// <param name="imageIndex">An <see cref="int"/> index that represents the image to display in the member list.</param>
		/// <param name="description">A <see cref="String"/> that describes the item.</param>
		/// <param name="autoCompletePreText">A <see cref="String"/> that represents the text that is inserted into the document before the caret when auto-complete is executed.</param>
		/// <param name="autoCompletePostText">A <see cref="String"/> that represents the text that is inserted into the document after the caret when auto-complete is executed.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText) : this(text, imageIndex, description, autoCompletePreText, autoCompletePostText, null) {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="IntelliPromptMemberListItem"/> class.
		/// </summary>
		/// <param name="text">A <see cref="String"/> that represents the text displayed in the member list.</param>
		/// <param name="imageIndex">An <see cref="int"/> index that represents the image to display in the member list.</param>
		/// <param name="description">A <see cref="String"/> that describes the item.</param>
		/// <param name="autoCompletePreText">A <see cref="String"/> that represents the text that is inserted into the document before the caret when auto-complete is executed.</param>
		/// <param name="autoCompletePostText">A <see cref="String"/> that represents the text that is inserted into the document after the caret when auto-complete is executed.</param>
		/// <param name="tag">An <see cref="object"/> that contains data about the item.</param>
		public IntelliPromptMemberListItem(string text, int imageIndex, string description, string autoCompletePreText, string autoCompletePostText, object tag) {
			this.text				= text;
			this.imageIndex			= imageIndex;
			this.description		= description;
			this.autoCompletePostText	= autoCompletePostText;
			this.autoCompletePreText	= autoCompletePreText;
			this.tag						= tag;
		}
		
		#endregion
		
		#region Properties
		#region AutoCompletePreText

		/// <summary>
		/// Gets or sets the text that is inserted into the document before the caret when auto-complete is executed.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> that represents the text that is inserted into the document before the caret when auto-complete is executed.
		/// The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(null),
		DescriptionAttribute("The text that is inserted into the document before the caret when auto-complete is executed."),
		]
		public string AutoCompletePreText {
			get {
				return autoCompletePreText;
			}
			set {
				autoCompletePreText = value;
			}
		}
		#endregion
		#region AutoCompletePostText

		/// <summary>
		/// Gets or sets the text that is inserted into the document after the caret when auto-complete is executed.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> that represents the text that is inserted into the document after the caret when auto-complete is executed.
		/// The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(null),
		DescriptionAttribute("The text that is inserted into the document after the caret when auto-complete is executed."),
		]
		public string AutoCompletePostText {
			get {
				return autoCompletePostText;
			}
			set {
				autoCompletePostText = value;
			}
		}
		#endregion
		#region Description

		/// <summary>
		/// Gets or sets a verbose description of the item.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> that contains a description of the item.
		/// The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).
		/// </value>
		[
		Category("Behavior"),
		DefaultValue(null),
		DescriptionAttribute("A verbose description of the item."),
		]
		public string Description {
			get {
				return description;
			}
			set {
				description = value;
			}
		}
		#endregion
		#region ImageIndex

		/// <summary>
		/// Gets or sets the index of an image within the <see cref="ImageList"/> to be displayed in the member list.
		/// </summary>
		/// <value>
		/// An <see cref="int"/> representing the index of the image displayed within the member list.
		/// The default value is -1, which indicates no image should be displayed.
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(-1),
		DescriptionAttribute("The index of an image within the ImageList to be displayed in the member list."),
		]
		public int ImageIndex {
			get {
				return imageIndex;
			}
			set {
				imageIndex = value;
			}
		}
		#endregion
		#region Tag

		/// <summary>
		/// Gets or sets the object that contains data about the item.
		/// </summary>
		/// <value>
		/// An <see cref="object"/> that contains data about the item.
		/// The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).
		/// </value>
		[
		Category("Data"),
		DefaultValue(null),
		DescriptionAttribute("The object that contains data about the item."),
		TypeConverter(typeof(StringConverter)),
		]
		public object Tag {
			get {
				return tag;
			}
			set {
				tag = value;
			}
		}
		#endregion
		#region Text

		/// <summary>
		/// Gets or sets the text displayed in the member list.
		/// </summary>
		/// <value>
		/// A <see cref="String"/> that represents the text displayed in the member list.
		/// The default value is <see langword="null"/> (<see langword="Nothing"/> in Visual Basic).
		/// </value>
		[
		Category("Appearance"),
		DefaultValue(null),
		DescriptionAttribute("The text displayed in the member list."),
		]
		public string Text {
			get {
				return text;
			}
			set {
				text = value;
			}
		}
		#endregion
		#endregion
		#region Methods
		#region ToString

		/// <summary>
		/// Returns the text representation of the item.
		/// </summary>
		/// <returns>
		/// A <see cref="String"/> containing the text representation of the item.
		/// </returns>
		public override string ToString() {
			return this.text;
		}
		#endregion
		#endregion
	}
}
