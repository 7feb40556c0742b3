using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.Collections;
using QuaneniaSoftware.Win32;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Cuts the text between the start and end location to the Clipboard.</summary>
	public class CutToClipboardCommand : EditCommand {

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Create a data object
			IDataObject dataObject = new DataObject();

			// Call Focus(), to allow the clipboard cut to work
			//  even when the current view doesn't have focus.
			context.Selection.View.Focus();

			// Set the data object data
			DocumentLine line = null;
			if (context.Selection.Length != 0) {
				// Add the RTF representing the selection
				if (context.SyntaxEditor.CutCopyDragWithRtf) {
					dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, context.Selection.FirstOffset, context.Selection.Length, LineEndStyle.CarriageReturnNewline));
				}

				// Set just the selected text with standard newlines
				string selectedText = context.Document.GetSubstring(context.Selection.FirstOffset, context.Selection.Length, LineEndStyle.CarriageReturnNewline);
				dataObject.SetData(DataFormats.UnicodeText, true, selectedText);
				dataObject.SetData(DataFormats.Text, true, selectedText);
			}
			else {
				if (context.SyntaxEditor.CutCopyToBlankLineWhenNoSelection) {
					DocumentLineCollection documentLines = context.Document.Lines;
					line = documentLines[context.Selection.EndPosition.Line];
					// Set the line text and load a marker object to indicate to the paste that this
					//  is a line cut and not text.  Typically the case where the user is just pressing Shift+Delete to cut.
					//  If the user wants to cut a line, they likely want to paste it as a line.
					if (context.SyntaxEditor.CutCopyDragWithRtf) {
						dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, line.StartOffset, line.Length, LineEndStyle.CarriageReturnNewline) + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
					}
					dataObject.SetData(typeof(SerializableMarker).FullName, false, new SerializableMarker());
					dataObject.SetData(DataFormats.UnicodeText, true, line.Text + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
					dataObject.SetData(DataFormats.Text, true, line.Text + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
				}
				else {
					// Nothing to copy so just return
					return;
				}
			}

			// Give devs a chance to work with the data object
			CutCopyDragEventArgs cutCopyDragEventArgs = new CutCopyDragEventArgs(CutCopyDragSource.Cut, dataObject);
			context.SyntaxEditor.RelayCutCopyDrag(cutCopyDragEventArgs);

			// Set the clipboard data
			try {
				Clipboard.SetDataObject(cutCopyDragEventArgs.DataObject, true);
			}
			catch {
				try {
					Clipboard.SetDataObject(cutCopyDragEventArgs.DataObject, true);
				}
				catch {
					return;
				}
			}

			// Don't delete if the document is read-only
			if (context.Document.ReadOnly)
				return;

			// Cut the selected text or the entire line contents
			if (line == null) {
				context.Document.UndoableDelete(DocumentModificationType.Cut, context.Selection.FirstOffset, context.Selection.Length);
			}
			else {
				bool linesCut = (line.EndOffset != context.Document.Length);
				context.Document.UndoableDelete(DocumentModificationType.Cut, line.StartOffset, line.Length + (linesCut ? 1 : 0));
			}
		}
	}
}
