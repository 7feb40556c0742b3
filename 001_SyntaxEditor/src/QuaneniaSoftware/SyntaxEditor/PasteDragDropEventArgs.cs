using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Provides data for the <see cref="E:QuaneniaSoftware.SyntaxEditor.SyntaxEditor.DragDropTextSource" /> and <see cref="E:QuaneniaSoftware.SyntaxEditor.SyntaxEditor.PasteTextSource" /> events.
	/// </summary>
	public class PasteDragDropEventArgs : EventArgs
	{
		/// <summary>
		/// Gets the <see cref="T:System.Windows.Forms.IDataObject" /> that is being dragged or pasted.
		/// </summary>
		/// <value>The <see cref="T:System.Windows.Forms.IDataObject" /> that is being dragged or pasted.</value>
		public IDataObject DataObject
		{
			get
			{
				return this.dataObject;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:System.Windows.Forms.DragEventArgs" /> instance for a drag-and-drop operation.
		/// </summary>
		/// <value>The <see cref="T:System.Windows.Forms.DragEventArgs" /> instance for a drag-and-drop operation.</value>
		public DragEventArgs DragEventArgs
		{
			get
			{
				return this.dragEventArgs;
			}
		}

		/// <summary>
		/// Gets the <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropSource" /> that was the source of the event.
		/// </summary>
		/// <value>The <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropSource" /> that was the source of the event.</value>
		public PasteDragDropSource Source
		{
			get
			{
				return this.source;
			}
		}

		/// <summary>
		/// Gets or sets the text being dragged or pasted.
		/// </summary>
		/// <value>The text being dragged or pasted.</value>
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		/// <summary>
		/// Initializes a new <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropEventArgs" /> instance.
		/// </summary>
		/// <param name="source">The <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropSource" /> that is the source of the event.</param>
		/// <param name="dataObject">The <see cref="T:System.Windows.Forms.IDataObject" /> that is being dragged or pasted.</param>
		/// <param name="text">The text being dragged or pasted.</param>
		public PasteDragDropEventArgs(PasteDragDropSource source, IDataObject dataObject, string text)
		{
			this.source = source;
			this.dataObject = dataObject;
			this.text = text;
		}

		/// <summary>
		/// Initializes a new <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropEventArgs" /> instance.
		/// </summary>
		/// <param name="source">The <see cref="T:QuaneniaSoftware.SyntaxEditor.PasteDragDropSource" /> that is the source of the event.</param>
		/// <param name="dragEventArgs">The <see cref="T:System.Windows.Forms.DragEventArgs" /> instance for a drag-and-drop operation.</param>
		/// <param name="text">The text being dragged or pasted.</param>
		public PasteDragDropEventArgs(PasteDragDropSource source, DragEventArgs dragEventArgs, string text)
		{
			this.source = source;
			this.dataObject = dragEventArgs.Data;
			this.dragEventArgs = dragEventArgs;
			this.text = text;
		}

		private IDataObject dataObject;
		private DragEventArgs dragEventArgs;
		private PasteDragDropSource source;
		private string text;
	}
}
