// Stand-in for the maker's framework type QuaneniaSoftware.WinUICore.Design.QuaneniaControlDesignerBase, not in the tree;
// written from its caller in 001.
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace QuaneniaSoftware.WinUICore.Design
{
	/// <summary>
	/// Base of the control designers: the derived designer fills <see cref="Verbs"/> in <see cref="InitializeVerbs"/>.
	/// </summary>
	public class QuaneniaControlDesignerBase : ControlDesigner
	{
		private DesignerVerbCollection verbs;

		public override DesignerVerbCollection Verbs
		{
			get
			{
				if (this.verbs == null)
				{
					this.verbs = new DesignerVerbCollection();
					this.InitializeVerbs();
				}
				return this.verbs;
			}
		}

		protected virtual void InitializeVerbs()
		{
		}
	}
}
