using System;
using System.Collections;
using System.Text;
using QuaneniaSoftware.SyntaxEditor;

internal class RegexParser {
	private bool standardSyntax;

	private CaseSensitivity caseSensitivity;

	private bool substitutionMode;

	private string pattern;

	private int position;

	private void AppendNode(RegexNode parent, RegexNode node) {
		if (parent.b().Count > 0) {
			RegexNode last = (RegexNode)parent.b()[parent.b().Count - 1];
			if (last.@as == 16 && last.b().Count > 0) {
				RegexNode branch = (RegexNode)last.b()[last.b().Count - 1];
				if (branch.@as == 17) {
					branch.b().Add(ParseQuantifier(node));
					return;
				}
				RegexNode sequence = new RegexNode(17);
				sequence.b().Add(branch);
				sequence.b().Add(ParseQuantifier(node));
				last.b()[last.b().Count - 1] = sequence;
				return;
			}
		}

		parent.b().Add(ParseQuantifier(node));
	}

	internal static string EscapeRegex(string value) {
		StringBuilder stringBuilder = new StringBuilder();
		string text = value;
		for (int i = 0; i < text.Length; i++) {
			char c = text[i];
			if (IsMetaCharacter(c)) {
				stringBuilder.Append(Module.DecryptString("", 7) + c);
			} else {
				stringBuilder.Append(c);
			}
		}

		return stringBuilder.ToString();
	}

	private byte GetHexDigitValue(char digit) {
		if (char.IsNumber(digit)) {
			return byte.Parse(digit.ToString());
		}

		if (Module.DecryptString("", 2).IndexOf(digit.ToString().ToUpper()) != -1) {
			return (byte)(10 + (digit.ToString().ToUpper()[0] - 65));
		}

		throw new InvalidRegexPatternException(Module.DecryptString("", 2));
	}

	private void ReadChar(out char c, out bool escaped) {
		c = Read();
		if (c == '\\') {
			escaped = true;
			if (IsAtEnd()) {
				throw new InvalidRegexPatternException("The pattern ends with an escape character.");
			}

			c = Peek();
			switch (c) {
			case 'a':
				c = Convert.ToChar(7);
				Read();
				return;
			case 'f':
				c = Convert.ToChar(12);
				Read();
				return;
			case 'n':
				c = Convert.ToChar(10);
				Read();
				return;
			case 'r':
				c = Convert.ToChar(13);
				Read();
				return;
			case 'e':
				c = Convert.ToChar(27);
				Read();
				return;
			case 't':
				c = Convert.ToChar(9);
				Read();
				return;
			case 'v':
				c = Convert.ToChar(11);
				Read();
				return;
			case 'x': {
				int hexCode = 0;
				Read();
				for (int i = 0; i < 2; i++) {
					c = Read();
					byte digit = GetHexDigitValue(c);
					hexCode |= digit << (1 - i) * 4;
				}

				c = Convert.ToChar(hexCode);
				return;
			}
			case 'u': {
				int unicodeCode = 0;
				Read();
				for (int j = 0; j < 4; j++) {
					c = Read();
					byte digit = GetHexDigitValue(c);
					unicodeCode |= digit << (3 - j) * 4;
				}

				c = Convert.ToChar(unicodeCode);
				return;
			}
			}

			string text = PeekString(3);
			if (text.Length == 3) {
				int octalCode = ParseOctal(text);
				if (octalCode != -1) {
					c = Convert.ToChar(octalCode);
					Skip(3);
					return;
				}
			}

			c = Read();
		} else {
			escaped = false;
		}
	}

	public static bool IsMetaCharacter(char c) {
		switch (c) {
		case '"':
		case '$':
		case '(':
		case ')':
		case '*':
		case '+':
		case '.':
		case '?':
		case '[':
		case '\\':
		case '^':
		case '{':
		case '|':
			return true;
		default:
			return false;
		}
	}

	private bool IsAtEnd() => position >= pattern.Length;

	private int ParseOctal(string digits) {
		int value = 0;
		for (int i = 0; i < digits.Length; i++) {
			if (Module.DecryptString("", 19).IndexOf(digits[i]) == -1) {
				return -1;
			}

			value |= GetHexDigitValue(digits[i]) << (digits.Length - 1 - i) * 3;
		}

		return value;
	}

