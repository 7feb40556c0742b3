using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class SpellingErrorIndicator : SquiggleLineIndicator
	{
		public SpellingErrorIndicator() : base(SpellingErrorIndicator.DefaultName, 1, Color.Blue)
		{
		}

		public static string DefaultName
		{
			get
			{
				int key = 13;
				return Module.DecryptString("", key);
			}
		}
	}
}
