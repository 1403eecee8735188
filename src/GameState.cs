/// <summary>
/// Seven game states, NORMAL through EXIT, with implicit values 0 to 6.
/// </summary>
public enum GameState
{
	NORMAL,
	MENU,
	CHOOSECAR,
	PAUSE,
	OVER,
	PLAY,
	EXIT
}
