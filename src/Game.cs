using UnityEngine;

public class Game
{
	/// <summary>
	/// The game instance.
	/// </summary>
	static Game instance;
	public static Game Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new Game();
			}
			return instance;
		}
	}
	
	GameState state;
	public GameState State
	{
		get
		{
			return state;
		}
	}

	public OnlineGameServices Services { get; private set; }

	public Game()
	{
		state = GameState.Playing;
		Services = new OnlineGameServices();
	}

	/// <summary>
	/// Start the game by set the state and loading the level
	/// </summary>
	/// <param name="level">Level.</param>
	public void Start(string level)
	{
		state = GameState.Playing;
		Application.LoadLevel(level);
	}

	/// <summary>
	/// Ends the game.
	/// </summary>
	/// <param name="level">Level.</param>
	public void EndGame(string level)
	{
		// Only the first call while playing loads the scene. GameOverDirector calls this every
		// frame once its timer passes, so later calls do nothing.
		if (this.State == GameState.Playing)
		{
			state = GameState.GameOver;
			Application.LoadLevelAsync(level);
		}
	}

	/// <summary>
	/// Sets the game state back to main menu.
	/// </summary>
	/// <param name="menu">Menu.</param>
	public void GoToMenu(string menu)
	{
		// Resuming first puts the time scale back to 1, so the menu does not load frozen.
		if (State == GameState.Paused)
		{
			Resume ();
		}

		Application.LoadLevel(menu);
		state = GameState.Menu;
	}

	/// <summary>
	/// Pause this instance.
	/// </summary>
	public void Pause()
	{
		if (this.State == GameState.Playing)
		{
			this.state = GameState.Paused;
			// A time scale of 0 halts anything driven by Time.deltaTime until Resume.
			Time.timeScale = 0;
		}
	}

	/// <summary>
	/// Resume this instance.
	/// </summary>
	public void Resume()
	{
		if (this.State == GameState.Paused)
		{
			this.state = GameState.Playing;
			Time.timeScale = 1;
		}
	}

	/// <summary>
	/// Quit this instance.
	/// </summary>
	public void Quit()
	{
		Application.Quit();
		Application.runInBackground = false;
	}
}
