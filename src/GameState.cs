/// <summary>
/// The game's four phases: title, playing, paused and result.
/// </summary>
public enum GameState
{
	Title,
	Playing,
	Pause,
	Result
}
