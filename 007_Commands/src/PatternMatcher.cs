/*
 * Runs a compiled pattern against an ITextBufferReader with backtracking; the pattern is an int
 * array of opcodes, each followed by its operands. Match resets per-call state, starts at
 * instruction 0 and lets Evaluate dispatch opcodes until accept (29). Each instruction that
 * succeeds advances the reader and the program counter. A failing one pops the newest frame off
 * _backtrackStack and re-runs the instruction that frame names as an undo variant, its opcode with
 * 64 or 128 OR'd in. Saved offsets and loop counts live on _offsetStack, group offsets in
 * _groupStorage, and _isLooseMatchModeEnabled makes every character read run backwards.
 */
using System;
using QuaneniaSoftware.SyntaxEditor;
#region MatcherBytecode

/// <summary>
/// Per-match state is held in fields and reused between calls, so calls on one instance must not
/// overlap.
/// </summary>
class PatternMatcher 
{
	// Instruction flags
	private const int ALLOW_LOOSE_MATCH_FLAG = 64;
	/// <summary>
	/// Frames pushed by Backtrack store the program counter negated and resume as opcode | 128, so
	/// opcode 17 resumes as case 145 and opcode 20 as case 148.
	/// </summary>
	private const int SET_LOOSE_MATCH_MODE_FLAG = 128;
	/// <summary>
	/// Opcode modifier: 257, 258 and 260 are opcodes 1, 2 and 4 with this bit set, handled as
	/// case-insensitive tests.
	/// </summary>
	internal const int CaptureFlag = 256;
	/// <summary>
	/// Opcode modifier: 513, 514 and 516 are opcodes 1, 2 and 4 with this bit set; 513 and 516
	/// report a case-only difference as a loose match.
	/// </summary>
	internal const int LookupFlag = 512;

	// Primary private fields
	private int _programCounter;
	/// <summary>
	/// Each instruction is an opcode followed by its operands, read through Derived1 relative to
	/// _programCounter.
	/// </summary>
	private int[] _bytecode;
	/// <summary>
	/// Two ints per group: index 2*g holds the start offset and 2*g+1 the end offset; -1 means not
	/// captured.
	/// </summary>
	private int[] _groupStorage;
	/// <summary>
	/// Group indexes in capture order, so Undo clears the most recent capture first.
	/// </summary>
	private int[] _groupControlStack;
	private int _groupControlDepth;
	/// <summary>
	/// Operand stack for saved offsets, loop counts and saved stack heights; opcodes and their undo
	/// cases push and pop it in matching amounts.
	/// </summary>
	private int[] _offsetStack;
	private int _offsetStackTop;
	/// <summary>
	/// Opcode at _programCounter, with 64 or 128 OR'd in when reached from the failure handler.
	/// </summary>
	private int _current;
	private bool _isCaseInsensitive;
	private ITextBufferReader _reader;
	/// <summary>
	/// When true, every read, peek and remaining-length check runs backwards from the reader's
	/// offset.
	/// </summary>
	private bool _isLooseMatchModeEnabled;
	private string[] _stringSet;
	/// <summary>
	/// Frames of saved values with a program counter on top; the failure handler pops the counter
	/// first and the resumed case pops the values beneath it.
	/// </summary>
	private int[] _backtrackStack;
	private int _backtrackStackTop;

	// Instantiation logic
	internal PatternMatcher(
		int[] bytecode, 
		string[] stringSet, 
		bool isCaseInsensitive, 
		int groupStorageSize) 
	{
		_bytecode = bytecode;
		_stringSet = stringSet;
		_isCaseInsensitive = isCaseInsensitive;

		// Create the offset stack
		_offsetStack = new int[20];
		// Starting capacities; Match shrinks any stack that grew back to these sizes after each
		// call.
		_backtrackStack = new int[40];
		_groupControlStack = new int[4];

		// Create the group storage array
		_groupStorage = new int[groupStorageSize * 2];
		// Every slot starts at -1, meaning the group is unset.
		for (int i = 0; i < _groupStorage.Length; i++)
			_groupStorage[i] = -1;
	}

	/// <summary>
	/// Records a capture and logs its group index so a later backtrack can clear it; the control
	/// stack doubles when full, for example a fifth capture with capacity 4 grows it to 8 before
	/// the write.
	/// </summary>
	private void Capture(int groupIndex, int startOffset, int endOffset) 
	{
		// Extend group control stack
		if (_groupControlDepth >= _groupControlStack.Length) 
		{
			int[] newStorage = new int[2 * _groupControlStack.Length];
			Array.Copy(_groupControlStack, 0, newStorage, 0, _groupControlDepth);
			_groupControlStack = newStorage;
		}

		// Set group
		_groupStorage[groupIndex * 2] = startOffset;
		_groupStorage[groupIndex * 2 + 1] = endOffset;
		_groupControlStack[_groupControlDepth++] = groupIndex;

	}

