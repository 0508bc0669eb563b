/*
 * Drives the shared Game through start, pause, resume, quit, game over and menu, checking state,
 * time scale, recorded scene and quit flag, plus the scene loader and kill switch.
 */
using System;
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Fact]
	public void StartPauseResumeAndQuit()
	{
		Game.Instance.Start("classic");
		Assert.Equal("classic", Application.loadedLevelName);
		Game.Instance.Pause();
		Assert.Equal(GameState.Paused, Game.Instance.State);
		Assert.Equal(0, Time.timeScale);
		Game.Instance.Resume();
		Assert.Equal(GameState.Playing, Game.Instance.State);
		Assert.Equal(1, Time.timeScale);
		Game.Instance.Quit();
		Assert.True(Application.quit);
	}

	[Fact]
	public void EndGameLoadsItsSceneOnceOnly()
	{
		Game.Instance.EndGame("gameOver");
		// The second ending is ignored: after the frames, the first scene name stays recorded.
		Game.Instance.EndGame("other");
		Run(20);
		Assert.Equal(GameState.GameOver, Game.Instance.State);
		Assert.Equal("gameOver", Application.loadedLevelName);
	}

	[Fact]
	public void GoToMenuResumesAPausedGameFirst()
	{
		Game.Instance.Pause();
		Game.Instance.GoToMenu("menu");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameState.Menu, Game.Instance.State);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void LoadSceneLoadsItsSceneWhenItStarts()
	{
		Make("Loader").AddComponent<LoadScene>().scene = "menu";
		// Start is only sent from Engine.Frame, so nothing loads before a frame runs.
		Assert.Null(Application.loadedLevelName);
		Run(1);
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void KillSwitchOnTheDayTheTestRuns()
	{
		GameObject player = Make("Player");
		Make("KillSwitch").AddComponent<KillSwitch>().player = player;
		Run(1);
		DateTime now = DateTime.Now;
		// Decides on the run's own day whether the switch should fire; quitting and removing the
		// player must match.
		bool expired = now.Month > 5 && now.Day > 1 && now.Year >= 2015;
		Assert.Equal(expired, Application.quit);
		Assert.Equal(expired, GameObject.Find("Player") == null);
	}
}
