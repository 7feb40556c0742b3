using System.Windows.Forms;
using System.Xml;
using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Pastes text from the clipboard to the current cursor location.</summary>
	public class PasteFromClipboardCommand : EditCommand {

		private IDataObject clipboardData;

		/// <summary>Initializes a new instance of the <see cref="PasteFromClipboardCommand"/> class.</summary>
		public PasteFromClipboardCommand() {
		}

		/// <summary>Initializes a new instance of the <see cref="PasteFromClipboardCommand"/> class.</summary>
		/// <param name="clipboardData">An existing <see cref="IDataObject"/> to use.</param>
		public PasteFromClipboardCommand(IDataObject clipboardData) : this() {
			this.clipboardData = clipboardData;
		}

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Call Focus(), to allow the paste to work even when the current view doesn't have focus.
			context.Selection.View.Focus();			

			if(context.Document.ReadOnly) return;
				
			IDataObject dataObject = this.clipboardData;
			if (dataObject == null) {
				try {
					dataObject = Clipboard.GetDataObject();
				}
				catch {
					dataObject = Clipboard.GetDataObject();
				}
			}

			if (dataObject == null) return; 

			string textToPaste = null;

			if ((context.SyntaxEditor.UnicodeEnabled) && (dataObject.GetDataPresent(DataFormats.UnicodeText))) {
				textToPaste = dataObject.GetData(DataFormats.UnicodeText) as string;
			}
			else if (dataObject.GetDataPresent(DataFormats.Text)) {
				textToPaste = dataObject.GetData(DataFormats.Text) as string;
			}

			if (textToPaste != null) {
				// Give devs a chance to work with the text to paste
				PasteDragDropEventArgs pasteEventArgs = new PasteDragDropEventArgs(PasteDragDropSource.Paste, dataObject, textToPaste);
				context.SyntaxEditor.RelayPasteDragDrop(pasteEventArgs);
				if (pasteEventArgs.Text == null)
					return;

				// Check if paste from blank line copy
				if (dataObject.GetDataPresent(typeof(SerializableMarker).FullName)) {
					DocumentLine line = context.Document.Lines[context.Selection.EndPosition.Line];
					int columnOffset = (context.Selection.EndOffset - line.StartOffset);
					try {
						context.Selection.SuspendEvents();
						context.Document.UndoableInsert(DocumentModificationType.Paste, line.StartOffset, 0, pasteEventArgs.Text);
						context.Selection.CollapseTo(context.Selection.EndOffset + columnOffset);
					}
					finally {
						context.Selection.EndSuspendEvents();
					}
				}
					// Normal text paste
				else {
					context.View.InsertUndoable(DocumentModificationType.Paste, pasteEventArgs.Text);
				}
			}
		}

		/// <summary>Reads seriailzed state from an <see cref="XmlReader"/>.</summary>
		/// <param name="reader">An <see cref="XmlReader"/> used as the source.</param>
		public override void ReadFromXml(XmlReader reader) {
			// Read the data
			string text = reader.GetAttribute("text");
			if (text != null)
				this.clipboardData = new DataObject(DataFormats.Text, text);
		}

		/// <summary>Writes seriailzed state to an <see cref="XmlWriter"/>.</summary>
		/// <param name="writer">An <see cref="XmlWriter"/> used as the destination.</param>
		public override void WriteToXml(XmlWriter writer) {
			if (this.clipboardData != null) {
				string text = null;
				if (this.clipboardData.GetDataPresent(DataFormats.Text))
					text = this.clipboardData.GetData(DataFormats.Text).ToString();
				if (text == null)
					return;
				writer.WriteAttributeString("text", text);
			}
		}
	}
}