	/// <summary>
	/// Pops the newest logged group and sets both of its offsets back to -1.
	/// </summary>
	private void Undo() 
	{
		// Remove the last capture
		int index = _groupControlStack[(--_groupControlDepth)] * 2;
		_groupStorage[index] = _groupStorage[index + 1] = -1;
	}

	private int Derived1(int x) 
	{
		// Operand x of the current instruction; x = 1 is the first value after the opcode.
		return _bytecode[_programCounter + x];
	}

	private void Progress(int index) 
	{
		// Loads the plain opcode; flags are OR'd in only by the failure handler in Evaluate.
		this._programCounter = index;
		_current = _bytecode[_programCounter];
	}

	/// <summary>
	/// Attempts to match the input stream to the bytecode passed in to the constructor. The offset
	/// of the input stream represents where to begin matching.
	/// </summary>
	/// <param name="reader">A <see cref="ITextBufferReader" /> used to read the input.</param>
	/// <param name="captureGroups">A value indicating whether a zero-length match that captured groups counts as a match.</param>
	/// <returns>A <see cref="MatchType" /> value indicating the success of the match.</returns>
    internal MatchType Match(ITextBufferReader reader, bool captureGroups) 
	{
		// Primary setup
		this._reader = reader;
		// The direction flag starts from the constructor's isCaseInsensitive value, so such a
		// matcher begins by reading backwards.
		this._isLooseMatchModeEnabled = _isCaseInsensitive;

		// Save off initial offset
		int startOffset = reader.Offset;

		// Initialize first instruction
		Progress(0);

		// Enter evaluation loop
		bool resultIsLooseMatch = Evaluate();

		// Note whether any groups were captured
		bool hasCapturedGroups = ((captureGroups) && (_groupControlDepth > 0));

		// Remove local references to internal objects.
		_reader = null;

        // Reset variables for next execution
		_offsetStackTop = 0;
		// Evaluate returns on accept with frames and operands still stacked; clearing the tops
		// lets the next call start empty.
		_backtrackStackTop = 0;
		_groupControlDepth = 0;

		// Trim internal memory buffers which may have expanded
		if (_offsetStack.Length > 20)
			_offsetStack = new int[20];
		if (_backtrackStack.Length > 40)
			_backtrackStack = new int[40];
		if (_groupControlStack.Length > 4)
			_groupControlStack = new int[4];

		// Return match
		if ((reader.Offset != startOffset) || (hasCapturedGroups))
		{
			// Success needs the reader to have moved, or groups captured when captureGroups is
			// true; an accepted empty match with no captures returns NoMatch.
			if (resultIsLooseMatch)
				return MatchType.LooseMatch;
			return MatchType.ExactMatch;
		}

		// Return no match
		return MatchType.NoMatch;
	}

