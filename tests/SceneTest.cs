using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in, the Game singleton and the prefs are shared by the whole run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a new run of the program: no objects, prefs, scene loads or Game, time scale
/// 1 and an unpaid store. Its objects live under one scene root that wakes on the first Run, as
/// when Unity loads a scene, so their fields are set before Awake.
/// </summary>
public abstract class SceneTest
{
	readonly GameObject scene;

	protected SceneTest()
	{
		Engine.Reset();
		AppStore.AnswerPaid(false);
		typeof(Game).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		scene = new GameObject("Scene");
		scene.SetActive(false);
	}

	protected GameObject Make(string name, GameObject parent = null)
	{
		var made = new GameObject(name);
		made.transform.SetParent((parent ?? scene).transform);
		return made;
	}

	/// <summary>
	/// Frames of a tenth of a second.
	/// </summary>
	protected void Run(int frames)
	{
		scene.SetActive(true);
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(0.1f);
		}
	}

	/// <summary>
	/// The menu's sign-in and Time Trial selection objects; the lock starts as given.
	/// </summary>
	protected AuthenticateServices MenuServices(GameObject timeTrialLock)
	{
		GameObject services = Make("Services");
		services.AddComponent<SelectionScreenUnlockedHandler>().timeTrialLock = timeTrialLock;
		return services.AddComponent<AuthenticateServices>();
	}
}
