using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Argument passed to an ad listener when an ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        ///  Returns a message indicating the load failure. Used only for
        /// debugging.
        /// </summary>
        public string Message { get; set; }
    }
}
