using System;
using System.Xml;
using QuaneniaSoftware.WinUICore.Commands;
using QuaneniaSoftware.WinUICore.Resources;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Represents an abstract base class from which all edit commands derive.</summary>
	[Serializable]
	abstract public class EditCommand : Command {

		/// <summary>Initializes a new instance of the <see cref="EditCommand"/> class.</summary>
		public EditCommand() {}

		/// <summary>Gets whether this command can be recorded as part of a macro.</summary>
		/// <value>
		///   <b>true</b> if a command can be recorded as part of a macro; otherwise, <b>false</b>.
		/// </value>
		/// <remarks>Most <see cref="EditCommand"/>s should return <b>true</b>; however some special commands like
		///  ToggleMacroRecordingCommand and MacroCommand will return <b>false</b>.
		/// </remarks>
		public virtual bool CanRecordInMacro { get { return true; } }

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		abstract public void Execute(EditCommandContext context);

		/// <summary>Reads seriailzed state from an <see cref="XmlReader"/>.</summary>
		/// <param name="reader">An <see cref="XmlReader"/> used as the source.</param>
		virtual public void ReadFromXml(XmlReader reader) {}

		/// <summary>Writes seriailzed state to an <see cref="XmlWriter"/>.</summary>
		/// <param name="writer">An <see cref="XmlWriter"/> used as the destination.</param>
		virtual public void WriteToXml(XmlWriter writer) {}
	}
}
