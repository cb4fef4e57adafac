#region

using System;

#endregion

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message of why the ad request failed to load.
        /// </summary>
        public string Message { get; set; }
    }
}
