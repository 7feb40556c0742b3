using System;
using QuaneniaSoftware.ComponentModel;

namespace QuaneniaSoftware.SyntaxEditor {

    /// <summary>
    /// Represents a macro.
    /// </summary>
    public class LexicalMacro : LogicalTreeNodeBase, IKeyedLogicalTreeNode {

        private string key;
        private RegexNode regexNode;
        private string pattern;
        private object tag;

        /// <summary>
        /// Initializes a new instance of the <see cref="LexicalMacro"/> class.
        /// </summary>
        /// <param name="key">The macro key.</param>
        /// <param name="pattern">The regular expression pattern.</param>
        public LexicalMacro(string key, string pattern) {
            this.key = key;
            this.pattern = pattern;
        }

        internal RegexNode RegexNode {
            get {
                if (regexNode == null) {
                    try {
                        regexNode = new RegexParser().Parse(pattern, false, false, new LexicalMacroCollection(), CaseSensitivity.Sensitive);
                    } catch (InvalidRegexPatternException e) {
                        throw new InvalidRegexPatternException($"{e.Message}{Environment.NewLine}The macro '{key}' ('{pattern}') is invalid.");
                    }
                }
                return regexNode;
            }
        }

        ///<summary>
        /// Gets the macro key.
        ///</summary>
        ///<value>A string value.</value>
        public string Key => key;

        ///<summary>
        /// Gets the regular expression pattern.
        ///</summary>
        ///<value>A string value.</value>
        public string Pattern => pattern;

        /// <summary>
        /// Gets or sets the node's tag.
        /// </summary>
        /// <value>An <see cref="Object"/> value.</value>
        /// <remarks>The Tag property is provided for the convenience of API users.  The Syntax Editor does not set or change the contents of this property.</remarks>
        public object Tag {
            get => tag;
            set => tag = value;
        }

        ///<summary>
        /// Returns a <see cref="String"/> that represents this object.
        ///</summary>
        public override string ToString() => $"[Macro: {key}]";
    }
}
