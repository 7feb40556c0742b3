using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

	/// <summary>
	/// Represents a lexical state of a <see cref="SyntaxLanguage"/>: the pattern groups that are matched in it, the scopes through which
	/// it is entered and left, and the child states that can be entered from it.
	/// </summary>
	public class LexicalState : LogicalTreeNodeBase, IKeyedLogicalTreeNode {

		private LexicalStateCollection			childLexicalStates;
		private HighlightingStyle				defaultHighlightingStyle;
		private int								defaultTokenID;
		private string							defaultTokenKey = Resources.GetString("FixedValue_DefaultTokenKey");
		private int								id;
		private string							key;
		private LexicalPatternGroupCollection	lexicalPatternGroups;
		private LexicalScopeCollection			lexicalScopes;
		private LexicalState					lexicalStateTransitionLexicalState;
		private LexicalStateLoadInfo			xmlLoadInfo;

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalState"/> class.
		/// </summary>
		/// <param name="key">The key of the state.</param>
		public LexicalState(string key) {
			this.key = key;
			this.childLexicalStates = new LexicalStateCollection(this);
			this.lexicalPatternGroups = new LexicalPatternGroupCollection(this);
			this.lexicalPatternGroups.AutoAssignParent = true;
			this.lexicalScopes = new LexicalScopeCollection(this);
			this.lexicalScopes.AutoAssignParent = true;
		}

		/// <summary>
		/// Gets the states that can be entered from this state through the start pattern groups of their scopes.
		/// </summary>
		public LexicalStateCollection ChildLexicalStates {
			get { return this.childLexicalStates; }
		}

		/// <summary>
		/// Gets or sets the style of the text that no pattern group matches.
		/// </summary>
		public HighlightingStyle DefaultHighlightingStyle {
			get { return this.defaultHighlightingStyle; }
			set { this.defaultHighlightingStyle = value; }
		}

		/// <summary>
		/// Gets or sets the token ID of the text that no pattern group matches.
		/// </summary>
		public int DefaultTokenID {
			get { return this.defaultTokenID; }
			set { this.defaultTokenID = value; }
		}

		/// <summary>
		/// Gets or sets the token key of the text that no pattern group matches.
		/// </summary>
		public string DefaultTokenKey {
			get { return this.defaultTokenKey; }
			set { this.defaultTokenKey = value; }
		}

		/// <summary>
		/// Gets or sets the ID of the state.
		/// </summary>
		public int ID {
			get { return this.id; }
			set { this.id = value; }
		}

		/// <summary>
		/// Gets the key of the state.
		/// </summary>
		public string Key {
			get { return this.key; }
		}

		/// <summary>
		/// Gets the language to which the state belongs.
		/// </summary>
		public SyntaxLanguage Language {
			get { return ((ILogicalTreeNode)this).Parent as SyntaxLanguage; }
		}

		/// <summary>
		/// Gets the pattern groups that are matched in the state.
		/// </summary>
		public LexicalPatternGroupCollection LexicalPatternGroups {
			get { return this.lexicalPatternGroups; }
		}

		/// <summary>
		/// Gets the scopes through which the state is entered and left.
		/// </summary>
		public LexicalScopeCollection LexicalScopes {
			get { return this.lexicalScopes; }
		}

		/// <summary>
		/// Gets or sets the state of another language that is used in the place of this state (a child language).
		/// </summary>
		public LexicalState LexicalStateTransitionLexicalState {
			get { return this.lexicalStateTransitionLexicalState; }
			set { this.lexicalStateTransitionLexicalState = value; }
		}

		/// <summary>
		/// Gets or sets the XML load information of the state.
		/// </summary>
		internal LexicalStateLoadInfo XmlLoadInfo {
			get { return this.xmlLoadInfo; }
			set { this.xmlLoadInfo = value; }
		}
	}
}
