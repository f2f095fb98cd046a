using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Passed with ad load failure events so handlers can read why the load failed.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        /// <value>The message.</value>
        public string Message { get; set; }
    }
}
