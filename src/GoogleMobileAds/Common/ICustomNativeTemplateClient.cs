using System.Collections.Generic;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Keys for GetText and GetImageByteArray come from GetAvailableAssetNames. RecordImpression is
	/// called once the ad is visible.
	/// </summary>
	internal interface ICustomNativeTemplateClient
	{
		// Gets the template Id.
		string GetTemplateId();

		// Returns the byte[] for an image asset.
		byte[] GetImageByteArray(string key);

		// Gets the list of available assets as string.
		List<string> GetAvailableAssetNames();

		// Gets the text asset for the given key.
		string GetText(string key);

		// Perform the click behavior of the reporting view.
		void PerformClick(string assetName);

		// Notifies the SDK that the ad is visible on the UI.
		void RecordImpression();			
	}
}
