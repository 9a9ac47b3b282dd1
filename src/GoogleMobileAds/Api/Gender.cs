using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender - Gender for the Ad Target
    /// <summary>
    /// NOTE: Unknown setting is more broad than not setting gender.
    /// Validate your Ad Requests against the Ad Provider you are using,
    /// they should but might not support this.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so an unassigned Gender field reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
