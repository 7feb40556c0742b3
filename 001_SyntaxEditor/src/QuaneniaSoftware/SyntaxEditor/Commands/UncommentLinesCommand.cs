#region Using Directives

using System.ComponentModel;
using System.Text;
using System.Xml;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Uncomments the comments from the lines of the current selection.
	/// </summary>
	/// <example>
	/// <list>
	/// <item><description>Editor:</description></item>
	/// <item><description>Name: uncomment</description></item>
	/// </list>
	/// </example>
	public class UncommentLinesCommand : EditCommand
	{
		#region Private Fields
		private string commentText = null;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new empty instance of this class.
		/// </summary>
		public UncommentLinesCommand() : base() {}

		/// <summary>
		/// Creates a new instance of this class with the specified comment text.
		/// </summary>
		/// <param name="commentText">A <see cref="string"/> value indicating the text to consider as a comment.  If this value is empty, no changes are made.</param>
		public UncommentLinesCommand(string commentText) : base() 
		{
			this.commentText = commentText;
		}
		#endregion

		#region Execute
		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that indicates the context in which this command is being executed.</param>
		public override void Execute(EditCommandContext context)
		{
			context.Selection.View.Focus();

			if ((commentText == null) || (commentText.Length == 0))
				return;

			if (!context.Document.ReadOnly)
			{
				// Get the first and last lines of the selection
				Selection selection = context.Selection;
				int firstLineNumber = selection.FirstPosition.Line;
				int lastLineNumber = selection.LastPosition.Line;
				if ((lastLineNumber > firstLineNumber) && (selection.LastPosition.Character == 0))
					lastLineNumber--;

				// Grab the entire selection text
				string text = context.Document.GetSubstring(
					context.Document.Lines[firstLineNumber].StartOffset,
					context.Document.Lines[lastLineNumber].EndOffset - context.Document.Lines[firstLineNumber].StartOffset
				);

				// Delete all comments
				StringBuilder builder = new StringBuilder();
				bool foundText = false;

				for (int i = 0; i < text.Length; i++)
				{
					// If should test for comment at beginning...
					if ((!foundText) && (i + this.commentText.Length <= text.Length) && (text.Substring(i, this.commentText.Length) == this.commentText))
					{
						foundText = true;
						i = i + (this.commentText.Length - 1);
						continue;
					}

					switch(text[i])
					{
						// Copy whitespace
						case '\t':
						case ' ':
							builder.Append(text[i]);
							break;
						case '\n':
							foundText = false;
							builder.Append(text[i]);
							break;
						default:
							foundText = true;
							builder.Append(text[i]);
							break;
					}
				}

				// Check to see if any operation needs to be done
				if (text.Length == builder.Length)
					return;
				else if (lastLineNumber < context.Document.Lines.Count - 1)
					builder.Append(CommandHelpers.GetLineBreakString());

				try 
				{
					selection.SuspendEvents();
					// Select the lines
					selection.SetRange(
						context.Document.Lines[firstLineNumber].StartOffset,
						context.Document.Lines[lastLineNumber].EndOffset + (lastLineNumber < context.Document.Lines.Count - 1 ? 1 : 0)
					);
					context.View.InsertUndoable(DocumentModificationType.UncommentLines, builder.ToString());
					selection.SetRange(context.Document.Lines[firstLineNumber].StartOffset, selection.LastOffset);
				}
				finally
				{
					selection.EndSuspendEvents();
				}
			}
		}
		#endregion

		#region ReadFromXml
		/// <summary>
		/// Called to read attributes created by a call to <see cref="WriteToXml"/>.
		/// </summary>
		/// <param name="reader">An <b>XmlReader</b> positioned on the element for this command.</param>
		public override void ReadFromXml(XmlReader reader)
		{
			this.commentText = reader.GetAttribute("commentText");
		}
		#endregion

		#region WriteToXml
		/// <summary>
		/// Called to write custom attributes (and child elements, if any) for the current element.
		/// </summary>
		/// <param name="writer">A writer for writing the XML.</param>
		public override void WriteToXml(XmlWriter writer)
		{
			writer.WriteAttributeString("commentText", this.commentText);
		}
		#endregion
	}
}
