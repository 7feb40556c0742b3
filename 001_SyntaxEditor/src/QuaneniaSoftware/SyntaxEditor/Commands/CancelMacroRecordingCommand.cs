using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Cancels the recording of a macro.</summary>
	public class CancelMacroRecordingCommand : EditCommand {

		/// <summary>Gets whether this command can be recorded as part of a macro.</summary>
		/// <value>
		///   <b>true</b> if a command can be recorded as part of a macro; otherwise, <b>false</b>.
		/// </value>
		/// <remarks>Most <see cref="EditCommand"/>s should return <b>true</b>; however some special commands like
		///  ToggleMacroRecordingCommand and MacroCommand will return <b>false</b>.
		/// </remarks>
		public sealed override bool CanRecordInMacro { get { return false; } }

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {
			// Cancel recording
			if (context.SyntaxEditor.MacroRecording.State != MacroRecordingState.None)
				context.SyntaxEditor.MacroRecording.Cancel();
		}
	}
}
