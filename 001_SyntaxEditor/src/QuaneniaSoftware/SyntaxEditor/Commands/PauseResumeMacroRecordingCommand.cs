using QuaneniaSoftware.Collections;

namespace QuaneniaSoftware.SyntaxEditor.Commands {
	/// <summary>Pauses or resumes the recording of a macro.</summary>
	public class PauseResumeMacroRecordingCommand : EditCommand {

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
			// Pause or resume recording
			switch (context.SyntaxEditor.MacroRecording.State) {
				case MacroRecordingState.Paused:
					context.SyntaxEditor.MacroRecording.Resume();
					break;
				case MacroRecordingState.Recording:
					context.SyntaxEditor.MacroRecording.Pause();
					break;
			}
		}
	}
}
