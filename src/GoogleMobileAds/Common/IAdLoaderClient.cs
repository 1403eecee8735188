using System;

using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Only custom native template ads are reported as loaded. Failures arrive through
	/// OnAdFailedToLoad.
	/// </summary>
	internal interface IAdLoaderClient
	{
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		// Load the ad using a default AdRequest.
		void LoadAd(AdRequest request);
	}
}
