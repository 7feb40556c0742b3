using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a line of text in a <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" />.
	/// </summary>
	public class DocumentLine
	{
		/// <summary>
		/// Gets the text to use for the line number of the line.
		/// </summary>
		/// <value>The text to use for the line number of the line.</value>
		public string CustomLineNumber
		{
			get
			{
				return this.customLineNumber;
			}
			set
			{
				this.customLineNumber = value;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> in which the line resides.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> in which the line resides.</value>
		internal Document Document
		{
			get
			{
				return this.lines.Document;
			}
		}

		/// <summary>
		/// Gets the collection of lines to which the line belongs.
		/// </summary>
		/// <value>The collection of lines to which the line belongs.</value>
		internal DocumentLineCollection DocumentLines
		{
			get
			{
				return this.lines;
			}
		}

		/// <summary>
		/// Gets the offset of the end of the line.
		/// </summary>
		/// <value>The offset of the end of the line.</value>
		public int EndOffset
		{
			get
			{
				return this.startOffset + this.Length;
			}
		}

		/// <summary>
		/// Gets the item position in the collection.
		/// </summary>
		/// <value>The item position in the collection.</value>
		public int Index
		{
			get
			{
				return this.index;
			}
		}

		/// <summary>
		/// Gets a collection of <see cref="T:QuaneniaSoftware.SyntaxEditor.Indicator" /> instances applied to the line.
		/// </summary>
		/// <value>A collection of <see cref="T:QuaneniaSoftware.SyntaxEditor.Indicator" /> instances applied to the line.</value>
		public IndicatorCollection Indicators
		{
			get
			{
				return this.indicators;
			}
		}

		/// <summary>
		/// Gets the length of the line.
		/// </summary>
		/// <value>
		/// The length of the line which does not include the line terminator characters.
		/// </value>
		public int Length
		{
			get
			{
				if (this.index == this.lines.Count - 1)
				{
					return this.lines.Document.Length - this.startOffset;
				}
				return this.lines[this.index + 1].StartOffset - this.startOffset - 1;
			}
		}

		/// <summary>
		/// Gets or sets the color of the mark drawn in the <see cref="T:QuaneniaSoftware.SyntaxEditor.LinePanel" /> that represents the modification status of the line.
		/// </summary>
		/// <value>The color of the mark drawn in the <see cref="T:QuaneniaSoftware.SyntaxEditor.LinePanel" /> that represents the modification status of the line.</value>
		public Color ModificationMarkColor
		{
			get
			{
				return this.modificationMarkColor;
			}
			set
			{
				this.SetModificationMarkColor(value);
				this.Document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
			}
		}

		/// <summary>
		/// Gets the offset of the start of the line.
		/// </summary>
		/// <value>The offset of the start of the line.</value>
		public int StartOffset
		{
			get
			{
				return this.startOffset;
			}
		}

		/// <summary>
		/// Gets or sets a user-defined value that is associated with the line.
		/// </summary>
		/// <value>A user-defined value that is associated with the line.</value>
		public object Tag
		{
			get
			{
				return this.tag;
			}
			set
			{
				this.tag = value;
			}
		}

		/// <summary>
		/// Gets or sets the text of the line.
		/// </summary>
		/// <value>The text of the line.</value>
		public string Text
		{
			get
			{
				return this.lines.Document.GetSubstring(this.startOffset, this.Length);
			}
			set
			{
				this.lines.Document.UndoableInsert(DocumentModificationType.Typing, this.startOffset, this.Length, value);
			}
		}

		/// <summary>
		/// Gets or sets the color of the line's background.
		/// </summary>
		/// <value>The color of the line's background.</value>
		public Color BackColor
		{
			get
			{
				return this.backColor;
			}
			set
			{
				if (this.backColor == value)
				{
					return;
				}
				this.backColor = value;
				this.Document.ExecuteUserInterfaceCommand(new EditNotification(EditorChangeKind.Display));
			}
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentLine" /> instance.
		/// </summary>
		/// <param name="lines">The collection of lines to which the line belongs.</param>
		/// <param name="lineIndex">The index of the line.</param>
		/// <param name="startOffset">The offset of the start of the line.</param>
		internal DocumentLine(DocumentLineCollection lines, int lineIndex, int startOffset)
		{
			this.lines = lines;
			this.index = lineIndex;
			this.startOffset = startOffset;
			this.indicators = new IndicatorCollection(this);
		}

		/// <summary>
		/// Returns the offset within the line for the given document offset.
		/// </summary>
		/// <param name="documentOffset">The offset within the document.</param>
		/// <returns>The offset within the line for the given document offset.</returns>
		internal int ToRelativeOffset(int documentOffset)
		{
			return documentOffset - this.startOffset;
		}

		/// <summary>
		/// Sets the <see cref="P:QuaneniaSoftware.SyntaxEditor.DocumentLine.Index" /> and <see cref="P:QuaneniaSoftware.SyntaxEditor.DocumentLine.StartOffset" />.
		/// </summary>
		/// <param name="index">The new <see cref="P:QuaneniaSoftware.SyntaxEditor.DocumentLine.Index" />.</param>
		/// <param name="startOffset">The new <see cref="P:QuaneniaSoftware.SyntaxEditor.DocumentLine.StartOffset" />.</param>
		internal void Reposition(int index, int startOffset)
		{
			this.index = index;
			this.startOffset = startOffset;
		}

		/// <summary>
		/// Sets the color of the mark drawn in the <see cref="T:QuaneniaSoftware.SyntaxEditor.LinePanel" /> that represents the modification status of the line.
		/// </summary>
		/// <param name="markColor">The new color of the mark drawn in the <see cref="T:QuaneniaSoftware.SyntaxEditor.LinePanel" />.</param>
		internal void SetModificationMarkColor(Color markColor)
		{
			this.modificationMarkColor = markColor;
		}

		/// <summary>
		/// Returns the number of tab stops that the line has encountered.
		/// </summary>
		/// <returns>The number of tab stops that the line has encountered.</returns>
		public int GetTabStopLevel()
		{
			return this.lines.Document.MeasureVisualWidth(new Range(this.StartOffset, this.EndOffset));
		}

		/// <summary>
		/// Returns whether the line contains the character at the given offset.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether the line contains the character at the given offset.</returns>
		public bool Contains(int offset)
		{
			return offset >= this.startOffset && offset <= this.EndOffset;
		}

		/// <summary>
		/// Returns whether the given offset is at the end of the line.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether the given offset is at the end of the line.</returns>
		public bool IsEndOfLine(int offset)
		{
			return offset == this.EndOffset;
		}

		/// <summary>
		/// Returns whether the given offset is at the start of the line.
		/// </summary>
		/// <param name="offset">The offset to check.</param>
		/// <returns>Whether the given offset is at the start of the line.</returns>
		public bool IsStartOfLine(int offset)
		{
			return offset == this.startOffset;
		}

		/// <summary>
		/// The internal color of the mark drawn in the line panel that represents the modification status of the line.
		/// </summary>
		private Color modificationMarkColor = Color.Empty;

		/// <summary>
		/// The internal color the line's background.
		/// </summary>
		private Color backColor = Color.Empty;
		private int index;
		private string customLineNumber;
		private DocumentLineCollection lines;
		private int startOffset = -1;
		private IndicatorCollection indicators;
		private object tag;
	}
}
