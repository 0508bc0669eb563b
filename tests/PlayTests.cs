/*
 * Drives gameplay and menu components frame by frame and checks the prefs, game state and object
 * changes they cause. The cases cover the Time Trial lock and purchase, the game-over sequence,
 * the final score sprite, the multiplier bar and the tutorial prompt. Every test starts with empty
 * prefs, an unpaid store and no Game instance. Game.Instance.State shows whether play is running,
 * paused or over.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PlayTests : SceneTest
{
	/// <summary>
	/// The lock starts in the opposite state to the expected one, so the assertion passes only if
	/// the component sets it.
	/// </summary>
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MenuStartShowsTheTimeTrialLockUnlessPurchased(bool purchased)
	{
		if (purchased)
		{
			PlayerPrefs.SetInt("TimeTrial_Purchased", 1);
		}
		GameObject timeTrialLock = Make("Lock");
		timeTrialLock.SetActive(purchased);
		MenuServices(timeTrialLock);
		Run(1);
		Assert.Equal(!purchased, timeTrialLock.activeSelf);
	}

	[Fact]
	public void PurchaseSavesTimeTrialOnlyOncePaid()
	{
		AuthenticateServices services = MenuServices(Make("Lock"));
		Run(1);
		// SendMessage calls Purchase by name. While the store answers unpaid, nothing is saved;
		// after AnswerPaid(true), the same call stores TimeTrial_Purchased as 1.
		services.SendMessage("Purchase");
		Assert.False(PlayerPrefs.HasKey("TimeTrial_Purchased"));
		AppStore.AnswerPaid(true);
		services.SendMessage("Purchase");
		Assert.Equal(1, PlayerPrefs.GetInt("TimeTrial_Purchased"));
	}

	[Fact]
	public void GameOverSequenceClosesInOnTheTargetAndEndsTheGame()
	{
		PlayerPrefs.SetInt("MusicOn", 1);
		GameObject music = Make("Music");
		MusicController controller = music.AddComponent<MusicController>();
		controller.Tracks = new[] { Make("Track", music).AddComponent<AudioSource>() };
		GameObject player = Make("Player");
		player.transform.position = new Vector3(3, 0, 0);
		player.AddComponent<PlayerCharacter>().orbitSpeed = 1;
		GameObject camera = Make("Main Camera");
		Camera view = camera.AddComponent<Camera>();
		view.orthographicSize = 2;
		CameraBehavior follow = camera.AddComponent<CameraBehavior>();
		AudioListener listener = camera.AddComponent<AudioListener>();
		ParticleSystem burst = Make("Burst").AddComponent<ParticleSystem>();
		burst.duration = 3;
		GameOverDirector director = Make("Director").AddComponent<GameOverDirector>();
		director.particles = new List<ParticleSystem> { burst };
		director.mainCamera = view;
		director.gameOverScene = "gameOver";
		director.levelIndicator = Make("Level Indicator");
		director.progressBubble = Make("Progress Bubble");
		director.endObs = Make("EndObjects");

		// Two frames at orbitSpeed 1 turn the player 0.2 radians about the origin from (3, 0), and
		// the following camera matches its y.
		Run(2);
		Vector3 orbit = player.transform.position;
		Assert.Equal(3 * Mathf.Cos(0.2f), orbit.x, 4);
		Assert.Equal(orbit.y, camera.transform.position.y, 4);

		// Starting the end animation acts at once, before any frame. It hides the level indicator
		// and progress bubble, puts EndObjects at the target with z −10 and plays the burst.
		director.StartEndAnimation(20, new Vector3(1, 2, 0));
		Assert.False(director.levelIndicator.activeSelf || director.progressBubble.activeSelf);
		Assert.Equal(new Vector3(1, 2, -10), director.endObs.transform.position);
		Assert.True(burst.isPlaying);
		Run(1);
		// The camera's offset from (1, 2, −20) is taken after one frame and again five frames
		// later. The later offset must be smaller in x and nearer zero in y while still negative,
		// so the camera is closing in. Meanwhile the player stays put, the view zooms to between
		// 0.5 and 1.5, and the music fades.
		Vector3 gap = camera.transform.position - new Vector3(1, 2, -20);
		Run(5);
		Assert.Equal(orbit, player.transform.position);
		Vector3 closer = camera.transform.position - new Vector3(1, 2, -20);
		Assert.True(closer.x < gap.x && closer.y > gap.y && closer.y < 0);
		Assert.InRange(view.orthographicSize, 0.5f, 1.5f);
		Assert.True(controller.Tracks[0].volume < 1);
		Assert.True(follow.enabled && listener.enabled);
		// Still mid-sequence: following and audio stay on, and the game is still playing.
		Assert.Equal(GameState.Playing, Game.Instance.State);

		// Twenty more frames finish the sequence: follow and listener are off, the state is
		// GameOver and the gameOver scene is loaded.
		Run(20);
		Assert.False(follow.enabled || listener.enabled);
		Assert.Equal(GameState.GameOver, Game.Instance.State);
		Assert.Equal("gameOver", Application.loadedLevelName);
	}

	[Fact]
	public void FinalScorePlayerTakesThePlayersColourAndDestroysThePlayer()
	{
		// The player's Body sprite colour is the one the final-score sprite must copy before the
		// player object is destroyed.
		GameObject player = Make("Player");
		GameObject body = Make("Body", player);
		body.AddComponent<SpriteRenderer>().color = new Color(1, 0.5f, 0);
		player.AddComponent<PlayerCharacter>().BodyComponent = body;
		GameObject final = Make("Final");
		final.AddComponent<SpriteRenderer>();
		final.AddComponent<FinalScorePlayerBehavior>();
		Run(1);
		Assert.Equal(new Color(1, 0.5f, 0), final.GetComponent<SpriteRenderer>().color);
		Assert.Null(GameObject.Find("Player"));
	}

	[Fact]
	public void MultiplierBarShrinksWithTheMultiplierTime()
	{
		// With a 4 s limit and a starting width of 2, one second leaves 2 × (1 − 1/4) = 1.5. After
		// five seconds, past the limit, the width stays at 0.
		Make("Score Manager").AddComponent<ScoreManager>().MultiplierTimeLimit = 4;
		GameObject bar = Make("Bar");
		bar.transform.localScale = new Vector3(2, 1, 1);
		bar.AddComponent<MultiplierBarBehavior>();
		Run(10);
		Assert.Equal(1.5f, bar.transform.localScale.x, 4);
		Run(40);
		Assert.Equal(0, bar.transform.localScale.x);
	}

	[Fact]
	public void TutorialPromptPausesThenPlaysOrSkipsTheTutorial()
	{
		GameObject gravity = Make("ActivateGravity");
		gravity.SetActive(false);
		GameObject other = Make("Other");
		Make("Tutorial").AddComponent<TutorialController>().events = new[] { gravity, other };
		GameObject panel = Make("Panel");
		HowToPlayMenu menu = panel.AddComponent<HowToPlayMenu>();
		// With a 0.45 s delay, four frames (0.4 s) are too early and six (0.6 s) are past it. Time
		// then stops, and TutorialOn is saved as 0.
		menu.time = 0.45f;
		Run(4);
		Assert.Equal(GameState.Playing, Game.Instance.State);
		Assert.False(PlayerPrefs.HasKey("TutorialOn"));
		Run(2);
		Assert.Equal(0, Time.timeScale);
		Assert.True(panel.activeSelf && PlayerPrefs.HasKey("TutorialOn"));
		Assert.Equal(0, PlayerPrefs.GetInt("TutorialOn"));

		// Playing hides the panel and every event but ActivateGravity, which it turns on, and
		// restarts time.
		menu.PlayTutorial();
		Assert.False(panel.activeSelf || other.activeSelf);
		Assert.True(gravity.activeSelf);
		Assert.Equal(1, Time.timeScale);

		// Showing the panel again pauses the game on the next frame. Skipping hides it, loads
		// loadingScreen and sets the time scale back to 1.
		panel.SetActive(true);
		Run(1);
		Assert.Equal(GameState.Paused, Game.Instance.State);
		menu.SkipTutorial();
		Assert.False(panel.activeSelf);
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
	}
}
