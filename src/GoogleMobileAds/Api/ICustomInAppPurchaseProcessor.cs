namespace GoogleMobileAds.Api
{
	// Provides the ability to process in-app purchases from ads.
	public interface ICustomInAppPurchaseProcessor
	{
		// Processes an in-app purchase attempt that occurred in a custom native ad.
		void ProcessInAppPurchase(ICustomInAppPurchase purchase);
	}
}
