namespace GoogleMobileAds.Api
{
	// Records the state of the transaction for a custom in-app purchase.
	public enum PurchaseResolutionType
	{
		/// <summary>
		/// Failure is 0, so an unset resolution reads as a failure.
		/// </summary>
		Failure,
		Success,
		Cancelled,
		InvalidProduct
	}
}
