using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event args passed in the OnAdFailedToLoad event.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message of the Failed To Load event.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
