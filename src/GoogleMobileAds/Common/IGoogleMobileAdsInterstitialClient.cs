using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IGoogleMobileAdsInterstitialClient is the core wrapper wrapper representation for the InterstitialAd GoogleMobileAdInterstitial.
    /// Allow us to do create platform specific versions of the class to handle calling inital
    /// creation to the platform specific SDKs to building the AdRequest, loading the AdRequest,
    /// delegating events from IntersitialAd that the user cares about, as well as
    /// the typical platform specific Ad objects that users expect.
    ///
    /// NOTE: The expectation is that the users are using the main GoogleMobileAdInterstitial object,
    /// which will call this wrapper.
    /// </summary>
    internal interface IGoogleMobileAdsInterstitialClient
    {
        /// <summary>
        /// Create the InterstitialAd.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        void CreateInterstitialAd(string adUnitId);

        /// <summary>
        /// Loads the interstitial ad.
        /// </summary>
        /// <param name="request">The AdRequest to load the interstitial with.</param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Determines whether is ad is loaded.
        /// </summary>
        /// <returns>True if the ad is loaded, false otherwise.</returns>
        bool IsLoaded();

        /// <summary>
        /// Displays the interstitial ad.
        /// </summary>
        void ShowInterstitial();

        /// <summary>
        /// Destroys the ad.
        /// </summary>
        void DestroyInterstitial();
    }
}
