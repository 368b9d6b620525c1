/// <summary>
/// Value holding a line, a starting column, a short width and a repeat count; only the width can
/// change after construction, and the three-argument constructor sets repeat to 1. EndColumn is
/// column plus width, so column 4 with width 3 gives 7, and IsRepeated holds only for a repeat
/// above 1. ToString combines line and column with strings from Module.DecodeString.
/// </summary>
internal struct TextMarker {
	private int repeat;
	private int column;
	private int line;
	private short width;
	internal TextMarker(int line, int column, short width) : this(line, column, width, 1) {
	}
	internal TextMarker(int line, int column, short width, int repeat) {
		this.line = line;
		this.column = column;
		this.width = width;
		this.repeat = repeat;
	}
	internal int Repeat {
		get {
			return this.repeat;
		}
	}
	internal int Column {
		get {
			return this.column;
		}
	}
	internal bool IsRepeated {
		get {
			return this.repeat > 1;
		}
	}
	internal int Line {
		get {
			return this.line;
		}
	}
	internal int EndColumn {
		get {
			return this.column + this.width;
		}
	}
	internal short Width {
		get {
			return this.width;
		}
		set {
			this.width = value;
		}
	}
	public override string ToString() {
		return Module.DecodeString("M\u001dM\u001aMQM_\u0017MG9DO^XM", 2) + this.line + Module.DecodeString("M\u001dM\u001aMW9DO^XM", 2) + this.column + Module.DecodeString("M\u001dM\u001aM]9DO^XM", 2);
	}
}
