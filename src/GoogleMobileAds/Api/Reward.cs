using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Class for your custom reward.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets the reward type.
        /// </summary>
        /// <value>The type.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets the reward amount.
        /// </summary>
        /// <value>The amount.</value>
        public double Amount { get; set; }
    }
}
