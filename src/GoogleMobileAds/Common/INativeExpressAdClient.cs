using System;

using UnityEngine;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// This has the same shape as IBannerClient. CreateNativeExpressAdView builds the view that
	/// LoadAd, Show, Hide and Destroy then act on. The events report load success, failure,
	/// opening, closing and leaving the app.
	/// </summary>
	internal interface INativeExpressAdClient
	{
		// Sent when an ad request loaded an ad.
		event EventHandler<EventArgs> OnAdLoaded;

		// Sent when an ad request failed to load an ad.
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		// Sent when the user is about to return to the app after tapping on an ad.
		event EventHandler<EventArgs> OnAdOpening;

		// Sent when the native express ad view is closed.
		event EventHandler<EventArgs> OnAdClosed;

		// Sent when the user is about to leave the app.
		event EventHandler<EventArgs> OnAdLeavingApplication;

		// Creates a NativeExpressAdView.
		void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

		// Loads an ad.
		void LoadAd(AdRequest request);

		// Shows the NativeExpressAdView on the screen.
		void ShowNativeExpressAdView();

		// Hides the NativeExpressAdView from the screen.
		void HideNativeExpressAdView();

		// Destroys the NativeExpressAdView and releases its associated resources.
		void DestroyNativeExpressAdView();
	}
}
