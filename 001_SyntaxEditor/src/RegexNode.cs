using System;
using System.Collections;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// A node of the tree that <see cref="RegexParser"/> builds from a pattern, and that <see cref="RegexCompiler"/> compiles.
/// </summary>
/// <remarks>
/// The node types: 1 a character, 2 any character but one, 3 a character class, 4 a string, 5-10 anchors, 11 a quantified node,
/// 16 alternation, 17 sequence, 18 capturing group, 19 group, 20 comment, 21-24 look-ahead, negative look-ahead, look-behind,
/// negative look-behind, 25 macro reference, 26 substitution, 32-47 character tests.
/// </remarks>
internal class RegexNode {

	/// <summary>The node type.</summary>
	internal int @as;

	private ArrayList		children = new ArrayList();
	internal char			character;
	internal CaseSensitivity	caseSensitivity;
	internal CharClass		charClass;
	internal bool			negated;
	internal string			text;
	internal int			minimum;
	internal int			maximum;

	internal RegexNode(int type) {
		this.@as = type;
	}

	internal RegexNode(int type, RegexNode child) : this(type) {
		this.children.Add(child);
	}

	internal RegexNode(int type, string text) : this(type) {
		this.text = text;
	}

	internal RegexNode(int type, char character, CaseSensitivity caseSensitivity) : this(type) {
		this.character = character;
		this.caseSensitivity = caseSensitivity;
	}

	internal RegexNode(int type, string text, CaseSensitivity caseSensitivity) : this(type, text) {
		this.caseSensitivity = caseSensitivity;
	}

	internal RegexNode(CharClass charClass, bool negated) : this(3) {
		this.charClass = charClass;
		this.negated = negated;
	}

	/// <summary>
	/// Returns the child nodes.
	/// </summary>
	internal ArrayList b() {
		return this.children;
	}

	/// <summary>
	/// Returns the node repeated from <paramref name="minimum"/> to <paramref name="maximum"/> times.
	/// </summary>
	internal RegexNode a(int minimum, int maximum) {
		RegexNode node = new RegexNode(11, this);
		node.minimum = minimum;
		node.maximum = maximum;
		return node;
	}

	/// <summary>
	/// Returns the node with the references to the specified macros replaced by the macros' nodes.
	/// </summary>
	internal RegexNode a(LexicalMacroCollection macros) {
		if (this.@as == 25) {
			LexicalMacro macro = macros[this.text];
			return (macro != null) ? macro.RegexNode.a(macros) : this;
		}
		for (int i = 0; i < this.children.Count; i++) this.children[i] = ((RegexNode)this.children[i]).a(macros);
		return this;
	}

	/// <summary>
	/// Returns the finished node.
	/// </summary>
	internal RegexNode a() {
		return this;
	}
}
