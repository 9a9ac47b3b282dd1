using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// IGoogleMobileAdsBannerClient is the core wrapper wrapper representation for the Banner GoogleMobileAdBanner.
    /// Allow us to do create platform specific versions of the class to handle calling inital
    /// creation to the platform specific SDKs to building the AdRequest, loading the AdRequest,
    /// delegating events from Banner that the user cares about, as well as
    /// the typical platform specific Ad objects that users expect.
    ///
    /// NOTE: The expectation is that the users are using the main GoogleMobileAdBanner object,
    /// which will call this wrapper.
    /// </summary>
    internal interface IGoogleMobileAdsBannerClient
    {
        /// <summary>
        /// Creates a banner view.
        /// </summary>
        /// <param name="adUnitId">The ad unit ID.</param>
        /// <param name="adSize">The ad size.</param>
        /// <param name="position">The screen position</param>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Loads a banner ad.
        /// </summary>
        /// <param name="request">The AdRequest with which to load a banner </param>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Displays the banner view on the screen.
        /// </summary>
        void ShowBannerView();

        /// <summary>
        /// Hides the banner view.
        /// </summary>
        void HideBannerView();

        /// <summary>
        /// Destroys the banner view.
        /// </summary>
        void DestroyBannerView();
    }
}
