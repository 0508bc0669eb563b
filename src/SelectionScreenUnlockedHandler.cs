using UnityEngine;

/// <summary>
/// Shows or hides the lock over the Time Trial choice on the selection screen.
/// </summary>
public class SelectionScreenUnlockedHandler : MonoBehaviour
{
	public static SelectionScreenUnlockedHandler instance;

	/// <summary>
	/// The lock shown over the Time Trial choice.
	/// </summary>
	public GameObject timeTrialLock;

	// Set before any Start, so AuthenticateServices finds it.
	void Awake()
	{
		instance = this;
	}

	public void Locked()
	{
		timeTrialLock.SetActive(true);
	}

	public void Unlocked()
	{
		timeTrialLock.SetActive(false);
	}
}
