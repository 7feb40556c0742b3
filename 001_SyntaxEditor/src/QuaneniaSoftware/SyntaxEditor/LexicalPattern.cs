using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {
	/// <summary>
	/// Represents a pattern for a lexical language element.
	/// </summary>
	public class LexicalPattern: LogicalTreeNodeBase {
		
		private string					pattern;
		private object					tag;

		internal PatternMatcher			compiledNode;	// A compiled pattern matcher suited for regular expression matching
		internal CharClass				charClass;	// A cached CharClass object (used to speed up lexical language matching)

		/// <summary>
		/// Initializes a new instance of the <see cref="LexicalPattern"/> class.
		/// </summary>
		/// <param name="pattern">A string representing a regular expression pattern specific to a <see cref="LexicalPatternGroup"/> element.</param>
		public LexicalPattern(string pattern) => this.pattern = pattern;
        
		/// <summary>
		/// Gets a reference to the <see cref="LexicalPatternGroup"/> this node instance belongs to, if it exists.
		/// </summary>
		/// <value>A <see cref="LexicalPatternGroup"/> object.</value>
		public LexicalPatternGroup LexicalPatternGroup => ((ILogicalTreeNode)this).Parent as LexicalPatternGroup;

		/// <summary>
		/// Gets or sets a string representing the regular expression pattern.
		/// </summary>
		/// <value>A <see cref="string"/>.</value>
		public string Pattern {
            get => pattern;
            set {
				if (this.pattern != value) {
					this.pattern = value;
					if (LexicalPatternGroup != null) LexicalPatternGroup.OnChanged(false, false, false, this);
					else compiledNode = null;
				}
			}
		}
		
		/// <summary>
		/// Gets or sets the tag.
		/// </summary>
		/// <value>An <see cref="object"/> value.</value>
		/// <remarks>The Tag property is provided for the convenience of API users.  The Syntax Editor does not set or change the contents of this property.</remarks>
		public object Tag {
            get => tag;
            set => tag = value;
        }
    }
}
