/*
 * A parse state whose default index is always -1, whose label comes from Module.DecryptString, and
 * which equals only other instances of this type that the base also considers equal.
 */
using System;
using System.Runtime.CompilerServices;
using QuaneniaSoftware.SyntaxEditor;

internal class EndOfDocumentDefinition : ParseStateBase
{
	[SpecialName]
	public override int GetDefaultIndex()
	{
		return -1;
	}
	public override int GetHashCode()
	{
		// Delegating to the base hash keeps hashing consistent with Equals.
		return base.GetHashCode();
	}
	[SpecialName]
	public override string GetLabel()
	{
		return Module.DecryptString("", 0);
	}
	internal EndOfDocumentDefinition(LexicalParseFlags parseFlags, LexicalState lexicalState, Token token) : base(parseFlags, lexicalState, token)
	{
	}
	public override bool Equals(object obj)
	{
		return obj != null && obj is EndOfDocumentDefinition && base.Equals(obj);
	}
}
