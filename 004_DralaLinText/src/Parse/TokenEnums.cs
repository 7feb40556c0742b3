/*
 * Enums that classify a token's kind, its state (comment or block) and its comment style.
 */
namespace DralaLin.Text.Parse
{
		public enum TokenType
		{
		Empty,
		Whitespace,
		Word,
		Number,
		Symbol,
	}

		public enum TokenState
		{
		Comment,
		Block,
	}

	public enum CommentType
	{
		Line,
		Terminator,
	}
}
