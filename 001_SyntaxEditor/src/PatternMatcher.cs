internal class PatternMatcher
{
	private const int ResumeFlag = 64;

	private const int NegativeResumeFlag = 128;

	internal const int LazyFlag = 256;

	internal const int AtomicFlag = 512;

	private int instruction;

	private int[] program;

	private int[] captures;

	private int[] captureStack;

	private int captureCount;

	private int[] counterStack;

	private int counterCount;

	private int opcode;

	private bool startRightToLeft;

	private bool rightToLeft;

	private string[] strings;

	private System.Text.StringBuilder text;

	private int end;

	private int position;

	private int[] backtrackStack;

	private int backtrackCount;

	internal PatternMatcher(int[] program, string[] strings, bool rightToLeft, int groupCount)
	{
		this.program = program;
		this.strings = strings;
		startRightToLeft = rightToLeft;
		counterStack = new int[20];
		backtrackStack = new int[40];
		captureStack = new int[4];
		captures = new int[groupCount * 2];
		for (int index = 0; index < captures.Length; index++)
		{
			captures[index] = -1;
		}
	}

	private void SetCapture(int group, int start, int stop)
	{
		if (captureCount >= captureStack.Length)
		{
			int[] grown = new int[2 * captureStack.Length];
			System.Array.Copy(captureStack, 0, grown, 0, captureCount);
			captureStack = grown;
		}
		captures[group * 2] = start;
		captures[group * 2 + 1] = stop;
		captureStack[captureCount++] = group;
	}

	private void UndoCapture()
	{
		int group = captureStack[--captureCount];
		captures[group * 2] = -1;
		captures[group * 2 + 1] = -1;
	}

	private int Operand(int offset)
	{
		return program[instruction + offset];
	}

	private void Jump(int target)
	{
		instruction = target;
		opcode = program[instruction];
	}

	internal MatchResult Match(System.Text.StringBuilder text, ref int position, int end)
	{
		this.text = text;
		this.position = position;
		this.end = end;
		rightToLeft = startRightToLeft;
		int start = position;
		Jump(0);
		bool ignoredCase = Run();
		position = this.position;
		this.text = null;
		counterCount = 0;
		backtrackCount = 0;
		captureCount = 0;
		if (counterStack.Length > 20)
		{
			counterStack = new int[20];
		}
		if (backtrackStack.Length > 40)
		{
			backtrackStack = new int[40];
		}
		if (captureStack.Length > 4)
		{
			captureStack = new int[4];
		}
		if (position == start)
		{
			return MatchResult.NoMatch;
		}
		if (ignoredCase)
		{
			return MatchResult.CaseInsensitiveMatch;
		}
		return MatchResult.Match;
	}

	private bool Run()
	{
		int key = 8;
		bool ignoredCase = false;
		while (true)
		{
			int value;
			int other;
			char ch;
			MatchResult result;
			switch (opcode)
			{
			case 1:
				if (MatchChar((char)Operand(1)))
				{
					Advance(2);
					continue;
				}
				break;
			case 2:
				if (MatchNotChar((char)Operand(1)))
				{
					Advance(2);
					continue;
				}
				break;
			case 3:
				if (MatchCharSet(strings[Operand(1)]))
				{
					Advance(2);
					continue;
				}
				break;
			case 4:
				if (MatchString(strings[Operand(1)]))
				{
					Advance(2);
					continue;
				}
				break;
			case 5:
				if (position == 0)
				{
					Advance(1);
					continue;
				}
				break;
			case 6:
				if (Remaining() <= 0)
				{
					Advance(1);
					continue;
				}
				break;
			case 7:
				if (position == 0 || IsLineBreak(text[position - 1]))
				{
					Advance(1);
					continue;
				}
				break;
			case 8:
				if (Remaining() <= 0 || IsLineBreak(CurrentChar()))
				{
					Advance(1);
					continue;
				}
				break;
			case 9:
				if ((position > 0 && IsWordChar(text[position - 1])) != (position < end && IsWordChar(text[position])))
				{
					Advance(1);
					continue;
				}
				break;
			case 10:
				if ((position > 0 && IsWordChar(text[position - 1])) == (position < end && IsWordChar(text[position])))
				{
					Advance(1);
					continue;
				}
				break;
			case 16:
				PushBacktrack(position);
				Advance(2);
				continue;
			case 80:
				position = PopBacktrack();
				Jump(Operand(1));
				continue;
			case 17:
				value = PopCounter();
				if (position - value == 0)
				{
					PushNegativeBacktrack(value);
					Advance(2);
				}
				else
				{
					PushBacktrack(value, position);
					PushCounter(position);
					Jump(Operand(1));
				}
				continue;
			case 81:
				value = PopBacktrack();
				other = PopBacktrack();
				PopCounter();
				position = value;
				PushNegativeBacktrack(other);
				Advance(2);
				continue;
			case 145:
				PushCounter(PopBacktrack());
				break;
			case 18:
				PushCounter(-1, Operand(1));
				PushBacktrack();
				Advance(2);
				continue;
			case 19:
				PushCounter(position, Operand(1));
				PushBacktrack();
				Advance(2);
				continue;
			case 82:
			case 83:
				PopCounter();
				PopCounter();
				break;
			case 20:
				value = PopCounter();
				other = PopCounter();
				if (value >= Operand(2) || (position - other == 0 && value >= 0))
				{
					PushNegativeBacktrack(other, value);
					Advance(3);
				}
				else
				{
					PushBacktrack(other);
					PushCounter(position, value + 1);
					Jump(Operand(1));
				}
				continue;
			case 84:
				value = PopBacktrack();
				other = PopCounter();
				if (other <= 0)
				{
					PopCounter();
					PushCounter(value, other - 1);
					break;
				}
				position = PopCounter();
				PushNegativeBacktrack(value, other - 1);
				Advance(3);
				continue;
			case 148:
				value = PopBacktrack();
				other = PopBacktrack();
				PushCounter(other, value);
				break;
			case 21:
				PushCounter(-1);
				PushBacktrack();
				Advance(1);
				continue;
			case 22:
				PushCounter(position);
				PushBacktrack();
				Advance(1);
				continue;
			case 85:
			case 86:
				PopCounter();
				break;
			case 23:
				value = PopCounter();
				SetCapture(Operand(1), value, position);
				PushBacktrack(value);
				Advance(2);
				continue;
			case 87:
				PushCounter(PopBacktrack());
				UndoCapture();
				break;
			case 24:
				position = PopCounter();
				PushBacktrack(position);
				Advance(1);
				continue;
			case 88:
				PushCounter(PopBacktrack());
				break;
			case 25:
				PushCounter(backtrackCount, captureCount);
				PushBacktrack();
				Advance(1);
				continue;
			case 89:
				PopCounter();
				PopCounter();
				break;
			case 26:
				value = PopCounter();
				other = PopCounter();
				while (backtrackCount > other)
				{
					PopBacktrack();
				}
				while (captureCount > value)
				{
					UndoCapture();
				}
				break;
			case 27:
				value = PopCounter();
				other = PopCounter();
				while (backtrackCount > other)
				{
					PopBacktrack();
				}
				PushBacktrack(value);
				Advance(1);
				continue;
			case 91:
				value = PopBacktrack();
				while (captureCount > value)
				{
					UndoCapture();
				}
				break;
			case 28:
				Jump(Operand(1));
				continue;
			case 29:
				return ignoredCase;
			case 30:
				rightToLeft = false;
				PushBacktrack();
				Advance(1);
				continue;
			case 94:
				rightToLeft = true;
				break;
			case 31:
				rightToLeft = true;
				PushBacktrack();
				Advance(1);
				continue;
			case 95:
				rightToLeft = false;
				break;
			case 32:
				if (Remaining() > 0 && IsWordChar(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 33:
				if (Remaining() > 0 && !IsWordChar(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 34:
				if (Remaining() > 0)
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 35:
				break;
			case 36:
				if (Remaining() > 0 && char.IsLetter(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 37:
				if (Remaining() > 0 && !char.IsLetter(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 38:
				if (Remaining() > 0 && char.IsDigit(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 39:
				if (Remaining() > 0 && !char.IsDigit(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 40:
				if (Remaining() > 0)
				{
					string characters = Module.DecryptString("", key);
					ch = CurrentChar();
					if (characters.IndexOf(ch.ToString().ToUpper()) != -1)
					{
						Step();
						Advance(1);
						continue;
					}
				}
				break;
			case 41:
				if (Remaining() > 0)
				{
					string characters = Module.DecryptString("", key);
					ch = CurrentChar();
					if (characters.IndexOf(ch.ToString().ToUpper()) == -1)
					{
						Step();
						Advance(1);
						continue;
					}
				}
				break;
			case 42:
				if (Remaining() > 0)
				{
					ch = CurrentChar();
					if (char.IsWhiteSpace(ch) && !IsLineBreak(ch))
					{
						Step();
						Advance(1);
						continue;
					}
				}
				break;
			case 43:
				if (Remaining() > 0)
				{
					ch = CurrentChar();
					if (!char.IsWhiteSpace(ch) || IsLineBreak(ch))
					{
						Step();
						Advance(1);
						continue;
					}
				}
				break;
			case 44:
				if (Remaining() > 0 && IsLineBreak(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 45:
				if (Remaining() > 0 && !IsLineBreak(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 46:
				if (Remaining() > 0 && char.IsWhiteSpace(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 47:
				if (Remaining() > 0 && !char.IsWhiteSpace(CurrentChar()))
				{
					Step();
					Advance(1);
					continue;
				}
				break;
			case 257:
				if (MatchCharIgnoreCase((char)Operand(1)))
				{
					Advance(2);
					continue;
				}
				break;
			case 258:
			case 514:
				if (MatchNotCharIgnoreCase((char)Operand(1)))
				{
					Advance(2);
					continue;
				}
				break;
			case 260:
				if (MatchStringIgnoreCase(strings[Operand(1)]))
				{
					Advance(2);
					continue;
				}
				break;
			case 513:
				result = MatchCharTracked((char)Operand(1));
				if (result != MatchResult.NoMatch)
				{
					if (result == MatchResult.CaseInsensitiveMatch)
					{
						ignoredCase = true;
					}
					Advance(2);
					continue;
				}
				break;
			case 516:
				result = MatchStringTracked(strings[Operand(1)]);
				if (result != MatchResult.NoMatch)
				{
					if (result == MatchResult.CaseInsensitiveMatch)
					{
						ignoredCase = true;
					}
					Advance(2);
					continue;
				}
				break;
			default:
				throw new System.ApplicationException(string.Concat(Module.DecryptString("", key), opcode));
			}
			int target = PopBacktrack();
			if (target >= 0)
			{
				instruction = target;
				opcode = program[instruction] | ResumeFlag;
			}
			else
			{
				instruction = -target;
				opcode = program[instruction] | NegativeResumeFlag;
			}
		}
	}

	private static bool IsLineBreak(char ch)
	{
		return ch == '\n' || ch == '\r' || ch == '\u2028' || ch == '\u2029';
	}

	private static bool IsWordChar(char ch)
	{
		return char.IsLetterOrDigit(ch) || ch == '_';
	}

	private MatchResult MatchCharTracked(char ch)
	{
		if (Remaining() <= 0)
		{
			return MatchResult.NoMatch;
		}
		if (CurrentChar() == ch)
		{
			Step();
			return MatchResult.Match;
		}
		if (char.ToUpper(CurrentChar()) != char.ToUpper(ch))
		{
			return MatchResult.NoMatch;
		}
		Step();
		return MatchResult.CaseInsensitiveMatch;
	}

	private bool MatchCharSet(string set)
	{
		if (Remaining() <= 0)
		{
			return false;
		}
		int low = 0;
		int high = set.Length;
		char ch = CurrentChar();
		while (low != high)
		{
			int middle = (low + high) / 2;
			if (ch >= set[middle])
			{
				low = middle + 1;
			}
			else
			{
				high = middle;
			}
		}
		bool matched = (low & 1) != 0;
		if (set.Length >= 2 && set[0] == '\0' && set[1] == '\0')
		{
			matched = !matched;
		}
		if (matched)
		{
			Step();
		}
		return matched;
	}

	private bool MatchCharIgnoreCase(char ch)
	{
		if (Remaining() <= 0)
		{
			return false;
		}
		if (char.ToUpper(CurrentChar()) != char.ToUpper(ch))
		{
			return false;
		}
		Step();
		return true;
	}

	private bool MatchChar(char ch)
	{
		if (Remaining() <= 0)
		{
			return false;
		}
		if (CurrentChar() != ch)
		{
			return false;
		}
		Step();
		return true;
	}

	private bool MatchNotCharIgnoreCase(char ch)
	{
		if (Remaining() <= 0)
		{
			return false;
		}
		if (char.ToUpper(CurrentChar()) == char.ToUpper(ch))
		{
			return false;
		}
		Step();
		return true;
	}

	private bool MatchNotChar(char ch)
	{
		if (Remaining() <= 0)
		{
			return false;
		}
		if (CurrentChar() == ch)
		{
			return false;
		}
		Step();
		return true;
	}

	private MatchResult MatchStringTracked(string value)
	{
		int length = value.Length;
		if (Remaining() < length)
		{
			return MatchResult.NoMatch;
		}
		int index = position;
		bool ignoredCase = false;
		if (!rightToLeft)
		{
			int offset = 0;
			while (offset < length)
			{
				if (text[index++] == value[offset++])
				{
					continue;
				}
				if (char.ToUpper(text[index - 1]) != char.ToUpper(value[offset - 1]))
				{
					return MatchResult.NoMatch;
				}
				ignoredCase = true;
			}
		}
		else
		{
			int offset = length;
			while (offset > 0)
			{
				if (text[--index] == value[--offset])
				{
					continue;
				}
				if (char.ToUpper(text[index]) != char.ToUpper(value[offset]))
				{
					return MatchResult.NoMatch;
				}
				ignoredCase = true;
			}
		}
		position = index;
		if (ignoredCase)
		{
			return MatchResult.CaseInsensitiveMatch;
		}
		return MatchResult.Match;
	}

	private bool MatchStringIgnoreCase(string value)
	{
		int length = value.Length;
		if (Remaining() < length)
		{
			return false;
		}
		int index = position;
		if (!rightToLeft)
		{
			int offset = 0;
			while (offset < length)
			{
				if (char.ToUpper(text[index++]) != char.ToUpper(value[offset++]))
				{
					return false;
				}
			}
		}
		else
		{
			int offset = length;
			while (offset > 0)
			{
				if (char.ToUpper(text[--index]) != char.ToUpper(value[--offset]))
				{
					return false;
				}
			}
		}
		position = index;
		return true;
	}

	private bool MatchString(string value)
	{
		int length = value.Length;
		if (Remaining() < length)
		{
			return false;
		}
		int index = position;
		if (!rightToLeft)
		{
			int offset = 0;
			while (offset < length)
			{
				if (text[index++] != value[offset++])
				{
					return false;
				}
			}
		}
		else
		{
			int offset = length;
			while (offset > 0)
			{
				if (text[--index] != value[--offset])
				{
					return false;
				}
			}
		}
		position = index;
		return true;
	}

	internal MatchResult MatchWithCaptures(System.Text.StringBuilder text, ref int position, int end, out int[] groups)
	{
		for (int index = 0; index < captures.Length; index++)
		{
			captures[index] = -1;
		}
		MatchResult result = Match(text, ref position, end);
		groups = captures;
		return result;
	}

	private int PopCounter()
	{
		return counterStack[--counterCount];
	}

	private int PopBacktrack()
	{
		return backtrackStack[--backtrackCount];
	}

	private void PushCounter(int value)
	{
		if (counterCount >= counterStack.Length)
		{
			GrowCounterStack();
		}
		counterStack[counterCount++] = value;
	}

	private void PushCounter(int first, int second)
	{
		if (counterCount + 1 >= counterStack.Length)
		{
			GrowCounterStack();
		}
		counterStack[counterCount++] = first;
		counterStack[counterCount++] = second;
	}

	private void PushBacktrack()
	{
		if (backtrackCount >= backtrackStack.Length)
		{
			GrowBacktrackStack();
		}
		backtrackStack[backtrackCount++] = instruction;
	}

	private void PushBacktrack(int value)
	{
		if (backtrackCount + 1 >= backtrackStack.Length)
		{
			GrowBacktrackStack();
		}
		backtrackStack[backtrackCount++] = value;
		backtrackStack[backtrackCount++] = instruction;
	}

	private void PushBacktrack(int first, int second)
	{
		if (backtrackCount + 2 >= backtrackStack.Length)
		{
			GrowBacktrackStack();
		}
		backtrackStack[backtrackCount++] = first;
		backtrackStack[backtrackCount++] = second;
		backtrackStack[backtrackCount++] = instruction;
	}

	private void PushNegativeBacktrack(int value)
	{
		if (backtrackCount + 1 >= backtrackStack.Length)
		{
			GrowBacktrackStack();
		}
		backtrackStack[backtrackCount++] = value;
		backtrackStack[backtrackCount++] = -instruction;
	}

	private void PushNegativeBacktrack(int first, int second)
	{
		if (backtrackCount + 2 >= backtrackStack.Length)
		{
			GrowBacktrackStack();
		}
		backtrackStack[backtrackCount++] = first;
		backtrackStack[backtrackCount++] = second;
		backtrackStack[backtrackCount++] = -instruction;
	}

	private void GrowCounterStack()
	{
		int[] grown = new int[2 * counterStack.Length];
		System.Array.Copy(counterStack, 0, grown, 0, counterCount);
		counterStack = grown;
	}

	private void GrowBacktrackStack()
	{
		int[] grown = new int[2 * backtrackStack.Length];
		System.Array.Copy(backtrackStack, 0, grown, 0, backtrackCount);
		backtrackStack = grown;
	}

	private void Advance(int count)
	{
		Jump(instruction + count);
	}

	private void Step()
	{
		if (rightToLeft)
		{
			position--;
			return;
		}
		position++;
	}

	private char CurrentChar()
	{
		if (!rightToLeft)
		{
			return text[position];
		}
		return text[position - 1];
	}

	private int Remaining()
	{
		if (!rightToLeft)
		{
			return end - position;
		}
		return position;
	}
}
