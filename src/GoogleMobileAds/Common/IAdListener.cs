namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IAdListener is the core wrapper wrapper representation for all Ad listener except for
    /// RewardBasedVideoAdListener, which has a different method signature.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Fire called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Fire called when an ad fails to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Fire called when an ad is clicked and opened.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Fire called when the ad is about to close. This indicates that the user
        /// has only closed the inAppPurchase, but is not back in your app. If you
        /// have any logic to pause background functions, e.g. music, you can turn
        /// that off now as you are still within the ad flow.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Fire called when an in app resolution flow is complete, which means the user
        /// is back in your app. If you did anything on AdClosing, e.g. pausing your
        /// music, you can resume that now.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Fire called when an ad causes an application to lose focus event. This typically means the
        /// user has left the application and the ad has opened an InAppPurchase.
        /// </summary>
        void FireAdLeftApplication();
    }
}
