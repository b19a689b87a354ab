/*
 * Event arguments for a failed ad load, carrying only a settable Message string.
 */
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// GoogleMobileAds base class for AdFailedToLoadEvents
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public AdFailedToLoadEventArgs()
        {
        }
        public string Message { get; set; }
    }
}
