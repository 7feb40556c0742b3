namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents a temporary transition from a parent <see cref="LexicalScope"/> to a child <see cref="LexicalState"/>.
	/// </summary>
	public class LexicalScopeLexicalStateTransition : QuaneniaSoftware.ComponentModel.LogicalTreeNodeBase
	{
		private LexicalScope	childLexicalScope;
		private LexicalState	childLexicalState;
		private LexicalScope	parentLexicalScope;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalScopeLexicalStateTransition"/> class.
		/// </summary>
		/// <param name="childLexicalState">The child <see cref="LexicalState"/> instance.</param>
		/// <param name="endLexicalPatternGroup">The <see cref="LexicalPatternGroup"/> that terminates the scope.</param>
		public LexicalScopeLexicalStateTransition(LexicalState childLexicalState, LexicalPatternGroup endLexicalPatternGroup)
		{
			this.childLexicalState = childLexicalState;
			this.childLexicalScope = new LexicalScope();
			((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.childLexicalScope).Parent = this;
			this.childLexicalScope.EndLexicalPatternGroup = endLexicalPatternGroup;
		}

		/// <summary>
		/// Gets the <see cref="LexicalScope"/> temporarily inserted into the child <see cref="LexicalState"/>.
		/// </summary>
		/// <value>The <see cref="LexicalScope"/> temporarily inserted into the child <see cref="LexicalState"/>.</value>
		/// <remarks>The child <see cref="LexicalScope"/> uses the specified <see cref="LexicalPatternGroup"/> to terminate its parsing.</remarks>
		public LexicalScope ChildLexicalScope
		{
			get
			{
				return this.childLexicalScope;
			}
		}

		/// <summary>
		/// Gets the child <see cref="LexicalState"/> of the transition.
		/// </summary>
		/// <value>The child <see cref="LexicalState"/> of the transition.</value>
		public LexicalState ChildLexicalState
		{
			get
			{
				return this.childLexicalState;
			}
		}

		/// <summary>
		/// Called when the parent of this node has changed.
		/// </summary>
		protected override void OnParentChanged()
		{
			base.OnParentChanged();

			this.parentLexicalScope = ((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this).Parent as LexicalScope;
		}

		/// <summary>
		/// Gets the <see cref="LexicalScope"/> that causes the <see cref="LexicalState"/> transition.
		/// </summary>
		/// <value>The <see cref="LexicalScope"/> that causes the <see cref="LexicalState"/> transition.</value>
		public LexicalScope ParentLexicalScope
		{
			get
			{
				return this.parentLexicalScope;
			}
		}
	}
}