	/// <summary>
	/// Enters the main processing loop until a result is determined.
	/// </summary>
	/// <returns>A value indicating if resulting match is a loose match.</returns>
	private bool Evaluate() 
	{
		// Set by opcodes 513 and 516 on a case-only difference; once true it stays true until
		// Evaluate returns, even if that path is later backtracked.
		bool resultIsLooseMatch = false;
		MatchType matchType;
		char c;

		// Evaluation loop
		while (true) 
		{
			bool failed = false;

			// Opcodes 1 to 47 run forward; 80 to 148 are undo variants reached only from the
			// failure handler; 257 to 516 carry a modifier bit.
			switch (_current) 
			{
				// Instructions with one operand advance by 2, those without by 1, and opcode 20,
				// with two operands, by 3.
				case 1:
					// Exact character
					if (ClassSetMatchChar((char)Derived1(1)))
						ReadinessAction(2);
					else
						failed = true;
					break;
				case 2:
					// Any character except the given one
					if (NotMatchChar((char)Derived1(1)))
						ReadinessAction(2);
					else
						failed = true;
					break;
				case 3:
					// Character set
					if (ClassSetMatch(_stringSet[Derived1(1)]))
						ReadinessAction(2);
					else
						failed = true;
					break;
				case 4:
					// Exact string
					if (ExactMatchString(_stringSet[Derived1(1)]))
						ReadinessAction(2);
					else
						failed = true;
					break;
				// Anchors 5 to 10 test the reader's actual offset and ignore the reverse-reading
				// flag.
				case 5:
					// Beginning of text
					if (_reader.Offset == 0)
						ReadinessAction(1);
					else
						failed = true;
					break;
				case 6:
					// End of text
					if (_reader.IsAtEnd)
						ReadinessAction(1);
					else
						failed = true;
					break;
				case 7:
					// Beginning of line
					if (_reader.Offset == 0)
					{
						ReadinessAction(1);
						break;
					}
					c = _reader.PeekReverse();
					if (c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
						ReadinessAction(1);
					else
						failed = true;
					break;
				case 8:
					// End of line
					if (_reader.IsAtEnd)
					{
						ReadinessAction(1);
						break;
					}
					c = _reader.Peek();
					if (c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
						ReadinessAction(1);
					else
						failed = true;
					break;
				case 9:
				case 10:
				{
					// Word boundary (9) or non-word boundary (10)
					bool before = ((_reader.Offset > 0) && ((char.IsLetterOrDigit(_reader.PeekReverse())) || (_reader.PeekReverse() == '_')));
					bool after = ((!_reader.IsAtEnd) && ((char.IsLetterOrDigit(_reader.Peek())) || (_reader.Peek() == '_')));
					// Opcode 9 passes when exactly one side of the position is a word char
					// (letter, digit or underscore), opcode 10 when both or neither are; between
					// 'a' and a space, before is true and after false, so 9 passes.
					if ((_current == 9) == (before != after))
						ReadinessAction(1);
					else
						failed = true;
					break;
				}
				// Tries the next instruction first with a [offset, pc] frame; if the rest fails,
				// case 80 restores the offset and jumps to this instruction's operand.
				case 16:
					PushBacktrack(_reader.Offset);
					ReadinessAction(2);
					break;
				// An iteration that consumed nothing leaves the loop with a [start, -pc] frame
				// that resumes at case 145; otherwise a [start, end, pc] frame lets case 81 give
				// up the next run, and the body at operand 1 runs again from the new offset.
				case 17:
				{
					int startOffset = PopOffset();
					if (_reader.Offset - startOffset == 0) 
					{
						Backtrack(startOffset);
						ReadinessAction(2);
					}
					else
					{
						PushBacktrack(startOffset, _reader.Offset);
						PushOffset(_reader.Offset);
						Progress(Derived1(1));
					}
					break;
				}
				// Pushes -1 as the start and operand 1 as the loop count, plus a pc frame; case 82
				// drops both values on failure.
				case 18:
					PushOffsets(-1, Derived1(1));
					PushProgress();
					ReadinessAction(2);
					break;
				// Like 18 but saves the current offset as the start, so opcode 20 can detect an
				// iteration that consumed nothing.
				case 19:
					PushOffsets(_reader.Offset, Derived1(1));
					PushProgress();
					ReadinessAction(2);
					break;
				// With operand 2 equal to 3, a popped count of 3 exits the loop; a count of 1 with
				// progress pushes a [start, pc] frame, pushes (offset, 2) and runs the body again.
				case 20:
				{
					// Loop: leave when the maximum count is reached or an iteration matched nothing
					int count = PopOffset();
					int startOffset = PopOffset();
					if ((count >= Derived1(2)) || ((_reader.Offset - startOffset == 0) && (count >= 0)))
					{
						Backtrack(startOffset, count);
						ReadinessAction(3);
					}
					else
					{
						PushBacktrack(startOffset);
						PushOffsets(_reader.Offset, count + 1);
						Progress(Derived1(1));
					}
					break;
				}
				// Saves -1 and a pc frame; case 85 discards the -1 on failure.
				case 21:
					PushOffset(-1);
					PushProgress();
					ReadinessAction(1);
					break;
				// Saves the current offset for a following 23 or 24 to pop; case 86 discards it on
				// failure.
				case 22:
					PushOffset(_reader.Offset);
					PushProgress();
					ReadinessAction(1);
					break;
				// The [start, pc] frame lets case 87 put the start back on the operand stack and
				// clear the capture when a later step fails.
				case 23:
				{
					// Capture a group
					int startOffset = PopOffset();
					Capture(Derived1(1), startOffset, _reader.Offset);
					PushBacktrack(startOffset);
					ReadinessAction(2);
					break;
				}
				// Moves the reader back to the offset saved by 22, so the text just matched is not
				// consumed; case 88 returns that offset to the operand stack on failure.
				case 24:
					_reader.Offset = PopOffset();
					PushBacktrack(_reader.Offset);
					ReadinessAction(1);
					break;
				// Saves the backtrack stack height and capture depth for a closing 26 or 27.
				case 25:
					PushOffsets(_backtrackStackTop, _groupControlDepth);
					PushProgress();
					ReadinessAction(1);
					break;
				// Discards every frame pushed since 25, including 25's own, undoes captures made
				// since then, and fails into the frame below.
				case 26:
				{
					int groupControlDepth = PopOffset();
					int backtrackStackTop = PopOffset();
					while (_backtrackStackTop > backtrackStackTop)
						PopGroup();
					while (_groupControlDepth > groupControlDepth)
						Undo();
					failed = true;
					break;
				}
				// Discards frames pushed since 25 so the enclosed part is never retried, keeps its
				// captures, and leaves a [depth, pc] frame that case 91 uses to undo them on
				// failure.
				case 27:
				{
					int groupControlDepth = PopOffset();
					int backtrackStackTop = PopOffset();
					while (_backtrackStackTop > backtrackStackTop)
						PopGroup();
					PushBacktrack(groupControlDepth);
					ReadinessAction(1);
					break;
				}
				case 28:
					// Jump
					Progress(Derived1(1));
					break;
				// Returns with stacks still populated; Match clears them.
				case 29:
					// Accept
					return resultIsLooseMatch;
				// Opcodes 30 and 31 switch reading forward and backward; their pc frames make
				// cases 94 and 95 set the flag to true and false again when backtracking passes
				// through.
				case 30:
					this._isLooseMatchModeEnabled = false;
					PushProgress();
					ReadinessAction(1);
					break;
				case 31:
					this._isLooseMatchModeEnabled = true;
					PushProgress();
					ReadinessAction(1);
					break;
				case 32:
					// Word character
					if (ReadableIsInMatchableRange() <= 0)
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if ((char.IsLetterOrDigit(c)) || (c == '_'))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 33:
					// Non-word character
					if (ReadableIsInMatchableRange() <= 0)
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if ((char.IsLetterOrDigit(c)) || (c == '_'))
						failed = true;
					else
					{
						GetNextChar();
						ReadinessAction(1);
					}
					break;
				case 34:
					// Any character
					if (ReadableIsInMatchableRange() > 0)
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				// Always fails, sending control to the newest frame.
				case 35:
					failed = true;
					break;
				case 36:
					// Letter
					if ((ReadableIsInMatchableRange() > 0) && (char.IsLetter(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 37:
					// Non-letter
					if ((ReadableIsInMatchableRange() > 0) && (!char.IsLetter(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 38:
					// Digit
					if ((ReadableIsInMatchableRange() > 0) && (char.IsDigit(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 39:
					// Non-digit
					if ((ReadableIsInMatchableRange() > 0) && (!char.IsDigit(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				// The peeked char is upper-cased and looked up among 0 to 9 and A to F, so 'f'
				// matches and 'g' does not.
				case 40:
					// Character within the set
					if ((ReadableIsInMatchableRange() > 0) && ("0123456789ABCDEF".IndexOf(PeekCharacter().ToString().ToUpper()) != -1))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 41:
					// Character outside the set
					if ((ReadableIsInMatchableRange() > 0) && ("0123456789ABCDEF".IndexOf(PeekCharacter().ToString().ToUpper()) == -1))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				// Unlike 46, the four line terminators fail here even though char.IsWhiteSpace
				// accepts them.
				case 42:
					// Whitespace that is not a line terminator
					if ((ReadableIsInMatchableRange() <= 0) || (!char.IsWhiteSpace(PeekCharacter())))
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if (c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
						failed = true;
					else
					{
						GetNextChar();
						ReadinessAction(1);
					}
					break;
				// Exact complement of 42 for any available char: non-whitespace or one of the four
				// line terminators.
				case 43:
					// Non-whitespace or line terminator
					if (ReadableIsInMatchableRange() <= 0)
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if (!char.IsWhiteSpace(c) || c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 44:
					// Line terminator
					if (ReadableIsInMatchableRange() <= 0)
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if (c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 45:
					// Any character except a line terminator
					if (ReadableIsInMatchableRange() <= 0)
					{
						failed = true;
						break;
					}
					c = PeekCharacter();
					if (c == '\n' || c == '\r' || c == '\u2028' || c == '\u2029')
						failed = true;
					else
					{
						GetNextChar();
						ReadinessAction(1);
					}
					break;
				case 46:
					// Whitespace
					if ((ReadableIsInMatchableRange() > 0) && (char.IsWhiteSpace(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				case 47:
					// Non-whitespace
					if ((ReadableIsInMatchableRange() > 0) && (!char.IsWhiteSpace(PeekCharacter())))
					{
						GetNextChar();
						ReadinessAction(1);
					}
					else
						failed = true;
					break;
				// Undo of 16: _programCounter was set to that frame, so Derived1(1) reads opcode
				// 16's operand, the alternative to jump to after the offset is restored.
				case 80:
					_reader.Offset = PopGroup();
					Progress(Derived1(1));
					break;
				// Undo of 17's loop-again frame: the next body run failed, so the reader returns
				// to where that run began, the offset 17 pushed for it is dropped, and the loop
				// exits through a [start, -pc] frame.
				case 81:
				{
					int offset = PopGroup();
					int startOffset = PopGroup();
					PopOffset();
					_reader.Offset = offset;
					Backtrack(startOffset);
					ReadinessAction(2);
					break;
				}
				// Undo of 18, 19 and 25: drop the two values they pushed and keep failing.
				case 82:
				case 83:
				case 89:
					PopOffset();
					PopOffset();
					failed = true;
					break;
				// Undo of 20's loop-again frame. A popped count of 0 or less puts back the (start,
				// count - 1) pair that 20 popped and keeps failing; otherwise the reader returns
				// to where the failed run began and the loop exits with count - 1, so a popped
				// count of 2 exits with 1.
				case 84:
				{
					int startOffset = PopGroup();
					int count = PopOffset();
					if (count <= 0)
					{
						PopOffset();
						PushOffsets(startOffset, count - 1);
						failed = true;
					}
					else
					{
						_reader.Offset = PopOffset();
						Backtrack(startOffset, count - 1);
						ReadinessAction(3);
					}
					break;
				}
				// Undo of 21 and 22: drop the offset they pushed.
				case 85:
				case 86:
					PopOffset();
					failed = true;
					break;
				// Undo of 23: puts the group's start back for the retried path and clears the
				// capture.
				case 87:
					PushOffset(PopGroup());
					Undo();
					failed = true;
					break;
				// Undo of 24 and of 17's exit frame: return the saved value to the operand stack
				// and keep failing.
				case 88:
				case 145:
					PushOffset(PopGroup());
					failed = true;
					break;
				// Undo of 27: clears captures made inside the group since 25.
				case 91:
				{
					int groupControlDepth = PopGroup();
					while (_groupControlDepth > groupControlDepth)
						Undo();
					failed = true;
					break;
				}
				// Undo of 30 and 31: reverse the direction change before failing further.
				case 94:
					this._isLooseMatchModeEnabled = true;
					failed = true;
					break;
				case 95:
					this._isLooseMatchModeEnabled = false;
					failed = true;
					break;
				// Undo of 20's exit frame: restores its (start, count) pair so an earlier loop
				// instruction sees the state as before the exit.
				case 148:
				{
					int count = PopGroup();
					int startOffset = PopGroup();
					PushOffsets(startOffset, count);
					failed = true;
					break;
				}
				case 257:
					// Character regardless of case
					if (CaseInsensitiveMatchChar((char)Derived1(1)))
						ReadinessAction(2);
					else
						failed = true;
					break;
				// Opcode 514 is handled the same as 258.
				case 258:
				case 514:
					// Any character except the given one regardless of case
					if (CaseInsensitiveNotMatchChar((char)Derived1(1)))
						ReadinessAction(2);
					else
						failed = true;
					break;
				case 260:
					// String regardless of case
					if (CaseInsensitiveMatchString(_stringSet[Derived1(1)]))
						ReadinessAction(2);
					else
						failed = true;
					break;
				// Accepts the exact char or a case-only variant; only the variant sets
				// resultIsLooseMatch.
				case 513:
					// Character allowing a loose match
					matchType = CaseSensitiveMatchChar((char)Derived1(1));
					if (matchType == MatchType.NoMatch)
					{
						failed = true;
						break;
					}
					if (matchType == MatchType.LooseMatch)
						resultIsLooseMatch = true;
					ReadinessAction(2);
					break;
				case 516:
					// String allowing a loose match
					matchType = CaseSensitiveMatchString(_stringSet[Derived1(1)]);
					if (matchType == MatchType.NoMatch)
					{
						failed = true;
						break;
					}
					if (matchType == MatchType.LooseMatch)
						resultIsLooseMatch = true;
					ReadinessAction(2);
					break;
				// Any opcode without a case throws with its value, including a flagged opcode with
				// no undo case, such as 90.
				default:
					throw new System.ApplicationException("E_ERROR:" + _current);
			}

			// The newest frame's top entry is a program counter, and its sign picks which flag is
			// OR'd into the opcode re-dispatched there.
			if (failed)
			{
				// Return to the last saved instruction
				int frame = PopGroup();
				if (frame >= 0)
				{
					_programCounter = frame;
					// Example: a frame pushed by opcode 16 at pc 12 re-dispatches _bytecode[12] |
					// 64, which is 80.
					_current = _bytecode[_programCounter] | ALLOW_LOOSE_MATCH_FLAG;
				}
				else
				{
					_programCounter = -frame;
					// Example: a frame from Backtrack at pc 12 was stored as -12; negating gives
					// 12, and opcode 17 there becomes 145.
					_current = _bytecode[_programCounter] | SET_LOOSE_MATCH_MODE_FLAG;
				}
			}
		}
	}

#region Char mapping


	/// <summary>
	/// ExactMatch for an identical char, LooseMatch for one equal after ToUpper, NoMatch otherwise;
	/// the reader advances in the current direction only on a match.
	/// </summary>
	private QuaneniaSoftware.SyntaxEditor.MatchType CaseSensitiveMatchChar(char expected) 
	{
		if (ReadableIsInMatchableRange() <= 0)
			return MatchType.NoMatch;
		char c = PeekCharacter();
		if (c == expected)
		{
			GetNextChar();
			return MatchType.ExactMatch;
		}
		if (char.ToUpper(c) == char.ToUpper(expected))
		{
			GetNextChar();
			return MatchType.LooseMatch;
		}
		return MatchType.NoMatch;
	}

	/// <summary>
	/// The set string holds sorted boundary chars in pairs; a pair (a, b) covers a up to but not
	/// including b. The search counts boundaries &lt;= c, and an odd count means c lies inside a
	/// pair: for "ad", 'b' gives 1 and matches, 'd' gives 2 and does not. Two leading NUL chars
	/// invert the result without changing the parity.
	/// </summary>
	private bool ClassSetMatch(string characterSet) 
	{
		// Get the number of characters
		int remainingMatchableChars = ReadableIsInMatchableRange();

		// Have enough remaining characters
		if (remainingMatchableChars <= 0)
			return false;

		// Find the position of the character within the set
		int low = 0;
		int high = characterSet.Length;
		char c = PeekCharacter();
		while (low != high)
		{
			int middle = (low + high) / 2;
			if (c >= characterSet[middle])
				low = middle + 1;
			else
				high = middle;
		}

		// Inside a range
		bool isMatch = ((low & 1) != 0);
		
		// Negated set
		if ((characterSet.Length >= 2) && (characterSet[0] == 0) && (characterSet[1] == 0))
			isMatch = !isMatch;
			
		// Advance on a match
		if (isMatch)
			GetNextChar();
		
		return isMatch;
	}

	/// <summary>
	/// Exact single-char test in the current direction; advances one char only on a match.
	/// </summary>
	private bool ClassSetMatchChar(char expected) 
	{
		// Get the number of characters
		int remainingMatchableChars = ReadableIsInMatchableRange();

		// Have enough remaining characters
		if (remainingMatchableChars <= 0)
			return false;
		
		// Correct character - advance
		if (PeekCharacter() == expected) 
		{
			GetNextChar();
			return true;
		}

		// Incorrect character
		return false;
	}

	private bool CaseInsensitiveMatchChar(char expected) 
	{
		// Get the number of characters
		int remainingMatchableChars = ReadableIsInMatchableRange();

		// Have enough remaining characters
		if (remainingMatchableChars <= 0)
			return false;
		
		// Correct character (regardless of case) - advance
		if (char.ToUpper(PeekCharacter()) == char.ToUpper(expected)) 
		{
			GetNextChar();
			return true;
		}

		// Incorrect character
		return false;
	}

	/// <summary>
	/// Fails when no char is available as well as on the excluded char, so a negated char never
	/// matches past the edge of the input.
	/// </summary>
	private bool NotMatchChar(char excluded) 
	{
		// Have enough remaining characters
		if (ReadableIsInMatchableRange() <= 0)
			return false;
		
		// Excluded character
		if (PeekCharacter() == excluded) 
			return false;

		// Any other character - advance
		GetNextChar();
		return true;
	}

	private bool CaseInsensitiveNotMatchChar(char excluded) 
	{
		// Have enough remaining characters
		if (ReadableIsInMatchableRange() <= 0)
			return false;
		
		// Excluded character (regardless of case)
		if (char.ToUpper(PeekCharacter()) == char.ToUpper(excluded)) 
			return false;

		// Any other character - advance
		GetNextChar();
		return true;
	}

#endregion

#region String mapping

	/// <summary>
	/// Checks that the whole string fits before reading anything. Backwards reading compares the
	/// last expected char first. A case-only difference marks the result loose, and any other
	/// mismatch puts the reader back at its start offset.
	/// </summary>
	private MatchType CaseSensitiveMatchString(string expected) 
	{
		// Get the number of characters
		int expectedLength = expected.Length;

		// Have enough remaining characters
		if (ReadableIsInMatchableRange() >= expectedLength) 
		{
			// Keep track of the starting location
			int start = _reader.Offset;
			bool hadLooseMatch = false;

			// Processing reversed direction
			if (_isLooseMatchModeEnabled) 
			{
				for (int i = expectedLength; i > 0; i--) 
				{
					if (_reader.ReadReverse() == expected[i - 1])
						continue;
					if (char.ToUpper(_reader.Peek()) == char.ToUpper(expected[i - 1]))
						hadLooseMatch = true;
					else 
					{
						_reader.Offset = start;
						return MatchType.NoMatch;
					}
				}
			}
			else 
			{
				// Check against the input stream
				for (int i = 0; i < expectedLength; i++) 
				{
					if (_reader.Read() == expected[i])
						continue;
					if (char.ToUpper(_reader.PeekReverse()) == char.ToUpper(expected[i]))
						hadLooseMatch = true;
					else 
					{
						_reader.Offset = start;
						return MatchType.NoMatch;
					}
				}
			}

			// Return result
			if (hadLooseMatch)
				return MatchType.LooseMatch;
			
			return MatchType.ExactMatch;
		}
		return MatchType.NoMatch;
	}

	/// <summary>
	/// Same length check and direction handling as CaseSensitiveMatchString, but any difference
	/// fails; an empty string succeeds without moving the reader.
	/// </summary>
	private bool ExactMatchString(string expected) 
	{
		// Get the number of characters
		int expectedLength = expected.Length;

		// Have enough remaining characters
		if (ReadableIsInMatchableRange() >= expectedLength) 
		{
			// Keep track of the starting location
			int start = _reader.Offset;

			// Processing reversed direction
			if (_isLooseMatchModeEnabled) 
			{
				for (int i = expectedLength; i > 0; i--) 
				{
					if (_reader.ReadReverse() != expected[i - 1]) 
					{
						_reader.Offset = start;
						return false;
					}
				}
			}
			else 
			{
				// Check against the input stream
				for (int i = 0; i < expectedLength; i++) 
				{
					if (_reader.Read() != expected[i]) 
					{
						_reader.Offset = start;
						return false;
					}
				}
			}

			// All characters within the string matched
			return true;
		}
		return false;
	}

	/// <summary>
	/// Compares ToUpper of both sides, so "Ab" matches "aB"; on failure the reader returns to its
	/// start offset.
	/// </summary>
	private bool CaseInsensitiveMatchString(string expected) 
	{
		// Get the number of characters
		int expectedLength = expected.Length;

		// Have enough remaining characters
		if (ReadableIsInMatchableRange() >= expectedLength) 
		{
			// Keep track of the starting location
			int start = _reader.Offset;

			// Processing reversed direction
			if (_isLooseMatchModeEnabled) 
			{
				for (int i = expectedLength; i > 0; i--) 
				{
					if (char.ToUpper(_reader.ReadReverse()) != char.ToUpper(expected[i - 1])) 
					{
						_reader.Offset = start;
						return false;
					}
				}
			}
			else 
			{
				// Check against the input stream
				for (int i = 0; i < expectedLength; i++) 
				{
					if (char.ToUpper(_reader.Read()) != char.ToUpper(expected[i])) 
					{
						_reader.Offset = start;
						return false;
					}
				}
			}

			// All characters within the string matched
			return true;
		}
		return false;
	}

#endregion

#region ProgramCounter operations

	/// <summary>
	/// Clears every group first because Match does not reset _groupStorage. On success group 0
	/// spans from the start offset to the final offset; when reading backwards, the start is the
	/// larger value. The returned array is this instance's own storage, so the next call clears it.
	/// </summary>
	internal MatchType MatchWithGroups(ITextBufferReader reader, out int[] groups) 
	{
		// Reset the group storage before matching
		int count = 0;
		while (count < _groupStorage.Length) 
			_groupStorage[count++] = -1;
		
		// Now call the overloaded function; group 0 is the whole match
		int startOffset = reader.Offset;
		MatchType matchType = Match(reader, true);
		if (matchType != MatchType.NoMatch)
		{
			_groupStorage[0] = startOffset;
			_groupStorage[1] = reader.Offset;
		}
		groups = _groupStorage;

		return matchType;
	}

	/// <summary>
	/// Each pop relies on an earlier opcode having pushed the value it takes.
	/// </summary>
	private int PopOffset()
	{
		return _offsetStack[--_offsetStackTop];
	}

	/// <summary>
	/// Pops _backtrackStack, both the frame counters and the values saved beneath them.
	/// </summary>
	private int PopGroup()
	{
		return _backtrackStack[--_backtrackStackTop];
	}

	private void PushOffset(int value)
	{
		if (_offsetStackTop >= _offsetStack.Length)
			GrowOffsetStack();
		_offsetStack[_offsetStackTop++] = value;
	}

	/// <summary>
	/// Grows when fewer than two free slots remain; one doubling is enough, since capacity never
	/// drops below 20.
	/// </summary>
	private void PushOffsets(int first, int second)
	{
		if (_offsetStackTop + 1 >= _offsetStack.Length)
			GrowOffsetStack();
		_offsetStack[_offsetStackTop++] = first;
		_offsetStack[_offsetStackTop++] = second;
	}

	/// <summary>
	/// A frame with no saved values, so its undo case pops nothing else from this stack.
	/// </summary>
	private void PushProgress()
	{
		if (_backtrackStackTop >= _backtrackStack.Length)
			GrowBacktrackStack();
		_backtrackStack[_backtrackStackTop++] = _programCounter;
	}

	/// <summary>
	/// Frame [value, pc], resumed with 64 OR'd in.
	/// </summary>
	private void PushBacktrack(int value)
	{
		if (_backtrackStackTop + 1 >= _backtrackStack.Length)
			GrowBacktrackStack();
		_backtrackStack[_backtrackStackTop++] = value;
		_backtrackStack[_backtrackStackTop++] = _programCounter;
	}

	private void PushBacktrack(int first, int second)
	{
		if (_backtrackStackTop + 2 >= _backtrackStack.Length)
			GrowBacktrackStack();
		_backtrackStack[_backtrackStackTop++] = first;
		_backtrackStack[_backtrackStackTop++] = second;
		_backtrackStack[_backtrackStackTop++] = _programCounter;
	}

	/// <summary>
	/// Frame [value, -pc]; the negated counter makes the failure handler resume with 128 OR'd in,
	/// and both callers pass a start offset.
	/// </summary>
	private void Backtrack(int groupIndex)
	{
		if (_backtrackStackTop + 1 >= _backtrackStack.Length)
			GrowBacktrackStack();
		_backtrackStack[_backtrackStackTop++] = groupIndex;
		_backtrackStack[_backtrackStackTop++] = -_programCounter;
	}

	/// <summary>
	/// Frame [first, second, -pc]; opcode 20 passes its start offset and loop count.
	/// </summary>
	private void Backtrack(int startOffset, int endOffset)
	{
		if (_backtrackStackTop + 2 >= _backtrackStack.Length)
			GrowBacktrackStack();
		_backtrackStack[_backtrackStackTop++] = startOffset;
		_backtrackStack[_backtrackStackTop++] = endOffset;
		_backtrackStack[_backtrackStackTop++] = -_programCounter;
	}

	/// <summary>
	/// Doubles capacity and copies the entries below _offsetStackTop.
	/// </summary>
	private void GrowOffsetStack()
	{
		int[] sourceArray = new int[2 * _offsetStack.Length];
		Array.Copy(_offsetStack, 0, sourceArray, 0, _offsetStackTop);
		_offsetStack = sourceArray;
	}

	private void GrowBacktrackStack()
	{
		int[] sourceArray = new int[2 * _backtrackStack.Length];
		Array.Copy(_backtrackStack, 0, sourceArray, 0, _backtrackStackTop);
		_backtrackStack = sourceArray;
	}

  /// <summary>
  /// Steps past the current instruction; mod is its width, the opcode plus its operands.
  /// </summary>
  private void ReadinessAction(int mod)
  {
    this.Progress(_programCounter + mod);
  }

#endregion

#region ITextBufferReader proxy methods

	/// <summary>
	/// Consumes one char in the current direction.
	/// </summary>
	private void GetNextChar()
	{
		if (this._isLooseMatchModeEnabled)
		{
			this._reader.ReadReverse();
		}
		else
		{
			this._reader.Read();
		}
	}

	private char PeekCharacter()
	{
		if (this._isLooseMatchModeEnabled)
			return this._reader.PeekReverse();
		else
			return this._reader.Peek();
	}

	/// <summary>
	/// Chars available in the current direction; with Length 10 and Offset 3 this gives 3 when
	/// reading backwards and 7 forwards.
	/// </summary>
	private int ReadableIsInMatchableRange()
	{
		if (this._isLooseMatchModeEnabled)
			return this._reader.Offset;
		else
			return this._reader.Length - this._reader.Offset;
	}

	#endregion
}
#endregion // MatcherBytecode
