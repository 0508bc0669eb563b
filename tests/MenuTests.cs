/*
 * Drives menu components through frames of a tenth of a second and checks the results:
 * loading-screen layout, spin and scene choice, music track switching and fades, the camera pan
 * and sway, the icon spin, and high-score labels. Each test sets PlayerPrefs or saved scores
 * first, as the saved state the components read. It then builds its objects and sets their fields
 * before the first Run wakes the scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest
{
	/// <summary>
	/// The rows cover three saved states. With TutorialOn unsaved, the screen loads its own level
	/// field. With 0 it loads the saved ModeName, and with 1 it loads the tutorial scene.
	/// </summary>
	[Theory]
	[InlineData(null, "classic")]
	[InlineData(0, "Time Trial")]
	[InlineData(1, "tutorial")]
	public void LoadingScreenLightsANodePerFrameAndLoadsTheChosenScene(int? tutorialOn, string expected)
	{
		PlayerPrefs.SetString("ModeName", "Time Trial");
		if (tutorialOn != null)
		{
			PlayerPrefs.SetInt("TutorialOn", tutorialOn.Value);
		}
		Make("Main Camera").AddComponent<Camera>().orthographicSize = 5;
		GameObject loadText = Make("Load Text");
		loadText.AddComponent<RectTransform>().anchorMin = new Vector2(0, 0.3f);
		GameObject outerCircle = Make("Outer Circle");
		outerCircle.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1, 1, 0);
		GameObject progressBar = Make("Progress Bar");
		for (int i = 0; i < 10; i++)
		{
			Make("Light", Make("Node", progressBar)).SetActive(false);
		}
		LoadingScreen screen = Make("Loading").AddComponent<LoadingScreen>();
		screen.level = "classic";
		screen.spinSpeed = 100;
		screen.progressBar = progressBar;
		screen.outerCircle = outerCircle;
		screen.loadText = loadText;

		Run(1);
		// 5 × 0.3 − 1.25 × 1
		Assert.Equal(0.25f, outerCircle.transform.position.y, 4);
		Assert.Equal(0.25f, progressBar.transform.position.y, 4);
		// spinSpeed 100 over one 0.1 s frame turns the bar 10 degrees, and the outer circle turns
		// the same amount the other way.
		Assert.Equal(10, progressBar.transform.eulerAngles.z, 4);
		Assert.Equal(-10, outerCircle.transform.eulerAngles.z, 4);
		// The first Run lit no light, and each later frame lights one more. The scene must still
		// be unloaded through the ninth frame and loaded after the tenth.
		for (int frame = 1; frame < 10; frame++)
		{
			Assert.Equal(frame - 1, progressBar.transform.GetComponentsInChildren<Transform>().Count(t => t.gameObject.name == "Light" && t.gameObject.activeSelf));
			Assert.Null(Application.loadedLevelName);
			Run(1);
		}
		Assert.Equal(expected, Application.loadedLevelName);
	}

	/// <summary>
	/// Three tracks at two levels each. The Run wakes the controller before any LevelUp, so it has
	/// already set up its first track.
	/// </summary>
	AudioSource[] Music(int musicOn, out MusicController controller)
	{
		PlayerPrefs.SetInt("MusicOn", musicOn);
		GameObject music = Make("Music");
		controller = music.AddComponent<MusicController>();
		controller.levelsPerTrack = 2;
		controller.Tracks = new[] { Make("A", music).AddComponent<AudioSource>(), Make("B", music).AddComponent<AudioSource>(), Make("C", music).AddComponent<AudioSource>() };
		Run(1);
		return controller.Tracks;
	}

	[Fact]
	public void MusicOffSilencesTheSources()
	{
		AudioSource[] tracks = Music(0, out MusicController controller);
		// With music off, every source stays disabled and silent, and later level-ups start none
		// of them.
		Assert.All(tracks, track => Assert.False(track.enabled || track.isPlaying));
		controller.LevelUp();
		controller.LevelUp();
		Assert.All(tracks, track => Assert.False(track.isPlaying));
	}

	[Fact]
	public void LevelUpMovesOnATrackEveryLevelsPerTrackKeepingThePlaybackTime()
	{
		AudioSource[] tracks = Music(1, out MusicController controller);
		Assert.True(tracks[0].isPlaying);
		// Gives A a playback time so the switch to B can be checked to carry it over.
		tracks[0].time = 12;
		controller.LevelUp();
		Assert.True(tracks[0].isPlaying);
		controller.LevelUp();
		Assert.Equal(new[] { false, true, false }, tracks.Select(t => t.isPlaying));
		Assert.Equal(12, tracks[1].time);
		// Four more level-ups make six in all. C is reached after the fourth, and with no fourth
		// track the test expects C to keep playing; one LevelDown then goes back to B.
		for (int level = 3; level <= 6; level++)
		{
			controller.LevelUp();
		}
		Assert.Equal(new[] { false, false, true }, tracks.Select(t => t.isPlaying));
		controller.LevelDown();
		Assert.Equal(new[] { false, true, false }, tracks.Select(t => t.isPlaying));
	}

	[Fact]
	public void FadesMoveTheVolume()
	{
		AudioSource[] tracks = Music(1, out MusicController controller);
		// Ten 0.1 s frames halve the volume, so FadeOut(2) spans two seconds. Fifteen more frames
		// run past its end, and the volume must stop at 0. FadeIn(1) likewise has to reach 1
		// within 1.5 s.
		controller.FadeOut(2);
		Run(10);
		Assert.Equal(0.5f, tracks[0].volume, 3);
		Run(15);
		Assert.Equal(0, tracks[0].volume, 3);
		controller.FadeIn(1);
		Run(15);
		Assert.Equal(1, tracks[0].volume);

		// MusicFadeOut leaves the volume at 1 until fadeout is called. At fadeSpeed 1, one frame
		// then takes off 0.1.
		MusicFadeOut fader = tracks[1].gameObject.AddComponent<MusicFadeOut>();
		fader.fadeSpeed = 1;
		Run(1);
		Assert.Equal(1, tracks[1].volume);
		fader.fadeout();
		Run(1);
		Assert.Equal(0.9f, tracks[1].volume, 3);
	}

	[Fact]
	public void MenuCameraStartsAtTheImagesLeftEdgeAndPansAndMovementSways()
	{
		GameObject image = Make("Background");
		image.AddComponent<SpriteRenderer>().bounds.size = new Vector3(30, 12, 0);
		GameObject camera = Make("Main Camera");
		Camera view = camera.AddComponent<Camera>();
		view.orthographicSize = 5;
		view.aspect = 2;
		MenuCameraPan pan = camera.AddComponent<MenuCameraPan>();
		pan.image = image;
		pan.ease = 1;
		pan.xPeriod = 1;
		pan.yPeriod = 1;
		MovementBehavior sway = Make("Sway").AddComponent<MovementBehavior>();
		sway.ease = 1;
		sway.xPeriod = 1;
		sway.yPeriod = 1;

		Run(1);
		// (camera width 20 − image width 30) / 2; the first frame's sine is 0.
		Assert.Equal(-5, camera.transform.position.x, 4);
		// Ten frames later the pan has moved right from the left edge, and the sway has left the
		// origin.
		Run(10);
		Assert.True(camera.transform.position.x > -5);
		Assert.NotEqual(new Vector3(), sway.transform.position);
	}

	[Fact]
	public void IconSpinTurnsStopsAndTransitionSpinReplacesTheNormalSpin()
	{
		IconSpin icon = Make("Icon").AddComponent<IconSpin>();
		icon.rotationSpeed = 90;
		// The first Run only wakes the icon. Ten frames at 90 degrees a second give 90 degrees,
		// and turning the spin off holds it there.
		Run(1);
		icon.setIconSpin(true);
		Run(10);
		Assert.Equal(90, icon.transform.eulerAngles.z, 3);
		icon.setIconSpin(false);
		Run(5);
		Assert.Equal(90, icon.transform.eulerAngles.z, 3);

		icon.setIconSpin(true);
		icon.PressAnimation();
		// 100 frames outlast the 72 steps, so this checks that the press spin stops on its own.
		Run(100);
		// 72 steps of 740 degrees a second, and no more of the normal spin.
		Assert.Equal(90 + 72 * 74, icon.transform.eulerAngles.z, 1);
	}

	[Fact]
	public void MenuLoadScoreShowsRankScoreLevelAndBlankSlots()
	{
		// One saved classic score: 1200 at level 4. Labels pair up by rank, with even indexes
		// showing the score and odd ones the level. Rank 2 has no score, so its score label shows
		// only the rank and its level label is empty.
		new HighScores().AddClassicScore(1200, 4);
		Text[] labels = new Text[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject label = Make("Label");
			labels[i] = label.AddComponent<Text>();
			MenuLoadScore score = label.AddComponent<MenuLoadScore>();
			score.rank = 1 + i / 2;
			score.showLevel = i % 2 == 1;
		}
		Run(1);
		Assert.Equal(new[] { "1\t\t\t1200", "LV 4", "2", "" }, labels.Select(l => l.text));
	}
}
