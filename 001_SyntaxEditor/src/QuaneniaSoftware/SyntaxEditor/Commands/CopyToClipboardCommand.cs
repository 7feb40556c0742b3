using System.ComponentModel;
using System.Windows.Forms;
using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Copies the text between the start and end location to the Clipboard.</summary>
	public class CopyToClipboardCommand : EditCommand {

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {

			// Create a data object
			IDataObject dataObject = new DataObject();

			// Call Focus(), to allow the clipboard copy to work
			//  even when the current view doesn't have focus.
			context.Selection.View.Focus();

			// Set the data object data
			DocumentLine line;
			if (context.Selection.Length != 0) {
				// Add the RTF representing the selection
				if (context.SyntaxEditor.CutCopyDragWithRtf)
					dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, context.Selection.FirstOffset, context.Selection.Length, LineEndStyle.CarriageReturnNewline));

				// Set just the selected text with standard newlines
				string selectedText = context.Document.GetSubstring(context.Selection.FirstOffset, context.Selection.Length, LineEndStyle.CarriageReturnNewline);
				dataObject.SetData(DataFormats.UnicodeText, true, selectedText);
				dataObject.SetData(DataFormats.Text, true, selectedText);
			}
			else {
				// Nothing to copy so just return
				if (!context.SyntaxEditor.CutCopyToBlankLineWhenNoSelection)
					return;

				// Set the line text and load a marker object to indicate to the paste that this
				//  is a line copy and not text.  Typically the case where the user is just pressing Ctrl+Insert to copy.
				//  If the user wants to copy a line, they likely want to paste it as a line.
				line = context.Document.Lines[context.Selection.EndPosition.Line];
				if (context.SyntaxEditor.CutCopyDragWithRtf)
					dataObject.SetData(DataFormats.Rtf, true, context.Document.GetSubstringAsRtf(context.SyntaxEditor.Font, line.StartOffset, line.Length, LineEndStyle.CarriageReturnNewline) + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
				dataObject.SetData(typeof(SerializableMarker).FullName, false, new SerializableMarker());
				dataObject.SetData(DataFormats.UnicodeText, true, line.Text + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
				dataObject.SetData(DataFormats.Text, true, line.Text + SR.GetRootString("LineEndSequence_CarriageReturnNewline"));
			}

			// Give devs a chance to work with the data object
			CutCopyDragEventArgs cutCopyDragEventArgs = new CutCopyDragEventArgs(CutCopyDragSource.Copy, dataObject);
			context.SyntaxEditor.RelayCutCopyDrag(cutCopyDragEventArgs);

			// Set the data object
			try {
				Clipboard.SetDataObject(cutCopyDragEventArgs.DataObject, true);
			}
			catch {
				try {
					Clipboard.SetDataObject(cutCopyDragEventArgs.DataObject, true);
				}
				catch {
				}
			}
		}
	}
}
