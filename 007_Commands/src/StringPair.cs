/// <summary>
/// Carries two strings in public fields, with no logic.
/// </summary>
internal class StringPair
{
	public StringPair()
	{
	}

	internal string FirstValue;

	internal string SecondValue;
}
