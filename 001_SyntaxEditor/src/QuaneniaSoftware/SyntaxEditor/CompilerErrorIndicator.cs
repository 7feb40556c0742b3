using System.Drawing;

namespace QuaneniaSoftware.SyntaxEditor
{
public class CompilerErrorIndicator : SquiggleLineIndicator
	{
		public CompilerErrorIndicator() : base(CompilerErrorIndicator.DefaultName, 1, Color.Blue)
		{
		}

		public static string DefaultName
		{
			get
			{
				int key = 1;
				return Module.DecryptString("", key);
			}
		}
	}
}
