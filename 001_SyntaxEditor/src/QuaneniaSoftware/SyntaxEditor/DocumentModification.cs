using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.Drawing;
using System;
using System.Text;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a modification to a <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" />.
	/// </summary>
	public class DocumentModification : IUndoableModification
	{
		/// <summary>
		/// Gets the text that was deleted.
		/// </summary>
		/// <value>The text that was deleted.</value>
		public string DeletedText
		{
			get
			{
				return this.deletedText;
			}
		}

		/// <summary>
		/// Gets the offset of the end of the deleted text region.
		/// </summary>
		/// <value>The offset of the end of the deleted text region.</value>
		public int DeletionEndOffset
		{
			get
			{
				return this.startOffset + this.deletedText.Length;
			}
		}

		/// <summary>
		/// Gets the index of the line where the end of the deleted text region resides.
		/// </summary>
		/// <value>The index of the line where the end of the deleted text region resides.</value>
		public int DeletionEndLineIndex
		{
			get
			{
				return this.startLineIndex + this.linesDeleted;
			}
		}

		/// <summary>
		/// Returns whether the given flag has been set.
		/// </summary>
		/// <param name="flag">The flag to test.</param>
		/// <returns>Whether the given flag has been set.</returns>
		public bool HasFlag(DocumentModificationFlags flag)
		{
			return (this.flags & flag) == flag;
		}

		/// <summary>
		/// Gets the text that was inserted.
		/// </summary>
		/// <value>The text that was inserted.</value>
		public string InsertedText
		{
			get
			{
				return this.insertedText;
			}
		}

		/// <summary>
		/// Gets the offset of the end of the inserted text region.
		/// </summary>
		/// <value>The offset of the end of the inserted text region.</value>
		public int InsertionEndOffset
		{
			get
			{
				return this.startOffset + this.insertedText.Length;
			}
		}

		/// <summary>
		/// Gets the index of the line where the end of the inserted text region resides.
		/// </summary>
		/// <value>The index of the line where the end of the inserted text region resides.</value>
		public int InsertionEndLineIndex
		{
			get
			{
				return this.startLineIndex + this.linesInserted;
			}
		}

		/// <summary>
		/// Gets the length difference between the inserted and deleted text.
		/// </summary>
		/// <value>
		/// The length difference between the inserted and deleted text.  A positive value indicates that the inserted text is larger;
		/// whereas, a negative value indicates that the deleted text is larger.
		/// </value>
		public int LengthDelta
		{
			get
			{
				return this.insertedText.Length - this.deletedText.Length;
			}
		}

		/// <summary>
		/// Gets the region of text at the start offset and original line whose lexical parse state will be affected by the modification.
		/// </summary>
		/// <value>The region of text at the start offset and original line whose lexical parse state will be affected by the modification.</value>
		public Range LexicalParseOffsetRange
		{
			get
			{
				return this.lexicalParseOffsetRange;
			}
		}

		/// <summary>
		/// Gets the number of lines that were deleted.
		/// </summary>
		/// <value>The number of lines that were deleted.</value>
		public int LinesDeleted
		{
			get
			{
				return this.linesDeleted;
			}
		}

		/// <summary>
		/// Gets the difference between the number of lines that were added and the number of lines that were deleted.
		/// </summary>
		/// <value>
		/// The difference between the number of lines that were added and the number of lines that were deleted.  A positive value indicates that more lines were added than deleted;
		/// whereas, a negative value indicates that more lines were deleted than added.
		/// </value>
		public int LinesDelta
		{
			get
			{
				return this.linesInserted - this.linesDeleted;
			}
		}

		/// <summary>
		/// Gets the number of lines that were added.
		/// </summary>
		/// <value>The number of lines that were added.</value>
		public int LinesInserted
		{
			get
			{
				return this.linesInserted;
			}
		}

		/// <summary>
		/// Gets the name of the type; which is potentially localized.
		/// </summary>
		/// <value>The <see cref="P:System.Type.Name" />, which is potentially localized.</value>
		public string Name
		{
			get
			{
				string text;
				if (this.type == DocumentModificationType.Typing)
				{
					text = this.insertedText;
					if (text.Length > 20)
					{
						text = text.Substring(0, 20) + "...";
					}
					return DocumentModification.GetTypeDisplayName(this.type) + " '" + text + "'";
				}
				return DocumentModification.GetTypeDisplayName(this.type);
			}
		}

		/// <summary>
		/// Gets the region of text after the end offset that will need to be reparsed for outlining purposes.
		/// </summary>
		/// <value>The region of text after the end offset that will need to be reparsed for outlining purposes.</value>
		public Range OutliningParseOffsetRange
		{
			get
			{
				return this.outliningParseOffsetRange;
			}
		}

		/// <summary>
		/// Gets the starting offset.
		/// </summary>
		/// <value>The starting offset.</value>
		public int StartOffset
		{
			get
			{
				return this.startOffset;
			}
		}

		/// <summary>
		/// Gets the index of the starting line.
		/// </summary>
		/// <value>The index of the starting line.</value>
		public int StartLineIndex
		{
			get
			{
				return this.startLineIndex;
			}
		}

		/// <summary>
		/// Gets the type of modification that this class represents.
		/// </summary>
		/// <value>The type of modification that this class represents.</value>
		public DocumentModificationType Type
		{
			get
			{
				return this.type;
			}
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentModification" /> instance.
		/// </summary>
		/// <param name="document">The document to which the modification was made.</param>
		/// <param name="type">The type of modification.</param>
		/// <param name="startOffset">The offset where the modification begins.</param>
		/// <param name="deletedText">The text that was deleted.</param>
		/// <param name="insertedText">The text that took the place of the deleted text.</param>
		/// <param name="flags">The modification flags.</param>
		internal DocumentModification(Document document, DocumentModificationType type, int startOffset, string deletedText, string insertedText, DocumentModificationFlags flags)
		{
			if (insertedText.IndexOf('\r') != -1)
			{
				insertedText = insertedText.Replace(Module.DecryptString("12_507-101840", 19), Module.DecryptString("12_507-101745", 19)).Replace('\r', '\n');
			}
			if (!document.Multiline)
			{
				int lineBreakIndex = insertedText.IndexOf('\n');
				if (lineBreakIndex == 0)
				{
					insertedText = string.Empty;
				}
				else if (lineBreakIndex != -1)
				{
					insertedText = insertedText.Substring(0, lineBreakIndex);
				}
			}
			this.type = type;
			this.startOffset = startOffset;
			this.deletedText = deletedText;
			this.insertedText = insertedText;
			this.flags = flags;
			int deletedLength = deletedText.Length;
			for (int i = 0; i < deletedLength; i++)
			{
				if (deletedText[i] == '\n')
				{
					this.linesDeleted++;
				}
			}
			int insertedLength = insertedText.Length;
			for (int i = 0; i < insertedLength; i++)
			{
				if (insertedText[i] == '\n')
				{
					this.linesInserted++;
				}
			}
			this.startLineIndex = document.Lines.IndexOf(startOffset);
			if (deletedLength > 0)
			{
				this.flags |= DocumentModificationFlags.Delete;
			}
			if (insertedLength > 0)
			{
				this.flags |= DocumentModificationFlags.Insert;
			}
			if (startOffset == 0 && (document.Length == 0 || (deletedLength > 0 && deletedLength == document.Length)))
			{
				this.flags |= DocumentModificationFlags.TextReplacement;
			}
		}

		/// <summary>
		/// Gets the string representation for the given modification.
		/// </summary>
		/// <param name="type">The modification type to get.</param>
		/// <returns>A string representing the modification.</returns>
		internal static string GetTypeDisplayName(DocumentModificationType type)
		{
			return QuaneniaSoftware.Products.SyntaxEditor.AssemblyInfo.Instance.Resources.GetString(Module.DecryptString("12_507-210685", 4) + type);
		}

		/// <summary>
		/// Attempts to combine the given modification with this one and updates this one if successful.
		/// </summary>
		/// <param name="modification">The modification to merge.</param>
		internal bool TryMerge(DocumentModification modification)
		{
			if (this.type == DocumentModificationType.Typing && modification.Type == DocumentModificationType.Typing && modification.DeletedText.Length == 0 && this.InsertionEndOffset == modification.StartOffset)
			{
				this.insertedText += modification.InsertedText;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Sets the region of text at the start offset and original line whose lexical parse state will be affected by the modification.
		/// </summary>
		/// <param name="lexicalParseOffsetRange">The region of text at the start offset and original line whose lexical parse state will be affected by the modification.</param>
		internal void SetLexicalParseOffsetRange(Range lexicalParseOffsetRange)
		{
			this.lexicalParseOffsetRange = lexicalParseOffsetRange;
		}

		/// <summary>
		/// Sets the region of text after the end offset that will need to be reparsed for outlining purposes.
		/// </summary>
		/// <param name="outliningParseOffsetRange">The region of text after the end offset that will need to be reparsed for outlining purposes.</param>
		internal void SetOutliningParseOffsetRange(Range outliningParseOffsetRange)
		{
			this.outliningParseOffsetRange = outliningParseOffsetRange;
		}

		/// <summary>
		/// The internal text that was deleted.
		/// </summary>
		private string deletedText;

		/// <summary>
		/// The internal text that was inserted.
		/// </summary>
		private string insertedText;
		private DocumentModificationFlags flags;
		private Range lexicalParseOffsetRange = Range.Empty;
		private Range outliningParseOffsetRange = Range.Empty;
		private int startOffset;
		private int startLineIndex;
		private int linesDeleted;
		private int linesInserted;
		private DocumentModificationType type;
	}
}
