using UnityEngine;

/// <summary>
/// Buys the Time Trial mode from the store and saves the purchase in PlayerPrefs.
/// </summary>
public class PurchasingServices
{
	static PurchasingServices instance;
	public static PurchasingServices Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new PurchasingServices();
			}
			return instance;
		}
	}

	/// <summary>
	/// Asks the store for the Time Trial product and saves TimeTrial_Purchased as 1 only when it is
	/// paid.
	/// </summary>
	public void UnlockTimeTrialMode()
	{
		AppStore.Buy("TIME_TRIAL_PRODUCT_ID", (bool paid) =>
		{
			if (paid)
			{
				PlayerPrefs.SetInt("TimeTrial_Purchased", 1);
				PlayerPrefs.Save();
			}
		});
	}
}
