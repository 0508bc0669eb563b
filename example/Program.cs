// The start: does the engine's part for the main menu. It builds the menu's objects with the
// game's classes, sets their fields as the scene would, runs two seconds of frames and prints what
// the menu shows.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	static readonly GameObject menu = new GameObject("Menu");

	static GameObject Make(string name, GameObject parent)
	{
		var made = new GameObject(name);
		made.transform.SetParent(parent.transform);
		return made;
	}

	static void Main()
	{
		// The scene's objects wake together once it is built, as when Unity loads it.
		menu.SetActive(false);

		// Saved by earlier runs: music switched on, and two classic games played.
		PlayerPrefs.SetInt("MusicOn", 1);
		new HighScores().AddClassicScore(1200, 4);
		new HighScores().AddClassicScore(350, 2);

		GameObject background = Make("Background", menu);
		background.AddComponent<SpriteRenderer>().bounds.size = new Vector3(30, 12, 0);

		GameObject camera = Make("Main Camera", menu);
		camera.transform.position = new Vector3(0, 0, -10);
		Camera view = camera.AddComponent<Camera>();
		view.orthographicSize = 5;
		view.aspect = 16f / 9;
		camera.AddComponent<AudioListener>();
		MenuCameraPan pan = camera.AddComponent<MenuCameraPan>();
		pan.image = background;
		pan.ease = 1;
		pan.xPeriod = 0.5f;
		pan.yPeriod = 0.3f;

		GameObject music = Make("Music", menu);
		MusicController controller = music.AddComponent<MusicController>();
		controller.levelsPerTrack = 3;
		controller.Tracks = new[] { Make("Calm", music).AddComponent<AudioSource>(), Make("Drive", music).AddComponent<AudioSource>() };

		GameObject timeTrialLock = Make("Time Trial Lock", menu);
		GameObject services = Make("Services", menu);
		services.AddComponent<SelectionScreenUnlockedHandler>().timeTrialLock = timeTrialLock;
		services.AddComponent<AuthenticateServices>();

		Text[] labels = new Text[3];
		for (int rank = 1; rank <= 3; rank++)
		{
			GameObject label = Make("Score " + rank, menu);
			labels[rank - 1] = label.AddComponent<Text>();
			label.AddComponent<MenuLoadScore>().rank = rank;
		}

		IconSpin icon = Make("Icon", menu).AddComponent<IconSpin>();
		icon.rotationSpeed = 90;

		menu.SetActive(true);
		icon.setIconSpin(true);
		for (int frame = 0; frame < 120; frame++)
		{
			Engine.Frame(1f / 60);
		}

		Console.WriteLine("Signed in: " + (Game.Instance.Services.IsAuthenticated ? "yes, as " + Social.localUser.userName : "no"));
		Console.WriteLine("Time Trial: " + (timeTrialLock.activeSelf ? "locked" : "unlocked"));
		foreach (Text label in labels)
		{
			Console.WriteLine("Score label: " + label.text.Replace("\t", " "));
		}
		Console.WriteLine("Camera at " + camera.transform.position);
		AudioSource playing = Array.Find(controller.Tracks, track => track.isPlaying);
		Console.WriteLine("Music: " + (playing == null ? "none" : playing.gameObject.name));
		Console.WriteLine("Icon turned " + icon.transform.eulerAngles.z.ToString("F0") + " degrees");
	}
}
