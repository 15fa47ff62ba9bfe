namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Forms conform to the ICustomNativeAd interface to define their own
    /// custom native ad types.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the native ad.
        /// </summary>
        public CustomNativeTemplateAd nativeAd {
            // Auto-property that stays null unless the raiser assigns the ad before invoking
            // handlers.
            get;
            set;
        }
    }
}
