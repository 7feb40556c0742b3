/*
 * Holds the shared state a parser run reads and rewinds: the source text, a read position, a work
 * stack, a target object for matched data, a completion flag and the last successful position.
 * Derived workspaces supply Next to hand out one token at a time and advance the position. Parsers
 * that fail call Cancel with their consumed count to move the position back. Complete can only be
 * set by derived code, which signals when input runs out.
 */
using System;

namespace DralaLin.Text.Parse
{
	/// <summary>
	/// Abstract clas to define workspaces. Workspaces are used to separate parsing into a workspace independent Parser 
	/// system and a workspace dependent Assembler system. After trial and error it was found that trying to build an 
	/// AST with Tokens loses any ability to distinguish subordinate elements of a match. In order to maintain a generic
	/// Parser system, all references to workspace must occur out of the Parser system. Workspaces are just One way to
	/// present a set of items and can be configured to present any type of object.
	/// </summary>
	public abstract class Workspace
	{
		#region Base Workspace Members
		/// <summary>
		/// The raw text being parsed.
		/// </summary>
		protected string txt;

		/// <summary>
		/// The target element into which matched elements are placed.
		/// </summary>
		protected object target;

		/// <summary>
		/// The position of the last complete match.
		/// </summary>
		protected Position lastsuccessful;

		/// <summary>
		/// Is overridden by the derived specific Workspace type as a way to get the next token.
		/// </summary>
		/// <returns>The next token in the Workspace.</returns>
		public abstract object Next();
		#endregion

		#region Base Workspace Properties
		/// <summary>
		/// Text being parsed.
		/// </summary>
		public string Text
		{
			get
			{
				return this.txt;
			}
			set
			{
				this.txt = value;
			}
		}

		/// <summary>
		/// Position of reader.
		/// </summary>
		public int Index
		{
			get
			{
				return this.index;
			}
			set
			{
				// Setting Index moves only the number; the character workspace does not shift its
				// remaining and consumed characters to match it.
				this.index = value;
			}
		}
		/// <summary>
		/// Work stack.
		/// </summary>
		public System.Collections.Stack Stack
		{
			get
			{
				return this.stack;
			}
			set
			{
				this.stack = value;
			}
		}

		/// <summary>
		/// Used when matches occur to place some data into the structure of the parser.
		/// </summary>
		public object Target
		{
			get
			{
				return this.target;
			}
			set
			{
				// Holds any object; the workspace itself never reads it.
				this.target = value;
			}
		}

		/// <summary>
		/// True if all characters have been consumed in the workspace.
		/// </summary>
		public bool Complete
		{
			get
			{
				// Read-only here, so only derived code can change it, through the protected field.
				return this.complete;
			}
		}

		/// <summary>
		/// Returns last position to which reader was in sync.
		/// </summary>
		public Position LastSuccess
		{
			get
			{
				return this.lastsuccessful;
			}
			set
			{
				this.lastsuccessful = value;
			}
		}
		#endregion

		#region Protected Workspace Members
		/// <summary>
		/// Position of reader.
		/// </summary>
		protected int index = 0;

		/// <summary>
		/// Stack for reading from workspace.
		/// </summary>
		protected System.Collections.Stack stack = new System.Collections.Stack();
		
		/// <summary>
		/// True when all tokens have been consumed.
		/// </summary>
		protected bool complete = false;
		#endregion
		
		#region Base Workspace Methods
		/// <summary>
		/// When the parser recurses back up through the parser tree, this method is called to remove items
		/// that no longer are valid for a given configuration of parsers.
		/// </summary>
		/// <param name="count">Number of tokens consumed by the canceled parser.</param>
		public virtual void Cancel(int count)
		{
			// The base version only moves the position back, so a count of 0 changes nothing and a
			// negative count moves it forward; for example, index 5 with count 2 becomes 3.
			this.index -= count;
		}
		#endregion
	}
}
