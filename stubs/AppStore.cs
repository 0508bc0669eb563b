// Stand-in for the app store's billing service, which can't be had here. It answers unpaid; only
// a test's own call to AnswerPaid makes it answer paid.
using System;

public static class AppStore
{
	static bool paid;

	public static void AnswerPaid(bool value)
	{
		paid = value;
	}

	/// <summary>
	/// Asks the store to buy the product; result says whether it is paid.
	/// </summary>
	public static void Buy(string productId, Action<bool> result)
	{
		result(paid);
	}
}
