/*
 * Callback signature that receives the raising Parser and its ParserArgs.
 */
namespace DralaLin.Text.Parse
{
	public delegate void ParserHandler(Parser sender, ParserArgs e);
}
