// Stands in for the platform's in-app billing (the store app that charges the player for a pack).
// There is no store here: every purchase answers "not paid". Only a test's own call to
// PayNextPurchaseForTest() makes the next single purchase answer "paid".
namespace Store
{
	public static class InAppStore
	{
		static bool mPayNext = false;

		/// <summary>
		/// For tests only: the next Purchase answers "paid", the ones after it "not paid" again.
		/// </summary>
		public static void PayNextPurchaseForTest()
		{
			mPayNext = true;
		}

		/// <summary>
		/// Returns true when the purchase of the product was paid.
		/// </summary>
		public static bool Purchase(string productId)
		{
			bool paid = mPayNext;
			mPayNext = false;
			return paid;
		}
	}
}
