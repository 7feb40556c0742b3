using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class SyntaxErrorIndicator : SquiggleLineIndicator
	{
		public SyntaxErrorIndicator() : base(SyntaxErrorIndicator.DefaultName, 1, Color.Red)
		{
		}

		public static string DefaultName
		{
			get
			{
				int key = 5;
				return Module.DecryptString("", key);
			}
		}
	}
}
