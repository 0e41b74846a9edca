// Stand-in for the app store's in-app purchases, used by the example's shop buttons. No payment
// is taken: every purchase stays unpaid unless a test's own call sets paid, and only a completed
// purchase calls back.
using System;

public static class AppStore
{
	static bool paid;

	/// <summary>For a test's own call only.</summary>
	public static void SetPaid(bool value)
	{
		paid = value;
	}

	public static void Purchase(string productId, Action onPurchaseCompleted)
	{
		if (!paid)
		{
			Console.WriteLine("Store: " + productId + " not paid");
			return;
		}
		Console.WriteLine("Store: " + productId + " purchased");
		onPurchaseCompleted();
	}
}
