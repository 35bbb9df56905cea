namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Represents the event arguments for FailedToLoad events.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the message associated to the error code.
        /// </summary>
        public string Message { get; set; }
    }
}
