using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed in the callback of a CustomNativeTemplateAd.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the CustomNativeTemplateAd.
        /// </summary>
        /// <value>The custom native ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
