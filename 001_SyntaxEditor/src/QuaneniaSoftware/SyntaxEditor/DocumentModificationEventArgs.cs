using QuaneniaSoftware.Drawing;
using System;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the event data for <see cref="E:QuaneniaSoftware.SyntaxEditor.Document.Modified" /> and <see cref="E:QuaneniaSoftware.SyntaxEditor.Document.Modifying" />.
	/// </summary>
	public class DocumentModificationEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the dirty range of text that the modification covers.
		/// </summary>
		/// <value>The dirty range of text that the modification covers.</value>
		public Range DirtyRange
		{
			get
			{
				return this.dirtyRange;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> that was modified.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> that was modified.</value>
		public Document Document
		{
			get
			{
				return this.document;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentModification" /> that was made.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentModification" /> that was made.</value>
		public DocumentModification Modification
		{
			get
			{
				return this.modification;
			}
		}

		/// <summary>
		/// Creates a new <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentModificationEventArgs" /> instance.
		/// </summary>
		/// <param name="document">The <see cref="T:QuaneniaSoftware.SyntaxEditor.Document" /> that was modified.</param>
		/// <param name="modification">The <see cref="T:QuaneniaSoftware.SyntaxEditor.DocumentModification" /> that was made.</param>
		public DocumentModificationEventArgs(Document document, DocumentModification modification)
		{
			this.document = document;
			this.modification = modification;
			if (modification != null)
			{
				this.dirtyRange = new Range(modification.StartOffset, Math.Max(modification.DeletionEndOffset, modification.InsertionEndOffset));
			}
		}

		private Range dirtyRange;
		private Document document;
		private DocumentModification modification;
	}
}
