/// <summary>
/// The two modes a game can be played in: single and crazy.
/// </summary>
public enum EGameMode {
	GAME_MODE_SINGLE,
	GAME_MODE_CRAZY
}