	internal RegexNode Parse(string pattern, bool standardSyntax, bool substitutionMode, LexicalMacroCollection macros, CaseSensitivity caseSensitivity) {
		this.pattern = pattern;
		this.standardSyntax = standardSyntax;
		this.substitutionMode = substitutionMode;
		position = 0;
		this.caseSensitivity = caseSensitivity;
		RegexNode node = ParseSequence(0, false);
		if (macros != null) {
			node = node.a(macros);
		}

		return node.a();
	}

	private char Peek() => pattern[position];

	private string PeekString(int count) {
		string text = string.Empty;
		for (int i = 0; i < count && position + i < pattern.Length; i++) {
			text += pattern[position + i];
		}

		return text;
	}

	private char Read() => pattern[position++];

	private void Skip(int count) => position = Math.Min(pattern.Length, position + count);

	private RegexNode ParseGroupConstruct() {
		if (IsAtEnd()) {
			throw new InvalidRegexPatternException(Module.DecryptString("", 5));
		}

		string text = string.Empty;
		char c = Read();
		switch (c) {
		case '=':
			return new RegexNode(21, ParseSequence(position, false));
		case '!':
			return new RegexNode(22, ParseSequence(position, false));
		case '<':
			if (IsAtEnd()) {
				throw new InvalidRegexPatternException(Module.DecryptString("", 5));
			}

			ReadChar(out c, out var _);
			if (c == '=') {
				return new RegexNode(23, ParseSequence(position, false));
			}

			return new RegexNode(24, ParseSequence(position, false));
		case '#':
			Read();
			while (!IsAtEnd()) {
				ReadChar(out c, out var _);
				if (c == ')') {
					return new RegexNode(20, text);
				}

				text += c;
			}

			throw new InvalidRegexPatternException(Module.DecryptString("", 5));
		default:
			throw new InvalidRegexPatternException(Module.DecryptString("", 5));
		}
	}

	private RegexNode ParseCharClass() {
		if (IsAtEnd()) {
			throw new InvalidRegexPatternException(Module.DecryptString("", 5));
		}

		bool negated = false;
		CharClass charClass = new CharClass();
		ArrayList classNodes = new ArrayList();
		if (Peek() == '^') {
			Read();
			negated = true;
		}

		while (true) {
			if (IsAtEnd()) {
				throw new InvalidRegexPatternException(Module.DecryptString("", 5));
			}

			ReadChar(out var c, out var escaped);
			if (!escaped && c == ']') {
				break;
			}

			if (escaped && Module.DecryptString("", 5).IndexOf(c) != -1) {
				switch (c) {
				case 'd':
					classNodes.Add(new RegexNode(negated ? 39 : 38));
					continue;
				case 's':
					classNodes.Add(new RegexNode(negated ? 43 : 42));
					continue;
				case 'w':
					classNodes.Add(new RegexNode(negated ? 33 : 32));
					continue;
				case 'D':
					classNodes.Add(new RegexNode(negated ? 38 : 39));
					continue;
				case 'S':
					classNodes.Add(new RegexNode(negated ? 42 : 43));
					continue;
				case 'W':
					classNodes.Add(new RegexNode(negated ? 32 : 33));
					continue;
				default:
					continue;
				}
			}

			if (!IsAtEnd() && Peek() == '-') {
				Read();
				ReadChar(out var last, out var _);
				charClass.Add(c, last);
				if (caseSensitivity != 0) {
					for (char current = c; current <= last && current < '\uffff'; current++) {
						if (char.IsLower(current)) {
							char other = char.ToUpper(current);
							if (!charClass.Contains(other)) {
								charClass.Add(other);
							}
						} else if (char.IsUpper(current)) {
							char other = char.ToLower(current);
							if (!charClass.Contains(other)) {
								charClass.Add(other);
							}
						}
					}
				}
			} else if (caseSensitivity != 0 && char.IsLetter(c)) {
				charClass.Add(char.ToUpper(c));
				charClass.Add(char.ToLower(c));
			} else {
				charClass.Add(c);
			}
		}

		RegexNode node = new RegexNode(charClass, negated);
		if (classNodes.Count > 0) {
			RegexNode alternation = new RegexNode(negated ? 17 : 16, node);
			for (int i = classNodes.Count - 1; i >= 0; i--) {
				if (negated) {
					alternation.b().Insert(0, new RegexNode(21, (RegexNode)classNodes[i]));
				} else {
					alternation.b().Add(classNodes[i]);
				}
			}

			node = alternation;
		}

		return node;
	}

