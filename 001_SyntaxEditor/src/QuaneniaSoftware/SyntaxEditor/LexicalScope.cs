namespace QuaneniaSoftware.SyntaxEditor
{
	/// <summary>
	/// Represents the scope of text lexically parsed by a <see cref="LexicalState"/>.
	/// </summary>
	public class LexicalScope : QuaneniaSoftware.ComponentModel.LogicalTreeNodeBase
	{
		private LexicalPatternGroup	endLexicalPatternGroup;
		private LexicalState		lexicalState;
		private LexicalScopeLexicalStateTransition lexicalStateTransition;
		private LexicalPatternGroup	startLexicalPatternGroup;
		private object				tag;

		private LexicalScopeLoadInfo	xmlLoadInfo;

		/// <summary>
		/// Initializes a new instance of the <c>LexicalScope</c> class.
		/// </summary>
		public LexicalScope()
		{
		}

		/// <summary>
		/// Gets or sets the XML load information for this object.
		/// </summary>
		/// <value>The XML load information for this object.</value>
		internal LexicalScopeLoadInfo XmlLoadInfo
		{
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}

		/// <summary>
		/// Gets or sets the <see cref="LexicalPatternGroup"/> that terminates this scope.
		/// </summary>
		/// <value>The <see cref="LexicalPatternGroup"/> that terminates this scope.</value>
		public QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup EndLexicalPatternGroup
		{
			get
			{
				return this.endLexicalPatternGroup;
			}

			set
			{
				if (this.endLexicalPatternGroup != value)
				{
					if (this.endLexicalPatternGroup != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.endLexicalPatternGroup).Parent = null;
	
					this.endLexicalPatternGroup = value;
	
					if (this.endLexicalPatternGroup != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.endLexicalPatternGroup).Parent = this;
				}
			}
		}

		/// <summary>
		/// Gets the <see cref="LexicalState"/> to which this <see cref="LexicalScope"/> belongs.
		/// </summary>
		/// <value>The <see cref="LexicalState"/> to which this <see cref="LexicalScope"/> belongs.</value>
		public LexicalState LexicalState
		{
			get
			{
				return this.lexicalState;
			}
		}

		/// <summary>
		/// Gets or sets the transition to a child <see cref="LexicalState"/>.
		/// </summary>
		/// <value>The transition to a child <see cref="LexicalState"/>.</value>
		public LexicalScopeLexicalStateTransition LexicalStateTransition
		{
			get { return this.lexicalStateTransition; }
			set
			{
				if (this.lexicalStateTransition != value)
				{
					if (this.lexicalStateTransition != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.lexicalStateTransition).Parent = null;

					this.lexicalStateTransition = value;

					if (this.lexicalStateTransition != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.lexicalStateTransition).Parent = this;
				}
			}
		}

		/// <summary>
		/// Called when the parent of this node has changed.
		/// </summary>
		protected override void OnParentChanged()
		{
			base.OnParentChanged();

			this.lexicalState = ((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this).Parent as LexicalState;
		}

		/// <summary>
		/// Gets or sets the <see cref="LexicalPatternGroup"/> that initiates this scope.
		/// </summary>
		/// <value>The <see cref="LexicalPatternGroup"/> that initiates this scope.</value>
		public QuaneniaSoftware.SyntaxEditor.LexicalPatternGroup StartLexicalPatternGroup
		{
			get
			{
				return this.startLexicalPatternGroup;
			}

			set
			{
				if (this.startLexicalPatternGroup != value)
				{
					if (this.startLexicalPatternGroup != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.startLexicalPatternGroup).Parent = null;
	
					this.startLexicalPatternGroup = value;
	
					if (this.startLexicalPatternGroup != null)
						((QuaneniaSoftware.ComponentModel.ILogicalTreeNode)this.startLexicalPatternGroup).Parent = this;
				}
			}
		}

		/// <summary>
		/// Gets or sets an arbitrary object value that can be used to store custom information about this <see cref="LexicalScope"/>.
		/// </summary>
		/// <value>An arbitrary object value that can be used to store custom information about this <see cref="LexicalScope"/>.</value>
		/// <remarks>Use the <c>Tag</c> property to store a reference to custom, user-defined data.</remarks>
		public object Tag
		{
			get { return this.tag; }
			set { this.tag = value; }
		}
	}
}
