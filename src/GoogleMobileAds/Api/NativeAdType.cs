namespace GoogleMobileAds.Api
{
	// An enumeration of native type options, affecting assets, sizing and style.
	public enum NativeAdType
	{
		/// <summary>
		/// This is the only member, so it is also the default value.
		/// </summary>
		CustomTemplate
	}
}
