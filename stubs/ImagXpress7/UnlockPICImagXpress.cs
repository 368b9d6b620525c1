// Stand-in for UnlockPICImagXpress, the licence unlock of the ImagXpress 7 engine (not to be had). It refuses every
// code, so the PICImagXpress stand-in runs as an unlicensed engine in the evaluation mode its EvalMode names.

/// <summary>
///		Unlocks the ImagXpress 7 engine for the codes of a licence.
/// </summary>
public class UnlockPICImagXpress
{
	/// <summary>
	///		Tries to unlock the engine; no code is accepted here, so the result is always false.
	/// </summary>
	public static bool PS_Unlock(int code1, int code2, int code3, int code4)
	{
		return false;
	}
}
