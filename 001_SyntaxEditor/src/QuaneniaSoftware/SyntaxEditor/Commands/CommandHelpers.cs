namespace QuaneniaSoftware.SyntaxEditor.Commands
{
	/// <summary>
	/// Provides helpers shared by the edit commands.
	/// </summary>
	internal static class CommandHelpers
	{
		/// <summary>
		/// Returns the line break that a <see cref="Document"/> keeps between its lines.
		/// </summary>
		/// <returns>The line break string.</returns>
		internal static string GetLineBreakString()
		{
			return "\n";
		}
	}
}