	private RegexNode ParseMacroReference() {
		string text = string.Empty;
		while (!IsAtEnd()) {
			ReadChar(out var c, out var escaped);
			if (!escaped && c == '}') {
				return new RegexNode(25, text);
			}

			text += c;
		}

		throw new InvalidRegexPatternException(Module.DecryptString("", 5));
	}

	private RegexNode ParseSequence(int start, bool singleElement) {
		RegexNode sequence = new RegexNode(17);
		position = start;
		bool done = singleElement;
		while (!IsAtEnd()) {
			ReadChar(out var c, out var escaped);
			if (substitutionMode) {
				if (c == '$' && !escaped) {
					sequence.b().Add(ParseSubstitution());
				} else {
					sequence.b().Add(ParseQuantifier(new RegexNode(1, c, caseSensitivity)));
				}
			} else if (escaped) {
				switch (c) {
				case 'A':
					AppendNode(sequence, new RegexNode(5));
					break;
				case 'B':
					AppendNode(sequence, new RegexNode(10));
					break;
				case 'D':
					AppendNode(sequence, new RegexNode(39));
					break;
				case 'S':
					AppendNode(sequence, new RegexNode(43));
					break;
				case 'W':
					AppendNode(sequence, new RegexNode(33));
					break;
				case 'b':
					AppendNode(sequence, new RegexNode(9));
					break;
				case 'd':
					AppendNode(sequence, new RegexNode(38));
					break;
				case 's':
					AppendNode(sequence, new RegexNode(42));
					break;
				case 'w':
					AppendNode(sequence, new RegexNode(32));
					break;
				case 'z':
					AppendNode(sequence, new RegexNode(6));
					break;
				default:
					AppendNode(sequence, new RegexNode(1, c, caseSensitivity));
					break;
				}
			} else {
				switch (c) {
				case '\t':
				case ' ':
					continue;
				case '\n':
				case '\r':
					throw new InvalidRegexPatternException(Module.DecryptString("", 11));
				case '"':
					AppendNode(sequence, ParseQuotedString());
					break;
				case '$':
					AppendNode(sequence, new RegexNode(8));
					break;
				case '(': {
					if (!IsAtEnd() && Peek() == '?') {
						Read();
						AppendNode(sequence, ParseGroupConstruct());
						break;
					}

					RegexNode group = new RegexNode(standardSyntax ? 18 : 19);
					group.b().Add(ParseSequence(position, false));
					AppendNode(sequence, group);
					break;
				}
				case ')':
					done = true;
					break;
				case '.':
					AppendNode(sequence, new RegexNode(2, '\n', CaseSensitivity.Sensitive));
					break;
				case '[':
					AppendNode(sequence, ParseCharClass());
					break;
				case '^':
					AppendNode(sequence, new RegexNode(7));
					break;
				case '{':
					if (standardSyntax) {
						AppendNode(sequence, new RegexNode(1, '{', caseSensitivity));
					} else {
						AppendNode(sequence, ParseMacroReference());
					}

					break;
				case '|': {
					if (sequence.b().Count == 0) {
						throw new InvalidRegexPatternException(Module.DecryptString("", 11));
					}

					RegexNode last = (RegexNode)sequence.b()[sequence.b().Count - 1];
					if (last.@as == 16) {
						last.b().Add(ParseSequence(position, true));
						break;
					}

					int index = sequence.b().Count - 1;
					while (index >= 0 && ((RegexNode)sequence.b()[index]).@as != 16) {
						index--;
					}

					RegexNode branch = new RegexNode(17);
					for (int i = index + 1; i < sequence.b().Count; i++) {
						branch.b().Add(sequence.b()[i]);
					}

					sequence.b().RemoveRange(index + 1, sequence.b().Count - (index + 1));
					RegexNode alternation = new RegexNode(16);
					alternation.b().Add(branch);
					alternation.b().Add(ParseSequence(position, true));
					sequence.b().Add(alternation);
					break;
				}
				default:
					AppendNode(sequence, new RegexNode(1, c, caseSensitivity));
					break;
				}
			}

			if (done) {
				break;
			}
		}

		if (sequence.b().Count == 0) {
			throw new InvalidRegexPatternException(Module.DecryptString("", 11));
		}

		if (sequence.@as == 17 && sequence.b().Count == 1) {
			return (RegexNode)sequence.b()[0];
		}

		return sequence;
	}

