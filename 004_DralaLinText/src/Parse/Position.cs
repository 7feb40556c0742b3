/*
 * A span of text given by a start offset and a length, not an end offset.
 */
namespace DralaLin.Text.Parse
{
	public struct Position
	{
		public int Start;
		public int Length;
		
		public Position(int start, int len)
		{
			Start=start;
			Length=len;
		}
	}
}
