using System;
using System.Windows.Forms;

namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Contains event data for an event relating to a cut, copy, or drag action.
	/// </summary>
	public class CutCopyDragEventArgs : EventArgs
	{
		private IDataObject dataObject;
		private	CutCopyDragSource source;
		
		/// <summary>
		/// Initializes a new instance of the <b>CutCopyDragEventArgs</b> class.
		/// </summary>
		/// <param name="source">The source of the cut, copy, or drag action.</param>
		/// <param name="dataObject">The <see cref="IDataObject"/> associated with the drag operation.</param>
		public CutCopyDragEventArgs(CutCopyDragSource source, IDataObject dataObject) : base()
		{
			this.source = source;
			this.dataObject = dataObject;
		}

		/// <summary>
		/// Gets or sets the underlying <see cref="IDataObject"/> instance representing the data being dragged.
		/// </summary>
		/// <value>
		/// An <see cref="IDataObject"/> that contains the data being dragged, or <b>null</b> if no data object is attached.
		/// </value>
		public IDataObject DataObject {
			get { return dataObject; }
			set { dataObject = value; }
		}

		/// <summary>
		/// Gets the source of the cut, copy, or drag action.
		/// </summary>
		/// <value>
		/// The <see cref="CutCopyDragSource"/> which specifies the source of the cut, copy, or drag action.
		/// </value>
		public CutCopyDragSource Source {
			get { return source; }
		}
	}
}
