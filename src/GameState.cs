/// <summary>
/// Where the game is: playing, paused, over, or in the menu.
/// </summary>
public enum GameState
{
	Playing,
	Paused,
	GameOver,
	Menu
}
