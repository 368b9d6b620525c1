// Stand-in for UnlockPICSSXICR, the licence unlock of the SSXICR 4 recognition engine (not to be had). It refuses
// every code, so the PICSSXICR stand-in runs as an unlicensed engine.

/// <summary>
///		Unlocks the SSXICR 4 engine for the codes of a licence.
/// </summary>
public class UnlockPICSSXICR
{
	/// <summary>
	///		Tries to unlock the engine; no code is accepted here, so the result is always false.
	/// </summary>
	public static bool PS_Unlock(int code1, int code2, int code3, int code4)
	{
		return false;
	}
}
