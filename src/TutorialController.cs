using UnityEngine;

/// <summary>
/// Shows the tutorial's events one at a time.
/// </summary>
public class TutorialController : MonoBehaviour
{
	public static TutorialController Instance { get; private set; }

	/// <summary>
	/// The tutorial events, each named by its object, such as "ActivateGravity".
	/// </summary>
	public GameObject[] events;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows the event of that name and hides the others.
	/// </summary>
	public void ShowEvent(string name)
	{
		foreach (GameObject tutorialEvent in events)
		{
			tutorialEvent.SetActive(tutorialEvent.name == name);
		}
	}
}
