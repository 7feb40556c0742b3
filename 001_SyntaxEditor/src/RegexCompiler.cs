using System;
using System.Collections;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Compiles a <see cref="RegexNode"/> tree into the program that a <see cref="PatternMatcher"/> interprets.
/// </summary>
/// <remarks>
/// The whole match is capture group 0; each capturing group (node type 18) gets the next number in pattern order.
/// A program starts with a lazy branch to its final stop, so that a failed match ends where it began.
/// </remarks>
internal class RegexCompiler {

	private ArrayList	program = new ArrayList();
	private ArrayList	strings = new ArrayList();
	private int			groupCount = 1;

	/// <summary>
	/// Returns a <see cref="PatternMatcher"/> for the specified node.
	/// </summary>
	/// <param name="node">The node to compile.</param>
	/// <param name="rightToLeft">Whether the matcher reads the text from right to left.</param>
	internal static PatternMatcher Compile(RegexNode node, bool rightToLeft) {
		RegexCompiler compiler = new RegexCompiler();
		compiler.Emit(16, 0);
		compiler.Emit(22);
		compiler.EmitNode(node, rightToLeft);
		compiler.Emit(23, 0);
		compiler.program[1] = compiler.program.Count;
		compiler.Emit(29);
		return new PatternMatcher((int[])compiler.program.ToArray(typeof(int)), (string[])compiler.strings.ToArray(typeof(string)), rightToLeft, compiler.groupCount);
	}

	private void Emit(params int[] codes) {
		foreach (int code in codes) this.program.Add(code);
	}

	private int AddString(string value) {
		this.strings.Add(value);
		return this.strings.Count - 1;
	}

	private static int CaseFlag(CaseSensitivity caseSensitivity) {
		switch (caseSensitivity) {
			case CaseSensitivity.Insensitive:
				return 256;		// Ignores the case
			case CaseSensitivity.AutoCorrect:
				return 512;		// Ignores the case and reports a match in another case
			default:
				return 0;
		}
	}

	/// <summary>
	/// Returns the set string of opcode 3: the sorted interval boundaries, with a leading "\0\0" for a negated class.
	/// </summary>
	private static string GetSetString(CharClass charClass, bool negated) {
		bool[] members = new bool[0x10000];
		foreach (CharInterval interval in charClass) {
			for (int c = interval.Start; c <= interval.End; c++) members[c] = true;
		}
		StringBuilder set = new StringBuilder(negated ? "\0\0" : "");
		for (int c = 0; c < members.Length; c++) {
			if (members[c] != ((c > 0) && members[c - 1])) set.Append((char)c);
		}
		return set.ToString();
	}

	private void EmitNode(RegexNode node, bool rightToLeft) {
		ArrayList children = node.b();
		switch (node.@as) {
			case 1:
			case 2:
				this.Emit(node.@as + CaseFlag(node.caseSensitivity), node.character);
				break;
			case 3:
				this.Emit(3, this.AddString(GetSetString(node.charClass, node.negated)));
				break;
			case 4:
				this.Emit(4 + CaseFlag(node.caseSensitivity), this.AddString(node.text));
				break;
			case 5: case 6: case 7: case 8: case 9: case 10:
			case 32: case 33: case 38: case 39: case 42: case 43:
				this.Emit(node.@as);
				break;
			case 11:
				this.EmitLoop(node, rightToLeft);
				break;
			case 16: {
				ArrayList gotos = new ArrayList();
				for (int i = 0; i < children.Count; i++) {
					int branch = this.program.Count;
					if (i < children.Count - 1) this.Emit(16, 0);
					this.EmitNode((RegexNode)children[i], rightToLeft);
					if (i < children.Count - 1) {
						gotos.Add(this.program.Count);
						this.Emit(28, 0);
						this.program[branch + 1] = this.program.Count;
					}
				}
				foreach (int jump in gotos) this.program[jump + 1] = this.program.Count;
				break;
			}
			case 17:
				for (int i = 0; i < children.Count; i++) this.EmitNode((RegexNode)children[rightToLeft ? children.Count - 1 - i : i], rightToLeft);
				break;
			case 18: {
				int group = this.groupCount++;
				this.Emit(22);
				this.EmitNode((RegexNode)children[0], rightToLeft);
				this.Emit(23, group);
				break;
			}
			case 19:
				this.EmitNode((RegexNode)children[0], rightToLeft);
				break;
			case 20:
			case 26:
				break;
			case 21:
			case 22:
			case 23:
			case 24: {
				bool lookBehind = (node.@as >= 23);
				bool negative = (node.@as == 22) || (node.@as == 24);
				int branch = -1;
				this.Emit(25);
				if (negative) {
					branch = this.program.Count;
					this.Emit(16, 0);
				}
				else this.Emit(22);
				if (lookBehind != rightToLeft) this.Emit(lookBehind ? 31 : 30);
				this.EmitNode((RegexNode)children[0], lookBehind);
				if (lookBehind != rightToLeft) this.Emit(lookBehind ? 30 : 31);
				if (negative) {
					this.Emit(26);
					this.program[branch + 1] = this.program.Count;
				}
				else this.Emit(24);
				this.Emit(27);
				break;
			}
			case 25:
				throw new InvalidRegexPatternException("The macro '" + node.text + "' is not defined.");
		}
	}

	/// <summary>
	/// Emits a greedy loop: a mark loop when the count is unbounded and the minimum at most one, otherwise a counted loop.
	/// </summary>
	private void EmitLoop(RegexNode node, bool rightToLeft) {
		RegexNode child = (RegexNode)node.b()[0];
		if (node.maximum == 0) return;
		if ((node.minimum == 1) && (node.maximum == 1)) {
			this.EmitNode(child, rightToLeft);
			return;
		}
		bool counted = (node.maximum < int.MaxValue) || (node.minimum > 1);
		if (counted) this.Emit((node.minimum == 0) ? 18 : 19, (node.minimum == 0) ? 0 : 1 - node.minimum);
		else this.Emit((node.minimum == 0) ? 21 : 22);
		int skip = -1;
		if (node.minimum == 0) {
			skip = this.program.Count;
			this.Emit(28, 0);
		}
		int body = this.program.Count;
		this.EmitNode(child, rightToLeft);
		if (skip != -1) this.program[skip + 1] = this.program.Count;
		if (counted) this.Emit(20, body, (node.maximum == int.MaxValue) ? int.MaxValue : node.maximum - node.minimum);
		else this.Emit(17, body);
	}
}
