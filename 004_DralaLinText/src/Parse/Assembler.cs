namespace DralaLin.Text.Parse
{
	/// <summary>
	/// Abstract clas for Assemblers. This is used to separate parsing into a workspace independent Parser system and a
	/// workspace dependent Assembler system. After trial and error it was found that trying to build an AST with Tokens
	/// loses any ability to distinguish subordinate elements of a match.  In order to maintain a generic Parser system, 
	/// all references to workspace must occur out of the Parser system. Assemblers, by definition are given a Workspace
	/// which is workspace specific. This design allows Parser and Assembler instances to be reusable.
	/// </summary>
	public abstract class Assembler
	{
		#region Base Assembler Methods
		/// <summary>
		/// The actual wotk of the Assembler is done here. This is an abstract method and must be overridden by the 
		/// derived class.
		/// </summary>
		/// <param name="workspace">Is the workspace being processed.</param>
		public abstract void Assemble(Workspace workspace);
		#endregion
	}
}
