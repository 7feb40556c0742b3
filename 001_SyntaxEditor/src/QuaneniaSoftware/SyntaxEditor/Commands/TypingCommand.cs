#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml;

#endregion

namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Performs typing logic.  This command is only intended to be mapped to <i>printable</i> key assignments!
	/// </summary>
	/// <remarks>
	/// <para>This command uses the <see cref="KeyPressEventArgs.KeyChar"/> value of the <see cref="EditCommandContext.KeyPressEventArgs"/> property to determine which character to type.</para>
	/// <para>It does not allow the typing of control characters (such as line breaks) since <see cref="KeyPressEventArgs.KeyChar"/> will alwyays be equal to 0.  To handle this case
	/// (typing of a line break) intercept the <see cref="Key.Enter"/> key and run the <see cref="InsertLineBreakCommand"/> command instead.</para>
	/// <para>Similarly, tabs should be intercepted in the <see cref="DialogKey.TabForward"/> dialog key and the <see cref="IndentCommand"/> command should be run
	/// instead.</para>
	/// </remarks>
	public class TypingCommand : EditCommand
	{
		#region Private Fields
		private bool overwrite = false;
		private char toChar;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates a new empty instance of this class.
		/// </summary>
		public TypingCommand() : base() {}

		/// <summary>
		/// Creates a new instance of this class with the specified character to type.
		/// </summary>
		/// <param name="keyChar">A character to type.</param>
		/// <param name="overwrite"><see langword="true"/> if the typing should overwrite (ignored if <paramref name="keyChar"/> is 0); otherwise, <see langword="false"/>.</param>
		public TypingCommand(char keyChar, bool overwrite) : base() 
		{
			this.toChar = keyChar;
			this.overwrite = overwrite;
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

            if (this.toChar != '\0')
            {
                if (context.Document.ReadOnly)
                    return;

                // Do not allow control chars to be typed
                if (char.IsControl(this.toChar))
                    return;
            }
            else
                return;

			// If we are in overwrite mode without a selection...
			if ((overwrite) && (context.Selection.Length == 0))
			{
				Position endPosition = context.Selection.EndPosition;
				int caretLineLength = context.Document.Lines[endPosition.Line].Length;

				// If there is a line break or end-of-document in the way...
				if (endPosition.Character >= caretLineLength)
				{
					// Do nothing (treat it like insert mode)
				}
				else
				{
					// Extend the selection one to the right
					context.Selection.SetEndOffset(context.Selection.EndOffset + 1);
				}
			}

			// Type the character (overwrite a possible selection first)
			context.View.InsertText(this.toChar.ToString());
		}
		#endregion

		#region ReadFromXml
		/// <summary>
		/// Called to read attributes created by a call to <see cref="WriteToXml"/>.
		/// </summary>
		/// <param name="reader">An <b>XmlReader</b> positioned on the element for this command.</param>
		public override void ReadFromXml(XmlReader reader)
		{
            const string attributeNamePrefix = "e";
            this.toChar = reader.GetAttribute(attributeNamePrefix + "1")[0];
			this.overwrite = Convert.ToBoolean(reader.GetAttribute(attributeNamePrefix + "2"));
		}
		#endregion

		#region WriteToXml
		/// <summary>
		/// Called to write custom attributes (and child elements, if any) for the current element.
		/// </summary>
		/// <param name="writer">A writer for writing the XML.</param>
		public override void WriteToXml(XmlWriter writer)
		{
            const string attributeNamePrefix = "e";
            writer.WriteAttributeString(attributeNamePrefix + "1", this.toChar.ToString());
			writer.WriteAttributeString(attributeNamePrefix + "2", this.overwrite.ToString());
		}
		#endregion
	}
}
