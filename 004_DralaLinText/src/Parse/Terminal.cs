/*
 * Terminal parsers report their outcome through Fire, which on success records in the workspace
 * where the match sat and then hands the event to the base parser. Empty is a terminal that always
 * succeeds without consuming input but still goes through Fire, so it updates that recorded
 * position too.
 */
using System;
using System.Text.RegularExpressions;
using DralaLin.Collections;

using System.Xml.Serialization;

namespace DralaLin.Text.Parse
{
	/// <summary>Represents a generic terminal for use in a parser.</summary>
	public abstract class Terminal : Parser
	{

		#region Protected Methods

		/// <summary>Fires any events and should always be called by a terminal's Match.</summary>
		/// <param name="ws">The workspace being processed.</param>
		/// <param name="success">Whether the match operation matched successfully.</param>
		protected override void Fire( Workspace ws, bool success )
		{
			// On failure LastSuccess is left as it was, so it keeps pointing at the most recent
			// successful match.
			if( success )
			{
				// need to set the last success
				if( ws is TokenWorkspace )
				{
					// tokens
					Tokens consumed = ( ws as TokenWorkspace ).ConsumedTokens;
					
					// get the last token, then set the success
					if( consumed.Count > 0 ) {
						Token sc = consumed[ consumed.Count - 1 ];
						// The span is taken from the last consumed token: a token with start 4 and
						// end 7 gives a position at 4 with length 3. With no consumed tokens
						// LastSuccess is not touched, and a plain workspace instead gets its
						// current index with length 1.
						ws.LastSuccess = new Position( sc.StartPosition, sc.EndPosition - sc.StartPosition );
					}
				}
				else
					ws.LastSuccess = new Position( ws.Index, 1 );
			}

			// The base call runs on both success and failure.
			base.Fire( ws, success );
		}

		#endregion

	}	// Terminal



	/// <summary>Specifies that no input is to be consumed. Use this when you don't want to do anything. <i>Epsilon</i> in regular grammar notation.</summary>
	[XmlTypeAttribute( "Empty" )]
	public class Empty : Terminal
	{
		///<summary>Constructor.</summary>
		public Empty() { }

		/// <summary>Constructor that declares a name.</summary>
		public Empty( String name )
		{
			this.Name = name;
		}

		#region Public Methods

		/// <summary>Returns 0 always and passes messages along, indicating a success.</summary>
		public override bool Match( Workspace w )
		{
			// no consumption
			this.Consumed = 0;

			// Fire runs even though nothing was consumed, so LastSuccess is still set, from the
			// last consumed token or the current index.
			Fire( w, true );
			return true;
		}

		public override string ToString()
		{
			return "empty";
		}

		#endregion

	}	// Empty
}