	private RegexNode ParseQuantifier(RegexNode node) {
		if (IsAtEnd()) {
			return node;
		}

		char c = Peek();
		switch (c) {
		case '*':
			Read();
			return node.a(0, int.MaxValue);
		case '+':
			Read();
			return node.a(1, int.MaxValue);
		case '?':
			Read();
			return node.a(0, 1);
		case '{':
			if (position + 1 >= pattern.Length || !char.IsDigit(pattern[position + 1])) {
				return node;
			}

			Read();
			break;
		default:
			return node;
		}

		string minimum = string.Empty;
		string maximum = string.Empty;
		bool hasComma = false;
		while (true) {
			if (IsAtEnd()) {
				throw new InvalidRegexPatternException(Module.DecryptString("", 17));
			}

			c = Read();
			switch (c) {
			case ',':
				hasComma = true;
				break;
			case '0':
			case '1':
			case '2':
			case '3':
			case '4':
			case '5':
			case '6':
			case '7':
			case '8':
			case '9':
				if (!hasComma) {
					minimum += c;
				} else {
					maximum += c;
				}

				break;
			case '}':
				if (minimum.Length == 0) {
					throw new InvalidRegexPatternException(Module.DecryptString("", 17));
				}

				if (maximum.Length > 0) {
					return node.a(int.Parse(minimum), int.Parse(maximum));
				}

				if (!hasComma) {
					return node.a(int.Parse(minimum), int.Parse(minimum));
				}

				return node.a(int.Parse(minimum), int.MaxValue);
			default:
				throw new InvalidRegexPatternException(Module.DecryptString("", 17) + c + Module.DecryptString("", 17));
			}
		}
	}

	private RegexNode ParseQuotedString() {
		string text = string.Empty;
		while (true) {
			if (IsAtEnd()) {
				throw new InvalidRegexPatternException(Module.DecryptString("", 14));
			}

			ReadChar(out var c, out var escaped);
			if (escaped) {
				text += c;
				continue;
			}

			if (c == '"') {
				break;
			}

			text += c;
		}

		if (text.Length == 0) {
			throw new InvalidRegexPatternException(Module.DecryptString("", 14));
		}

		return new RegexNode(4, text, caseSensitivity);
	}

	private RegexNode ParseSubstitution() {
		string text = string.Empty;
		while (!IsAtEnd()) {
			char c = Peek();
			if (!char.IsDigit(c)) {
				if (text.Length == 0) {
					switch (c) {
					case '&':
						Read();
						return new RegexNode(26, Module.DecryptString("", 2));
					case '$':
						Read();
						return new RegexNode(1, '$', CaseSensitivity.Sensitive);
					}
				}

				break;
			}

			Read();
			text += c;
		}

		if (text.Length == 0) {
			throw new InvalidRegexPatternException(Module.DecryptString("", 2));
		}

		return new RegexNode(26, text);
	}

	internal static string WildcardToRegex(string wildcard) {
		if (wildcard == null) {
			return string.Empty;
		}

		StringBuilder stringBuilder = new StringBuilder();
		int index = 0;
		while (index < wildcard.Length) {
			char c = wildcard[index];
			switch (c) {
			case '\t':
			case '\n':
			case ' ':
				stringBuilder.Append(Module.DecryptString("", 15));
				break;
			case '#':
				stringBuilder.Append(Module.DecryptString("", 15));
				break;
			case '*':
				stringBuilder.Append(Module.DecryptString("", 15));
				break;
			case '?':
				stringBuilder.Append(Module.DecryptString("", 15));
				break;
			case '[': {
				bool negated = ++index < wildcard.Length && wildcard[index] == '!';
				if (negated) {
					index++;
				}

				CharClass charClass = new CharClass();
				while (index < wildcard.Length) {
					char member = wildcard[index++];
					if (member == ']') {
						break;
					}

					charClass.Add(member);
				}

				if (negated) {
					charClass.GetNegation();
				}

				stringBuilder.Append(charClass.ToString());
				continue;
			}
			default:
				if (IsMetaCharacter(c)) {
					stringBuilder.Append(Module.DecryptString("", 15) + c);
				} else {
					stringBuilder.Append(c);
				}

				break;
			}

			index++;
		}

		return stringBuilder.ToString();
	}
}
