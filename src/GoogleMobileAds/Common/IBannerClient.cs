using System;

using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// LoadAd, Show, Hide and Destroy act on the BannerView that CreateBannerView makes, so create
	/// it first. The events report load success, failure, opening, closing and leaving the app.
	/// </summary>
	internal interface IBannerClient
	{
		// Sent when an ad request loaded an ad.
		event EventHandler<EventArgs> OnAdLoaded;

		// Sent when an ad request failed to load an ad.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// Sent when the user is about to return to the app after tapping on an ad.
		event EventHandler<EventArgs> OnAdOpening;

		// Sent when the banner is about to be closed.
		event EventHandler<EventArgs> OnAdClosed;

		// Sent when the user is about to leave the app.
		event EventHandler<EventArgs> OnAdLeavingApplication;

		// Creates a BannerView.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		// Loads a Google global Ad request.
		void LoadAd(AdRequest request);

		// Shows the BannerView on the screen.
		void ShowBannerView();

		// Hides the BannerView from the screen.
		void HideBannerView();

		// Destroys BannerView.
		void DestroyBannerView();
	}
}
