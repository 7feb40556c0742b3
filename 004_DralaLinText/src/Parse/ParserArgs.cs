/*
 * Event data holding the workspace a parser ran against and whether that parser matched.
 */
using System;
using System.Xml.Serialization;

namespace DralaLin.Text.Parse{
	public class ParserArgs:EventArgs{
		
		public readonly Workspace Workspace;
		public readonly bool Matched;
		
		public ParserArgs(Workspace ws, bool success)
		{
			Workspace=ws;
			Matched=success;
		}
		
	}
	
}
