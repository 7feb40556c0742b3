/*
 * Abstract factory whose subclasses return a ready RegexParser from Build.
 */
namespace DralaLin.Text.Parse{
	public abstract class RegexParserBuilder{
		public abstract RegexParser Build();
	}
	
}
