using System;
using System.Collections;
using System.Reflection;
using System.Xml;

namespace QuaneniaSoftware.SyntaxEditor.Commands {

	/// <summary>Executes a list of edit commands as a macro.</summary>
	public class MacroCommand : EditCommand {

		private ArrayList	commandList;

		/// <summary>Initializes a new instance of the <see cref="MacroCommand"/> class.</summary>
		public MacroCommand() : this(null) {}

		/// <summary>Initializes a new instance of the <see cref="MacroCommand"/> class.</summary>
		/// <param name="commands">The <see cref="ICollection"/> of commands that this macro executes.</param>
		public MacroCommand(ICollection commands) {
			commandList = new ArrayList();
			if (commands != null)
				commandList.AddRange(commands);
		}

		/// <summary>Gets whether this command can be recorded as part of a macro.</summary>
		/// <value>
		///   <b>true</b> if a command can be recorded as part of a macro; otherwise, <b>false</b>.
		/// </value>
		/// <remarks>Most <see cref="EditCommand"/>s should return <b>true</b>; however some special commands like
		///  ToggleMacroRecordingCommand and MacroCommand will return <b>false</b>.
		/// </remarks>
		public sealed override bool CanRecordInMacro { get { return false; } }

		/// <summary>Gets the number of commands.</summary>
		/// <value>An <see cref="int"/> containing the number of commands.</value>
		public int Count { get { return commandList.Count; } }

		/// <summary>Gets the <see cref="EditCommand"/> at the specified index.</summary>
		/// <param name="index">The index of the command to return.</param>
		/// <value>The <see cref="EditCommand"/> at the specified index.</value>
		public EditCommand this[int index] {
			get { return (EditCommand)commandList[index]; }
		}

		/// <summary>Executes the command.</summary>
		/// <param name="context">An <see cref="EditCommandContext"/> that contains contextual information for the command execution.</param>
		public override void Execute(EditCommandContext context) {
			// Send all the commands
			EditorView view = context.SyntaxEditor.SelectedView;
			foreach(EditCommand command in this.commandList)
				view.RaiseEditCommand(command);
		}

		/// <summary>Adds an <see cref="EditCommand"/> to the end of the command list.</summary>
		/// <param name="command">An <see cref="object"/> to add to the command list.</param>
		/// <returns>An <see cref="int"/> denoting the position at which the command was added.  Returns -1 if the command was not added.</returns>
		public int Add(object command) {
			return Add((EditCommand)command);
		}

		/// <summary>Adds an <see cref="EditCommand"/> to the end of the command list.</summary>
		/// <param name="command">An <see cref="EditCommand"/> to add to the command list.</param>
		/// <returns>An <see cref="int"/> denoting the position at which the command was added.  Returns -1 if the command was not added.</returns>
		public int Add(EditCommand command) {
			if (!command.CanRecordInMacro)
				throw new ApplicationException(SR.GetRootString("BaseException_EditCommandX_MayNotBeRecordedInAMacro"));
			return commandList.Add(command);
		}

		/// <summary>Gets an enumerator that can iterate the commands.</summary>
		/// <returns>An <see cref="IEnumerator"/> that can iterate the commands.</returns>
		public IEnumerator GetEnumerator() {
			return commandList.GetEnumerator();
		}

		/// <summary>Reads seriailzed state from an <see cref="XmlReader"/>.</summary>
		/// <param name="reader">An <see cref="XmlReader"/> used as the source.</param>
		public override void ReadFromXml(XmlReader reader) {
			// Read past the macro command element
			reader.Read();

			// Check for no child commands
			if (!reader.IsEmptyElement) {

				// Read the depth
				int initialDepth = reader.Depth;

				// Read past the commands element
				reader.Read();

				while (
					// Continue while not at the end of the document
					(reader.EOF == false) && 

					// Continue while we are inside the macro
					(reader.Depth > initialDepth)) {

					// Do work based on the current node type
					switch(reader.NodeType) {
						case XmlNodeType.Element:

							// Try to handle the command element
							if (reader.Name == "command") {
								string	assemblyName = reader.GetAttribute("assembly");
								string	typeName = reader.GetAttribute("type");

								// Get the type from the edit command
								Type	commandType = CommandTypeResolver.ResolveType(String.Format("{0}, {1}", typeName, assemblyName));

								if ((commandType != null) && (typeof(EditCommand).IsAssignableFrom(commandType))) {

									// Create the instance
									EditCommand command = Activator.CreateInstance(commandType) as EditCommand;

									// Read in the command
									if (command != null) {

										// Read from the XmlReader
										command.ReadFromXml(reader);

										// Add
										this.Add(command);
									}
								}
							}

							// Continue
							reader.Read();
							break;
						default:

							// Continue
							reader.Read();
							break;
					}
				}
			}
		}

		/// <summary>Writes seriailzed state to an <see cref="XmlWriter"/>.</summary>
		/// <param name="writer">An <see cref="XmlWriter"/> used as the destination.</param>
		public override void WriteToXml(XmlWriter writer) {
			// Write each command
			writer.WriteStartElement("commands");
			foreach (EditCommand command in this) {
				writer.WriteStartElement("command");

				string assemblyName = command.GetType().Assembly.FullName;

				// Use only the simple assembly name
				int markerIndex = assemblyName.IndexOf(',');
				if (markerIndex > 0)
					assemblyName = assemblyName.Substring(0, markerIndex);

				writer.WriteAttributeString("assembly", assemblyName);
				writer.WriteAttributeString("type", command.GetType().FullName);

				command.WriteToXml(writer);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}
}
