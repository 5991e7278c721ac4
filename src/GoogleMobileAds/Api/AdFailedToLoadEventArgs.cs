using System;

namespace GoogleMobileAds.Api
{
    /// <summary> Defines an argument for ad failed to load events. </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary> Creates a new instance of AdFailedToLoadEventArgs. </summary>
        public AdFailedToLoadEventArgs()
        {
        }

        /// <summary> Gets or sets the message <c>string</c>. </summary>
        public string Message { get; set; }
    }
}
