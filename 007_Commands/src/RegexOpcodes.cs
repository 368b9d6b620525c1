/// <summary>
/// Provides constant values for regular expression opcodes.
/// </summary>
internal class RegexOpcodes
{
	/// <summary>
	/// Values 0x01 through 0x1B and 0x20 through 0x2F match RegexNode's constants of the same name,
	/// because the compiler writes a node's Kind directly as an opcode; changing one side alone
	/// changes the emitted code.
	/// </summary>
	internal const int LiteralChar				= 0x0001;
	internal const int NegatedChar				= 0x0002;
	internal const int CharClassNode			= 0x0003;
	internal const int LiteralString			= 0x0004;
	internal const int BeginLine				= 0x0005;
	internal const int EndLine					= 0x0006;
	internal const int WordBoundary				= 0x0007;
	internal const int NotWordBoundary			= 0x0008;
	internal const int BeginText				= 0x0009;
	internal const int EndText					= 0x000A;
	internal const int Group					= 0x0010;
	internal const int Alternation				= 0x0011;
	internal const int Loop						= 0x0012;
	internal const int LazyLoop					= 0x0013;
	internal const int Empty					= 0x0014;
	internal const int Lookahead				= 0x0015;
	internal const int NegativeLookahead		= 0x0016;
	internal const int Lookbehind				= 0x0017;
	internal const int NegativeLookbehind		= 0x0018;
	internal const int Atomic					= 0x0019;
	internal const int CaptureStart				= 0x001A;
	internal const int Repeat					= 0x001B;
	/// <summary>
	/// Jump, Fork, CloseGroup and CloseAtomic have no node kind; RegexCompiler writes them itself,
	/// for Group and Repeat placeholders, the end of the code and the lookbehind cases.
	/// </summary>
	internal const int Jump						= 0x001C;
	internal const int Fork						= 0x001D;
	internal const int CloseGroup				= 0x001E;
	internal const int CloseAtomic				= 0x001F;
	/// <summary>
	/// All values stay below 0x40, leaving room for the compiler's flag bits.
	/// </summary>
	internal const int  WordClass							= 0x0020;
	internal const int  NonWordClass						= 0x0021;
	internal const int  AnyClass							= 0x0022;
	internal const int  NoneClass							= 0x0023;
	internal const int  AlphaClass							= 0x0024;
	internal const int  NonAlphaClass						= 0x0025;
	internal const int  DigitClass							= 0x0026;
	internal const int  NonDigitClass						= 0x0027;
	internal const int  HexDigitClass						= 0x0028;
	internal const int  NonHexDigitClass					= 0x0029;
	internal const int  WhitespaceClass						= 0x002A;
	internal const int  NonWhitespaceClass					= 0x002B;
	internal const int  LineTerminatorClass					= 0x002C;
	internal const int  NonLineTerminatorClass				= 0x002D;
	internal const int  LineTerminatorWhitespaceClass		= 0x002E;
	internal const int  NonLineTerminatorWhitespaceClass	= 0x002F;
}
