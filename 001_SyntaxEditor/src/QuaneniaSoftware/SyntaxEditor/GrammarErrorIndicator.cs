using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class GrammarErrorIndicator : SquiggleLineIndicator
	{
		public GrammarErrorIndicator() : base(GrammarErrorIndicator.DefaultName, 1, Color.Green)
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
