namespace GoogleMobileAds.Api
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Event args passed when an ad failed to load. 
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the error message.
        /// </summary>
        public string Message
        {
            // Auto-property that stays null until the raiser assigns a message.
            get;
            set;
        }
    }
}
