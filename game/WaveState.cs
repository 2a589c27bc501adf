/// <summary>
/// Two wave modes: calm and rush.
/// </summary>
public enum WaveState
{
	CALM,
	RUSH
}
