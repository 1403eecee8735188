namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The ProcessInAppPurchase argument; the outcome is reported back through RecordResolution.
	/// </summary>
	public interface ICustomInAppPurchase
	{
		// Gets the product id of the in-app purchase that has been attempted.
		string ProductId { get; }

		// Records the state of the transaction for this in-app purchase.
		void RecordResolution(PurchaseResolutionType resolution);
	}
}
