namespace QuaneniaSoftware.SyntaxEditor;

using System;
using QuaneniaSoftware.ComponentModel;
using QuaneniaSoftware.SyntaxEditor.Commands;

/// <summary>
/// Represents a macro recording session that occured within a <see cref="SyntaxEditor"/>.
/// </summary>
public class MacroRecording : DisposableObject {
  // Fields
  private SyntaxEditor editorView;
  private MacroRecordingState state = MacroRecordingState.Stopped;
  private MacroCommand currentMacroCommand;
  private MacroCommand lastMacroCommand;

  /// <summary>
  /// Initializes a new instance of the MacroRecording class.
  /// </summary>
  /// <param name="editorView">A <see cref="SyntaxEditor"/> that will contain the recording session.</param>
  internal MacroRecording(SyntaxEditor editorView) {
    this.editorView = editorView;
  }

  #region RecordOrExecute
  /// <summary>
  /// Executes the specified <see cref="EditCommand"/>, recording it first if a recording session is active.
  /// </summary>
  /// <param name="command">An <see cref="EditCommand"/> derived object that implements the command logic.</param>
  /// <param name="context">An <see cref="EditCommandContext"/> that represents a specific command execution context.</param>
  /// <returns><c>true</c> if the command was performed or at least recorded; <c>false</c> otherwise.</returns>
  internal bool RecordOrExecute(EditCommand command, EditCommandContext context) {
    // If recording, add the command
    if (this.state == MacroRecordingState.Recording) {
      if (command.CanRecordInMacro)
        currentMacroCommand.Add(command);
    }

    command.Execute(context);
    return true;
  }
  #endregion

  /// <summary>
  /// Cancels the current recording session (if recording or paused) discarding all prior <see cref="EditCommand"/> objects recorded.
  /// </summary>
  public void Cancel() {
    if (state != MacroRecordingState.Stopped) {
      this.currentMacroCommand = null;
      this.state = MacroRecordingState.Stopped;
      editorView.RelayMacroRecordingStateChanged(EventArgs.Empty);
    }
  }

  /// <summary>
  /// Gets a reference to the <see cref="MacroCommand"/> associated with the current recording session.
  /// </summary>
  /// <value>A <see cref="MacroCommand"/> object.</value>
  public MacroCommand CurrentMacroCommand {
    get { return currentMacroCommand; }
  }

  /// <summary>
  /// Releases all resources used by this object.
  /// </summary>
  /// <param name="disposing"><c>true</c> if the method has been called directly or indirectly by a user's code; <c>false</c> if called by the runtime from inside the finalizer and you should not reference other objects.</param>
  protected override void Dispose(bool disposing) {
    if (disposing) {
      editorView = null;
    }

    base.Dispose(disposing);
  }

  /// <summary>
  /// Returns a reference to the last <see cref="MacroCommand"/> that was recorded to this <see cref="MacroRecording"/>.
  /// </summary>
  /// <value>A <see cref="MacroCommand"/> object.</value>
  public MacroCommand LastMacroCommand {
    get { return lastMacroCommand; }
  }

  /// <summary>
  /// Pauses an active recording session.
  /// </summary>
  public void Pause() {
    if (this.state != MacroRecordingState.Recording) {
      // Nothing to do if not recording
      return;
    }

    this.state = MacroRecordingState.Paused;
    this.editorView.RelayMacroRecordingStateChanged(EventArgs.Empty);
  }

  /// <summary>
  /// Starts a new recording session.
  /// </summary>
  public void Record() {
    this.state = MacroRecordingState.Recording;
    this.currentMacroCommand = new MacroCommand();
    this.editorView.RelayMacroRecordingStateChanged(EventArgs.Empty);
  }

  /// <summary>
  /// Resumes a paused recording session.
  /// </summary>
  public void Resume() {
    if (this.state != MacroRecordingState.Paused) {
      // Nothing to do if not paused
      return;
    }

    this.state = MacroRecordingState.Recording;
    this.editorView.RelayMacroRecordingStateChanged(EventArgs.Empty);
  }

  /// <summary>
  /// Gets the recording state of the <see cref="MacroRecording"/>.
  /// </summary>
  /// <value>A <see cref="MacroRecordingState"/> which specifies the recording state.</value>
  public MacroRecordingState State {
    get { return state; }
  }

  /// <summary>
  /// Stops the recording session.
  /// </summary>
  /// <returns>A <see cref="MacroCommand"/> instance that represents the recorded macro; <c>null</c> if no commands were recorded.</returns>
  public MacroCommand Stop() {
    if (this.state == MacroRecordingState.Stopped) {
      // Nothing to do if already stopped
      return null;
    }

    bool hasCommands = (this.currentMacroCommand.Count > 0);
    if (hasCommands)
      // Update the lastMacroCommand
      lastMacroCommand = currentMacroCommand;

    this.currentMacroCommand = null;
    this.state = MacroRecordingState.Stopped;
    this.editorView.RelayMacroRecordingStateChanged(EventArgs.Empty);

    // Return the lastMacroCommand
    return (hasCommands ? lastMacroCommand : null);
  }
}
