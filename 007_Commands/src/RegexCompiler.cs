/*
 * Turns a RegexNode tree into a flat list of integer codes plus a table of distinct strings, and
 * packs both with a group count into a PatternMatcher. Compile wraps the tree in an outer Group
 * placeholder, then the two ProduceCode overloads walk it recursively: the node overload visits
 * children and brackets each one with start and end cases, and the opcode overload emits the code
 * for each case. Forward references are written as zero placeholders whose positions go on _stack
 * and are patched once the target position is known. All fields hold per-compilation state that is
 * reset at the end of Compile, so one instance compiles one tree at a time.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using QuaneniaSoftware.SyntaxEditor;

/// <summary>
/// Compiles a regular expression node tree into the code that is run by a pattern matcher.
/// </summary>
internal class RegexCompiler
{
	/// <summary>
	/// The code being emitted; opcodes and their data share this one list, and placeholders in it
	/// are overwritten when their targets are reached.
	/// </summary>
	private ArrayList  _arrayList	 = new ArrayList();
	/// <summary>
	/// Positions of placeholders awaiting a target, popped last-in-first-out, so the end case of
	/// each construct must pop exactly what its start case pushed.
	/// </summary>
	private Stack	   _stack		= new Stack();
	/// <summary>
	/// Next number handed to a Loop child; its final value goes to the PatternMatcher.
	/// </summary>
	private int			_captureCount = 1;		// group 0 is the whole match
	/// <summary>
	/// Length of the code after the last write, used as the current position for markers and jump
	/// targets.
	/// </summary>
	private int			_nodeIndex;
	/// <summary>
	/// Maps each stored text to its index in _strings so repeated texts share one entry; keys
	/// compare case-sensitively, so "ab" and "AB" get two entries.
	/// </summary>
	private IDictionary   _stringTable = new HybridDictionary();
	private ArrayList	 _strings	= new ArrayList();
	/// <summary>
	/// When true, the children of every node kind except Group are emitted last to first; starts as
	/// isReadOnly and is switched by the Lookbehind and NegativeLookbehind cases.
	/// </summary>
	private bool		  _usesCachedArray;
	
	/// <summary>
	/// Added to a node kind to select the case run before or after one child; these bits lie above
	/// every kind value (at most 0x2F), so a flagged value never equals a plain kind.
	/// </summary>
	private const int	 FLAG_CHILD_NODES		= 0x0040;
	private const int	 FLAG_CHILD_NODES_END	= 0x0080;
	/// <summary>
	/// Added to a character or string opcode to carry the node's CaseSensitivity into the code.
	/// </summary>
	private const int	 FLAG_CASE_INSENSITIVE	= 0x0100;
	private const int	 FLAG_CASE_AUTOCORRECT	= 0x0200;

	/// <summary>
	/// Compiles the specified node into a pattern matcher.
	/// </summary>
	internal PatternMatcher Compile(RegexNode node, bool isReadOnly)
	{
		_usesCachedArray = isReadOnly;
		// Marker 0 is the position of the outer Group placeholder written next; it is popped after
		// the body to store the body's end. For a childless Empty node the result is [0x10, 2,
		// 0x1D]: the body emits nothing, so the Group's data points at the Fork at position 2.
		SaveMarkerNodeIndex(0);

		// Begin
		WriteOpCodeAndData(RegexOpcodes.Group, 0);
		
		// Write node
		ProduceCode(node);

		// Final
		_arrayList[SaveMarkerNodeIndex() + 1] = _nodeIndex;
		WriteOpCode(RegexOpcodes.Fork);
		
		// Convert to array
		int[]	tempCodes   = new int[_arrayList.Count];
		string[] tempStrings = new string[_strings.Count];

		// The matcher gets fresh arrays, so the lists can be cleared below without touching it.
		_arrayList.CopyTo(tempCodes);
		_strings.CopyTo(tempStrings);
		
		PatternMatcher result = new PatternMatcher(tempCodes, tempStrings, isReadOnly, _captureCount);
		
		// Resetting this state lets the instance compile another tree; _nodeIndex and
		// _usesCachedArray need no reset because the next Compile writes both before reading them.
		if (_arrayList.Count > 0)	_arrayList.Clear();
		if (_stack.Count > 0)		_stack.Clear();
		if (_stringTable.Count > 0)	_stringTable.Clear();
		if (_strings.Count > 0)		_strings.Clear();
		_captureCount = 1;
		
		return result;
	}

	/// <summary>
	/// Emits a leaf as its own opcode, and each child of a container between the container's start
	/// and end cases, which write the container's own code. A node whose child list was created but
	/// left empty emits nothing, while a container kind with no list reaches the default case and
	/// throws.
	/// </summary>
	private void ProduceCode(RegexNode node)
	{
		if (node.HasChildren)
		{
			// Group must stay in forward order: in reverse, its highest-index child would come
			// first, and that child's end case would pop markers not yet pushed.
			if (!_usesCachedArray || node.Kind == RegexNode.Group)
			{
				for (int index = 0; index < node.Children.Count; index++)
				{
					// Write the starting OpCode
					ProduceCode(node.Kind | FLAG_CHILD_NODES, node, index);
					
					// Write the child node
					ProduceCode((RegexNode)node.Children[index]);
		
					// Write the ending OpCode
					ProduceCode(node.Kind | FLAG_CHILD_NODES_END, node, index);
				}
			}
			else
			{
				// Loop through the array in reverse order
				for (int index = node.Children.Count - 1; index >= 0; index--)
				{
					// Write the starting OpCode
					ProduceCode(node.Kind | FLAG_CHILD_NODES, node, index);
	
					// Write the child node
					ProduceCode((RegexNode)node.Children[index]);
	
					// Write the ending OpCode
					ProduceCode(node.Kind | FLAG_CHILD_NODES_END, node, index);
				}
			}
		}
		else
		{
			// Just write the op code
			ProduceCode(node.Kind, node, 0);
		}
	}
	
	/// <summary>
	/// Writes the code for one case: a leaf kind, or a container kind plus FLAG_CHILD_NODES or
	/// FLAG_CHILD_NODES_END around the child at position index.
	/// </summary>
	private void ProduceCode(int opCode, RegexNode node, int index)
	{
		switch (opCode)
		{
			// 1 character
			case RegexNode.LiteralChar:
			case RegexNode.NegatedChar:
				// The character's code is written as the data word, so Text must hold at least one
				// character.
				switch (node.Sensitivity)
				{
					case CaseSensitivity.Insensitive:
						WriteOpCodeAndData(node.Kind | FLAG_CASE_INSENSITIVE, node.Text[0]);
						break;
					case CaseSensitivity.AutoCorrect:
						WriteOpCodeAndData(node.Kind | FLAG_CASE_AUTOCORRECT, node.Text[0]);
						break;
					default:
						WriteOpCodeAndData(node.Kind, node.Text[0]);
						break;
				}
				break;
				
			// 1 string
			case RegexNode.CharClassNode:
				// Classes and strings are written as an index into the string table rather than
				// inline.
				WriteOpCodeAndData(node.Kind, StoreString(node.Text));
				break;
				
			case RegexNode.LiteralString:
				switch (node.Sensitivity)
				{
					case CaseSensitivity.Insensitive:
						WriteOpCodeAndData(node.Kind | FLAG_CASE_INSENSITIVE, StoreString(node.Text));
						break;
					case CaseSensitivity.AutoCorrect:
						WriteOpCodeAndData(node.Kind | FLAG_CASE_AUTOCORRECT, StoreString(node.Text));
						break;
					default:
						WriteOpCodeAndData(node.Kind, StoreString(node.Text));
						break;
				}
				break;
			
			// No additional data
			case RegexNode.BeginLine:
			case RegexNode.EndLine:
			case RegexNode.WordBoundary:
			case RegexNode.NotWordBoundary:
			case RegexNode.BeginText:
			case RegexNode.EndText:
			case RegexNode.WordClass:
			case RegexNode.NonWordClass:
			case RegexNode.AnyClass:
			case RegexNode.NoneClass:
			case RegexNode.AlphaClass:
			case RegexNode.NonAlphaClass:
			case RegexNode.DigitClass:
			case RegexNode.NonDigitClass:
			case RegexNode.HexDigitClass:
			case RegexNode.NonHexDigitClass:
			case RegexNode.WhitespaceClass:
			case RegexNode.NonWhitespaceClass:
			case RegexNode.LineTerminatorClass:
			case RegexNode.NonLineTerminatorClass:
			case RegexNode.LineTerminatorWhitespaceClass:
			case RegexNode.NonLineTerminatorWhitespaceClass:
				WriteOpCode(node.Kind);
				break;
				
			// Nothing to write
			case RegexNode.Empty:
			// Alternation and LazyLoop write nothing around their children, so the children's code
			// is simply concatenated.
			case RegexNode.Alternation | FLAG_CHILD_NODES:
			case RegexNode.LazyLoop | FLAG_CHILD_NODES:
			case RegexNode.Alternation | FLAG_CHILD_NODES_END:
			case RegexNode.LazyLoop | FLAG_CHILD_NODES_END:
				break;
			
			// Every child but the last is preceded by a Group placeholder whose position is
			// pushed; a Group with one child emits no extra code.
			case RegexNode.Group | FLAG_CHILD_NODES:
				if (index < node.Children.Count - 1)
				{
					SaveMarkerNodeIndex(_nodeIndex);
					WriteOpCodeAndData(RegexOpcodes.Group, 0);
				}
				break;
				
			// After a non-last child, the Group placeholder is popped and pointed just past a new
			// Jump placeholder, at the next child; after the last child, the index Jump
			// placeholders are popped and pointed at the end. Starting at 2 with children 'a',
			// 'b': Group,8 at 2, 'a' at 4, Jump,10 at 6, 'b' at 8, end at 10.
			case RegexNode.Group | FLAG_CHILD_NODES_END:
				if (index < node.Children.Count - 1)
				{
					int temp = SaveMarkerNodeIndex();
					SaveMarkerNodeIndex(_nodeIndex);
					WriteOpCodeAndData(RegexOpcodes.Jump, 0);
					_arrayList[temp + 1] = _nodeIndex;
				}
				else
				{
					for (int j = 0; j < index; j++)
					{
						_arrayList[SaveMarkerNodeIndex() + 1] = _nodeIndex;
					}
				}
				break;
				
			// Each Loop child takes the next number from _captureCount, kept in the node's
			// MinCount so the end case can write it; this changes MinCount in the tree.
			case RegexNode.Loop | FLAG_CHILD_NODES:
				WriteOpCode(RegexOpcodes.NegativeLookahead);
				node.MinCount = _captureCount++;
				break;
				
			case RegexNode.Loop | FLAG_CHILD_NODES_END:
				WriteOpCodeAndData(RegexOpcodes.Lookbehind, node.MinCount);
				break;
				
			case RegexNode.Lookahead | FLAG_CHILD_NODES:
				WriteOpCode(RegexOpcodes.Atomic);
				WriteOpCode(RegexOpcodes.NegativeLookahead);
				break;
				
			case RegexNode.Lookahead | FLAG_CHILD_NODES_END:
				WriteOpCode(RegexOpcodes.NegativeLookbehind);
				WriteOpCode(RegexOpcodes.Repeat);
				break;
				
			// The Group placeholder pushed here is patched by the end case to point just past
			// CaptureStart.
			case RegexNode.NegativeLookahead | FLAG_CHILD_NODES:
				WriteOpCode(RegexOpcodes.Atomic);
				SaveMarkerNodeIndex(_nodeIndex);
				WriteOpCodeAndData(RegexOpcodes.Group, 0);
				break;
				
			case RegexNode.NegativeLookahead | FLAG_CHILD_NODES_END:
				WriteOpCode(RegexOpcodes.CaptureStart);
				_arrayList[SaveMarkerNodeIndex() + 1] = _nodeIndex;
				WriteOpCode(RegexOpcodes.Repeat);
				break;
				
			// Children inside are emitted in reverse order; the end case sets the flag to false
			// rather than restoring its earlier value.
			case RegexNode.Lookbehind | FLAG_CHILD_NODES:
				WriteOpCode(RegexOpcodes.Atomic);
				WriteOpCode(RegexOpcodes.CloseAtomic);
				WriteOpCode(RegexOpcodes.NegativeLookahead);
				_usesCachedArray = true;
				break;
				
			case RegexNode.Lookbehind | FLAG_CHILD_NODES_END:
				WriteOpCode(RegexOpcodes.NegativeLookbehind);
				WriteOpCode(RegexOpcodes.CloseGroup);
				WriteOpCode(RegexOpcodes.Repeat);
				_usesCachedArray = false;
				break;
				
			case RegexNode.NegativeLookbehind | FLAG_CHILD_NODES:
				WriteOpCode(RegexOpcodes.Atomic);
				WriteOpCode(RegexOpcodes.CloseAtomic);
				SaveMarkerNodeIndex(_nodeIndex);
				WriteOpCodeAndData(RegexOpcodes.Group, 0);
				_usesCachedArray = true;
				break;
				
			case RegexNode.NegativeLookbehind | FLAG_CHILD_NODES_END:
				WriteOpCode(RegexOpcodes.CaptureStart);
				_arrayList[SaveMarkerNodeIndex() + 1] = _nodeIndex;
				WriteOpCode(RegexOpcodes.CloseGroup);
				WriteOpCode(RegexOpcodes.Repeat);
				_usesCachedArray = false;
				break;
				
			// Unbounded with minimum 0 or 1 writes one of two bare opcodes, a nonzero minimum
			// writes LazyLoop with 1 - min (min 3 gives -2), and other min-0 forms write Loop,0.
			// With min 0 a Jump placeholder is pushed too, then the child's start position is
			// pushed for the end case.
			case RegexNode.Repeat | FLAG_CHILD_NODES:
				// Open ended quantifier with a minimum of zero or one
				if ((node.MaxCount == int.MaxValue) && (node.MinCount <= 1))
				{
					WriteOpCode(node.MinCount == 0 ? RegexOpcodes.Lookahead : RegexOpcodes.NegativeLookahead);
				}
				else if (node.MinCount != 0)
				{
					WriteOpCodeAndData(RegexOpcodes.LazyLoop, 1 - node.MinCount);
				}
				else
				{
					WriteOpCodeAndData(RegexOpcodes.Loop, 0);
				}
				
				if (node.MinCount == 0)
				{
					SaveMarkerNodeIndex(_nodeIndex);
					WriteOpCodeAndData(RegexOpcodes.Jump, 0);
				}
				SaveMarkerNodeIndex(_nodeIndex);
				break;
				
			case RegexNode.Repeat | FLAG_CHILD_NODES_END:
			{
				// Trace for a*, starting at 2: Lookahead at 2, Jump placeholder at 3 pushed, body
				// start 5 pushed, 'a' at 5, bookmark 7, then Alternation,5 at 7, and the Jump data
				// at 4 becomes 7.
				int bookmark = _nodeIndex;
				
				// Open ended quantifier with a minimum of zero or one
				if ((node.MaxCount == int.MaxValue) && (node.MinCount <= 1))
				{
					WriteOpCodeAndData(RegexOpcodes.Alternation, SaveMarkerNodeIndex());
				}
				else
				{
					// Bounded forms write Empty with the body start and the count beyond the
					// minimum; x{2,5} writes 3, while an unbounded max stays int.MaxValue.
					int start = SaveMarkerNodeIndex();
					WriteOpCodeAndDataInt32(RegexOpcodes.Empty, start, 
						(node.MaxCount == int.MaxValue ? int.MaxValue : node.MaxCount - node.MinCount));
				}
				
				// Only min-0 forms pushed a Jump placeholder; it is pointed at bookmark, where the
				// closing opcode just written begins.
				if (node.MinCount == 0)
				{
					_arrayList[SaveMarkerNodeIndex() + 1] = bookmark;
				}
				break;
			}
			
			// Kinds with no case here, such as Atomic nodes left unexpanded by ExpandMacros, stop
			// compilation with an exception.
			default:
				throw new InvalidRegexPatternException("Unknown OpCode: " + opCode);
		}
	}

	private void WriteOpCode(int opCode)
	{
		// ArrayList.Add returns the new element's index, so _nodeIndex becomes the code's length.
		_nodeIndex = _arrayList.Add(opCode) + 1;
	}

	private void WriteOpCodeAndData(int opCode, int data)
	{
		_arrayList.Add(opCode);
		_nodeIndex = _arrayList.Add(data) + 1;
	}

	private void WriteOpCodeAndDataInt32(int opCode, int data1, int data2)
	{
		_arrayList.Add(opCode);
		_arrayList.Add(data1);
		_nodeIndex = _arrayList.Add(data2) + 1;
	}

	/// <summary>
	/// Returns the index of text in _strings, adding it only on first use; null is stored as the
	/// empty string.
	/// </summary>
	private int StoreString(string text)
	{
		if (text == null) text = string.Empty;
		
		if (_stringTable.Contains(text)) return (int)_stringTable[text];
		
		int newIndex = _strings.Add(text);
		_stringTable[text] = newIndex;
		return newIndex;
	}
	
	private int SaveMarkerNodeIndex()
	{
		// Stack.Pop throws InvalidOperationException on an empty stack, so unbalanced pushes and
		// pops surface as exceptions.
		return (int)_stack.Pop();
	}

	private void SaveMarkerNodeIndex(int nodeIndex)
	{
		_stack.Push(nodeIndex);
	}

}
