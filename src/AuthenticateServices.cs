using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts sign-in once at scene start and sets the Time Trial selection state from the saved
/// purchase flag.
/// </summary>
public class AuthenticateServices : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Make sure Google Play is not authenticated yet
		if(Game.Instance.Services.IsAuthenticated == false)
		{
			// Try and authenicate
			Game.Instance.Services.Authenticate();
		}



		//If TimeTrial has been purchased and saved as purchased
		if (PlayerPrefs.GetInt("TimeTrial_Purchased") == 1) 
		{
			SelectionScreenUnlockedHandler.instance.Unlocked();
		}
        else {
            SelectionScreenUnlockedHandler.instance.Locked();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{

	}
	
	/// <summary>
	/// Only starts the unlock. The selection screen state is read from TimeTrial_Purchased at
	/// Start.
	/// </summary>
	void Purchase()
	{
        Debug.Log("Pressed purchase...");

        PurchasingServices.Instance.UnlockTimeTrialMode();
	}
}
