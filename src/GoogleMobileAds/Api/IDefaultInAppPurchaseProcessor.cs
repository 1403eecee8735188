namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Each sku is checked with IsValidPurchase. Completed purchases arrive through
	/// ProcessCompletedInAppPurchase.
	/// </summary>
	public interface IDefaultInAppPurchaseProcessor
	{
		// Processes a purchase event from a non-AdMob ad.
		void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

		bool IsValidPurchase(string sku);

		// Gets the android license key.
		string AndroidPublicKey { get; }	
	}
}
