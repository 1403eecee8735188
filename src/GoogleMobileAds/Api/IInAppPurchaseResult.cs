namespace GoogleMobileAds.Api
{
	// Interface that represents the result of an in-app purchase that came from
	// either a store other than AdMob.
	public interface IInAppPurchaseResult
	{
		// Gets the product ID for the in-app purchase.
		string ProductId { get; }

		// Finalizes the purchase.
		void FinishPurchase();
	}
}
