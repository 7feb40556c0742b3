namespace DralaLin.Text.Parse
{
	public delegate void ParserHandler(Parser bbx, ParserArgs fpa);
}
